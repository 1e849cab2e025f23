/*
 * Fetches the single attribute of a given type from a class or struct. It throws
 * InvalidOperationException naming both types when the attribute is absent or cannot be cast.
 */
using System;
using ShareLib.Cache;

namespace ShareLib.CustomAttribute
{
    public class AttributeUtil
    {
        public static ATTRIBUTE_TYPE GetAttribte<OBJECT_TYPE, ATTRIBUTE_TYPE>()
            where ATTRIBUTE_TYPE : Attribute
        {
            // Attribute.GetCustomAttribute returns null when none is found and throws
            // AmbiguousMatchException when more than one matches.
            var objectAttribute = Attribute.GetCustomAttribute(StaticType<OBJECT_TYPE>.ObjectType, StaticType<ATTRIBUTE_TYPE>.ObjectType);

            if (null == objectAttribute)
                throw new InvalidOperationException(string.Format("AttributeUtil.GetAttribte, not exist attribute, object : {0}, attribute : {1}", StaticType<OBJECT_TYPE>.ObjectName
                , StaticType<ATTRIBUTE_TYPE>.ObjectName));

            ATTRIBUTE_TYPE attribute = objectAttribute as ATTRIBUTE_TYPE;

            if (null == attribute)
                throw new InvalidOperationException(string.Format("AttributeUtil.GetAttribte, type cast failed : {0}, attribute : {1}", StaticType<OBJECT_TYPE>.ObjectName
                , StaticType<ATTRIBUTE_TYPE>.ObjectName));

            return attribute;
        }
    }
}
