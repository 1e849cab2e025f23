/*
 * Adds a Concat extension that joins an array with any number of others into one new array.
 */
using UnityEngine;
using System;

namespace OwlCodeExtensions
{
	public static class OwlArrayExtensions {
		public static T[] Concat<T>(this T[] first, params T[][] arrays) {

			int size = first.Length;
			foreach(T[] array in arrays) {
				size+= array.Length;
			}
			T[] final = new T[size];

			// size is reused as the write offset; e.g. lengths 2 and 3 put the second array at
			// index 2.
			size = first.Length;
			Array.Copy(first,0,final,0,first.Length);
	
			foreach(T[] array in arrays) {
				Array.Copy(array,0,final,size,array.Length);
				size += array.Length;
			}
			return final;
		}
	}
}
