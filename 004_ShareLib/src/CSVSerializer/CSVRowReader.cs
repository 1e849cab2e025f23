/*
 * Gives a data object typed access to one parsed CSV data row, looking up cells by position or by
 * header name through the shared CSVTableColumeInfos. Cells arrive as raw field text. String and
 * custom reads strip CSV quoting with CSVUtil.ConvertCSVStringToString, while numeric, bool,
 * TimeSpan and enum reads parse the raw text directly. A cell counts as missing when its column is
 * absent from the header or lies beyond the end of a short row; the typed reads then throw, or
 * store the supplied default and return false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Globalization;


namespace ShareLib.CSVSerializer
{
    sealed public class CSVRowReader : ICSVRowReader
    {
        private readonly CSVTableColumeInfos m_CSVColumeInfos;
        /// <summary>
        /// Raw cell strings of this row in header order; this can be shorter than the header when
        /// the line had fewer fields.
        /// </summary>
        private readonly List<string> m_Row;


        /// <summary>
        /// The column infos are shared by every row of one table, while row is this line's own
        /// field list; both references are stored as given.
        /// </summary>
        public CSVRowReader(
            CSVTableColumeInfos csvColumeInfos, 
            List<string> row
            )
        {
            m_CSVColumeInfos = csvColumeInfos;
            m_Row = row;
        }


        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override int GetColumeCount()
        {
            return m_CSVColumeInfos.GetColumeCount();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override string GetColumeName(int index)
        {
            return m_CSVColumeInfos.GetColumeName(index);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override int GetColumeIndex(string name)
        {
            return m_CSVColumeInfos.GetColumeIndex(name);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool ReadImpl(int index, ref string value)
        {
            // Only the upper bound is checked, so the trailing columns of a row with fewer cells
            // than the header report as missing instead of throwing.
            if (m_Row.Count <= index) return false;

            value = m_Row[index];
            return true;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool ReadImpl(string name, ref string value)
        {
            // GetColumeIndex is negative for a name not in the header, so an unknown name and a
            // cell past the end of a short row both come back as false.
            var index = m_CSVColumeInfos.GetColumeIndex(name);
            if (0 > index || m_Row.Count <= index) return false;

            value = m_Row[index];
            return true;
        }

        /// <summary>
        /// In this overload a missing cell throws, since there is no default to fall back on.
        /// </summary>
        public override void Read(int index, ref string value)
        {
            if (false == ReadImpl(index, ref value))
                throw new Exception(string.Format("CSVRowReader.Read, can not found colume, index : {0}", index));
             
            // Quoting is removed only after the cell is found; for example the raw cell "x,""y"""
            // becomes x,"y".
            value = CSVUtil.ConvertCSVStringToString(value);
        }

        public override void Read(string name, ref string value)
        {
            if (false == ReadImpl(name, ref value))
                throw new Exception(string.Format("CSVRowReader.Read, can not found colume, name : {0}", name));

            value = CSVUtil.ConvertCSVStringToString(value);
        }

        /// <summary>
        /// Here a missing cell is not an error: value receives defautValue, and the false result
        /// tells the caller the default was used.
        /// </summary>
        public override bool Read(int index, ref string value, string defautValue)
        {
            if (false == ReadImpl(index, ref value))
            {
                value = defautValue;
                return false;
            }
            value = CSVUtil.ConvertCSVStringToString(value);
            return true;
        }

        public override bool Read(string name, ref string value, string defautValue)
        {
            if (false == ReadImpl(name, ref value))
            {
                value = defautValue;
                return false;
            }
            value = CSVUtil.ConvertCSVStringToString(value);
            return true;
        }

        /// <summary>
        /// With defaultValue null a missing cell throws; otherwise the default is stored and false
        /// returned. A cell that exists but is empty is not missing, so int.Parse receives an empty
        /// string and throws FormatException.
        /// </summary>
        public override bool Read(int index, ref int value, int? defaultValue = null)
        {
            var temp = string.Empty;
            if (false == ReadImpl(index, ref temp))
            {
                if (!defaultValue.HasValue)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, index : {0}", index));

                value = defaultValue.Value;
                return false;
            }

            // int.Parse without a format provider follows the current culture, and the raw cell is
            // parsed without unquoting.
            value = int.Parse(temp);
            return true;
        }

        public override bool Read(string name, ref int value, int? defaultValue = null)
        {
            var temp = string.Empty;
            if (false == ReadImpl(name, ref temp))
            {
                if(!defaultValue.HasValue)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, name : {0}", name));

                value = defaultValue.Value;
                return false;
            }

            value = int.Parse(temp);
            return true;
        }

        public override bool Read(int index, ref long value, long? defaultValue = null)
        {
            var temp = string.Empty;
            if (false == ReadImpl(index, ref temp))
            {
                if(!defaultValue.HasValue)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, index : {0}", index));

                value = defaultValue.Value;
                return false;
            }

            // Follows the same rules as the int overload: raw cell text, current culture, and an
            // empty but present cell throws.
            value = long.Parse(temp);
            return true;
        }

        public override bool Read(string name, ref long value, long? defaultValue = null)
        {
            var temp = string.Empty;
            if (false == ReadImpl(name, ref temp))
            {
                if(!defaultValue.HasValue)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, name : {0}", name));

                value = defaultValue.Value;
                return false;
            }

            value = long.Parse(temp);
            return true;
        }

        public override bool Read(int index, ref double value, double? defaultValue = null)
        {
            var temp = string.Empty;
            if (false == ReadImpl(index, ref temp))
            {
                if(!defaultValue.HasValue)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, index : {0}", index));

                value = defaultValue.Value;
                return false;
            }

            // The invariant culture matches CSVRowWriter's double formatting, so "1.5" reads back
            // as 1.5 even where the current culture uses a comma as decimal separator.
            value = double.Parse(temp, CultureInfo.InvariantCulture);
            return true;
        }

        public override bool Read(string name, ref double value, double? defaultValue = null)
        {
            var temp = string.Empty;
            if (false == ReadImpl(name, ref temp))
            {
                if(!defaultValue.HasValue)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, name : {0}", name));

                value = defaultValue.Value;
                return false;
            }

            value = double.Parse(temp, CultureInfo.InvariantCulture);
            return true;
        }

        public override bool Read(int index, ref TimeSpan value, TimeSpan? defaultValue = null)
        {
            var temp = string.Empty;
            // The literal text "null" counts as a missing cell, so it yields the default or throws
            // instead of reaching ParseExact.
            if (false == ReadImpl(index, ref temp) || 
                "null" == temp)
            {
                if(!defaultValue.HasValue)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, index : {0}", index));

                value = defaultValue.Value;
                return false;
            }
            // The "c" constant format is the one CSVRowWriter writes; for example "1.02:03:04" is
            // one day, two hours, three minutes and four seconds.
            value = TimeSpan.ParseExact(temp, "c", null);
            return true;
        }

        public override bool Read(string name, ref TimeSpan value, TimeSpan? defaultValue = null)
        {
            var temp = string.Empty;
            if (false == ReadImpl(name, ref temp) ||
                "null" == temp)
            {
                if(!defaultValue.HasValue)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, name : {0}", name));

                value = defaultValue.Value;
                return false;
            }
            
            value = TimeSpan.ParseExact(temp, "c", null);
            return true;
        }

        /// <summary>
        /// defaultValue has no default value in this overload, so callers must pass null explicitly
        /// to make a missing cell throw.
        /// </summary>
        public override bool Read(int index, ref bool value, bool? defaultValue)
        {
            var temp = string.Empty;
            if (false == ReadImpl(index, ref temp) || 
                "null" == temp)
            {
                if(!defaultValue.HasValue)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, index : {0}", index));

                value = defaultValue.Value;
                return false;
            }
            
            // Matching ignores case after ToLower, so "TRUE", "Yes" and "1" all give true; any
            // other text throws. CSVRowWriter itself writes "1" or "0".
            temp = temp.ToLower();
            if ("1" == temp) { value = true; }
            else if("0" == temp) { value = false; }
            else if("yes" == temp) { value = true; }
            else if("no" == temp) { value = false; }
            else if("true" == temp) { value = true; }
            else if("false" == temp) { value = false; }
            else
                throw new Exception(string.Format("CSVRowReader.Read, wrong bool type value, index : {0}, value : {1}", index, temp));

            return true;
        }

        public override bool Read(string name, ref bool value, bool? defaultValue)
        {
            var temp = string.Empty;
            if (false == ReadImpl(name, ref temp) ||
                "null" == temp)
            {
                if(!defaultValue.HasValue)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, name : {0}", name));

                value = defaultValue.Value;
                return false;
            }
            
            temp = temp.ToLower();
            // Besides the words the by-index overload accepts, this by-name overload also takes
            // the single letters "y" and "n".
            if ("1" == temp) { value = true; }
            else if("0" == temp) { value = false; }
            else if("yes" == temp) { value = true; }
            else if("no" == temp) { value = false; }
            else if("true" == temp) { value = true; }
            else if("false" == temp) { value = false; }
            else if("y" == temp) { value = true; }
            else if("n" == temp) { value = false; }
            else
                throw new Exception(string.Format("CSVRowReader.Read, wrong bool type value, name : {0}, value : {1}", name, temp));

            return true;
        }

        public override bool ReadEnum<ENUM_TYPE>(int index, ref ENUM_TYPE value, ENUM_TYPE? defaultValue = null)
        {
            // The enum check runs before any cell is read, so a non-enum type argument throws even
            // when the cell is missing.
            if (!typeof(ENUM_TYPE).IsEnum) 
            {
                throw new System.ArgumentException("CSVRowReader.ReadEnum,  ENUM_TYPE must be an enumerated type");
            }

            var temp = string.Empty;
            if (false == ReadImpl(index, ref temp))
            {
                if(!defaultValue.HasValue)
                    throw new Exception(string.Format("CSVRowReader.ReadEnum, can not found colume, index : {0}", index));

                value = defaultValue.Value;
                return false;
            }

            // Enum.Parse with ignoreCase true reads back the upper-case names CSVRowWriter writes,
            // e.g. "RED" for a member named Red. It also accepts numeric text, throws
            // ArgumentException for an unknown name, and receives the cell without unquoting.
            value = (ENUM_TYPE)Enum.Parse(typeof(ENUM_TYPE), temp, true);
            return true;
        }

        public override bool ReadEnum<ENUM_TYPE>(string name, ref ENUM_TYPE value, ENUM_TYPE? defaultValue = null)
        {
            if (!typeof(ENUM_TYPE).IsEnum) 
            {
                throw new System.ArgumentException("CSVRowReader.ReadEnum,  ENUM_TYPE must be an enumerated type");
            }

            var temp = string.Empty;
            if (false == ReadImpl(name, ref temp))
            {
                if(!defaultValue.HasValue)
                    throw new Exception(string.Format("CSVRowReader.ReadEnum, can not found colume, name : {0}", name));

                value = defaultValue.Value;
                return false;
            }

            value = (ENUM_TYPE)Enum.Parse(typeof(ENUM_TYPE), temp, true);
            return true;
        }

        /// <summary>
        /// Custom cells are unquoted before reaching the serializer, which mirrors CSVRowWriter
        /// quoting the serializer's output. With useDefault true, a missing cell returns false and
        /// leaves the serializer untouched.
        /// </summary>
        public override bool Read(int index, ICSVColumeCustomSerializer columeSerializer, bool useDefault = false)
        {
            var temp = string.Empty;
            if (false == ReadImpl(index, ref temp))
            {
                if (!useDefault)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, index : {0}", index));

                return false;
            }
            temp = CSVUtil.ConvertCSVStringToString(temp);
            columeSerializer.Read(temp);
            return true;
        }

        public override bool Read(string name, ICSVColumeCustomSerializer columeSerializer, bool useDefault = false)
        {
            var temp = string.Empty;
            if (false == ReadImpl(name, ref temp))
            {
                if(false == useDefault)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, name : {0}", name));

                return false;
            }
            temp = CSVUtil.ConvertCSVStringToString(temp);
            columeSerializer.Read(temp);
            return true;
        }

        /// <summary>
        /// The delegate fills the existing customObject by reference; when the cell is missing and
        /// useDefault is true, customObject keeps whatever it already held.
        /// </summary>
        public override bool Read<OBJECT_TYPE>(string name, ref OBJECT_TYPE customObject, CUSTOM_OBJECT_READER<OBJECT_TYPE> customObjectReader, bool useDefault = false)
        {
            var temp = string.Empty;
            if (false == ReadImpl(name, ref temp))
            {
                if(false == useDefault)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, name : {0}", name));

                return false;
            }
            temp = CSVUtil.ConvertCSVStringToString(temp);
            customObjectReader(ref customObject, temp);
            return true;
        }

        /// <summary>
        /// customObject is an out parameter and must be assigned on every path, so a missing cell
        /// with useDefault true yields default(OBJECT_TYPE), which is null for reference types.
        /// </summary>
        public override bool Read<OBJECT_TYPE>(string name, out OBJECT_TYPE customObject, CUSTOM_IMMUTABLE_OBJECT_READER<OBJECT_TYPE> customObjectReader, bool useDefault = false)
        {
            var temp = string.Empty;
            if (false == ReadImpl(name, ref temp))
            {
                if(false == useDefault)
                    throw new Exception(string.Format("CSVRowReader.Read, can not found colume, name : {0}", name));

                customObject = default(OBJECT_TYPE);
                return false;
            }
            temp = CSVUtil.ConvertCSVStringToString(temp);
            customObjectReader(out customObject, temp);
            return true;
        }
    }
}
