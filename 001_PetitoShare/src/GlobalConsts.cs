/*
 * Holds shared constants and a few computed values: retry and timeout limits, a fixed nine-hour
 * offset from UTC, name and count limits, bit-chunk sizes, AES and XOR key material, and
 * notification topic strings. ServiceLocalTime and DEFAULT_AESKEY are recomputed on every read.
 * PetitoPacketEncripterStore takes the two XOR key lists, one for each packet direction.
 */
using ShareLib.Encript;
using System;
public static class GlobalConsts {
	public const Int32 DEFAULT_HTTP_REQUEST_RETRY_COUNT_WITH_CLIENT = 2;

	public const Int32 CURRENT_LOGIC_VERSION = 1;// 今保持してるデータのバージョン

	public const Int32 UTC_TO_SERVICE_LOCAL_TIME_INTERVAL_MINUTE = 9 * 60;
	public static DateTime ServiceLocalTime {
		get {
			// 9 * 60 = 540 minutes, the same nine hours as the 32400 seconds below. The result
			// keeps DateTimeKind.Utc, so its Kind does not mark it as shifted.
			return DateTime.UtcNow.AddMinutes(UTC_TO_SERVICE_LOCAL_TIME_INTERVAL_MINUTE);
		}
	}

	public static readonly TimeSpan DEFAULT_HTTP_REQUEST_TIMEOUT_WITH_CLINET = TimeSpan.FromSeconds(10);

	/// <summary>
	/// Unlike the constants around it, this is a writable static field, so an assignment anywhere
	/// changes it for every later reader.
	/// </summary>
	public static char encriptKey = 'K';
	public static readonly string encripy_string = "<ENCRIPT_STRING_PLACEHOLDER>";
	public static readonly TimeSpan TIME_ZONE_INTERVAL_FROM_UTC = TimeSpan.FromSeconds(32400); // 実際の日付はこれを参照咬めばいい。
	public const Int32 TIME_ZONE_INTERVAL_SECOND_FROM_UTC = 32400;

	public const Int32 MAX_NICK_LENGHT = 16;// : デフォルトの自動発番はニックネームが最後につくので、それも分を確保
	public const Int32 LIMIT_RECOMMEND_MANDRAKE_COUNT = 20;// " 絶対数は固定している
	public const Int32 MAX_USER_MAIL_COUNT = 50; // あまり多くてもただのデータ圧迫にしかならないので50件に制限

	/// <summary>
	/// A size of 60 keeps every bit index below 64, the width of a long. C# masks a long shift
	/// count to its low six bits, so a size over 64 would make 1L &lt;&lt; index repeat earlier
	/// bits.
	/// </summary>
	public const Int32 CHUNK_SIZE_ILLUST_RECORD_BLOCK = 60;
	public const Int32 CHUNK_SIZE_SD_RECORD_BLOCK = 60;
	public const Int32 CHUNK_SIZE_CHARACTER_RECORD_BLOCK = 60;
	public const Int32 CHUNK_SIZE_ACHIEVEMENT_RECORD_BLOCK = 60;
	public const Int32 CHUNK_SIZE_SHOP_RECORD_RECORD_BLOCK = 60;
	public const Int32 CHUNK_SIZE_ACHIEVEMENT_GROUP_RECORD_BLOCK = 60;

	/// <summary>
	/// The =&gt; syntax makes this a property that builds a new AESKey from the key and salt on
	/// every access.
	/// </summary>
	public static AESKey DEFAULT_AESKEY => new AESKey(
			DEFAULT_AES_ENCRIPT_KEY,
			DEFAULT_AES_ENCRIPT_SALT
		);
	public const string DEFAULT_AES_ENCRIPT_KEY = "<AES_KEY_PLACEHOLDER>";
	public const string DEFAULT_AES_ENCRIPT_SALT = "<AES_SALT_PLACEHOLDER>";


	// ガールワンラブ用定数 ここから ------------- 


	// FCM Topic Label は トピック名から先頭の"/topics/"を除いた文字列
	public const string FCM_TOPIC_PREFIX = "/topics/";
	public const string FCM_TOPIC_GENERAL_NOTICE_LABEL = "GeneralNotice";
	public const string FCM_TOPIC_iOS_NOTICE_LABEL = "iOSNotice";
	public const string FCM_TOPIC_Android_NOTICE_LABEL = "AndroidNotice";

	/// <summary>
	/// Each send key is FCM_TOPIC_PREFIX plus its label, written out literally: "/topics/" +
	/// "GeneralNotice". Renaming a label means editing these strings by hand.
	/// </summary>
	public const string FCM_TOPIC_GENERAL_NOTICE_SEND_KEY = "/topics/GeneralNotice";
	public const string FCM_TOPIC_IOS_NOTICE_SEND_KEY = "/topics/iOSNotice";
	public const string FCM_TOPIC_ANDROID_NOTICE_SEND_KEY = "/topics/AndroidNotice";
	public const string FCM_TOPIC_KR_LANGUAGE_LABEL = "_KR";
	public const string FCM_TOPIC_EN_LANGUAGE_LABEL = "_EN";
	public const string FCM_TOPIC_JP_LANGUAGE_LABEL = "_JP";

	// 言語グループ対応
	public const string FCM_TOPIC_GENERAL_NOTICE_SEND_KEY_KR = "/topics/GeneralNotice_KR";
	public const string FCM_TOPIC_GENERAL_NOTICE_SEND_KEY_JP = "/topics/GeneralNotice_JP";
	public const string FCM_TOPIC_GENERAL_NOTICE_SEND_KEY_EN = "/topics/GeneralNotice_EN";
	public const string FCM_TOPIC_IOS_NOTICE_SEND_KEY_KR = "/topics/iOSNotice_KR";
	public const string FCM_TOPIC_IOS_NOTICE_SEND_KEY_JP = "/topics/iOSNotice_JP";
	public const string FCM_TOPIC_IOS_NOTICE_SEND_KEY_EN = "/topics/iOSNotice_EN";
	public const string FCM_TOPIC_ANDROID_NOTICE_SEND_KEY_KR = "/topics/AndroidNotice_KR";
	public const string FCM_TOPIC_ANDROID_NOTICE_SEND_KEY_JP = "/topics/AndroidNotice_JP";
	public const string FCM_TOPIC_ANDROID_NOTICE_SEND_KEY_EN = "/topics/AndroidNotice_EN";

	public const int MIN_NICK_NAME_LENGTH = 1;
	public const int MAX_NICK_NAME_LENGTH = 18;

	// コレクション用文言
	public class DataStorageLabel {
		public const string ILLUST = "ILLUST";
		public const string SD = "SD";
		public const string CHARACTER = "CHARACTER";
		public const string ACHIEVEMENT = "ACHIEVEMENT";
		public const string ACHIEVEMENT_GROUP = "ACHIEVEMENT_GROUP";
		public const string SHOP_REOCRD = "SHOP_REOCRD";
	}

	public const int MAX_ACCOUNT_ID_LENGTH = 100;
	public const int MIN_ACCOUNT_ID_LENGTH = 4;
	public const int MAX_COUPON_SERIAL_LENGTH = 40;
	public const int MAX_USE_ITEM_COUNT = 3;

	public static class ClientShareEncriptKeys {
		/// <summary>
		/// Each getter builds a new array on every call, so a caller that changes the bytes does
		/// not affect what later callers receive.
		/// </summary>
		static byte[] PACKET_ENCRIPT_XOR_KEY_LIST_1 {
			get {
				return new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
			}
		}

		static byte[] PACKET_ENCRIPT_XOR_KEY_LIST_2 {
			get {
				return new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
			}
		}

		/// <summary>
		/// The two directions draw on separate lists: to-server uses list 1 and to-client uses list
		/// 2.
		/// </summary>
		public static byte[] PACKET_ENCRIPT_XOR_TO_SERVER_KEY_LIST {
			get { return PACKET_ENCRIPT_XOR_KEY_LIST_1; }
		}

		public static byte[] PACKET_DECRIPT_XOR_TO_CLIENT_KEY_LIST {
			get { return PACKET_ENCRIPT_XOR_KEY_LIST_2; }
		}
		// ガルラブ終わり
	}
}
