/*
 * Builds two encrypter stores, one for packets sent to the server and one for packets sent to the
 * client. Each registers an XOR encrypter under the DEFAULT_XOR type byte, using the key list for
 * its own direction. DEFAULT_CLIENT_SEND_PACKET_ENCRIPT_TYPE holds that same byte, 0x01.
 */
using ShareLib.Encript.StaticSizeEncripter;

namespace Petito_Share {
	// FOMPacket の使う節のを載っけてるテーブルです.
	public static class PetitoPacketEncripterStore {
		public enum FOMPacketEncriptTypes : byte {
			NONE = 0x00,
			DEFAULT_XOR = 0x01
		}

		public const byte DEFAULT_CLIENT_SEND_PACKET_ENCRIPT_TYPE = (byte)FOMPacketEncriptTypes.DEFAULT_XOR;

		public static StaticSizeEncripterStore<byte> CreateToServerEncripterStore() {
			// 最大アサインを検証するので、決して緩めないように.
			StaticSizeEncripterStore<byte> encrypter_store = new StaticSizeEncripterStore<byte>();

			encrypter_store.Regist((byte)FOMPacketEncriptTypes.DEFAULT_XOR, new XORStaticSizeEncripter(GlobalConsts.ClientShareEncriptKeys.PACKET_ENCRIPT_XOR_TO_SERVER_KEY_LIST));
			return encrypter_store;
		}

		public static StaticSizeEncripterStore<byte> CreateToClientEncripterStore() {
			// 最大アサインを検証するので、決して緩めないように.
			StaticSizeEncripterStore<byte> encrypter_store = new StaticSizeEncripterStore<byte>();

			encrypter_store.Regist((byte)FOMPacketEncriptTypes.DEFAULT_XOR, new XORStaticSizeEncripter(GlobalConsts.ClientShareEncriptKeys.PACKET_DECRIPT_XOR_TO_CLIENT_KEY_LIST));
			return encrypter_store;
		}

		public class EncriptRandomKeyGenerator {
			System.Random random;

			public EncriptRandomKeyGenerator(System.Random random) {
				this.random = random;
			}
			public byte Next() {
				// System.Random is not thread-safe, so callers sharing one instance are serialized
				// by locking on it.
				lock (random) {
					// The upper bound of Next is exclusive, so byte.MaxValue + 1 lets results
					// cover 0 to 255.
					return (byte)random.Next(0, byte.MaxValue + 1);
				}
			}
		}
	}
}//namespace Petito_Share
