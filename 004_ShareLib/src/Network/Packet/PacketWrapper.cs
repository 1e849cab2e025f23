/*
 * Pairs one header with one data object and runs them through a serializer. The header also
 * supplies the packet ID and the encryption settings, so senders can read them without
 * deserializing anything.
 */
using ShareLib.Network.Packet.Headers;
using System.IO;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using ProtoBuf.Meta;

namespace ShareLib.Network.Packet
{
	public class PacketWrapper<HEADER_TYPE, DATA_TYPE> : IPacketWrapper<HEADER_TYPE> where HEADER_TYPE : class, IFixedSizeHeader,IPacketIdHeader,IEncriptHeader,IPacketSizeHeader
	{
		private HEADER_TYPE					m_Header;
		private DATA_TYPE					m_Data;

		public PacketWrapper(HEADER_TYPE header, DATA_TYPE data)
		{
			m_Header = header;
			m_Data = data;
		}

		public PacketWrapper<HEADER_TYPE, DATA_TYPE> Create(HEADER_TYPE header, DATA_TYPE data)
		{
			return new PacketWrapper<HEADER_TYPE, DATA_TYPE>(header, data);
		}

		public int PacketID
		{
			get { return m_Header.PacketID;
			}
		}
		public byte EncriptType
		{
			get { return m_Header.EncriptType; }
		}
		public byte EncriptKey
		{
			get { return m_Header.EntriptKey; }
		}
		public HEADER_TYPE Header
		{
			get { return m_Header; }
		}
		public DATA_TYPE Data
		{
			get { return m_Data; }
		}
		//
		//

		public void Serialize(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream)
		{
			// m_Data is passed by ref, so the data serializer may replace the stored object.
			serializer.Serialize(stream, m_Header, ref m_Data);
		}

		public void Deserialize(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream)
		{
			serializer.Deserialize(stream, out m_Header, out m_Data);
		}

		/// <summary>
		/// For frames whose header was already read elsewhere: the given header is kept as it is,
		/// and only the data is read from the stream into m_Data.
		/// </summary>
		public void Deserialize(IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream)
		{
			m_Header = header;
			dataSerializer.Deserialize(stream, ref m_Data);
		}
	}
}
