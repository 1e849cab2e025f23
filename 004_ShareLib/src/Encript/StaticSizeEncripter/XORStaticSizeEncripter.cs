/*
 * Byte-range encrypter that XORs data with a fixed key array mixed with a per-call random byte,
 * using StaticSizeShaker. Because XOR undoes itself, Encript and Decreipt run the same operation.
 * Applying it twice with the same key, random byte and offsets restores the input, and the output
 * size equals the input size.
 */
using System;
using System.IO;

namespace ShareLib.Encript.StaticSizeEncripter
{
    /// <summary> 
    /// 고정 사이즈 암호화 진행
    /// </summary>
    public sealed class XORStaticSizeEncripter :
        IStaticSizeEncripter
    {
        private readonly byte[] encriptKey;



        public XORStaticSizeEncripter(byte[] encriptKey)
        {
            if (null == encriptKey)
                throw new ArgumentNullException("XOREncripter.XOREncripter, encriptKey can not support null");

            this.encriptKey = encriptKey;
        }

        public Boolean IsFixedSizeEncripter
        {
            get { return true; }
        }

        public void Encript(Byte[] array, Int32 startOffset, Int32 count, Byte randomKey)
        {
            StaticSizeShaker.XorShake(array, startOffset, count, this.encriptKey, randomKey);
        }

        public void Decreipt(Byte[] array, Int32 startOffset, Int32 count, Byte randomKey)
        {
            StaticSizeShaker.XorShake(array, startOffset, count, this.encriptKey, randomKey);
        }

        public void Encript(MemoryStream source, out MemoryStream encripted, Int32 startOffset, Int32 count, Byte randomKey)
        {
            // Copies all of source into a new stream and XORs that copy's underlying buffer,
            // leaving source unchanged. The offsets index that buffer, and the new stream's
            // Position ends after the copied data.
            encripted = new MemoryStream();
            source.WriteTo(encripted);
            var buffer = encripted.GetBuffer();
            StaticSizeShaker.XorShake(buffer, startOffset, count, this.encriptKey, randomKey);
        }

        public void Decreipt(MemoryStream source, out MemoryStream decripted, Int32 startOffset, Int32 count, Byte randomKey)
        {
            decripted = new MemoryStream();
            source.WriteTo(decripted);
            var buffer = decripted.GetBuffer();
            StaticSizeShaker.XorShake(buffer, startOffset, count, this.encriptKey, randomKey);
        }
    }
}
