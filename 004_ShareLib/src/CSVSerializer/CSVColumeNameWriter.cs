/*
 * Records a CSV table's column layout by running a data object's normal Serialize routine against
 * this writer. The writer ignores every value and appends only each written name, in call order.
 * The collected names become the header row through MakeRowString, and the shared
 * CSVTableColumeInfos through CreateTableColumeInfos, which CSVRowWriter and CSVRowReader use to
 * map names to positions. Writing a name twice throws, so each column appears once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace ShareLib.CSVSerializer
{
    sealed public class CSVColumeNameWriter : ICSVRowWriter
    {
        /// <summary>
        /// Column names in the order the Write calls arrived; a name's position here is its column
        /// index in every row.
        /// </summary>
        private List<string> m_ColumeNameList;


        public CSVColumeNameWriter()
        {
            m_ColumeNameList = new List<string>();
        }

        
        public CSVTableColumeInfos CreateTableColumeInfos()
        {
            return new CSVTableColumeInfos(m_ColumeNameList);
        }

        public override int GetColumeCount()
        {
            return m_ColumeNameList.Count;
        }

        public override string GetColumeName(int index)
        {
            return m_ColumeNameList[index];
        }

        public override int GetColumeIndex(string name)
        {
            // FindIndex gives -1 when the name was never written.
            return m_ColumeNameList.FindIndex(columeName => name == columeName);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool WriteImpl(string name)
        {
            // A repeated name throws ArgumentException rather than returning false, because
            // GetColumeIndex would only ever find the first of two equal names.
            if (-1 != m_ColumeNameList.FindIndex(columeName => columeName == name))
                throw new System.ArgumentException(string.Format("CSVColumeNameWriter.WriteImpl, duplicated colume name : {0}", name));

            m_ColumeNameList.Add(name);
            return true;
        }

        public override string MakeRowString()
        {
            // Names are joined with commas as given, without the quoting that cell values get from
            // ConvertStringToCSVString.
            return CSVUtil.MakeCSVRowString(m_ColumeNameList);
        }

        public override bool Write(string name, string value)
        {
            return WriteImpl(name);
        }

        public override bool Write(string name, int value)
        {
            return WriteImpl(name);
        }

        public override bool Write(string name, long value)
        {
            return WriteImpl(name);
        }

        public override bool Write(string name, double value)
        {
            return WriteImpl(name);
        }

        public override bool Write(string name, TimeSpan value)
        {
            return WriteImpl(name);
        }

        public override bool Write(string name, bool value)
        {
            return WriteImpl(name);
        }

        public override bool WriteEnum<ENUM_TYPE> (string name, ENUM_TYPE value)
        {
            // The generic constraint on the base method admits any struct implementing
            // IConvertible, such as int, so the enum requirement is checked at run time even
            // though the value is unused.
            if (!typeof(ENUM_TYPE).IsEnum) 
            {
                throw new ArgumentException("CSVRowWriter.WriteEnum,  ENUM_TYPE must be an enumerated type");
            }

            return WriteImpl(name);
        }

        public override bool Write(string name, ICSVColumeCustomSerializer columeSerializer)
        {
            return WriteImpl(name);
        }

        public override bool Write<OBJECT_TYPE>(string name, OBJECT_TYPE customObject, CUSTOM_OBJECT_WRITER<OBJECT_TYPE> customObjectWriter)
        {
            return WriteImpl(name);
        }
    }
}
