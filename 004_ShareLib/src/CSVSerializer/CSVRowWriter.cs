/*
 * Builds the text of one CSV data row from a data object's Serialize calls. Each typed Write
 * converts its value into cell text in the form CSVRowReader parses back, looks up the column
 * position by name in the shared CSVTableColumeInfos, and stores the text there. MakeRowString
 * then joins the cells with commas. A write to a name absent from the header returns false and
 * changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Globalization;


namespace ShareLib.CSVSerializer
{
    sealed public class CSVRowWriter : ICSVRowWriter
    {
        private readonly CSVTableColumeInfos m_CSVColumeInfos;
        private List<string> m_Row;


        public CSVRowWriter(CSVTableColumeInfos csvColumeInfos)
        {
            m_CSVColumeInfos = csvColumeInfos;
            // Every cell starts as an empty string, so columns the object never writes still
            // produce an empty field and later cells keep their positions; with three columns and
            // only the last written as 5, the row is ",,5".
            m_Row = new List<string>(csvColumeInfos.GetColumeCount());

            for (int i = 0, count = csvColumeInfos.GetColumeCount(); i < count; ++i)
            {
                m_Row.Add(string.Empty);
            }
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
        private bool WriteImpl(string name, string value)
        {
            var index = GetColumeIndex(name);
            // An unknown name is reported only through the false return value; no exception is
            // raised.
            if (0 > index) return false;

            m_Row[index] = value;
            return true;
        }

        public override string MakeRowString()
        {
            return CSVUtil.MakeCSVRowString(m_Row);
        }

        public override bool Write(string name, string value)
        {
            // Text containing a comma, line break or quote is quoted and its quotes doubled so
            // that it stays one cell.
            var temp = CSVUtil.ConvertStringToCSVString(value);
            return WriteImpl(name, temp);
        }

        public override bool Write(string name, int value)
        {
            return WriteImpl(name, value.ToString());
        }

        public override bool Write(string name, long value)
        {
            return WriteImpl(name, value.ToString());
        }

        public override bool Write(string name, double value)
        {
            // The invariant culture always uses '.' as the decimal separator, which can't collide
            // with the comma delimiter and matches the reader's invariant parse.
            return WriteImpl(name, value.ToString(CultureInfo.InvariantCulture));
        }

        public override bool Write(string name, TimeSpan value)
        {
            // The "c" format, e.g. "1.02:03:04", is the exact format the reader's ParseExact
            // expects.
            return WriteImpl(name, value.ToString("c"));
        }

        public override bool Write(string name, bool value)
        {
            // Booleans are stored as "1" or "0", and the reader's bool parsing accepts both.
            return WriteImpl(name, value ? "1" : "0");
        }

        public override bool WriteEnum<ENUM_TYPE> (string name, ENUM_TYPE value)
        {
            if (!typeof(ENUM_TYPE).IsEnum) 
            {
                throw new ArgumentException("CSVRowWriter.WriteEnum,  ENUM_TYPE must be an enumerated type");
            }

            // The name is upper-cased, e.g. Red becomes "RED"; the reader parses it back ignoring
            // case.
            var temp = value.ToString().ToUpper();
            return WriteImpl(name, temp);
        }

        public override bool Write(string name, ICSVColumeCustomSerializer columeSerializer)
        {
            // The serializer's output goes through the same quoting as plain strings, so commas or
            // line breaks inside it don't split the row.
            columeSerializer.Write(out var temp);
            var temp2 = CSVUtil.ConvertStringToCSVString(temp);
            return WriteImpl(name, temp2);
        }

        public override bool Write<OBJECT_TYPE>(string name, OBJECT_TYPE customObject, CUSTOM_OBJECT_WRITER<OBJECT_TYPE> customObjectWriter)
        {
            customObjectWriter(customObject, out var temp);
            var temp2 = CSVUtil.ConvertStringToCSVString(temp);
            return WriteImpl(name, temp2);
        }
    }
}
