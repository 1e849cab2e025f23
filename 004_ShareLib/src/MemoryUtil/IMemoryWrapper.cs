/*
 * A byte buffer with a Position that is written to, read back through a MemoryStream of the
 * written data, and shrunk with Remove or RemoveAll.
 */
using System.IO;

namespace ShareLib.MemoryUtil
{
    public interface IMemoryWrapper
    {
        int Position { get; }

        void Write(byte[] buffer, int startIndex, int length);
        MemoryStream GetReadStreamOnWrited();

        int GetCapacity();
        int GetLeftLength();
        void RemoveAll();
        void Remove(int length);
    }
}
