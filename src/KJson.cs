/*
 * Small JSON encoder and decoder. Serialize walks an object graph recursively: an IDictionary
 * becomes an object, an IList an array, strings and chars quoted strings, bools literals, numeric
 * primitives and decimals invariant-culture numbers, and anything else its ToString as a string.
 * Deserialize reads through a StringReader one token at a time: objects come back as Hashtable,
 * arrays as ArrayList, whole numbers as long, other numbers as double, and null or unrecognised
 * input as null. The parser is lenient: it skips commas and passes over colons without checking
 * where they stand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

public static class KJson
{
    public static string Serialize(object obj)
    {
        return Serializer.Serialize(obj);
    }

    public static object Deserialize(string json)
    {
        return Deserializer.Parse(json);
    }

    private sealed class Serializer
    {
        private StringBuilder _strBuilder;

        private Serializer(object obj)
        {
            this._strBuilder = new StringBuilder();
            this.SerializeObj(obj);
        }

        public static string Serialize(object obj)
        {
            // Every call builds its own Serializer, so no builder is shared between calls.
            return new Serializer(obj)._strBuilder.ToString();
        }

        private void SerializeObj(object obj)
        {
            // Dictionaries are tested before lists, so a type that is both is written as an
            // object.
            if (obj is IDictionary)
                this.SerializeTable((IDictionary)obj);
            else if (obj is IList)
                this.SerializeArray((IList)obj);
            else
                this.SerializeValue(obj);
        }

        private void SerializeBool(bool value)
        {
            this._strBuilder.Append(value ? "true" : "false");
        }

        private void SerializeValue(object value)
        {
            // null becomes the literal null; strings and chars are checked before bools and
            // numbers.
            if (value == null)
                this._strBuilder.Append("null");
            else if (value is string || value is char)
                this.SerializeString(value.ToString());
            else if (value is bool)
                this.SerializeBool((bool)value);
            else
                this.SerializeOther(value);
        }

        private void SerializeString(string value)
        {
            this._strBuilder.Append('"');
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': this._strBuilder.Append("\\\""); break;
                    case '\\': this._strBuilder.Append("\\\\"); break;
                    case '\b': this._strBuilder.Append("\\b"); break;
                    case '\f': this._strBuilder.Append("\\f"); break;
                    case '\n': this._strBuilder.Append("\\n"); break;
                    case '\r': this._strBuilder.Append("\\r"); break;
                    case '\t': this._strBuilder.Append("\\t"); break;
                    default:
                        if (c < ' ')
                            this._strBuilder.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            this._strBuilder.Append(c);
                        break;
                }
            }
            this._strBuilder.Append('"');
        }

        private void SerializeArray(IList array)
        {
            this._strBuilder.Append('[');
            for (int i = 0; i < array.Count; i++)
            {
                if (i > 0)
                    this._strBuilder.Append(',');
                this.SerializeObj(array[i]);
            }
            this._strBuilder.Append(']');
        }

        private void SerializeTable(IDictionary table)
        {
            this._strBuilder.Append('{');
            bool first = true;
            foreach (DictionaryEntry entry in table)
            {
                if (!first)
                    this._strBuilder.Append(',');
                // Keys go through ToString, so an int key 5 is written as "5".
                this.SerializeString(entry.Key.ToString());
                this._strBuilder.Append(':');
                this.SerializeObj(entry.Value);
                first = false;
            }
            this._strBuilder.Append('}');
        }

        /// <summary>
        /// Numbers are written with the invariant culture, so 1.5f gives 1.5 whatever the device
        /// locale. Enums are not primitive and end up as their name in quotes.
        /// </summary>
        private void SerializeOther(object value)
        {
            // 数字按不变区域输出，其它按字符串
            if (value.GetType().IsPrimitive || value is decimal)
                this._strBuilder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            else
                this.SerializeString(value.ToString());
        }
    }

    private sealed class Deserializer : IDisposable
    {
        /// <summary>
        /// Characters skipped between tokens.
        /// </summary>
        private const string kWhiteSpace = " \t\n\r";
        /// <summary>
        /// Characters that end an unquoted word such as a number or true.
        /// </summary>
        private const string kWordBreaks = " \t\n\r\"{}[],:";

        private StringReader _jsonReader;

        private Deserializer(string jsonString)
        {
            this._jsonReader = new StringReader(jsonString);
        }

        public static object Parse(string jsonString)
        {
            // Only the first value is parsed; any text after it is ignored.
            using (var deserializer = new Deserializer(jsonString))
                return deserializer.ParseValue(deserializer.NextToken());
        }

        void IDisposable.Dispose()
        {
            this._jsonReader.Dispose();
        }

        private char PeekChar
        {
            // At the end of input Peek returns -1, which this cast turns into a character found in
            // neither set, so the loops that use it stop there.
            get { return (char)this._jsonReader.Peek(); }
        }

        private void PassChar()
        {
            this._jsonReader.Read();
        }

        /// <summary>
        /// Skips spaces, tabs and line breaks until the next character of a token.
        /// </summary>
        private void PassWhiteSpace()
        {
            while (kWhiteSpace.IndexOf(this.PeekChar) != -1)
                this.PassChar();
        }

        private string NextWord()
        {
            var word = new StringBuilder();
            // The word stops at a break character or at the end of input; the break itself is left
            // unread.
            while (this._jsonReader.Peek() != -1 && kWordBreaks.IndexOf(this.PeekChar) == -1)
                word.Append((char)this._jsonReader.Read());
            return word.ToString();
        }

        private TOKEN NextToken()
        {
            this.PassWhiteSpace();
            // The end of input yields None, which ends open tables and arrays.
            if (this._jsonReader.Peek() == -1)
                return TOKEN.None;

            char c = this.PeekChar;
            if (c == '"')
                return TOKEN.String;
            // A number or string start is only peeked, not consumed; ParseNumber and ParseString
            // read it all, while punctuation is consumed here.
            if (c == '-' || char.IsDigit(c))
                return TOKEN.Number;
            int index = "{}[],:".IndexOf(c);
            if (index != -1)
            {
                this.PassChar();
                return new TOKEN[] { TOKEN.CurlyLeft, TOKEN.CurlyRight, TOKEN.SquareLeft, TOKEN.SquareRight, TOKEN.Comma, TOKEN.Colon }[index];
            }

            // Any other word is consumed: true, false and null become their tokens and everything
            // else becomes None.
            switch (this.NextWord())
            {
                case "true": return TOKEN.True;
                case "false": return TOKEN.False;
                case "null": return TOKEN.Null;
            }
            return TOKEN.None;
        }

        private object ParseValue(TOKEN token)
        {
            switch (token)
            {
                case TOKEN.String: return this.ParseString();
                case TOKEN.Number: return this.ParseNumber();
                case TOKEN.CurlyLeft: return this.ParseTable();
                case TOKEN.SquareLeft: return this.ParseArray();
                case TOKEN.True: return true;
                case TOKEN.False: return false;
            }
            // Null, None and stray punctuation all come back as null.
            return null;
        }

        private Hashtable ParseTable()
        {
            var table = new Hashtable();
            while (true)
            {
                TOKEN token = this.NextToken();
                // None ends the table too, so unterminated input returns the pairs read so far.
                if (token == TOKEN.CurlyRight || token == TOKEN.None)
                    return table;
                if (token == TOKEN.Comma)
                    continue;
                // The next token is expected to be a string key; ParseString skips its opening
                // quote.
                string key = this.ParseString();
                // Consumes the colon without checking that it is one.
                this.NextToken();
                // A repeated key keeps the last value.
                table[key] = this.ParseValue(this.NextToken());
            }
        }

        private ArrayList ParseArray()
        {
            var array = new ArrayList();
            while (true)
            {
                TOKEN token = this.NextToken();
                if (token == TOKEN.SquareRight || token == TOKEN.None)
                    return array;
                // Commas are skipped without checking, so [1,,2] gives two items.
                if (token != TOKEN.Comma)
                    array.Add(this.ParseValue(token));
            }
        }

        private string ParseString()
        {
            var text = new StringBuilder();
            // Skips the opening quote that NextToken only peeked.
            this.PassChar();
            // A string left open at the end of input returns the characters collected so far.
            while (this._jsonReader.Peek() != -1)
            {
                char c = (char)this._jsonReader.Read();
                if (c == '"')
                    break;
                if (c != '\\')
                {
                    text.Append(c);
                    continue;
                }
                // Escaped quote, backslash and slash, like any other unknown escape, append the
                // character after the backslash.
                c = (char)this._jsonReader.Read();
                switch (c)
                {
                    case 'b': text.Append('\b'); break;
                    case 'f': text.Append('\f'); break;
                    case 'n': text.Append('\n'); break;
                    case 'r': text.Append('\r'); break;
                    case 't': text.Append('\t'); break;
                    case 'u':
                        var hex = new char[4];
                        this._jsonReader.Read(hex, 0, 4);
                        text.Append((char)Convert.ToInt32(new string(hex), 16));
                        break;
                    default: text.Append(c); break;
                }
            }
            return text.ToString();
        }

        private object ParseNumber()
        {
            string word = this.NextWord();
            long number;
            // 12 comes back as long 12; 1.5 or 1e3 fail the integer parse and come back as double.
            if (long.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                return number;
            // A word that is not a number either, such as a lone -, makes double.Parse throw
            // FormatException.
            return double.Parse(word, CultureInfo.InvariantCulture);
        }

        private enum TOKEN
        {
            None,
            Null,
            True,
            False,
            Colon,
            Comma,
            Number,
            String,
            CurlyLeft,
            CurlyRight,
            SquareLeft,
            SquareRight,
        }
    }
}
