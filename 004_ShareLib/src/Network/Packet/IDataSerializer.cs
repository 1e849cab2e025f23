/*
 * Writes typed data to a MemoryStream and reads it back, either as a returned value or into one
 * passed by ref; IsSerializable tells whether a type is handled.
 */
using System.IO;

namespace ShareLib.Network.Packet
{
    public interface IDataSerializer
    {
        bool IsSerializable<DATA_TYPE>();

        void Serialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data);
        DATA_TYPE Deserialize<DATA_TYPE>(MemoryStream stream);
        void Deserialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data);
    }
}
