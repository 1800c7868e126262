// Stand-in for SimpleJSON: JSON.Parse and JSONNode look-ups, handed on to System.Text.Json; a missing key reads as an empty string.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument document = JsonDocument.Parse(aJSON)) return new JSONNode(document.RootElement.Clone(), true);
        }
    }

    public class JSONNode
    {
        readonly JsonElement element;
        readonly bool exists;
        internal JSONNode(JsonElement element, bool exists) { this.element = element; this.exists = exists; }

        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement value;
                if (exists && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out value)) return new JSONNode(value, true);
                return new JSONNode(default(JsonElement), false);
            }
        }

        string Value
        {
            get
            {
                if (!exists || element.ValueKind == JsonValueKind.Null) return "";
                return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
            }
        }

        public static implicit operator string(JSONNode d) { return ReferenceEquals(d, null) ? null : d.Value; }
        /// <summary>
        /// A missing key's node compares unequal to null here, since "" is not null; in SimpleJSON,
        /// a node for a missing key equals null.
        /// </summary>
        public static bool operator ==(JSONNode a, string b) { return (string)a == b; }
        public static bool operator !=(JSONNode a, string b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is string s ? Value == s : ReferenceEquals(this, obj); }
        public override int GetHashCode() { return Value.GetHashCode(); }
    }
}
