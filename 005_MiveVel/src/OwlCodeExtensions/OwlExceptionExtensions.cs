/*
 * Builds a tagged message from a type's full name, e.g. "#OwlException# System.String.msg".
 */
using UnityEngine;
using System;

namespace OwlCodeExtensions
{
	public static class OwlExceptionExtensions{
		public static string ExceptionMessage(this Type T,string message) {
			return String.Format("#OwlException# {0}.{1}",T.FullName,message);
		}
	}
}
