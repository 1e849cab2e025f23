/*
 * Produces lowercase hexadecimal digests. MakeMD5 hashes the UTF-8 bytes of a string with MD5, and
 * MakeHMACMD5Hash computes an HMAC-MD5 of the source's ASCII bytes keyed with the key's ASCII
 * bytes. Both return 32 hex characters, two per byte of the 16-byte digest.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace ShareLib
{
    public class MD5Util
    {
        /// <summary>
        /// MD5 값 만들어주기
        /// </summary>
        /// <param name="source">md5화 할 데이터</param>
        /// <returns>md5 값</returns>
        public static string MakeMD5(string source)
        {
            UTF8Encoding utf = new UTF8Encoding();
            byte[] data = utf.GetBytes(source);

            // 해쉬 알고리즘 형식 등록
            byte[] hashBytes;
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                // md5 해쉬를 생성하여 이를 byte[]로 반환 받는다.
                hashBytes = md5.ComputeHash(data);
            }

            // byte[]를 16진 문자형으로...
            string hashedString = "";
            for (int i = 0; i < hashBytes.Length; ++i)
            {
                // Convert.ToString(byte, 16) drops the leading zero, so the pad restores two
                // digits; e.g. 0x0A becomes "a" and then "0a".
                hashedString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
            }

            // byte[]를 문자열화 해준다.
            return hashedString.PadLeft(32, '0');
        }

        public static string MakeHMACMD5Hash(string source, string secretKey)
        {
            // Encoding.ASCII turns characters outside 0 to 127 into '?', so non-ASCII input hashes
            // the same as its '?' form.
            var sourceData = Encoding.ASCII.GetBytes(source);
            var secretKeyData = Encoding.ASCII.GetBytes(secretKey);

            byte[] hashBytes;
            using (var hmacMD5 = new HMACMD5(secretKeyData))
            {
                hashBytes = hmacMD5.ComputeHash(sourceData);
            }

            var hashStr = new StringBuilder();

            for (int index = 0; index < hashBytes.Length; ++index)
            {
                hashStr.Append(hashBytes[index].ToString("x2"));
            }

            return hashStr.ToString();
        }
    }
}
