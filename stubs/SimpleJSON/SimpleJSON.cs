// Replacement for the SimpleJSON parser (no package on NuGet serves it): a small JSON reader with
// only what IAPManager uses, JSON.Parse, the string indexer and Value. Written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// Entry point: parses JSON text into a tree of JSONNode.
	/// </summary>
	public static class JSON
	{
		/// <summary>
		/// Parses one JSON value (object, array, string, number, true, false or null).
		/// Throws FormatException when the text is not JSON.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			if (aJSON == null)
			{
				throw new FormatException("No JSON text.");
			}
			int position = 0;
			var node = ParseValue(aJSON, ref position);
			SkipWhitespace(aJSON, ref position);
			if (position != aJSON.Length)
			{
				throw Error("Unexpected text after the value", position);
			}
			return node;
		}

		static JSONNode ParseValue(string text, ref int position)
		{
			SkipWhitespace(text, ref position);
			if (position >= text.Length)
			{
				throw Error("Unexpected end of JSON", position);
			}
			char c = text[position];
			switch (c)
			{
				case '{':
					return ParseObject(text, ref position);
				case '[':
					return ParseArray(text, ref position);
				case '"':
					return new JSONNode(ParseString(text, ref position));
				case 't':
					ReadLiteral(text, ref position, "true");
					return new JSONNode("true");
				case 'f':
					ReadLiteral(text, ref position, "false");
					return new JSONNode("false");
				case 'n':
					ReadLiteral(text, ref position, "null");
					// In this stub the null literal gives a node whose Value is "", so it can't be
					// told apart from an empty string or a missing member; SimpleJSON's own parser
					// makes a JSONNull, whose Value is "null".
					return new JSONNode(string.Empty);
				default:
					if (c == '-' || (c >= '0' && c <= '9'))
					{
						return new JSONNode(ParseNumber(text, ref position));
					}
					throw Error("Unexpected character '" + c + "'", position);
			}
		}

		static JSONNode ParseObject(string text, ref int position)
		{
			var members = new Dictionary<string, JSONNode>();
			position++;
			SkipWhitespace(text, ref position);
			if (position < text.Length && text[position] == '}')
			{
				position++;
				return new JSONNode(members);
			}
			while (true)
			{
				SkipWhitespace(text, ref position);
				if (position >= text.Length || text[position] != '"')
				{
					throw Error("Expected a member name", position);
				}
				string key = ParseString(text, ref position);
				SkipWhitespace(text, ref position);
				Expect(text, ref position, ':');
				members[key] = ParseValue(text, ref position);
				SkipWhitespace(text, ref position);
				if (position < text.Length && text[position] == ',')
				{
					position++;
					continue;
				}
				Expect(text, ref position, '}');
				return new JSONNode(members);
			}
		}

		static JSONNode ParseArray(string text, ref int position)
		{
			var items = new List<JSONNode>();
			position++;
			SkipWhitespace(text, ref position);
			if (position < text.Length && text[position] == ']')
			{
				position++;
				return new JSONNode(items);
			}
			while (true)
			{
				items.Add(ParseValue(text, ref position));
				SkipWhitespace(text, ref position);
				if (position < text.Length && text[position] == ',')
				{
					position++;
					continue;
				}
				Expect(text, ref position, ']');
				return new JSONNode(items);
			}
		}

		/// <summary>
		/// Reads a quoted string starting at the opening quote and resolves its escapes.
		/// </summary>
		static string ParseString(string text, ref int position)
		{
			var result = new StringBuilder();
			position++;
			while (position < text.Length)
			{
				char c = text[position++];
				if (c == '"')
				{
					return result.ToString();
				}
				if (c != '\\')
				{
					result.Append(c);
					continue;
				}
				if (position >= text.Length)
				{
					break;
				}
				char escape = text[position++];
				switch (escape)
				{
					case '"': result.Append('"'); break;
					case '\\': result.Append('\\'); break;
					case '/': result.Append('/'); break;
					case 'b': result.Append('\b'); break;
					case 'f': result.Append('\f'); break;
					case 'n': result.Append('\n'); break;
					case 'r': result.Append('\r'); break;
					case 't': result.Append('\t'); break;
					case 'u':
						int code;
						if (position + 4 > text.Length
							|| !int.TryParse(text.Substring(position, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
						{
							throw Error("Bad \\u escape", position);
						}
						result.Append((char)code);
						position += 4;
						break;
					default:
						throw Error("Bad escape '\\" + escape + "'", position - 1);
				}
			}
			throw Error("Unterminated string", position);
		}

		/// <summary>
		/// Reads a number and returns it as written.
		/// </summary>
		static string ParseNumber(string text, ref int position)
		{
			int start = position;
			if (text[position] == '-')
			{
				position++;
			}
			int digits = SkipDigits(text, ref position);
			if (digits == 0)
			{
				throw Error("Expected a digit", position);
			}
			if (position < text.Length && text[position] == '.')
			{
				position++;
				if (SkipDigits(text, ref position) == 0)
				{
					throw Error("Expected a digit", position);
				}
			}
			if (position < text.Length && (text[position] == 'e' || text[position] == 'E'))
			{
				position++;
				if (position < text.Length && (text[position] == '+' || text[position] == '-'))
				{
					position++;
				}
				if (SkipDigits(text, ref position) == 0)
				{
					throw Error("Expected a digit", position);
				}
			}
			return text.Substring(start, position - start);
		}

		static int SkipDigits(string text, ref int position)
		{
			int start = position;
			while (position < text.Length && text[position] >= '0' && text[position] <= '9')
			{
				position++;
			}
			return position - start;
		}

		static void ReadLiteral(string text, ref int position, string literal)
		{
			if (string.CompareOrdinal(text, position, literal, 0, literal.Length) != 0)
			{
				throw Error("Unexpected text", position);
			}
			position += literal.Length;
		}

		static void Expect(string text, ref int position, char expected)
		{
			if (position >= text.Length || text[position] != expected)
			{
				throw Error("Expected '" + expected + "'", position);
			}
			position++;
		}

		static void SkipWhitespace(string text, ref int position)
		{
			while (position < text.Length && (text[position] == ' ' || text[position] == '\t' || text[position] == '\n' || text[position] == '\r'))
			{
				position++;
			}
		}

		static FormatException Error(string message, int position)
		{
			return new FormatException(message + " at position " + position + ".");
		}
	}

	/// <summary>
	/// One parsed JSON value. Strings give their text as Value, numbers the text as written,
	/// booleans "true" or "false"; null, objects, arrays and missing members give "".
	/// </summary>
	public class JSONNode
	{
		static readonly JSONNode missing = new JSONNode(string.Empty);

		readonly string value;
		readonly Dictionary<string, JSONNode> members;
		readonly List<JSONNode> items;

		internal JSONNode(string value)
		{
			this.value = value;
		}

		internal JSONNode(Dictionary<string, JSONNode> members)
		{
			value = string.Empty;
			this.members = members;
		}

		internal JSONNode(List<JSONNode> items)
		{
			value = string.Empty;
			this.items = items;
		}

		public virtual string Value
		{
			get { return value; }
		}

		/// <summary>
		/// The member with this name; for a missing member, or when this is no object, a node whose
		/// Value is "".
		/// </summary>
		public virtual JSONNode this[string aKey]
		{
			get
			{
				JSONNode node;
				if (members != null && aKey != null && members.TryGetValue(aKey, out node))
				{
					return node;
				}
				return missing;
			}
		}
	}
}
