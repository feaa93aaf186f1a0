// Stand-in for the MiniJSON library: JSON text to and from plain values.
// Objects become Dictionary<string,object>, arrays List<object>, integers long, reals double.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>The value of the JSON text, or null when the text is not JSON.</summary>
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			var p = new Parser(json);
			try
			{
				object value = p.Value();
				p.SkipSpace();
				// Text left over after the first value makes the result null in this stub, unlike
				// MiniJSON, which returns the first value and ignores whatever follows it.
				return p.AtEnd ? value : null;
			}
			catch (FormatException) { return null; }
			catch (IndexOutOfRangeException) { return null; }
		}

		public static string Serialize(object obj)
		{
			var sb = new StringBuilder();
			Write(sb, obj);
			return sb.ToString();
		}

		static void Write(StringBuilder sb, object v)
		{
			switch (v)
			{
				case null: sb.Append("null"); break;
				case string s: WriteString(sb, s); break;
				case bool b: sb.Append(b ? "true" : "false"); break;
				case char c: WriteString(sb, c.ToString()); break;
				case IDictionary d:
					sb.Append('{');
					bool first = true;
					foreach (DictionaryEntry e in d)
					{
						if (!first) sb.Append(',');
						first = false;
						WriteString(sb, e.Key.ToString());
						sb.Append(':');
						Write(sb, e.Value);
					}
					sb.Append('}');
					break;
				case IList l:
					sb.Append('[');
					for (int i = 0; i < l.Count; i++) { if (i > 0) sb.Append(','); Write(sb, l[i]); }
					sb.Append(']');
					break;
				case float f: sb.Append(f.ToString("R", CultureInfo.InvariantCulture)); break;
				case double d: sb.Append(d.ToString("R", CultureInfo.InvariantCulture)); break;
				case decimal m: sb.Append(m.ToString(CultureInfo.InvariantCulture)); break;
				case sbyte _: case byte _: case short _: case ushort _: case int _: case uint _: case long _: case ulong _:
					sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); break;
				default: WriteString(sb, v.ToString()); break;
			}
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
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

		sealed class Parser
		{
			readonly string s;
			int i;
			public Parser(string s) { this.s = s; }
			public bool AtEnd { get { return i >= s.Length; } }
			public void SkipSpace() { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

			public object Value()
			{
				SkipSpace();
				char c = s[i];
				if (c == '{') return Object();
				if (c == '[') return Array();
				if (c == '"') return String();
				if (c == '-' || char.IsDigit(c)) return Number();
				if (Word("true")) return true;
				if (Word("false")) return false;
				if (Word("null")) return null;
				throw new FormatException("unexpected '" + c + "'");
			}

			bool Word(string w)
			{
				if (string.CompareOrdinal(s, i, w, 0, w.Length) != 0) return false;
				i += w.Length;
				return true;
			}

			void Expect(char c)
			{
				SkipSpace();
				if (s[i] != c) throw new FormatException("expected '" + c + "'");
				i++;
			}

			Dictionary<string, object> Object()
			{
				var d = new Dictionary<string, object>();
				Expect('{');
				SkipSpace();
				if (s[i] == '}') { i++; return d; }
				while (true)
				{
					SkipSpace();
					string key = String();
					Expect(':');
					d[key] = Value();
					SkipSpace();
					if (s[i] == ',') { i++; continue; }
					Expect('}');
					return d;
				}
			}

			List<object> Array()
			{
				var l = new List<object>();
				Expect('[');
				SkipSpace();
				if (s[i] == ']') { i++; return l; }
				while (true)
				{
					l.Add(Value());
					SkipSpace();
					if (s[i] == ',') { i++; continue; }
					Expect(']');
					return l;
				}
			}

			string String()
			{
				if (s[i] != '"') throw new FormatException("expected a string");
				i++;
				var sb = new StringBuilder();
				while (true)
				{
					char c = s[i++];
					if (c == '"') return sb.ToString();
					if (c != '\\') { sb.Append(c); continue; }
					char e = s[i++];
					switch (e)
					{
						case 'b': sb.Append('\b'); break;
						case 'f': sb.Append('\f'); break;
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						case 't': sb.Append('\t'); break;
						case 'u': sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber)); i += 4; break;
						default: sb.Append(e); break;
					}
				}
			}

			object Number()
			{
				int start = i;
				while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
				string n = s.Substring(start, i - start);
				if (n.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(n, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long l)) return l;
				return double.Parse(n, NumberStyles.Float, CultureInfo.InvariantCulture);
			}
		}
	}
}
