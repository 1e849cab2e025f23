/*
 * Loads a delimited text file into a DataTable whose columns come from the first line and whose
 * rows come from the rest, parsed through CSVUtil. Any failure, including a missing file, is
 * rethrown as one Exception naming the path, with the original kept as the inner exception.
 */
using System;

using System.IO;

using System.Data;

namespace ShareLib.CSVSerializer
{
    public class TextFieldRader
    {
        public static DataTable GetDataTableFromCSVFile(string path, char delimiter = ',')
        {
            DataTable dt = new DataTable();
            try
            {
                using (StreamReader sr = new StreamReader(path))
                {
                    if (!sr.EndOfStream)
                    {
                        string headerLine = sr.ReadLine();
                        // The header is cut with a plain Split, so every delimiter character
                        // starts a new column name, and a repeated name makes Columns.Add throw
                        // DuplicateNameException.
                        string[] header = headerLine.Split(delimiter);
                        foreach (string item in header)
                        {
                            DataColumn col = new DataColumn(item);
                            col.AllowDBNull = true;
                            dt.Columns.Add(col);
                        }
                    }

                    // Data lines come from whatever follows the header; an empty file adds no
                    // columns and passes an empty string here.
                    foreach (string line in CSVUtil.ParsingCSVToLineList(sr.ReadToEnd()))
                    {
                        string[] rows = CSVUtil.ParsingCSVLineToColumeList(line, 0, delimiter).ConvertAll(CSVUtil.ConvertCSVStringToString).ToArray();

                        for (int i = 0, length = rows.Length; i < length; ++i)
                        {
                            // An empty field becomes null, which Rows.Add stores as the column
                            // default, DBNull unless changed, which is why AllowDBNull is set
                            // above.
                            if ("" == rows[i])
                            {
                                rows[i] = null;
                            }
                        }
                        // A row with more fields than columns makes Rows.Add throw, and fewer
                        // fields leave the remaining columns at their default.
                        dt.Rows.Add(rows);
                    }
                }
            }
            catch(Exception e)
            {
                throw new Exception($"TextFieldRader.GetDataTableFromCSVFile, cannot parsing from csv file : {path}, Message : {e.Message}", e);
            }

            return dt;
        }
    }
}
