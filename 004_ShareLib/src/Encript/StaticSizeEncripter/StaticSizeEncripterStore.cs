/*
 * Maps keys to IStaticSizeEncripter instances, so callers can encrypt or decrypt a byte range or a
 * MemoryStream by key instead of holding an encrypter. Registration must come before use. For an
 * unknown key, Get returns null, while the four Encript and Decript forms throw
 * InvalidOperationException naming the key. Otherwise each forwards its arguments unchanged,
 * random key byte included, to the registered object.
 */
using System;
using System.Collections.Generic;

namespace ShareLib.Encript.StaticSizeEncripter
{
    public class StaticSizeEncripterStore<KEY_TYPE>
    {
        Dictionary<KEY_TYPE, IStaticSizeEncripter> store;

        public StaticSizeEncripterStore()
        {
            store = new Dictionary<KEY_TYPE, IStaticSizeEncripter>();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so each key can be
        /// registered only once; a null reference key throws ArgumentNullException.
        /// </summary>
        public void Regist(KEY_TYPE key, IStaticSizeEncripter encripter)
        {
            store.Add(key, encripter);
        }

        public IStaticSizeEncripter Get(KEY_TYPE key)
        {
            IStaticSizeEncripter encripter;

            if (false == store.TryGetValue(key, out encripter))
                return null;

            return encripter;
        }

        public void Encript(KEY_TYPE key, Byte[] array, Int32 startOffset, Int32 count, Byte encriptRandomKey)
        {
            IStaticSizeEncripter encripter;

            if (false == store.TryGetValue(key, out encripter))
                throw new InvalidOperationException(string.Format("EncripterStore.Encript, not exist encripter : {0}", key));

            encripter.Encript(array, startOffset, count, encriptRandomKey);
        }

        public void Decript(KEY_TYPE key, Byte[] array, Int32 startOffset, Int32 count, Byte encriptRandomKey)
        {
            IStaticSizeEncripter encripter;

            if (false == store.TryGetValue(key, out encripter))
                throw new InvalidOperationException(string.Format("EncripterStore.Decript, not exist encripter : {0}", key));

            encripter.Decreipt(array, startOffset, count, encriptRandomKey);
        }

        /// <summary>
        /// The out stream is produced by the registered encrypter; the source stream is passed
        /// through as given.
        /// </summary>
        public void Encript(KEY_TYPE key, System.IO.MemoryStream source, out System.IO.MemoryStream encripted, int startOffset, int count, byte encriptRandomKey)
        {
            IStaticSizeEncripter encripter;

            if (false == store.TryGetValue(key, out encripter))
                throw new InvalidOperationException(string.Format("EncripterStore.Encript, not exist encripter : {0}", key));

            encripter.Encript(source, out encripted, startOffset, count, encriptRandomKey);
        }

        public void Decript(KEY_TYPE key, System.IO.MemoryStream source, out System.IO.MemoryStream decripted, int startOffset, int count, byte encriptRandomKey)
        {
            IStaticSizeEncripter encripter;

            if (false == store.TryGetValue(key, out encripter))
                throw new InvalidOperationException(string.Format("EncripterStore.Decript, not exist encripter : {0}", key));

            encripter.Decreipt(source, out decripted, startOffset, count, encriptRandomKey);
        }
    }
}
