/*
 * Converts between lists or dictionaries of row objects and UTF-8 CSV text on a stream or file.
 * Saving first runs Serialize on a freshly constructed DATA_OBJECT against CSVColumeNameWriter to
 * learn the header and writes that line. It then serializes each element through a new
 * CSVRowWriter sharing the same column infos. Loading splits the whole text into lines, builds
 * column infos from the first line, optionally renamed, and runs Deserializer on a new DATA_OBJECT
 * for each later line through CSVRowReader. The file helpers only resolve the path, open a
 * FileStream and delegate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ShareLib.Log;


namespace ShareLib.CSVSerializer
{
    sealed public class CSVSerializer
    {
        /// <summary>
        /// Maps a header name found in the file to the name the data objects look up; it is applied
        /// once to each header cell before the column infos are built.
        /// </summary>
        public delegate string CustomColumeNameExtractor(string columeName);

        /// <summary>
        /// Derives the dictionary key from an object after it has been fully deserialized.
        /// </summary>
        public delegate KEY_TYPE KeyExtrantorFromDataObject<KEY_TYPE, DATA_OBJECT>(DATA_OBJECT obj);



        public static void Serialize<DATA_OBJECT>(List<DATA_OBJECT> list, Stream steam) where DATA_OBJECT : ICSVRowSerializer, new()
        {
            var writer = new StreamWriter(steam, Encoding.UTF8);

            CSVTableColumeInfos tableColumeInfos = null;
            {
                var columeWriter = new CSVColumeNameWriter();
                {
                    // The header comes from a default-constructed object, not from the list, so an
                    // empty list still writes a header line. Names that an element writes but the
                    // default object did not are dropped, because CSVRowWriter ignores unknown
                    // names.
                    var dataObject = new DATA_OBJECT();
                    dataObject.Serialize(columeWriter);
                }

                tableColumeInfos = columeWriter.CreateTableColumeInfos();
                writer.WriteLine(columeWriter.MakeRowString());
            }

            int i = 0;
            try
            {
                for (i = 0; i < list.Count; ++i)
                {
                    // A new writer for each element keeps cell values from leaking into the next
                    // row.
                    var rowWriter = new CSVRowWriter(tableColumeInfos);
                    list[i].Serialize(rowWriter);
                    writer.WriteLine(rowWriter.MakeRowString());
                }
            }
            catch
            {
                // Logs the index of the failing element, then rethrows the original exception
                // unchanged.
                Logger.Instance.Write(LogTypes.ERROR, 0, i.ToString());
                throw;
            }

            // The writer is flushed but not disposed, because disposing a StreamWriter would also
            // close the caller's stream.
            writer.Flush();
        }

        public static void Serialize<KEY_TYPE, DATA_OBJECT>(Dictionary<KEY_TYPE, DATA_OBJECT> dictionary, Stream steam) where DATA_OBJECT : ICSVRowSerializer, new()
        {
            var writer = new StreamWriter(steam, Encoding.UTF8);

            CSVTableColumeInfos tableColumeInfos = null;
            {
                var columeWriter = new CSVColumeNameWriter();
                {
                    var dataObject = new DATA_OBJECT();
                    dataObject.Serialize(columeWriter);
                }

                tableColumeInfos = columeWriter.CreateTableColumeInfos();
                writer.WriteLine(columeWriter.MakeRowString());
            }

            // Only the values are written; the keys are not stored in the file, so loading has to
            // rebuild them with a KeyExtrantorFromDataObject.
            foreach (var it in dictionary)
            {
                var rowWriter = new CSVRowWriter(tableColumeInfos);
                it.Value.Serialize(rowWriter);
                writer.WriteLine(rowWriter.MakeRowString());
            }

            writer.Flush();
        }

        public static List<DATA_OBJECT> Deserialize<DATA_OBJECT>(Stream stream, CustomColumeNameExtractor columeNameExtractor = null) where DATA_OBJECT : ICSVRowSerializer, new()
        {
            var reader = new StreamReader(stream, Encoding.UTF8);

            // The whole stream is read into memory before it is split into lines.
            var csvLineList = CSVUtil.ParsingCSVToLineList(reader.ReadToEnd());
            // Zero lines, or a header alone, means there are no data rows, so the result is empty.
            if (1 >= csvLineList.Count) return new List<DATA_OBJECT>();

            // Header cells are used as parsed, without removing CSV quotes.
            var csvColumeNameList = CSVUtil.ParsingCSVLineToColumeList(csvLineList[0]);
            if(null != columeNameExtractor)
            {
                for (int i = 0, count = csvColumeNameList.Count; i < count; ++i)
                {
                    csvColumeNameList[i] = columeNameExtractor(csvColumeNameList[i]);
                }
            }

            var csvColumeInfos = new CSVTableColumeInfos(csvColumeNameList);
            var columeCount = csvColumeInfos.GetColumeCount();

            // The capacity is the number of data lines; for example 11 lines give room for 10
            // objects.
            var dataObjectList = new List<DATA_OBJECT>(csvLineList.Count - 1);

            var stringBuilder = new StringBuilder(); 
            try
            {
                for (int i = 1; i < csvLineList.Count; ++i)
                { 
                    // Context is written before each row and cleared after it succeeds, so on
                    // failure the builder holds only the failing row's type name and its line
                    // position, counting the header as row 0.
                    stringBuilder.AppendFormat("name : {0} row: {1} ", typeof(DATA_OBJECT).Name, i);

                    // The column count is only a capacity hint; a row may still hold more or fewer
                    // cells than the header.
                    var row = CSVUtil.ParsingCSVLineToColumeList(csvLineList[i], columeCount);
                    var rowReader = new CSVRowReader(csvColumeInfos, row);

                    var dataObject = new DATA_OBJECT();
                    dataObject.Deserializer(rowReader);
                    dataObjectList.Add(dataObject);
                    stringBuilder.Clear();
                }
            }
            catch(Exception ex)
            {
                stringBuilder.AppendFormat(" excetion Message : {0} ", ex.Message);
                Logger.Instance.Write(LogTypes.ERROR, 0, stringBuilder.ToString());
                throw;
            }

            return dataObjectList;
        }

        public static Dictionary<KEY_TYPE, DATA_OBJECT> Deserialize<KEY_TYPE, DATA_OBJECT>(Stream stream, KeyExtrantorFromDataObject<KEY_TYPE, DATA_OBJECT> keyExtractor, CustomColumeNameExtractor columeNameExtractor = null) 
            where DATA_OBJECT : ICSVRowSerializer, new()
        {
            var reader = new StreamReader(stream, Encoding.UTF8);

            var csvLineList = CSVUtil.ParsingCSVToLineList(reader.ReadToEnd());
            if (1 >= csvLineList.Count) return new Dictionary<KEY_TYPE, DATA_OBJECT>();

            var csvColumeNameList = CSVUtil.ParsingCSVLineToColumeList(csvLineList[0]);
            if(null != columeNameExtractor)
            {
                for (int i = 0, count = csvColumeNameList.Count; i < count; ++i)
                {
                    csvColumeNameList[i] = columeNameExtractor(csvColumeNameList[i]);
                }
            }

            var csvColumeInfos = new CSVTableColumeInfos(csvColumeNameList);
            var columeCount = csvColumeInfos.GetColumeCount();

            var dataObjectList = new Dictionary<KEY_TYPE, DATA_OBJECT>(csvLineList.Count - 1);
            for (int i = 1; i < csvLineList.Count; ++i)
            {
                var row = CSVUtil.ParsingCSVLineToColumeList(csvLineList[i], columeCount);
                var rowReader = new CSVRowReader(csvColumeInfos, row);

                var dataObject = new DATA_OBJECT();
                dataObject.Deserializer(rowReader);

                var key = keyExtractor(dataObject);
                // Dictionary.Add throws ArgumentException when two rows produce the same key;
                // unlike the list version, this method logs nothing before the exception
                // propagates.
                dataObjectList.Add(key, dataObject);
            }

            return dataObjectList;
        }

        public static List<DATA_OBJECT> LoadFile<DATA_OBJECT>(RelocateResourcePath resourcePathRelocator, string filePath, CustomColumeNameExtractor extractor) where DATA_OBJECT : ICSVRowSerializer, new()
        {
            // With a null relocator, filePath is used as given.
            if(null != resourcePathRelocator)
                filePath = resourcePathRelocator.ConvertRelocatePath(filePath);

            List<DATA_OBJECT> list = null;
            // FileMode.Open requires an existing file. The using block closes the file after
            // parsing, including when parsing throws.
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                list = Deserialize<DATA_OBJECT>(stream, extractor);
            }
            return list;
        }

        public static Dictionary<KEY_TYPE, DATA_OBJECT> LoadFile<KEY_TYPE, DATA_OBJECT>(
            RelocateResourcePath resourcePathRelocator, 
            string filePath, 
            KeyExtrantorFromDataObject<KEY_TYPE, DATA_OBJECT> keyExtractor, 
            CustomColumeNameExtractor extractor) 
            where DATA_OBJECT : ICSVRowSerializer, new()
        {
            if(null != resourcePathRelocator)
                filePath = resourcePathRelocator.ConvertRelocatePath(filePath);

            Dictionary<KEY_TYPE, DATA_OBJECT> dictionary = null;
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                dictionary = Deserialize<KEY_TYPE, DATA_OBJECT>(stream, keyExtractor, extractor);
            }
            
            return dictionary;
        }

        public static void SaveFile<DATA_OBJECT>(RelocateResourcePath resourcePathRelocator, string filePath, List<DATA_OBJECT> list) where DATA_OBJECT : ICSVRowSerializer, new()
        {
            if(null != resourcePathRelocator)
                filePath = resourcePathRelocator.ConvertRelocatePath(filePath);

            // FileMode.Create replaces any existing file content.
            using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                Serialize(list, stream);
            }
        }

        public static void SaveFile<KEY_TYPE, DATA_OBJECT>(RelocateResourcePath resourcePathRelocator,  string filePath, Dictionary<KEY_TYPE, DATA_OBJECT> dictionary) where DATA_OBJECT : ICSVRowSerializer, new()
        {
            if(null != resourcePathRelocator)
                filePath = resourcePathRelocator.ConvertRelocatePath(filePath);

            using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                Serialize(dictionary, stream);
            }
        }   
    }
}
