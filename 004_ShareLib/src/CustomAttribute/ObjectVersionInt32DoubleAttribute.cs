/*
 * Attribute pairing an Int32 version with a Double version on a class or struct. A type can carry
 * at most one, subclasses do not inherit it, and both values are exposed through read-only
 * properties.
 */
using System;

namespace ShareLib.CustomAttribute
{
    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ObjectVersionInt32DoubleAttribute : Attribute
	{
		readonly Int32 m_VersionInt32;
		readonly Double m_VersionDouble;

        public ObjectVersionInt32DoubleAttribute(Int32 versionInt32, Double versionDouble)
		{
			this.m_VersionInt32 = versionInt32;
			this.m_VersionDouble = versionDouble;
		}

        public Int32 VersionInteger { get { return m_VersionInt32; } }
        public Double VersionDouble { get { return m_VersionDouble; } }
	}
}
