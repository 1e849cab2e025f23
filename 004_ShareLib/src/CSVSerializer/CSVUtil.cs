/*
 * Low-level CSV text helpers the serializer uses in both directions. They split a document into
 * lines and a line into raw cells while respecting double-quoted sections, join cells with commas,
 * and add or remove the outer quotes and quote doubling around one cell's text.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace ShareLib.CSVSerializer
{
    sealed public class CSVUtil
    {
        public const char CSV_DIVISION_CHAR = ',';
        public const char CSV_LINE_BREAK_CHAR = '\n';
        /// <summary>
        /// Together with CSV_LINE_BREAK_CHAR this lets the splitter treat a lone '\n', a '\r\n'
        /// pair and a lone '\r' each as one line break.
        /// </summary>
        public static readonly char[] CSV_LINE_BREAK_CHAR_WINDOWS = new char[]{ '\r', '\n' };


        static public List<string> ParsingCSVToLineList(string data)
        {
            var csvLineStartIndexList = new List<string>();

            int i = 0;
            // Flips between 0 and 1 on every quote, so an escaped "" inside a quoted field flips
            // twice and leaves the state unchanged; a line break ends a line only while the value
            // is 0.
            int braceCount = 0;
            int start = 0;
            while(i < data.Length)
            { 
                if('"' == data[i])
                {
                    if(0 == braceCount) ++braceCount;
                    else --braceCount;
                }
                else if('\n' == data[i])
                {
                    if(0 == braceCount)
                    {
                        csvLineStartIndexList.Add(data.Substring(start, i - start));
                        start = i + 1;
                    }
                }
                
                else if(CSV_LINE_BREAK_CHAR_WINDOWS[0] == data[i])
                {
                    if((i + 1 < data.Length) && 
                        CSV_LINE_BREAK_CHAR_WINDOWS[1] == data[i + 1])
                    {
                        if(0 == braceCount)
                        {
                            csvLineStartIndexList.Add(data.Substring(start, i - start));
                            start = i + 2;
                            // Skips the '\n' of a '\r\n' pair so it isn't seen again as a second
                            // break.
                            ++i;
                        }
                    }
                    else
                    {
                        if(0 == braceCount)
                        {
                            csvLineStartIndexList.Add(data.Substring(start, i - start));
                            start = i + 1;
                        }
                    }
                }
                ++i;
            }

            // Text after the last break is added only when it is non-empty, so a trailing newline
            // adds no empty line. For example "a\r\nb\n" gives two lines, a and b, while a blank
            // line in the middle yields an empty string.
            if (i > start)
            { 
                csvLineStartIndexList.Add(data.Substring(start, i - start));
            }

            return csvLineStartIndexList;
        }

        static public List<string> ParsingCSVLineToColumeList(string line, int defaultListCapacity = 0, char delimiter = CSV_DIVISION_CHAR)
        {
            var csvColumeStartIndexList = new List<string>(defaultListCapacity);

            int braceCount = 0;
            int start = 0;
            for (int i = 0; i < line.Length; ++i)
            {
                // Quotes stay in the cell text and are removed later by ConvertCSVStringToString;
                // a quoted x,y followed by ,z gives two cells, the first still wrapped in its
                // quotes.
                if(line[i] == '"')
                {
                    if(0 == braceCount) ++braceCount;
                    else --braceCount;
                }
                else if(line[i] == delimiter)
                {
                    if(braceCount == 0)
                    {
                        csvColumeStartIndexList.Add(line.Substring(start, i - start));
                        start = i + 1;
                    }
                }
            }

            // The last cell is added when text remains or any delimiter was seen, so "a,b," gives
            // three cells with an empty last one, while an empty line gives an empty list.
            if(line.Length > start || 0 < csvColumeStartIndexList.Count)
            {
                csvColumeStartIndexList.Add(line.Substring(start));
            }

            return csvColumeStartIndexList;
        }

        static public string MakeCSVRowString(List<string> row)
        {
            if (0 >= row.Count) return string.Empty;
            // A single cell is returned as it is, without a builder.
            if (1 >= row.Count) return row[0];

            var stringBuilder = new StringBuilder(row[0]);

            var count = row.Count;
            {
                for (var i = 1; i < count; ++i)
                {
                    stringBuilder.Append(CSV_DIVISION_CHAR);
                    stringBuilder.Append(row[i]);
                }
            }

            return stringBuilder.ToString();
        }

        static public string ConvertCSVStringToString(string csvString)
        {
            if (0 >= csvString.Length) return csvString;

            var stringBuilder = new StringBuilder(csvString);
            // The outer quotes are removed only when both ends are quotes, and doubled quotes are
            // then collapsed; for example the raw text "x,""y""" becomes x,"y".
            if ('"' == stringBuilder[0] &&
                '"' == stringBuilder[stringBuilder.Length - 1])
            {
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
                stringBuilder.Remove(0, 1);
            }
            stringBuilder.Replace("\"\"", "\"");

            return stringBuilder.ToString();
        }

        static public string ConvertStringToCSVString(string str)
        {
            if (0 >= str.Length) return str;

            var stringBuilder = new StringBuilder(str);

            // Quotes are doubled first, so any quote in the input also triggers the wrapping check
            // below; a"b becomes "a""b", a,b becomes "a,b", and plain ab stays unquoted.
            stringBuilder.Replace("\"", "\"\"");

            for(int i = 0; i < stringBuilder.Length; ++i)
            {
                if(CSV_DIVISION_CHAR == stringBuilder[i] ||
                   CSV_LINE_BREAK_CHAR == stringBuilder[i] || CSV_LINE_BREAK_CHAR_WINDOWS[0] == stringBuilder[i] || '"' == stringBuilder[i])
                {
                    stringBuilder.Insert(0, '"');
                    stringBuilder.Append('"');
                    break;
                }
            }

            return stringBuilder.ToString();
        }
    }
}
