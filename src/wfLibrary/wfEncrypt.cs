/*
 * Converts strings to and from Base64 over their UTF-8 bytes, and produces MD5 or SHA1 hex digests
 * through the forms-authentication helper. DecryptBase64 reverses EncryptBase64, while the two
 * hashes are one-way. The class holds no state between calls.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;

namespace CyveZo.wfLibrary
{
    /// <summary>
    /// 字符串加密(wfEncrypt)
    /// </summary>
    public class wfEncrypt
    {
        ///<summary>
        ///定义wfEncrypt的关键变量
        ///</summary>
        public const string wfSoftware = "CyveZo.wfLibrary.wfEncrypt";
        public const string wfVersion = "v1.0 ( Build 20050209 )";
        public const string wfAuthor = "ZalveTra";
        public const string wfWebsite = "www.cyvezo.example";
        public wfEncrypt()
        {
            //construct class
        }
        /// <summary>
        /// Base64加密(wfEncrypt.EncryptBase64)
        /// </summary>
        /// <param name="strEncryptString">需加密的明文字符串</param>
        /// <returns>Base64加密过的密文</returns>
        public string EncryptBase64(string strEncryptString)
        {
            // Null input, empty input and any conversion failure all give an empty result, so
            // callers cannot tell them apart.
            string strBase64String = "";
            if (strEncryptString != null && strEncryptString.Length > 0)
            {
                try
                {
                    // Example: "abc" is encoded from its three bytes 61 62 63 as "YWJj".
                    strBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(strEncryptString));
                }
                catch
                { }
            }
            return strBase64String;
        }
        /// <summary>
        /// Base64解密(wfEncrypt.DecryptBase64)
        /// </summary>
        /// <param name="strDecryptString">Base64加密后的密文</param>
        /// <returns>Base64解密过的明文</returns>
        public string DecryptBase64(string strDecryptString)
        {
            string strResultString = "";
            if (strDecryptString != null && strDecryptString.Length > 0)
            {
                try
                {
                    // Text that is not valid Base64 throws inside the try, which leaves the result
                    // empty.
                    strResultString = Encoding.UTF8.GetString(Convert.FromBase64String(strDecryptString));
                }
                catch
                { }
            }
            return strResultString;
        }
        /// <summary>
        /// MD5加密(wfEncrypt.HashMd5)
        /// </summary>
        /// <param name="strEncryptString">需加密的明文字符串</param>
        /// <returns>MD5加密过的密文</returns>
        public string HashMd5(string strEncryptString)
        {
            // The same input always gives the same digest, so a stored value is checked by hashing
            // the input again and comparing, not by reversing it.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(strEncryptString, "MD5");
        }
        /// <summary>
        /// SHA1加密(wfEncrypt.HashSha1)
        /// </summary>
        /// <param name="strEncryptString">需加密的明文字符串</param>
        /// <returns>SHA1加密过的密文</returns>
        public string HashSha1(string strEncryptString)
        {
            // Works like HashMd5 but uses the SHA1 algorithm, so the digest is longer.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(strEncryptString, "SHA1");
        }
    }
}
