/*
 * Parses hex colour strings such as "FF8800" or "FF880080" into Unity Colors; StringColor starts
 * from opaque black and hands off to FromString.
 */
using UnityEngine;
using System;

namespace OwlCodeExtensions
{
	public static class OwlColorExtensions{
		public static Color StringColor(string color_string) {
			Color c = new Color(0f, 0f, 0f, 1f);
			c = c.FromString (color_string);
			return c;
		}

		public static Color FromString(this Color first, string color_string) {
			// Six digits set RGB and keep the existing alpha; eight also set alpha. Each pair is
			// read in base 16 and divided by 255, e.g. "80" gives 128/255 ≈ 0.502.
			if (color_string.Length == 6) {
				first.r = Convert.ToInt32(color_string.Substring(0, 2), 16) / 255f;
				first.g = Convert.ToInt32(color_string.Substring(2, 2), 16) / 255f;
				first.b = Convert.ToInt32(color_string.Substring(4, 2), 16) / 255f;
			} else if(color_string.Length == 8){
				first.r = Convert.ToInt32(color_string.Substring(0, 2), 16) / 255f;
				first.g = Convert.ToInt32(color_string.Substring(2, 2), 16) / 255f;
				first.b = Convert.ToInt32(color_string.Substring(4, 2), 16) / 255f;
				first.a = Convert.ToInt32(color_string.Substring(6, 2), 16) / 255f;
			} else {
				// Any other length throws, so a leading '#' is rejected.
				throw new Exception ("invalid_colour string:"+color_string);
			}
			return first;
		}
	}
}
