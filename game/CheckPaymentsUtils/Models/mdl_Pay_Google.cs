/*
 * Represents one Google purchase awaiting server verification. The constructor or FromStr sets the
 * payment fields, and ParseUrl turns the Google template into a POST address and a filled body.
 * Check posts that body asynchronously and marks the payment in flight. The completion handler
 * clears the flag, decodes the reply and reports a status to PaymentsCheckManager.PaymentMsg under
 * this payment's id. ToStr and FromStr form a comma-separated round trip the manager uses to keep
 * pending payments between sessions.
 */
using System;
using System.Linq;
using System.Net;
using CheckPaymentsUtils.Config;
using CheckPaymentsUtils.Crypto;

namespace CheckPaymentsUtils.Models
{
    internal class mdl_Pay_Google: IPay
    {
        /// <summary>
        /// True only between Check starting an upload and the reply handler running. The manager's
        /// timer resends a payment only while this is false.
        /// </summary>
        bool _isCheked = false;
        /// <summary>
        /// After ParseUrl, this holds the template part before "?". _sendParams holds the part
        /// after it with placeholders replaced, and is sent as the POST body.
        /// </summary>
        string _checked_url = "";
        string _sendParams = "";
        #region Данные платежа
        string _product_id = "";
        string _purchase = "";
        string _appKey = "";
        string _appName = "";
        /// <summary>
        /// The quantity sent to the server, later compared with the quantity echoed back in an OK
        /// reply.
        /// </summary>
        int _quantry = 1;
        #endregion
        public mdl_Pay_Google()
        {
        }
        /// <summary>
        /// Отдает данные на проверку платежа
        /// </summary>
        /// <param name="product_id">Код продукта (Например: golds_6000)</param>
        /// <param name="purchase">Квитанция (сигнатура)</param>
        /// <param name="appKey">Идентификатор приложения (на стороне сервера)</param>
        /// <param name="quantry">Количество покупаемого продукта</param>
        public mdl_Pay_Google(string product_id, string purchase, string appKey, string appName, int quantry=1)
        {
            // A fresh GUID string keys this payment in the manager's dictionary and in every
            // status message.
            this.PaymentGuId = System.Guid.NewGuid().ToString();
            this._product_id = product_id;
            this._purchase = purchase;
            this._appKey = appKey;
            this._appName = appName;
            this._quantry = quantry;
            // Must run after the fields are set, since it copies their current values into the
            // request body.
            ParseUrl();
        }
        private void HandleWcUploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            // Clearing the flag first lets a later timer tick resend this payment if the status
            // reported below does not remove it from the queue.
            _isCheked = false;
            if (e.Error == null)
            {
                string result = EncryptDecryptData.DecriptionData(e.Result);
                //Если нормально проверено
                if (result.Contains("OK:"))
                {
                    // For example, a decoded reply "OK:app|prod|2" loses its prefix and splits
                    // into "app", "prod" and "2".
                    result = result.Replace("OK:", "");
                    string[] data = result.Split("|".ToCharArray());
                    // The echoed bundle, product and quantity must all match what was sent, or the
                    // payment is reported as cracked; with "app", "prod" and 2, the reply
                    // "app|prod|1" fails. The length test comes first so the indexing stays in
                    // range.
                    if (data.Length < 3 || data[0] != this._appName || data[1] != this._product_id || Convert.ToInt32(data[2]) != this._quantry)
                    {
                        PaymentsCheckManager.PaymentMsg(PayStatus.ps_PAY_IS_CRACK, PaymentGuId);
                        return;
                    }
                    PaymentsCheckManager.PaymentMsg(PayStatus.ps_PAY_IS_DONE, PaymentGuId);
                }
                else
                    //если есть ошибка при проверки
                    if (result.Contains("ERR:"))
                {
                    // The switch compares the whole decoded text, so only an exact "ERR:n"
                    // matches. Each code maps to the PayStatus of the same meaning.
                    switch(result)
                    {
                        case "ERR:1":
                            PaymentsCheckManager.PaymentMsg(PayStatus.ERR_NULL_APP_KEY, PaymentGuId);
                        break;
                        case "ERR:2":
                            PaymentsCheckManager.PaymentMsg(PayStatus.ERR_NULL_BUNDLE_ID, PaymentGuId);
                        break;
                        case "ERR:3":
                            PaymentsCheckManager.PaymentMsg(PayStatus.ERR_NULL_PRODUCT_ID, PaymentGuId);
                        break;
                        case "ERR:4":
                            PaymentsCheckManager.PaymentMsg(PayStatus.ERR_NULL_QUANTITY, PaymentGuId);
                        break;
                        case "ERR:5":
                            PaymentsCheckManager.PaymentMsg(PayStatus.ERR_NULL_TOKEN, PaymentGuId);
                        break;
                        case "ERR:6":
                            PaymentsCheckManager.PaymentMsg(PayStatus.INVALID_APP_KEY, PaymentGuId);
                        break;
                        case "ERR:7":
                            PaymentsCheckManager.PaymentMsg(PayStatus.INVALID_TOKEN, PaymentGuId);
                        break;
                        case "ERR:8":
                            PaymentsCheckManager.PaymentMsg(PayStatus.INVALID_BUNDLE_ID, PaymentGuId);
                        break;
                        case "ERR:9":
                            PaymentsCheckManager.PaymentMsg(PayStatus.INVALID_PRODUCT_ID, PaymentGuId);
                        break;
                        case "ERR:10":
                            PaymentsCheckManager.PaymentMsg(PayStatus.INVALID_QUANTITY, PaymentGuId);
                        break;
                        case "ERR:11":
                            PaymentsCheckManager.PaymentMsg(PayStatus.INVALID_TRANSACTION, PaymentGuId);
                        break;
                        case "ERR:12":
                            PaymentsCheckManager.PaymentMsg(PayStatus.BAD_PAYMENT_EXIST, PaymentGuId);
                        break;
                        case "ERR:13":
                            PaymentsCheckManager.PaymentMsg(PayStatus.COMPARE_ERR, PaymentGuId);
                        break;
                        case "ERR:14":
                            PaymentsCheckManager.PaymentMsg(PayStatus.SOCKET_ERR, PaymentGuId);
                        break;
                    }
                }
            }
            else
            {
                // The upload itself failed, so the network probe decides the status: suspicious if
                // the network works, no internet otherwise. The manager keeps the payment queued
                // in both cases.
                if (ConfigManager.CheckConnection())
                {
                    //Подозрительный платеж
                    PaymentsCheckManager.PaymentMsg(PayStatus.ps_PAY_IS_SUSPICIOUS, PaymentGuId);
                }
                else
                {
                    //Ошибка: нету интернета
                    PaymentsCheckManager.PaymentMsg(PayStatus.ps_ERR_NO_INTERNET, PaymentGuId);
                }
            }
        }
        /// <summary>
        /// Splits the Google template at "?" and replaces each placeholder with this payment's
        /// values; for example, quantity 3 turns "q=&lt;QUANTITY&gt;" into "q=3".
        /// </summary>
        private void ParseUrl()
        {
            string[] url_params_arr = new string[2];
            _checked_url = ConfigManager.GOOGLE_URL;
            url_params_arr = _checked_url.Split("?".ToCharArray());
            _checked_url = url_params_arr[0];
            _sendParams = url_params_arr[1];
            //Парсинг параметров отправки запроса
            _sendParams = _sendParams.Replace("<APP_KEY>", _appKey);
            _sendParams = _sendParams.Replace("<APP_BUNDLE>", _appName);
            _sendParams = _sendParams.Replace("<PRODUCT_ID>", _product_id);
            _sendParams = _sendParams.Replace("<QUANTITY>", _quantry.ToString());
            _sendParams = _sendParams.Replace("<PURCHASE>", _purchase);
        }
        /// <summary>
        /// Флаг проверки платежа
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isCheked;
            }
        }
        /// <summary>
        /// Идентификатор платежа
        /// </summary>
        public string PaymentGuId { get; set; }
        /// <summary>
        /// Код продукта
        /// </summary>
        public string ProductId
        {
            get
            {
                return _product_id;
            }
        }
        /// <summary>
        /// Проверка платежа
        /// </summary>
        public void Check()
        {
            // The flag is set before the upload starts, so a timer tick during the request does
            // not resend this payment. The result comes back only through
            // HandleWcUploadStringCompleted.
            using (WebClient wc = new WebClient())
            {
                _isCheked = true;
                wc.UploadStringCompleted += new UploadStringCompletedEventHandler(HandleWcUploadStringCompleted);
                wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                wc.UploadStringAsync(new Uri(_checked_url), "POST", _sendParams);
            }
        }
        /// <summary>
        /// Сериализация объекта
        /// </summary>
        /// <returns></returns>
        public string ToStr()
        {
            // The "google" prefix selects this class in LoadNoCheckedPayments. The field order
            // here must match the indexes FromStr reads.
            return "google," + this.PaymentGuId + "," +  _product_id +"," + _purchase + "," +_appKey +"," + _appName + "," + _quantry;
        }
        /// <summary>
        /// Десериализация объекта
        /// </summary>
        /// <param name="pay_data"></param>
        public void FromStr(string[] pay_data)
        {
            // Index 0 is the platform tag already read by the manager, and indexes 1 to 6 follow
            // ToStr's order. ParseUrl then rebuilds the request from the restored values.
            this.PaymentGuId = pay_data[1];
            _product_id = pay_data[2];
            _purchase = pay_data[3];
            _appKey = pay_data[4];
            _appName = pay_data[5];
            _quantry = Convert.ToInt32(pay_data[6]);
            ParseUrl();
        }
    }
}
