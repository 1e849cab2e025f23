/*
 * Encrypts strings symmetrically. AESKey validates and holds key and IV bytes, built from raw
 * arrays or from Base64 text. AESEncript configures RijndaelManaged in CBC mode with PKCS7 padding
 * to turn UTF-8 text into Base64 ciphertext and back. Encrypt and Decrypt must receive the same
 * key and IV bytes for a round trip, and GenerateRandomKey produces a fresh key with a 16-byte IV.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace ShareLib.Encript
{
    /// <summary>
    /// AES 암호화 키 설정
    /// 128, 256만 지원
    /// 만약 다른 Key size를 요구했을때 해당 설정으로 수정
    /// </summary>
    public sealed class AESKey
    {
        private readonly byte[] m_Key; // AES key, AES128, AES256
        private readonly byte[] m_IV; // AES salt
        /// <summary>
        /// Keeps the given arrays themselves, so later changes the caller makes to them also change
        /// this key.
        /// </summary>
        public AESKey(byte[] key, byte[] salt)
        {
            m_Key = key;
            m_IV = salt;

            // Sizes are checked after assignment; a 16- or 32-byte key selects a 128- or 256-bit
            // key, and the IV length later fixes the block size.
            if (32 != m_Key.Length && 16 != m_Key.Length)
                throw new ArgumentException("AESKey invalid key size, key size must 16 or 32");

            if (32 != m_IV.Length && 16 != m_IV.Length)
                throw new ArgumentException("AESKey invalid salt size, salt size must 16 or 32");
        }

        public AESKey(string base64TypeKey, string base64TypeSalt)
        {
            // Convert.FromBase64CharArray throws FormatException on malformed Base64 text; the
            // decoded lengths then face the same 16-or-32 checks.
            m_Key = Convert.FromBase64CharArray(base64TypeKey.ToCharArray(), 0, base64TypeKey.Length);
            m_IV = Convert.FromBase64CharArray(base64TypeSalt.ToCharArray(), 0, base64TypeSalt.Length);

            if (32 != m_Key.Length && 16 != m_Key.Length)
                throw new ArgumentException("AESKey invalid key size, key size must 16 or 32");

            if (32 != m_IV.Length && 16 != m_IV.Length)
                throw new ArgumentException("AESKey invalid salt size, salt size must 16 or 32");
        }

        /// <summary>
        /// Returns the stored arrays directly, not copies.
        /// </summary>
        public byte[] Key { get { return m_Key; } }
        public byte[] IV { get { return m_IV; } }

        /// <summary>
        /// These Base64 strings can be passed back to the string constructor to rebuild an equal
        /// key.
        /// </summary>
        public string Key_Base64String { get { return Convert.ToBase64String(m_Key); } }
        public string IV_Base64String { get { return Convert.ToBase64String(m_IV); } }
    }

    /// <summary>
    /// AES Encript, CBC mode, PKCS7 padding
    /// </summary>
    public static class AESEncript
    {
        public enum KeySizeType
        {
            AES128,
            AES256
        }

        /// <summary>
        /// AES Encript util
        /// </summary>
        public static string Encrypt(string plainStr, AESKey aesKey)
        {
            using (RijndaelManaged rm = new RijndaelManaged())
            {
                //dataformat, padding, mode는 서버, 클라이언트가 맞음

                rm.KeySize = aesKey.Key.Length * 8; // Bit로Key 길이를 설정해줘야 함! (128 or 256), 바이트로 환상 1byte = 8bit (256 = 32 x 8, 128 = 16 x 8)
                // KeySize and BlockSize are set before Key and IV because SymmetricAlgorithm's
                // size setters clear any key or IV already assigned. The IV must also match the
                // block size, so a 32-byte IV gives a 256-bit Rijndael block.
                rm.BlockSize = aesKey.IV.Length * 8; // 블록크기를 정의.

                rm.Mode = CipherMode.CBC; // 암호화 방식
                rm.Padding = PaddingMode.PKCS7; // 패딩

                rm.Key = aesKey.Key;
                rm.IV = aesKey.IV;

                // Text is encoded as UTF-8 before PKCS7 padding. For example, "test string" is 11
                // bytes, padded to one 16-byte block with a 16-byte IV, giving 24 Base64
                // characters; an empty string still yields a full padding block.
                var plainByteAry = Encoding.UTF8.GetBytes(plainStr);
                using (var encryptor = rm.CreateEncryptor())
                {
                    // TransformFinalBlock processes the whole input in one call and applies the
                    // padding.
                    byte[] encryptedAry = encryptor.TransformFinalBlock(plainByteAry, 0, plainByteAry.Length);

                    return Convert.ToBase64String(encryptedAry);
                }
            }
        }

        public static string Decrypt(string encriptedStr, AESKey aesKey)
        {
            using (RijndaelManaged rm = new RijndaelManaged())
            {
                rm.KeySize = aesKey.Key.Length * 8; // Bit로Key 길이를 설정해줘야 함! (128 or 256), 바이트로 환상 1byte = 8bit (256 = 32 x 8, 128 = 16 x 8)
                rm.BlockSize = aesKey.IV.Length * 8; // 블록크기를 정의.

                rm.Mode = CipherMode.CBC; // 암호화 방식
                rm.Padding = PaddingMode.PKCS7; // 패딩

                rm.Key = aesKey.Key;
                rm.IV = aesKey.IV;

                using (var decryptor = rm.CreateDecryptor())
                {
                    // Invalid Base64 throws FormatException; a wrong key or altered ciphertext
                    // normally fails the PKCS7 padding check with CryptographicException.
                    var encryptedAry = Convert.FromBase64CharArray(encriptedStr.ToCharArray(), 0, encriptedStr.Length);

                    // The decrypted bytes are read as UTF-8, mirroring the encoding used in
                    // Encrypt.
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(encryptedAry, 0, encryptedAry.Length));
                }
            }
        }

        public static AESKey GenerateRandomKey(KeySizeType keySizeType)
        {
            using (RijndaelManaged rm = new RijndaelManaged())
            {
                // Only the two enum values are accepted; an integer cast to KeySizeType outside
                // them throws ArgumentException.
                switch (keySizeType)
                {
                    case KeySizeType.AES128:
                        rm.KeySize = 128;
                        break;
                    case KeySizeType.AES256:
                        rm.KeySize = 256;
                        break;
                    default:
                        throw new ArgumentException("AESEncript.GenerateKey, invalid KeySizeType");
                }

                //dataformat, padding, mode는 서버, 클라이언트가 맞음
                rm.BlockSize = 128; // 블록크기를 정의.

                rm.Mode = CipherMode.CBC; // 암호화 방식
                rm.Padding = PaddingMode.PKCS7; // 패딩

                // Fills random bytes: 16 or 32 for the key and 16 for the IV, matching the 128-bit
                // block size, which the AESKey constructor accepts.
                rm.GenerateKey();
                rm.GenerateIV();

                return new AESKey(rm.Key, rm.IV);
            }
        }
    }
}
