/*
 * Expands the low chunk_size bits of a long, lowest bit first, either into a string of "_1"/"_0"
 * pairs or by appending 1/0 or true/false to the caller's list, which is never cleared first.
 */
using System;
using System.Collections.Generic;

namespace Petito_Share{
	public static class BitUtilConvert {
		public static string ToString(long value, Int32 chunk_size) {
			// With value 5 and chunk_size 4, bits 0 to 3 are 1,0,1,0, so the result is "_1_0_1_0".
			string ret = "";
			for (int field_index = 0; field_index < chunk_size; field_index++) {
				long field = 1L << field_index;
				if (field == (field & value)) {
					ret += "_1";
				}
				else {
					ret += "_0";
				}
			}
			return ret;
		}

		public static void ToList(ref List<byte> list, long value, Int32 chunk_size) {
			for (int field_index = 0; field_index < chunk_size; field_index++) {
				long field = 1L << field_index;
				if (field == (field & value)) {
					list.Add(1);
				}
				else {
					list.Add(0);
				}
			}
		}

		public static void ToList(ref List<bool> list, long value, Int32 chunk_size) {
			for (int field_index = 0; field_index < chunk_size; field_index++) {
				long field = 1L << field_index;
				if (field == (field & value)) {
					list.Add(true);
				}
				else {
					list.Add(false);
				}
			}
		}
	}
}
