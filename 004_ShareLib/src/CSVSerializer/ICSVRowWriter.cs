/*
 * Abstract surface that a data object's Serialize method writes through. Both the column-name pass
 * and the value-writing row pass implement it, so one Serialize routine yields both the header and
 * each row.
 */
using System;


namespace ShareLib.CSVSerializer
{
    public abstract class ICSVRowWriter
    {
        public abstract int GetColumeCount();
        public abstract string GetColumeName(int index);
        public abstract int GetColumeIndex(string name);

        public abstract string MakeRowString();

        public abstract bool Write(string name, string value);
        public abstract bool Write(string name, int value);
        public abstract bool Write(string name, long value);
        public abstract bool Write(string name, double value);
        public abstract bool Write(string name, TimeSpan value);
        public abstract bool Write(string name, bool value);
        /// <summary>
        /// Declared only as struct and IConvertible, so implementations check for an enum at run
        /// time.
        /// </summary>
        public abstract bool WriteEnum<ENUM_TYPE>(string name, ENUM_TYPE value) where ENUM_TYPE : struct, IConvertible;
        public abstract bool Write(string name, ICSVColumeCustomSerializer value);
        /// <summary>
        /// Turns a custom object into cell text through writedString; CSVRowWriter quotes that text
        /// and does not use the returned bool.
        /// </summary>
        public delegate bool CUSTOM_OBJECT_WRITER<in CUSTOM_OBJECT>(CUSTOM_OBJECT customObject, out string writedString);
        public abstract bool Write<OBJECT_TYPE>(string name, OBJECT_TYPE customObject, CUSTOM_OBJECT_WRITER<OBJECT_TYPE> customObjectWriter);
    }
}
