using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace JalmeZo.Client.Tests
{
    /// <summary>The texts of the .resx files: none reads as its own resource name but those the README keeps.</summary>
    public class ResourceTextsTests
    {
        [Fact]
        public void NoResourceTextIsItsOwnNameButThoseTheReadmeKeeps()
        {
            string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "..", ".."));
            // README: a name of one word, part 161's (hidden names) and the names it lists.
            string readme = File.ReadAllText(Path.Combine(root, "README.md"));
            int at = readme.IndexOf("Kept as their own names");
            string list = readme.Substring(at, readme.IndexOf("\n- ", at) - at);
            var kept = new HashSet<string>(Regex.Matches(list, "`([^`]+)`").Cast<Match>().Select(m => m.Groups[1].Value));
            var names = new List<string>();
            foreach (string file in Directory.GetFiles(root, "*.resx", SearchOption.AllDirectories))
            {
                string path = file.Substring(root.Length + 1).Replace('\\', '/');
                if (path.StartsWith("build/") || path.StartsWith("161_") || path.Contains("/obj/") || path.Contains("/bin/"))
                    continue;
                foreach (XElement data in XDocument.Load(file).Root.Elements("data"))
                {
                    string name = (string)data.Attribute("name");
                    if (data.Attribute("type") == null && data.Attribute("mimetype") == null && (string)data.Element("value") == name
                        && !Regex.IsMatch(name, "^([A-ZА-ЯЁ]|[A-ZА-ЯЁ]?[a-zа-яё]+)$") && !kept.Contains(name))
                        names.Add(path + ": " + name);
                }
            }
            Assert.True(names.Count == 0, string.Join("\n", names));
        }
    }
}
