/*
 * Attribute carrying one Int32 version per class or struct, with a helper that reads it from a
 * type through AttributeUtil.
 */
using System;

namespace ShareLib.CustomAttribute
{
    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ObjectVersionInt32Attribute : Attribute
	{
		public readonly Int32 Version;

		public ObjectVersionInt32Attribute(Int32 version)
		{
			this.Version = version;
		}

        /// <summary>
        /// Throws InvalidOperationException when OBJECT_TYPE lacks the attribute; because Inherited
        /// is false, an attribute on a base class is not found.
        /// </summary>
        public static Int32 GetVersion<OBJECT_TYPE>()
        {
            ObjectVersionInt32Attribute attribute = AttributeUtil.GetAttribte< OBJECT_TYPE, ObjectVersionInt32Attribute>();
            return attribute.Version;
        }
	}
}
