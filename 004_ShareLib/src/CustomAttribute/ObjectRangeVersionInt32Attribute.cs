/*
 * Attribute for classes and structs that records an Int32 minimum and maximum version, stored
 * exactly as passed and read back through properties. A type can carry at most one, and subclasses
 * do not inherit it.
 */
using System;

namespace ShareLib.CustomAttribute
{
    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ObjectRangeVersionInt32Attribute : Attribute
	{
        private readonly Int32 m_MinVersion;
        private readonly Int32 m_MaxVersion;

        public ObjectRangeVersionInt32Attribute(Int32 minVersion, Int32 maxVersion)
        {
            m_MinVersion = minVersion;
            m_MaxVersion = maxVersion;
        }

        public Int32 MinVersion { get { return m_MinVersion; } }
        public Int32 MaxVersion { get { return m_MaxVersion; } }
	}
}
