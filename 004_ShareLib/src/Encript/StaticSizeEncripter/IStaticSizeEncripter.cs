/*
 * A byte encripter working on a range given by startOffset and count with a one-byte key, either
 * on a byte array or on a source MemoryStream that yields a new stream through an out parameter.
 */
using System.IO;

namespace ShareLib.Encript.StaticSizeEncripter
{
    public interface IStaticSizeEncripter
    {
        bool IsFixedSizeEncripter { get; }

        void Encript(byte[] array, int startOffset, int count, byte randomKey);
        void Decreipt(byte[] array, int startOffset, int count, byte randomKey);

        void Encript(MemoryStream source, out MemoryStream encripted, int startOffset, int count, byte randomKey);
        void Decreipt(MemoryStream source, out MemoryStream decripted, int startOffset, int count, byte randomKey);
    }
}
