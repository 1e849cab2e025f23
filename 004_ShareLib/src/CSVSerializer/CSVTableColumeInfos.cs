/*
 * Wraps a list of column names so callers can get the column count, the name at a position, or the
 * position of a name. The list passed in is held by reference, not copied.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ShareLib.CSVSerializer
{
    public sealed class CSVTableColumeInfos
    {
        readonly List<string> m_ColumeNameList;

        public CSVTableColumeInfos(List<string> columeNameList)
        {
            m_ColumeNameList = columeNameList;
        }

        public int GetColumeCount() { return m_ColumeNameList.Count; }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string GetColumeName(int index) { return m_ColumeNameList[index]; }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int GetColumeIndex(string name) { return m_ColumeNameList.FindIndex(element => element == name); }
    }
}
