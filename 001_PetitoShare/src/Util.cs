/*
 * Gathers static helpers that hold no shared state: text renderings of numbers and hashes, an
 * email format test, list chunking, character-XOR transforms that undo themselves when run again
 * with the same key, and XML serialization. Only XmlSerializerCache instances keep state, one
 * serializer per root-element name and type. XMLUtil instead builds a new XmlSerializer on every
 * file read or write.
 */
using ShareLib.SharpZipLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

public class Util {
	//------------------

	// 指定された符号なし整数を指定された基数文字列に変換し、
	// 変換された文字列で、文字列全体を置き換えます.
	public static string UInt32ToStringWithBaseString(UInt32 value, string base_string) {
		// Digits come from base_string, lowest first, each one prepended. With value 5 and "01",
		// the remainders 1, 0, 1 give "101". The do-while still emits base_string[0] for a value
		// of 0. An empty base_string makes the modulus divide by zero.
		string result = string.Empty;
		UInt32 base_string_length = Convert.ToUInt32(base_string.Length);

		do {
			result = base_string[Convert.ToInt32(value % base_string_length)] + result;
			value = value / base_string_length;
		}
		while (value != 0);

		return result;
	}

	// 指定された符号なし整数を指定された基数文字列に変換し、
	// 変換された文字列で、文字列全体を置き換えます.
	public static string UInt64ToStringWithBaseString(UInt64 value, string base_string) {
		string result = string.Empty;
		UInt64 base_string_length = Convert.ToUInt64(base_string.Length);

		do {
			// The remainder is always below the string length, so it fits in the Int32 index.
			result = base_string[Convert.ToInt32(value % base_string_length)] + result;
			value = value / base_string_length;
		}
		while (value != 0);

		return result;
	}

	//------------------

	// Email のフォーマットチェック.
	public static Boolean IsValidEmailAddress(string address) {
		return Regex.IsMatch(address, @"^[_a-zA-Z0-9-]+([.+][_a-zA-Z0-9-]+)*@[a-zA-Z0-9-]+(\.[a-zA-Z0-9-]+)*(\.[a-zA-Z]{2,4})$");
	}

	//------------------

	/// <summary>
	/// リストをチャンクサイズ毎に分割したリストを返す
	/// </summary>
	public static List<List<T>> SplitIntoChunks<T>(List<T> list, int chunkSize) {
		if (chunkSize <= 0) {
			throw new ArgumentException("chunkSize must be greater than 0.");
		}
		List<List<T>> retList = new List<List<T>>();
		int index = 0;
		while (index < list.Count) {
			// 7 items with chunkSize 3 give ranges (0,3), (3,3) and (6,1); an empty list gives an
			// empty result.
			int count = list.Count - index > chunkSize ? chunkSize : list.Count - index;
			retList.Add(list.GetRange(index, count));
			index += chunkSize;
		}
		return retList;
	}

	//------------------

	/// <summary>
	/// 現在日付を返す
	/// </summary>
	public static DateTime GetUtcNow() {
		return DateTime.UtcNow;
	}

	//------------------

	public static string SHA256(string source) {
		StringBuilder sb = new StringBuilder();
		using (SHA256 sha256 = SHA256Managed.Create()) {
			Encoding enc = Encoding.UTF8;
			// UTF-8 bytes are hashed and each byte becomes two lowercase hex digits, so the result
			// is always 64 characters.
			Byte[] result = sha256.ComputeHash(enc.GetBytes(source));
			foreach (Byte b in result)
				sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}
	public static string XOR_Shake(string src, char dynamickey) {
		if (src == null)
			return null;

		char[] ret = src.ToCharArray();
		for (int i = 0; i < ret.Length; i++) {
			// XOR with one char is its own inverse, so a second call with the same key returns the
			// original src.
			ret[i] = (char)(ret[i] ^ dynamickey);
		}
		return new string(ret);
	}
	public static string XOR_DynamicShake(string src, char dynamickey) {
		if (src == null)
			return null;

		char[] ret = src.ToCharArray();
		for (int i = 0; i < ret.Length; i++) {
			ret[i] = (char)(ret[i] ^ dynamickey);
			// The key drops by one per char and jumps from 0 to 'ÿ' (255). Starting at 'B', the
			// chars are XORed with 66, 65, 64 and so on. Rerunning with the same starting key
			// restores src.
			--dynamickey;
			if (dynamickey <= '\0') {
				dynamickey = 'ÿ';
			}
		}
		return new string(ret);
	}

	public static string XOR_ShakeWithSringKey(string src, string key) {
		if (src == null)
			return null;

		char[] ret = src.ToCharArray();
		var key_length = key.Length;

		for (int i = 0, key_index = 0; i < ret.Length; i++, key_index++) {
			// The key repeats: key "ab" over five chars gives a, b, a, b, a. A zero-length key
			// throws IndexOutOfRangeException on the first char.
			if (key_length <= key_index) { key_index = 0; }
			ret[i] = (char)(ret[i] ^ key[key_index]);
		}
		return new string(ret);
	}

	//------------------
	//------------------

	public static string ObjectToXmlString(object body) {
		var sb = new StringBuilder();
		var settings = new XmlWriterSettings { Indent = true, Encoding = Encoding.UTF8, OmitXmlDeclaration = true };
		var writer = XmlWriter.Create(sb, settings);

		var ns = new XmlSerializerNamespaces();
		// Mapping the empty prefix to the empty namespace stops the serializer from adding its
		// default xmlns:xsi and xmlns:xsd attributes.
		ns.Add("", "");

		var body_serializer = new XmlSerializer(body.GetType());
		body_serializer.Serialize(writer, body, ns);

		return sb.ToString();
	}

	//------------------

	//------------------

	//------------------



	//=================================================================================

	public class XmlSerializerCache {

		public static string GenerateXmlSerializerName(string element_name, Type serializer_type) {
			// Type.ToString gives the namespace-qualified name, so one element name used with two
			// types yields two entries.
			return element_name + "/" + serializer_type.ToString();
		}

		//================================================================

		public class CachedXmlSerializer {
			string element_name;
			Type serializer_type;
			string unique_name;
			XmlRootAttribute attr;
			XmlSerializer serializer;

			public CachedXmlSerializer(string element_name_, Type serializer_type_) {
				element_name = element_name_;
				serializer_type = serializer_type_;
				unique_name = GenerateXmlSerializerName(element_name, serializer_type);

				// The root element is named element_name with no namespace, in place of the name
				// the type would produce.
				attr = new XmlRootAttribute(element_name);
				attr.Namespace = null;
				attr.IsNullable = false;
				attr.ElementName = element_name;

				serializer = new XmlSerializer(serializer_type, attr);
			}

			public string GetUniqueName() {
				return unique_name;
			}

			public XmlRootAttribute GetXmlAttr() {
				return attr;
			}

			public XmlSerializer GetXmlSerializer() {
				return serializer;
			}
		}
		//================================================================

		Dictionary<string, CachedXmlSerializer> serializer_dic;

		public XmlSerializerCache() {
			serializer_dic = new Dictionary<string, CachedXmlSerializer>();
		}

		/// <summary>
		/// The XmlSerializer(Type, XmlRootAttribute) constructor is not cached by .NET and
		/// generates a new serialization assembly on each call. A miss therefore builds one
		/// serializer and keeps it for every later call with the same pair.
		/// </summary>
		public CachedXmlSerializer Get(string element_name, Type type) {
			string static_identify = GenerateXmlSerializerName(element_name, type);

			if (serializer_dic.ContainsKey(static_identify)) {
				return serializer_dic[static_identify];
			}
			else {
				// 見つからないので、ここで作成
				var serializer = new CachedXmlSerializer(element_name, type);
				serializer_dic[static_identify] = serializer;
				return serializer;
			}
		}
	}

	//=================================================================================

	public class XMLUtil {
		public static void XmlWrite(string file, object data) {
			// 書き込む
			using (StreamWriter sw = new StreamWriter(file)) {
				XmlSerializer xs = new XmlSerializer(data.GetType());
				xs.Serialize(sw, data);
			}
		}

		public static T XmlRead<T>(string file) where T : class {
			object ret = null;

			// A missing file returns null rather than throwing. XML that does not fit T makes
			// Deserialize throw InvalidOperationException.
			if (File.Exists(file)) {
				// 読み込む
				using (StreamReader sr = new StreamReader(file)) {
					XmlSerializer xs = new XmlSerializer(typeof(T));
					ret = xs.Deserialize(sr);
				}
			}

			return (T)ret;
		}
		public static void XmlRead<T>(string file, ref object data) where T : class {
			// A missing file leaves data unchanged, so a value set beforehand remains as the
			// default.
			if (File.Exists(file)) {
				// 読み込む
				using (StreamReader sr = new StreamReader(file)) {
					XmlSerializer xs = new XmlSerializer(typeof(T));
					data = xs.Deserialize(sr);
				}
			}
		}
	}
}
