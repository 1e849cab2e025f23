using System;

namespace Petito_Share {
	public class Petito_Exception : Exception {
		/// <summary>
		/// エクセプション番号.
		/// </summary>
		public int ErrorNumber;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="number"></param>
		public Petito_Exception(string message, int number)
			: base(message) {
			ErrorNumber = number;
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="number"></param>
		/// <param name="exception"></param>
		public Petito_Exception(string message, int number, Exception exception)
			: base(message, exception) {
			ErrorNumber = number;
		}
	} //class Petito_Exception
} //namespace Petito_Share
