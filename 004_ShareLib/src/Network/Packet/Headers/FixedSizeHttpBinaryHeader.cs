/*
 * Holds a fixed-size header with an encryption type, an encryption key and two 32-bit version
 * numbers. Its static helpers give the offset and length of the data field that follows the header
 * in a frame.
 */
using System;

namespace ShareLib.Network.Packet.Headers
{
	public class FixedSizeHttpBinaryHeader :
		IFixedSizeHeader,
		IEncriptHeader,
		IVersionHeader,
		IBaseHeader<FixedSizeHttpBinaryHeader>
	{
		/// <summary>
		/// The size is 1 byte of encryption type, plus 1 byte of key, plus 4 bytes of logic
		/// version, plus 4 bytes of contents version.
		/// </summary>
		public static readonly int HEADER_SIZE = 10;

		internal Byte encriptType;
		internal Byte entriptKey;
		internal Int32 logicVersion;
		internal Int32 contentsVersion;

		public int HeaderSize
		{
			get { return HEADER_SIZE; }
		}
		public Byte EncriptType
		{
			get { return encriptType; }
			set { encriptType = value; }
		}
		public Byte EntriptKey
		{
			get { return entriptKey; }
			set { entriptKey = value; }
		}
		public Int32 LogicVersion
		{
			get { return logicVersion; }
			set { logicVersion = value; }
		}
		public Int32 ContentsVersion
		{
			get { return contentsVersion; }
			set { contentsVersion = value; }
		}

		/// <summary>
		/// Copies field by field; every field is a value type, so the copy shares nothing with the
		/// source.
		/// </summary>
		public FixedSizeHttpBinaryHeader Clone()
		{
			FixedSizeHttpBinaryHeader instance = new FixedSizeHttpBinaryHeader();
			instance.encriptType = encriptType;
			instance.entriptKey = entriptKey;
			instance.logicVersion = logicVersion;
			instance.contentsVersion = contentsVersion;
			return instance;
		}

		/// <summary>
		/// For example, a frame that starts at offset 100 has its data at offset 110, and a 35-byte
		/// frame carries 25 data bytes.
		/// </summary>
		static public int GetCalculateDataFieldOffset(int startOffset)
		{
			return startOffset + HEADER_SIZE;
		}
		static public int GetCalculateDataFieldLength(int length)
		{
			return length - HEADER_SIZE;
		}
	}
}
