using System;

namespace Petito_Share {
	public class ShareUserGameDataFormatException : Exception {
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="message"></param>
		public ShareUserGameDataFormatException(string message)
			: base(message) {
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public ShareUserGameDataFormatException(string message, Exception innerException)
			: base(message, innerException) {
		}
	}
}
