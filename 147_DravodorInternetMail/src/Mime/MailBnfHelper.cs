using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// Character classes of the mail grammar (RFC 5322) and the parameter syntax of structured
    /// fields such as Content-Type (RFC 2045, RFC 2231).
    /// </summary>
    internal static class MailBnfHelper
    {
        internal const char StartSquareBracket = '[';
        internal const char EndSquareBracket = ']';
        internal const int Ascii7BitMaxValue = 127;

        /// <summary>dtext: printable ASCII other than '[', ']' and '\'.</summary>
        internal static readonly bool[] Dtext = _CreateDtext();

        private const string _TSpecials = "()<>@,;:\\\"/[]?= \t";

        private static bool[] _CreateDtext()
        {
            var dtext = new bool[Ascii7BitMaxValue + 1];
            for (int c = 33; c <= 126; c++)
            {
                dtext[c] = c != '[' && c != ']' && c != '\\';
            }
            return dtext;
        }

        /// <summary>
        /// Splits "value; name=value; ..." into the leading value (returned) and the parameters.
        /// RFC 2231 forms (name*=charset''text, name*0=..) and encoded words are decoded.
        /// </summary>
        internal static string ParseValueWithParameters(string data, IDictionary<string, string> parameters)
        {
            var items = _SplitOutsideQuotes(data, ';');
            var pieces = new SortedDictionary<string, SortedDictionary<int, string>>(StringComparer.OrdinalIgnoreCase);
            var charsets = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < items.Count; i++)
            {
                int eq = items[i].IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                string name = items[i].Substring(0, eq).Trim();
                string value = _Unquote(items[i].Substring(eq + 1).Trim());
                bool extended = name.EndsWith("*");
                if (extended)
                {
                    name = name.Substring(0, name.Length - 1);
                }
                int index = 0;
                int star = name.IndexOf('*');
                if (star > 0 && int.TryParse(name.Substring(star + 1), NumberStyles.None, CultureInfo.InvariantCulture, out index))
                {
                    name = name.Substring(0, star);
                }
                if (extended)
                {
                    int first = value.IndexOf('\'');
                    int second = first < 0 ? -1 : value.IndexOf('\'', first + 1);
                    if (second > 0)
                    {
                        charsets[name] = value.Substring(0, first);
                        value = value.Substring(second + 1);
                    }
                    value = _PercentDecode(value, charsets.ContainsKey(name) ? charsets[name] : null);
                }
                SortedDictionary<int, string> parts;
                if (!pieces.TryGetValue(name, out parts))
                {
                    pieces[name] = parts = new SortedDictionary<int, string>();
                }
                parts[index] = value;
            }
            foreach (var piece in pieces)
            {
                parameters[piece.Key] = MimeBasePart.DecodeHeaderValue(string.Concat(piece.Value.Values));
            }
            return items.Count > 0 ? items[0].Trim() : string.Empty;
        }

        /// <summary>
        /// Writes "value; name=value; ..." quoting values that need it; non-ASCII values become
        /// UTF-8 encoded words.
        /// </summary>
        internal static string FormatValueWithParameters(string value, IDictionary<string, string> parameters)
        {
            var result = new StringBuilder(value);
            foreach (var parameter in parameters)
            {
                string parameterValue = parameter.Value ?? string.Empty;
                if (!MimeBasePart.IsAscii(parameterValue, false, false))
                {
                    parameterValue = MimeBasePart.EncodeHeaderValue(parameterValue, Encoding.UTF8);
                }
                result.Append("; ").Append(parameter.Key).Append('=');
                if (parameterValue.Length == 0 || parameterValue.IndexOfAny(_TSpecials.ToCharArray()) >= 0)
                {
                    result.Append('"').Append(parameterValue.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
                }
                else
                {
                    result.Append(parameterValue);
                }
            }
            return result.ToString();
        }

        private static List<string> _SplitOutsideQuotes(string data, char separator)
        {
            var items = new List<string>();
            var current = new StringBuilder();
            bool inQuotes = false;
            for (int i = 0; i < data.Length; i++)
            {
                char c = data[i];
                if (c == '\\' && inQuotes && i + 1 < data.Length)
                {
                    current.Append(c).Append(data[++i]);
                    continue;
                }
                if (c == '"')
                {
                    inQuotes = !inQuotes;
                }
                if (c == separator && !inQuotes)
                {
                    items.Add(current.ToString());
                    current.Length = 0;
                    continue;
                }
                current.Append(c);
            }
            items.Add(current.ToString());
            return items;
        }

        private static string _Unquote(string value)
        {
            if (value.Length < 2 || value[0] != '"' || value[value.Length - 1] != '"')
            {
                return value;
            }
            var result = new StringBuilder(value.Length);
            for (int i = 1; i < value.Length - 1; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length - 1)
                {
                    i++;
                }
                result.Append(value[i]);
            }
            return result.ToString();
        }

        private static string _PercentDecode(string value, string charset)
        {
            var bytes = new List<byte>(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                int code;
                if (value[i] == '%' && i + 2 < value.Length
                    && int.TryParse(value.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                {
                    bytes.Add((byte)code);
                    i += 2;
                }
                else
                {
                    bytes.Add((byte)value[i]);
                }
            }
            return EncodingHelper.GetEncodingOrDefault(charset).GetString(bytes.ToArray());
        }
    }
}
