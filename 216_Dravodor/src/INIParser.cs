/*
 * Turns INI text into a map from section name to a key/value map. The constructors parse at once
 * and expose the result through Data, while the static Parse fills a dictionary the caller
 * supplies. Text is split on '\n', a ';' cuts the rest of any line, a "[name]" line starts a new
 * current section, and "key=value" lines go into the current section, where a later duplicate key
 * overwrites an earlier one.
 */
using System;
using System.Collections.Generic;

namespace Dravodor
{
    public class INIParser
    {

        private Dictionary<string, Dictionary<string, string>> _Data;

        public INIParser(string text, string defaultSection)
        {
            // This outer map uses the default case-sensitive comparer, unlike the case-insensitive
            // key maps Parse creates.
            _Data = new Dictionary<string, Dictionary<string, string>>();
            Parse(text, defaultSection, _Data);
        }

        public INIParser(string text)
        {
            _Data = new Dictionary<string, Dictionary<string, string>>();
            Parse(text, null, _Data);
        }

        public Dictionary<string, Dictionary<string, string>> Data
        {
            get { return _Data; }
        }

        public static void Parse(string text, string defaultSection, Dictionary<string, Dictionary<string, string>> data)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            Dictionary<string, string> section = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            // Key lines before the first header go to defaultSection; when it is null or empty,
            // they are collected into a map that is never added to data and so are discarded.
            if (!string.IsNullOrEmpty(defaultSection))
            {
                data[defaultSection] = section;
            }

            string[] lines = text.Split(new char[] { '\n' });

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                // A ';' anywhere truncates the line, including inside a value: "a=x;y" stores "x".
                int commentIndex = line.IndexOf(';');

                if (commentIndex != -1)
                    line = line.Substring(0, commentIndex);

                if (!string.IsNullOrEmpty(line))
                {
                    // A header must start with '[' in the first column and, after trimming, end
                    // with ']'; "[ A ]" names section " A ", and a later header with the same name
                    // replaces the earlier section wholesale.
                    if (line.StartsWith("["))
                    {
                        line = line.Trim();

                        if (line.EndsWith("]"))
                        {
                            section = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                            data[line.Substring(1, line.Length - 2)] = section;
                        }
                    }
                    else
                    {
                        // Lines without '=' are ignored, and only the text between the first and
                        // second '=' is kept, so "k=a=b" stores "a".
                        string[] parts = line.Split(new char[] { '=' });

                        if (parts.Length > 1)
                        {
                            parts[0] = parts[0].Trim(new char[] { ' ' });
                            parts[0] = parts[0].Trim(new char[] { '\t' });
                            // Only leading spaces and tabs and a trailing '\r' are removed, so
                            // "Key = v \r" stores key "Key" with value "v ".
                            parts[1] = parts[1].TrimStart(new char[] { ' ' });
                            parts[1] = parts[1].TrimStart(new char[] { '\t' });
                            parts[1] = parts[1].TrimEnd(new char[] { '\r' });
                            section[parts[0]] = parts[1];
                        }
                    }
                }
            }

        }




    }
}
