// Stands in for the SimpleJSON library: a small JSON tree; parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public abstract class JSONNode
    {
        protected static readonly CultureInfo CI = CultureInfo.InvariantCulture;

        /// <summary>
        /// Nodes without children give a new JSONNull here; SimpleJSON's base indexer returns null
        /// instead.
        /// </summary>
        public virtual JSONNode this[string key] { get { return new JSONNull(); } set { } }
        public virtual JSONNode this[int index] { get { return new JSONNull(); } set { } }
        public virtual int Count { get { return 0; } }
        public virtual void Add(JSONNode node) { }

        // Raw text: a string's own value, a number's invariant text, "null" for a null or missing node
        // (which converts to a null string).
        public virtual string Value { get { return ToString(); } }
        public virtual bool IsNull { get { return false; } }
        public JSONArray AsArray { get { return this as JSONArray; } }
        public JSONObject AsObject { get { return this as JSONObject; } }

        public virtual double AsDouble
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CI, out d) ? d : 0;
            }
        }
        public int AsInt { get { return (int)AsDouble; } }
        public float AsFloat { get { return (float)AsDouble; } }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        internal abstract void Write(StringBuilder sb);

        public static JSONNode Parse(string text)
        {
            // Parsing goes through JsonDocument.Parse, so text that System.Text.Json rejects
            // throws a JsonException. SimpleJSON parses with its own hand-written reader, which
            // does not follow the same rules.
            using (JsonDocument doc = JsonDocument.Parse(text))
            {
                return From(doc.RootElement);
            }
        }

        private static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONObject o = new JSONObject();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        o[p.Name] = From(p.Value);
                    }
                    return o;
                case JsonValueKind.Array:
                    JSONArray a = new JSONArray();
                    foreach (JsonElement c in e.EnumerateArray())
                    {
                        a.Add(From(c));
                    }
                    return a;
                case JsonValueKind.String: return new JSONString(e.GetString());
                case JsonValueKind.Number: return new JSONNumber(e.GetDouble());
                case JsonValueKind.True: return new JSONBool(true);
                case JsonValueKind.False: return new JSONBool(false);
                default: return new JSONNull();
            }
        }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        // A missing or null node equals null.
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool an = a is null || a.IsNull;
            bool bn = b is null || (b is JSONNode n && n.IsNull);
            return an && bn;
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static implicit operator JSONNode(string s) { return s == null ? new JSONNull() : new JSONString(s); }
        public static implicit operator JSONNode(int n) { return new JSONNumber(n); }
        public static implicit operator JSONNode(uint n) { return new JSONNumber(n); }
        // Through the float's shortest text, so 19.6f is written as 19.6 and reads back exactly.
        public static implicit operator JSONNode(float n) { return new JSONNumber(double.Parse(n.ToString("R", CI), CI)); }

        public static implicit operator string(JSONNode n) { return n is null || n.IsNull ? null : n.Value; }
        public static implicit operator int(JSONNode n) { return n is null ? 0 : n.AsInt; }
        public static implicit operator uint(JSONNode n) { return n is null ? 0 : (uint)n.AsDouble; }
        public static implicit operator float(JSONNode n) { return n is null ? 0 : n.AsFloat; }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> list = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            // An index out of range gives a JSONNull whose setter does nothing, so writes through
            // it are lost. SimpleJSON returns a lazy creator there instead.
            get { return index >= 0 && index < list.Count ? list[index] : new JSONNull(); }
            set
            {
                if (value is null) value = new JSONNull();
                if (index >= 0 && index < list.Count) list[index] = value;
                else list.Add(value);
            }
        }
        public override int Count { get { return list.Count; } }
        public override void Add(JSONNode node) { list.Add(node is null ? new JSONNull() : node); }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0) sb.Append(',');
                list[i].Write(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONObject : JSONNode
    {
        private readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            // A missing key gives a fresh JSONNull whose indexer setter does nothing, so
            // obj["a"]["b"] = x on a missing "a" is dropped. SimpleJSON instead returns a lazy
            // creator that adds the nested object to its parent on assignment.
            get { JSONNode n; return dict.TryGetValue(key, out n) ? n : new JSONNull(); }
            set { dict[key] = value is null ? new JSONNull() : value; }
        }
        public override int Count { get { return dict.Count; } }
        public override void Add(JSONNode node) { this[Count.ToString(CI)] = node; }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (KeyValuePair<string, JSONNode> kv in dict)
            {
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, kv.Key);
                sb.Append(':');
                kv.Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONString : JSONNode
    {
        private readonly string value;
        public JSONString(string value) { this.value = value; }
        public override string Value { get { return value; } }
        internal override void Write(StringBuilder sb) { WriteString(sb, value); }
    }

    public class JSONNumber : JSONNode
    {
        private readonly double value;
        public JSONNumber(double value) { this.value = value; }
        public override string Value { get { return value.ToString("R", CI); } }
        public override double AsDouble { get { return value; } }
        internal override void Write(StringBuilder sb) { sb.Append(Value); }
    }

    public class JSONBool : JSONNode
    {
        private readonly bool value;
        public JSONBool(bool value) { this.value = value; }
        public override string Value { get { return value ? "true" : "false"; } }
        public override double AsDouble { get { return value ? 1 : 0; } }
        internal override void Write(StringBuilder sb) { sb.Append(Value); }
    }

    // Also what a missing key or index returns, so it equals null.
    public class JSONNull : JSONNode
    {
        public override bool IsNull { get { return true; } }
        public override string Value { get { return "null"; } }
        internal override void Write(StringBuilder sb) { sb.Append("null"); }
    }
}
