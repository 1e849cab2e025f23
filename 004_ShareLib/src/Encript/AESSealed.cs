/*
 * Holds a value only as AES ciphertext. The setter turns the value into an invariant-culture
 * string and encrypts it with the stored key. The getter decrypts and converts the result back to
 * T, and returns default(T) until a value is first set.
 */
using System;
using System.Globalization;

namespace ShareLib.Encript
{
    /// <summary>
    /// AES 로 암호화된 상태로 값을 보관
    /// </summary>
    public sealed class AESSealed<T>
    {
        private readonly AESKey aesKey;
        private string sealedValue;

        public AESSealed(AESKey aesKey)
        {
            this.aesKey = aesKey;
        }

        public T Value
        {
            get
            {
                if (null == sealedValue)
                    return default(T);
                return (T)Convert.ChangeType(AESEncript.Decrypt(sealedValue, aesKey), typeof(T), CultureInfo.InvariantCulture);
            }
            set
            {
                sealedValue = AESEncript.Encrypt(Convert.ToString(value, CultureInfo.InvariantCulture), aesKey);
            }
        }
    }
}
