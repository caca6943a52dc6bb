// A small replacement for the SimpleJSON library's node classes (JSONNode, JSONClass, JSONArray,
// JSONData), which no registry here serves. It holds only the members that GSDK calls and is
// compiled into the GSDK assembly beside src/SimpleJSON. Bare tokens (numbers, true, false) are
// kept as their text; a missing key or index gives a node that compares equal to null and that
// becomes that key of its object when a value is set on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public abstract class JSONNode
	{
		public virtual JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(null, aKey); }
			set { }
		}

		public virtual JSONNode this[int aIndex]
		{
			get { return new JSONLazyCreator(null, null); }
		}

		// The string form of an object or an array is its JSON text.
		public virtual string Value
		{
			get { return ToString(); }
		}

		public int AsInt
		{
			get {
				int v;
				int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
				return v;
			}
			set { Set(value.ToString(CultureInfo.InvariantCulture), JSONBinaryTag.IntValue); }
		}

		public bool AsBool
		{
			get {
				bool v;
				bool.TryParse(Value, out v);
				return v;
			}
			set { Set(value ? "true" : "false", JSONBinaryTag.BoolValue); }
		}

		public double AsDouble
		{
			get {
				double v;
				double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
				return v;
			}
		}

		public float AsFloat
		{
			set { Set(value.ToString(CultureInfo.InvariantCulture), JSONBinaryTag.FloatValue); }
		}

		public virtual void Remove(string aKey)
		{
		}

		// Sets a typed value; only value nodes and missing keys of an object take one.
		internal virtual void Set(string aText, JSONBinaryTag aTag)
		{
		}

		internal virtual void Add(string aKey, JSONNode aItem)
		{
		}

		public static implicit operator JSONNode(string s)
		{
			return new JSONData(s);
		}

		public static implicit operator string(JSONNode d)
		{
			return d == null ? null : d.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null)
				return (object)a == null || a is JSONLazyCreator;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Empty text gives null; malformed text throws FormatException.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			int i = 0;
			return string.IsNullOrEmpty(aJSON) ? null : ParseElement(aJSON, ref i);
		}

		private static JSONNode ParseElement(string s, ref int i)
		{
			SkipSpace(s, ref i);
			if (i >= s.Length)
				return null;
			char open = s[i];
			if (open == '"')
				return new JSONData(ParseString(s, ref i));
			if (open == '{' || open == '[') {
				JSONNode container = open == '{' ? (JSONNode)new JSONClass() : new JSONArray();
				char close = open == '{' ? '}' : ']';
				i++;
				SkipSpace(s, ref i);
				if (i < s.Length && s[i] == close) {
					i++;
					return container;
				}
				char next;
				do {
					string key = null;
					if (open == '{') {
						SkipSpace(s, ref i);
						key = ParseString(s, ref i);
						SkipSpace(s, ref i);
						Expect(s, ref i, ':');
					}
					container.Add(key, ParseElement(s, ref i));
					SkipSpace(s, ref i);
					next = i < s.Length ? s[i] : close;
					if (next == ',')
						i++;
				} while (next == ',');
				Expect(s, ref i, close);
				return container;
			}
			int start = i;
			while (i < s.Length && ",:]}".IndexOf(s[i]) < 0 && !char.IsWhiteSpace(s[i]))
				i++;
			string token = s.Substring(start, i - start);
			if (token.Length == 0)
				throw new FormatException(string.Format("JSON: unexpected '{0}' at {1}", s[i], i));
			return new JSONData(token, token == "true" || token == "false" ? JSONBinaryTag.BoolValue : JSONBinaryTag.DoubleValue);
		}

		private static string ParseString(string s, ref int i)
		{
			Expect(s, ref i, '"');
			var sb = new StringBuilder();
			while (i < s.Length && s[i] != '"') {
				char c = s[i++];
				if (c == '\\' && i < s.Length) {
					c = s[i++];
					switch (c) {
					case 'b': c = '\b'; break;
					case 'f': c = '\f'; break;
					case 'n': c = '\n'; break;
					case 'r': c = '\r'; break;
					case 't': c = '\t'; break;
					case 'u':
						c = (char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
						i += 4;
						break;
					}
				}
				sb.Append(c);
			}
			Expect(s, ref i, '"');
			return sb.ToString();
		}

		private static void SkipSpace(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i]))
				i++;
		}

		private static void Expect(string s, ref int i, char c)
		{
			if (i >= s.Length || s[i] != c)
				throw new FormatException(string.Format("JSON: expected '{0}' at {1}", c, i));
			i++;
		}

		internal static string Quote(string s)
		{
			var sb = new StringBuilder("\"");
			foreach (char c in s) {
				switch (c) {
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ')
						sb.Append("\\u").Append(((int)c).ToString("x4"));
					else
						sb.Append(c);
					break;
				}
			}
			return sb.Append('"').ToString();
		}
	}

	public class JSONClass : JSONNode
	{
		// Keys stay in the order they were first set.
		private readonly List<KeyValuePair<string, JSONNode>> m_Dict = new List<KeyValuePair<string, JSONNode>>();

		public override JSONNode this[string aKey]
		{
			get {
				int index = m_Dict.FindIndex(p => p.Key == aKey);
				return index < 0 ? new JSONLazyCreator(this, aKey) : m_Dict[index].Value;
			}
			set {
				int index = m_Dict.FindIndex(p => p.Key == aKey);
				if (index < 0)
					m_Dict.Add(new KeyValuePair<string, JSONNode>(aKey, value));
				else
					m_Dict[index] = new KeyValuePair<string, JSONNode>(aKey, value);
			}
		}

		public override void Remove(string aKey)
		{
			m_Dict.RemoveAll(p => p.Key == aKey);
		}

		internal override void Add(string aKey, JSONNode aItem)
		{
			this[aKey] = aItem;
		}

		public override string ToString()
		{
			var parts = m_Dict.ConvertAll(p => Quote(p.Key) + ":" + p.Value.ToString());
			return "{" + string.Join(",", parts) + "}";
		}
	}

	public class JSONArray : JSONNode
	{
		private readonly List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get { return aIndex >= 0 && aIndex < m_List.Count ? m_List[aIndex] : new JSONLazyCreator(null, null); }
		}

		internal override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add(aItem);
		}

		public override string ToString()
		{
			return "[" + string.Join(",", m_List.ConvertAll(n => n.ToString())) + "]";
		}
	}

	public class JSONData : JSONNode
	{
		private string m_Data;
		// Value is a string; the other tags are written as they stand, as JSON numbers or booleans.
		private JSONBinaryTag Tag;

		public JSONData(string aData) : this(aData, JSONBinaryTag.Value)
		{
		}

		internal JSONData(string aData, JSONBinaryTag aTag)
		{
			Set(aData, aTag);
		}

		public override string Value
		{
			get { return m_Data; }
		}

		internal override void Set(string aText, JSONBinaryTag aTag)
		{
			m_Data = aText;
			Tag = aTag;
		}

		public override string ToString()
		{
			if (Tag != JSONBinaryTag.Value)
				return m_Data;
			return m_Data == null ? "null" : Quote(m_Data);
		}
	}

	// What a missing key or index gives: it compares equal to null, and a value set on it
	// becomes that key of its object.
	internal class JSONLazyCreator : JSONNode
	{
		private readonly JSONNode m_Parent;
		private readonly string m_Key;

		public JSONLazyCreator(JSONNode aParent, string aKey)
		{
			m_Parent = aParent;
			m_Key = aKey;
		}

		public override string Value
		{
			get { return null; }
		}

		internal override void Set(string aText, JSONBinaryTag aTag)
		{
			if (m_Parent != null)
				m_Parent.Add(m_Key, new JSONData(aText, aTag));
		}
	}
}
