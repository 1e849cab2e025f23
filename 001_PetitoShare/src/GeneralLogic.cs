/*
 * Passes a string to SharpZip's StringToStringZip or StringZipToString and adds no logic of its
 * own.
 */
using ShareLib.SharpZipLib;

public static class GeneralLogic {

	// ------------------------

	public static string ReceiptTokenEncoder(string str) {
		return SharpZip.StringToStringZip(str);
	}

	public static string ReceiptTokenAppleDecoder(string str) {
		return SharpZip.StringZipToString(str);
	}
}
