/*
 * Static helpers that check whether a file exists, build paths under the streaming-assets and
 * persistent-data folders, and serialize an XmlDocument to a string. Each path helper logs the
 * path it returns. ReprAttribute tags a field with a representation string, which its ToString
 * returns.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;

namespace MiveVel
{
    public static class SystemUtils
    {
        #region FilePath

        public static bool IsExistFile(string FilePath)
        {
            return File.Exists(FilePath);
        }


        public static string StreamingPathForPlatform(string filename)
        {
            string path = Application.streamingAssetsPath.Path_Combine(filename);
            Debug.Log("SystemUtils.streamingPathForPlatform : " + path);
            return path;
        }

        public static string FilePathForPlatform(string filename)
        {
            Debug.Log("SystemUtils.FilePathForPlatform intro.  file name : " + filename);
            string path = Path.Combine(Application.persistentDataPath, filename);
            Debug.Log("SystemUtils.FilePathForPlatform : " + path);
            return path;
        }

        /// <summary>
        /// Logs and then delegates to FilePathForPlatform, so this method also resolves under
        /// persistentDataPath.
        /// </summary>
        public static string FilePathForUnityEditor(string filename)
        {
            Debug.Log("SystemUtils.FilePathForPlatform intro.  file name : " + filename);
            return FilePathForPlatform(filename);
        }

        #endregion


        [AttributeUsage(AttributeTargets.Field)]
        public class ReprAttribute : Attribute
        {
            public string Representation;
            public ReprAttribute(string val)
            {
                this.Representation = val;
            }

            public override string ToString()
            {
                return Representation;
            }
        }

        #region XmlToString
        public static string XmlToString(XmlDocument xmlData)
        {
            // Flushing the XmlWriter before reading the StringWriter's buffer matters, because
            // output still held in the writer would otherwise be missing from the string.
            using (StringWriter sw = new StringWriter())
            using (XmlWriter xw = XmlWriter.Create(sw))
            {
                xmlData.WriteTo(xw);
                xw.Flush();
                return sw.GetStringBuilder().ToString();
            }
        }

        #endregion

    }
}
