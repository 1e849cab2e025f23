// Stand-in for SimpleJSON (JSON.Parse, JSONNode[key], JSONNode.Value), handing on to
// System.Text.Json. A missing key gives a node whose Value is empty, as in SimpleJSON.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }
    }

    public class JSONNode
    {
        readonly JsonNode node;

        internal JSONNode(JsonNode node)
        {
            this.node = node;
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JsonObject obj = node as JsonObject;
                JsonNode child;
                if (obj != null && obj.TryGetPropertyValue(aKey, out child))
                {
                    return new JSONNode(child);
                }
                return new JSONNode(null);
            }
        }

        public string Value
        {
            get
            {
                JsonValue value = node as JsonValue;
                // A JSON null gives an empty string here, as does an object or an array;
                // SimpleJSON gives "null" for a JSON null.
                if (value == null)
                {
                    return string.Empty;
                }
                if (value.GetValueKind() == JsonValueKind.String)
                {
                    return value.GetValue<string>();
                }
                return value.ToJsonString();
            }
        }

        public override string ToString()
        {
            return node == null ? string.Empty : node.ToJsonString();
        }
    }
}
