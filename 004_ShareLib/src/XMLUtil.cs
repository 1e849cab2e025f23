/*
 * Saves an object to an XML file and loads one back with XmlSerializer. Each short overload passes
 * a null RelocateResourcePath to the fuller overload, which runs the path through
 * ConvertRelocatePath only when a relocator is given. The two readers differ on a missing file:
 * the generic-return form throws, while the ref form leaves the caller's value untouched, so a
 * default can stay in place.
 */
using System;
using System.Runtime.CompilerServices; // for AggressiveInlining
using System.Xml.Serialization;
using System.IO;

namespace ShareLib
{
    public class XMLUtil
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void XmlWrite(string file, object data)
        {
            XmlWrite((RelocateResourcePath)null, file, data);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T XmlRead<T>(string file) where T : new()
        {
            return XmlRead<T>((RelocateResourcePath)null, file);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void XmlRead<T>(string file, ref object data)
        {
            XmlRead<T>((RelocateResourcePath)null, file, ref data);
        }



        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void XmlWrite(RelocateResourcePath relocatePath, string file, object data)
        {
            if (relocatePath != null) file = relocatePath.ConvertRelocatePath(file);

            // A StreamWriter opened on a path replaces any existing file, so each write rewrites
            // the whole document.
            using (StreamWriter changed = new StreamWriter(file))
            {
                // The serializer is built from the runtime type of data, not a declared type, so a
                // derived object is written with its own members; a null data throws here.
                XmlSerializer xs = new XmlSerializer(data.GetType());
                xs.Serialize(changed, data);

                changed.Close();
                changed.Dispose();
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T XmlRead<T>(RelocateResourcePath relocatePath, string file) where T : new()
        {
            if (relocatePath != null) file = relocatePath.ConvertRelocatePath(file);

            if (File.Exists(file) == false)
            {
                throw new Exception(string.Format("XMLUtil.XmlRead, not exist file : {0}", file));
            }

            object data = new object();

            using (StreamReader changed = new StreamReader(file))
            {
                // Deserializes as T, so the root element must match what XmlSerializer expects for
                // T; the boxed result is cast back to T on return.
                XmlSerializer xs = new XmlSerializer(typeof(T));
                data = xs.Deserialize(changed);

                changed.Close();
                changed.Dispose();
            }

            return (T)data;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void XmlRead<T>(RelocateResourcePath relocatePath, string file, ref object data)
        {
            if (relocatePath != null) file = relocatePath.ConvertRelocatePath(file);

            if (File.Exists(file))
            {
                using (StreamReader changed = new StreamReader(file))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(T));
                    data = xs.Deserialize(changed);

                    changed.Close();
                    changed.Dispose();
                }
            }
        }
    }
}
