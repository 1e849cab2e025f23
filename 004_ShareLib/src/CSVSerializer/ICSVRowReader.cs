/*
 * Declares the contract a CSV row reader must meet: column metadata queries plus Read overloads
 * that fill a ref or out argument from one cell. Each cell can be addressed by column index or by
 * column name. The metadata methods have the same signatures as CSVTableColumeInfos. Typed reads
 * cover string, Int32, Int64, Double, TimeSpan, Boolean and enums, and custom objects go through a
 * serializer object or a caller-supplied delegate. Every typed read returns a Boolean; only the
 * two plain string reads with no default return void.
 */
using System;

namespace ShareLib.CSVSerializer
{
    public abstract class ICSVRowReader
    {
        /// <summary>
        /// Receives the cell text and updates the object passed by ref, returning a Boolean.
        /// </summary>
        public delegate Boolean CUSTOM_OBJECT_READER<CUSTOM_OBJECT>(ref CUSTOM_OBJECT customObject, String valueString);
        /// <summary>
        /// Variant that must assign the object through out, for types built whole from the text
        /// rather than updated in place.
        /// </summary>
        public delegate Boolean CUSTOM_IMMUTABLE_OBJECT_READER<CUSTOM_OBJECT>(out CUSTOM_OBJECT customObject, String valueString);

        public abstract int GetColumeCount();
        public abstract string GetColumeName(int index);
        public abstract int GetColumeIndex(string name);

        public abstract void Read(Int32 index, ref String value);
        public abstract void Read(String name, ref String value);

        public abstract Boolean Read(Int32 index, ref String value, String defautValue);
        public abstract Boolean Read(String name, ref String value, String defautValue);
        /// <summary>
        /// Omitting the default passes null, which is distinct from any real value such as 0, so an
        /// implementation can tell "no default given" apart from a default of zero.
        /// </summary>
        public abstract Boolean Read(Int32 index, ref Int32 value, Int32? defautValue = default(Int32?));
        public abstract Boolean Read(String name, ref Int32 value, Int32? defautValue = default(Int32?));

        public abstract Boolean Read(Int32 index, ref Int64 value, Int64? defautValue = default(Int64?));
        public abstract Boolean Read(String name, ref Int64 value, Int64? defautValue = default(Int64?));
        public abstract Boolean Read(Int32 index, ref Double value, Double? defautValue = default(Double?));
        public abstract Boolean Read(String name, ref Double value, Double? defautValue = default(Double?));

        public abstract Boolean Read(Int32 index, ref TimeSpan value, TimeSpan? defautValue = default(TimeSpan?));
        public abstract Boolean Read(String name, ref TimeSpan value, TimeSpan? defautValue = default(TimeSpan?));

        public abstract Boolean Read(Int32 index, ref Boolean value, Boolean? defautValue = default(Boolean?));
        public abstract Boolean Read(String name, ref Boolean value, Boolean? defautValue = default(Boolean?));

        // FYI : http://stackoverflow.com/questions/1693193/why-cant-i-specify-an-enum-type-as-a-generic-type-constraint
        public abstract Boolean ReadEnum<ENUM_TYPE>(Int32 index, ref ENUM_TYPE value, ENUM_TYPE? defaultValue = default(ENUM_TYPE?))
            where ENUM_TYPE : struct, IConvertible;
        /// <summary>
        /// Like the index overload above, the struct, IConvertible constraint admits any
        /// convertible value type, so Int32 or Double satisfy it at compile time as well as enums.
        /// </summary>
        public abstract Boolean ReadEnum<ENUM_TYPE>(String name, ref ENUM_TYPE value, ENUM_TYPE? defaultValue = default(ENUM_TYPE?))
            where ENUM_TYPE : struct, IConvertible;

        /// <summary>
        /// Takes the destination as an ICSVColumeCustomSerializer instance rather than a ref
        /// variable.
        /// </summary>
        public abstract Boolean Read(Int32 index, ICSVColumeCustomSerializer value, Boolean useDefault = false);
        public abstract Boolean Read(String name, ICSVColumeCustomSerializer value, Boolean useDefault = false);

        /// <summary>
        /// The delegate-driven custom-object reads exist only in name-based form; the delegate type
        /// chooses between updating via ref and creating via out.
        /// </summary>
        public abstract Boolean Read<OBJECT_TYPE>(String name, ref OBJECT_TYPE customObject, CUSTOM_OBJECT_READER<OBJECT_TYPE> customObjectReader, Boolean useDefault = false);
        public abstract Boolean Read<OBJECT_TYPE>(String name, out OBJECT_TYPE customObject, CUSTOM_IMMUTABLE_OBJECT_READER<OBJECT_TYPE> customObjectReader, Boolean useDefault = false);
    }
}
