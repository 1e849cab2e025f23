/*
 * Converts a string dictionary to indented XML text and back, optionally passing the text through
 * a caller-supplied transform after writing or before reading. Serialize copies each pair into a
 * list of Node objects and serializes that list; Deserialize parses the same list shape and
 * rebuilds the dictionary.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

    public class StreamSerializer
    {
        public delegate string SerializeShake(string str);
        public delegate string DeserializeShake(string str);

        public static string Serialize(Dictionary<string, string> dictionary, SerializeShake postShaker)
        {
            var builder = new StringBuilder();
            var settings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = Encoding.UTF8,
                OmitXmlDeclaration = true
            };

            var writer = XmlWriter.Create(builder, settings);
            var ns = new XmlSerializerNamespaces();
            // The empty prefix and namespace pair stops XmlSerializer from adding its default xsi
            // and xsd namespace declarations to the root element.
            ns.Add("", "");

            var list = new List<Node>();
            foreach (KeyValuePair<string, string> pair in dictionary)
            {
                var node = new Node();
                node.Key = pair.Key;
                node.Value = pair.Value;
                list.Add(node);
            }

            var serializer = new XmlSerializer(typeof(List<Node>));
            serializer.Serialize(writer, list, ns);
            var encodeStr = builder.ToString();


            // With no transform, the raw XML string is returned.
            if (postShaker != null)
            {
                return postShaker(encodeStr);
            }
            else
            {
                return encodeStr;
            }
        }

        public static Dictionary<string, string> Deserialize(string src, DeserializeShake preShaker)
        {
            var str = src;
            if (preShaker != null)
            {
                // For a round trip, this transform must undo whatever the postShaker given to
                // Serialize applied.
                str = preShaker(str);
            }

            List<Node> list = null;
            var dictionary = new Dictionary<string, string>();

            var serializer = new XmlSerializer(typeof(List<Node>));
            var reader = System.Xml.XmlReader.Create(new System.IO.StringReader(str));
            list = (List<Node>)serializer.Deserialize(reader);

            foreach (Node node in list)
            {
                // Indexer assignment means a duplicate key keeps its last value instead of
                // throwing.
                dictionary[node.Key] = node.Value;
            }

            return dictionary;
        }
    }
