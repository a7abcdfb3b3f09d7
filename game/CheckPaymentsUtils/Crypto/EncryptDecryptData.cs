/*
 * Converts between plain strings and Base64 text. The payment models use the decoding method on
 * every server reply before reading it.
 */
using System;
using System.Text;

namespace CheckPaymentsUtils.Crypto
{
    internal static class EncryptDecryptData
    {
        /// <summary>
        /// Null or empty input throws ArgumentNullException instead of returning an empty result;
        /// for example, "ab" encodes to "YWI=".
        /// </summary>
        internal static string EncriptionText(string text = null)
        {
            byte[] byte_arr = null;
            if (!string.IsNullOrEmpty(text))
            {
                byte_arr = Encoding.Default.GetBytes(text);
                return Convert.ToBase64String(byte_arr);
            }
            else
            {
                throw new System.ArgumentNullException("input string is null or empty");
            }
        }

        /// <summary>
        /// Decodes the Base64 bytes and reads them as UTF-8. Null or empty input throws
        /// ArgumentNullException.
        /// </summary>
        internal static string DecriptionData(string text = null)
        {
            byte[] byte_arr = null;
            if (!string.IsNullOrEmpty(text))
            {
                byte_arr = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(byte_arr);
            }
            else
            {
                throw new System.ArgumentNullException("input string is null or empty");
            }
        }
    }
}
