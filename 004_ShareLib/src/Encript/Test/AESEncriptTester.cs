/*
 * Console smoke test: generates a random 256-bit key and prints it. It then stores a string and an
 * Int64 in AESSealed wrappers built on that key and prints each Value read back.
 */
using System;
using System.Text;

namespace ShareLib.Encript.Test
{
    public class AESEncriptTester
    {
        /// <summary>
        /// 테스트 모듈
        /// </summary>
        public static void Test()
        {
            var rKey = AESEncript.GenerateRandomKey(AESEncript.KeySizeType.AES256);

            // The first line decodes the random bytes as UTF-8; the second prints the Base64 forms
            // that the AESKey string constructor accepts.
            Console.WriteLine(string.Format("AESKey random generate, Key : {0}, Salt : {1}", Encoding.UTF8.GetString(rKey.Key), Encoding.UTF8.GetString(rKey.IV)));
            Console.WriteLine(string.Format("AESKey random generate, Key : {0}, Salt : {1}", rKey.Key_Base64String, rKey.IV_Base64String));


            var aesString = new AESSealed<string>(rKey);
            string testString = "test string";

            aesString.Value = string.Empty;
            Console.WriteLine(string.Format("AES String, default aes : {0}", aesString.Value));

            aesString.Value = testString;
            Console.WriteLine(string.Format("AES String, origin : {0}, aes : {1}", testString, aesString.Value));



            var aesInt32 = new AESSealed<System.Int64>(rKey);
            System.Int64 testInt32 = 98172090700;

            // Reads Value before any assignment to show the Int64 wrapper's initial state.
            Console.WriteLine(string.Format("AES Int64, default aes : {0}", aesInt32.Value));
            aesInt32.Value = testInt32;
            Console.WriteLine(string.Format("AES Int64, origin : {0}, aes : {1}", testInt32, aesInt32.Value));
        }
    }
}
