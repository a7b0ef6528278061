// Stand-in for mshtml.HTMLDocumentClass of the MSHTML interop assembly: an HTML document held as an HtmlAgilityPack
// tree, whose elements are handed out as IHTMLElement. Written for the HTML editor stand-in (stubs/HtmlEditor).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace mshtml
{
    public class HTMLDocumentClass : IHTMLDocument2
    {
        private readonly HtmlDocument _Document = new HtmlDocument();

        public HTMLDocumentClass(string html)
        {
            _Document.OptionOutputOriginalCase = true;
            _Document.LoadHtml(html ?? string.Empty);
            // As MSHTML, a document without a body element gets one that holds its content (e.g. a body stored as plain text).
            if (!_Document.DocumentNode.Descendants("body").Any())
            {
                HtmlNode parent = _Document.DocumentNode.Element("html") ?? _Document.DocumentNode;
                HtmlNode body = _Document.CreateElement("body");
                foreach (HtmlNode child in parent.ChildNodes.Where(n => n.Name != "head").ToList())
                {
                    child.Remove();
                    body.AppendChild(child);
                }
                parent.AppendChild(body);
            }
        }

        public IHTMLElement body
        {
            get
            {
                HtmlNode node = _Document.DocumentNode.Descendants("body").FirstOrDefault();
                return node == null ? null : new Element(this, node);
            }
        }

        public IHTMLElementCollection all
        {
            get { return new Collection(_Document.DocumentNode.Descendants().Where(n => n.NodeType == HtmlNodeType.Element).Select(n => new Element(this, n)).ToList()); }
        }

        public IHTMLElementCollection images
        {
            get { return new Collection(_Document.DocumentNode.Descendants("img").Select(n => new Element(this, n)).ToList()); }
        }

        /// <summary>The document's HTML source, as it stands after the changes made through its elements.</summary>
        public string OuterHtml
        {
            get
            {
                using (StringWriter writer = new StringWriter())
                {
                    _Document.Save(writer);
                    return writer.ToString();
                }
            }
        }

        private class Collection : IHTMLElementCollection
        {
            private readonly List<Element> _Items;

            public Collection(List<Element> items)
            {
                _Items = items;
            }

            public int length
            {
                get { return _Items.Count; }
            }

            public IEnumerator GetEnumerator()
            {
                return _Items.GetEnumerator();
            }
        }

        private class Element : IHTMLElement
        {
            private readonly HTMLDocumentClass _Owner;
            private readonly HtmlNode _Node;

            public Element(HTMLDocumentClass owner, HtmlNode node)
            {
                _Owner = owner;
                _Node = node;
            }

            public string id
            {
                get { return _Node.GetAttributeValue("id", string.Empty); }
            }

            public string innerText
            {
                get
                {
                    StringBuilder text = new StringBuilder();
                    bool breakDue = false;
                    _AppendText(_Node, text, ref breakDue);
                    return text.ToString();
                }
                set { _Node.InnerHtml = WebUtility.HtmlEncode(value ?? string.Empty).Replace("\r\n", "<br>").Replace("\n", "<br>"); }
            }

            /// <summary>
            /// The text as MSHTML renders it: white space collapsed, a line break for br and between blocks (p, div, ...), the
            /// content of script and style left out. breakDue: a block ended, the next text starts on a new line.
            /// </summary>
            private static void _AppendText(HtmlNode node, StringBuilder text, ref bool breakDue)
            {
                foreach (HtmlNode child in node.ChildNodes)
                {
                    if (child.NodeType == HtmlNodeType.Text)
                    {
                        string part = Regex.Replace(WebUtility.HtmlDecode(child.InnerText), "[ \t\r\n]+", " ");
                        if (part.Trim(' ').Length == 0 && (breakDue || text.Length == 0 || text[text.Length - 1] == ' ' || text[text.Length - 1] == '\n'))
                            continue;
                        if (breakDue && text.Length > 0 && text[text.Length - 1] != '\n')
                            text.Append("\r\n");
                        breakDue = false;
                        if (part.StartsWith(" ") && (text.Length == 0 || text[text.Length - 1] == ' ' || text[text.Length - 1] == '\n'))
                            part = part.Substring(1);
                        text.Append(part);
                    }
                    else if (child.Name == "br")
                    {
                        text.Append("\r\n");
                        breakDue = false;
                    }
                    else if (child.NodeType == HtmlNodeType.Element && !_Hidden.Contains(child.Name))
                    {
                        bool block = _Blocks.Contains(child.Name);
                        breakDue |= block;
                        _AppendText(child, text, ref breakDue);
                        breakDue |= block;
                    }
                }
            }

            private static readonly HashSet<string> _Blocks = new HashSet<string> { "p", "div", "blockquote", "li", "tr", "ul", "ol", "table", "h1", "h2", "h3", "h4", "h5", "h6", "pre", "hr" };
            private static readonly HashSet<string> _Hidden = new HashSet<string> { "script", "style", "head", "title" };

            public string innerHTML
            {
                get { return _Node.InnerHtml; }
                set { _Node.InnerHtml = value ?? string.Empty; }
            }

            public object document
            {
                get { return _Owner; }
            }

            public object getAttribute(string strAttributeName, int lFlags)
            {
                HtmlAttribute attribute = _Node.Attributes[strAttributeName];
                return attribute == null ? null : WebUtility.HtmlDecode(attribute.Value);
            }

            public void setAttribute(string strAttributeName, object AttributeValue, int lFlags)
            {
                _Node.SetAttributeValue(strAttributeName, AttributeValue == null ? string.Empty : AttributeValue.ToString());
            }
        }
    }
}
