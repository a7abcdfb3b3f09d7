/*
 * Holds the request templates for the two verification endpoints and a network probe. The payment
 * models split each template at "?" into a POST address and a query whose angle-bracket
 * placeholders they fill per payment. After a failed upload, they call CheckConnection to tell a
 * missing network from a server-side failure.
 */
using System.Net;

namespace CheckPaymentsUtils.Config
{
    internal static class ConfigManager
    {
        private static string _ios_url = "http://dev.paycheck.example/services/check_pay/ios/index.php?uid=<APP_KEY>&bid=<APP_BUNDLE>&pid=<PRODUCT_ID>&q=<QUANTITY>&token=<RECEIPT>&sandbox=1";
        public static string IOS_URL
        {
            get
            {
                return _ios_url;
            }
        }
        private static string _google_url = "http://dev.paycheck.example/services/check_pay/google/index.php?uid=<APP_KEY>&bid=<APP_BUNDLE>&pid=<PRODUCT_ID>&q=<QUANTITY>&token=<PURCHASE>&sandbox=1";
        public static string GOOGLE_URL
        {
            get
            {
                return _google_url;
            }
        }
        public const string wc_NameResolutionFailure = "Error: NameResolutionFailure";
        /// <summary>
        /// Returns true when a fixed external address opens for reading and false when that raises
        /// a WebException. The stream is only opened to test reachability and is disposed unread.
        /// </summary>
        public static bool CheckConnection()
        {
            var webClient = new System.Net.WebClient();
            try
            {
                using (var stream = webClient.OpenRead("http://www.ya.ru"))
                {
                    return true;
                }
            }
            catch (WebException ex)
            {
                return false;
            }
        }
    }
}
