/*
 * Turns any serializable object into Base64 text through BinaryFormatter and back again. The
 * dictionary-level Serialize and Deserialize run an optional string transform after encoding and
 * before decoding. For text to survive the round trip, the pre-shaker given when reading must undo
 * the post-shaker used when writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


public class BinarySerializer {

	public static string StructureSerialise(object target) {
		// シリアライズ
		using (var ms = new MemoryStream()) {
			var formatter = new BinaryFormatter();
			formatter.Serialize(ms, target);
			ms.Flush();
			ms.Position = 0;
			return Convert.ToBase64String(ms.ToArray());
		}
	}

	public static RESULT_TYPE StructureDeserialise<RESULT_TYPE>(string source) {
		// デシリアライズ
		using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(source))) {
			var formatter = new BinaryFormatter();
			ms.Seek(0, SeekOrigin.Begin);
			// The cast throws InvalidCastException when the stored object is not a RESULT_TYPE.
			return (RESULT_TYPE)formatter.Deserialize(ms);
		}
	}

	public static string Serialize(Dictionary<string, string> dictionary, SerializeShake postShaker) {
		var base64String = StructureSerialise(dictionary);

		// 最後にシェイクかけて返す
		if (postShaker != null) {
			// A lambda over Util.XOR_Shake with one fixed char can serve as both shakers, because
			// XORing twice with the same char restores the text.
			return postShaker(base64String);
		}
		return base64String;
	}

	public static Dictionary<string, string> Deserialize(string src, DeserializeShake preShaker) {
		var base64String = src;

		// 前にシェイク解除して返す
		if (preShaker != null) {
			base64String = preShaker(src);
		}

		return StructureDeserialise<Dictionary<string, string>>(base64String);
	}


	/// <summary>
	/// シリアライズ固有のシェイキング処理をTypeで持ちたかったので、やったけど
	/// クライアントのスタックには積まないので適当に改造してください
	/// </summary>
	public delegate string DeserializeShake(string str);
	public delegate string SerializeShake(string str);


}
