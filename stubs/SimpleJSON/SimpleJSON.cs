// Stand-in for the SimpleJSON library: a small JSON tree (object, array, value) with parse and print.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[string key] { get { return null; } set { } }
		public virtual JSONNode this[int index] { get { return null; } }
		public virtual int Count { get { return 0; } }
		public virtual string Value { get { return string.Empty; } }
		public virtual void Add(string key, JSONNode item) { }
		public void Add(JSONNode item) { Add(string.Empty, item); }
		public int AsInt { get { return (int)AsFloat; } }
		public float AsFloat { get { float v; float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v); return v; } }
		public JSONObject AsObject { get { return this as JSONObject; } }
		public JSONArray AsArray { get { return this as JSONArray; } }
		public string ToString(int indent) { StringBuilder sb = new StringBuilder(); Write(sb, indent, 0); return sb.ToString(); }
		internal virtual void Write(StringBuilder sb, int indent, int depth) { }

		internal static void Line(StringBuilder sb, int indent, int depth)
		{
			if (indent > 0) sb.Append('\n').Append(' ', indent * depth);
		}

		public static JSONNode Parse(string text)
		{
			int i = 0;
			return ParseValue(text, ref i);
		}

		static void Skip(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
		}

		static JSONNode ParseValue(string s, ref int i)
		{
			Skip(s, ref i);
			char c = s[i];
			if (c == '{' || c == '[')
			{
				JSONNode node = c == '{' ? (JSONNode)new JSONObject() : new JSONArray();
				i++;
				Skip(s, ref i);
				if (s[i] == '}' || s[i] == ']') { i++; return node; }
				while (true)
				{
					string key = null;
					if (c == '{')
					{
						Skip(s, ref i);
						key = ParseString(s, ref i);
						Skip(s, ref i);
						i++; // ':'
					}
					node.Add(key, ParseValue(s, ref i));
					Skip(s, ref i);
					if (s[i++] != ',') return node;
				}
			}
			if (c == '"') return new JSONData(ParseString(s, ref i));
			int start = i;
			while (i < s.Length && ",}] \t\r\n".IndexOf(s[i]) < 0) i++;
			return new JSONData(s.Substring(start, i - start), false);
		}

		static string ParseString(string s, ref int i)
		{
			StringBuilder sb = new StringBuilder();
			for (i++; s[i] != '"'; i++)
			{
				char c = s[i];
				if (c == '\\')
				{
					c = s[++i];
					int k = "bfnrt".IndexOf(c);
					if (k >= 0) c = "\b\f\n\r\t"[k];
					else if (c == 'u') { c = (char)int.Parse(s.Substring(i + 1, 4), NumberStyles.HexNumber); i += 4; }
				}
				sb.Append(c);
			}
			i++;
			return sb.ToString();
		}

		internal static void Quote(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				int k = "\b\f\n\r\t\"\\".IndexOf(c);
				if (k >= 0) sb.Append('\\').Append("bfnrt\"\\"[k]);
				else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
				else sb.Append(c);
			}
			sb.Append('"');
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string text) { return JSONNode.Parse(text); }
	}

	public class JSONObject : JSONNode
	{
		Dictionary<string, JSONNode> _items = new Dictionary<string, JSONNode>();
		public override JSONNode this[string key]
		{
			// A missing key gives null here, unlike SimpleJSON, whose object indexer returns a
			// lazy-creator node; chaining another lookup onto that null throws
			// NullReferenceException.
			get { JSONNode node; _items.TryGetValue(key, out node); return node; }
			set { _items[key] = value; }
		}
		public override int Count { get { return _items.Count; } }
		public IEnumerable<string> Keys { get { return _items.Keys; } }
		public override void Add(string key, JSONNode item) { _items[key] = item; }

		internal override void Write(StringBuilder sb, int indent, int depth)
		{
			sb.Append('{');
			string sep = string.Empty;
			foreach (KeyValuePair<string, JSONNode> item in _items)
			{
				sb.Append(sep);
				Line(sb, indent, depth + 1);
				Quote(sb, item.Key);
				sb.Append(':');
				item.Value.Write(sb, indent, depth + 1);
				sep = ",";
			}
			if (_items.Count > 0) Line(sb, indent, depth);
			sb.Append('}');
		}
	}

	public class JSONArray : JSONNode
	{
		List<JSONNode> _items = new List<JSONNode>();
		/// <summary>
		/// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the list here,
		/// while SimpleJSON's array indexer returns a lazy-creator node instead.
		/// </summary>
		public override JSONNode this[int index] { get { return _items[index]; } }
		public override int Count { get { return _items.Count; } }
		public override void Add(string key, JSONNode item) { _items.Add(item); }

		internal override void Write(StringBuilder sb, int indent, int depth)
		{
			sb.Append('[');
			for (int i = 0; i < _items.Count; i++)
			{
				if (i > 0) sb.Append(',');
				Line(sb, indent, depth + 1);
				_items[i].Write(sb, indent, depth + 1);
			}
			if (_items.Count > 0) Line(sb, indent, depth);
			sb.Append(']');
		}
	}

	public class JSONData : JSONNode
	{
		string _value;
		bool _quoted;
		public JSONData(string value) : this(value ?? string.Empty, true) { }
		public JSONData(int value) : this(value.ToString(CultureInfo.InvariantCulture), false) { }
		public JSONData(float value) : this(value.ToString("R", CultureInfo.InvariantCulture), false) { }
		internal JSONData(string value, bool quoted) { _value = value; _quoted = quoted; }
		public override string Value { get { return _value; } }

		internal override void Write(StringBuilder sb, int indent, int depth)
		{
			if (_quoted) Quote(sb, _value);
			else sb.Append(_value);
		}
	}
}
