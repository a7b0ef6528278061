// Stand-in for Sgml.SgmlReader of the SGML/HTML reader library, written from its callers (part 179):
// the HTML read from InputStream is parsed by HtmlAgilityPack, its tree is rebuilt as a well-formed XML
// document (an <html> root is implied, as the HTML DTD does) and that document is read as an XmlReader.
namespace Sgml
{
	using System;
	using System.IO;
	using System.Xml;
	using HtmlAgilityPack;

	public class SgmlReader : XmlReader
	{
		private XmlReader _Reader;

		/// <summary>The document type; "HTML" is the one this stand-in knows.</summary>
		public string DocType { get; set; }

		/// <summary>The markup to read.</summary>
		public TextReader InputStream { get; set; }

		private XmlReader Inner
		{
			get
			{
				if (_Reader == null)
				{
					if (InputStream == null)
						throw new InvalidOperationException("InputStream is not set.");
					if (DocType != null && !string.Equals(DocType, "HTML", StringComparison.OrdinalIgnoreCase))
						throw new NotSupportedException("Only the HTML document type is supported: " + DocType);
					_Reader = new XmlNodeReader(_Load(InputStream));
				}
				return _Reader;
			}
		}

		private static XmlDocument _Load(TextReader input)
		{
			var html = new HtmlDocument();
			html.Load(input);

			var xml = new XmlDocument();
			HtmlNode htmlElement = null;
			int elements = 0;
			foreach (HtmlNode node in html.DocumentNode.ChildNodes)
			{
				if (node.NodeType != HtmlNodeType.Element)
					continue;
				elements++;
				if (node.Name == "html")
					htmlElement = node;
			}

			if (htmlElement != null && elements == 1)
			{
				XmlElement root = xml.CreateElement("html");
				_CopyAttributes(htmlElement, root);
				xml.AppendChild(root);
				_CopyChildren(htmlElement, root);
			}
			else
			{
				xml.AppendChild(xml.CreateElement("html"));
				_CopyChildren(html.DocumentNode, xml.DocumentElement);
			}
			return xml;
		}

		private static void _CopyChildren(HtmlNode source, XmlNode destination)
		{
			XmlDocument xml = destination.OwnerDocument;
			foreach (HtmlNode node in source.ChildNodes)
			{
				switch (node.NodeType)
				{
					case HtmlNodeType.Element:
						string name = _XmlName(node.Name);
						if (name == null)
						{
							_CopyChildren(node, destination);
							break;
						}
						XmlElement element = xml.CreateElement(name);
						_CopyAttributes(node, element);
						destination.AppendChild(element);
						_CopyChildren(node, element);
						break;
					case HtmlNodeType.Text:
						string text = ((HtmlTextNode)node).Text;
						// Script and style bodies are raw character data; elsewhere entities are decoded.
						if (source.Name != "script" && source.Name != "style")
							text = HtmlEntity.DeEntitize(text);
						text = _XmlChars(text);
						if (text.Length != 0)
							destination.AppendChild(xml.CreateTextNode(text));
						break;
				}
			}
		}

		private static void _CopyAttributes(HtmlNode source, XmlElement destination)
		{
			foreach (HtmlAttribute attribute in source.Attributes)
			{
				string name = _XmlName(attribute.Name);
				// Namespace declarations are dropped: prefixed names are kept as plain names.
				if (name == null || name == "xmlns" || name.StartsWith("xmlns_", StringComparison.Ordinal) || destination.HasAttribute(name))
					continue;
				destination.SetAttribute(name, _XmlChars(HtmlEntity.DeEntitize(attribute.Value ?? string.Empty)));
			}
		}

		/// <summary>
		/// The lower-case XML name of an HTML name; a prefix separator becomes "_"; null when no
		/// XML name can be made of it.
		/// </summary>
		private static string _XmlName(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			name = name.ToLowerInvariant().Replace(':', '_');
			try
			{
				return XmlConvert.VerifyNCName(name);
			}
			catch (XmlException)
			{
				return null;
			}
		}

		private static string _XmlChars(string text)
		{
			var builder = new System.Text.StringBuilder(text.Length);
			foreach (char c in text)
				if (XmlConvert.IsXmlChar(c) || char.IsSurrogate(c))
					builder.Append(c);
			return builder.ToString();
		}

		public override int AttributeCount { get { return Inner.AttributeCount; } }
		public override string BaseURI { get { return Inner.BaseURI; } }
		public override int Depth { get { return Inner.Depth; } }
		public override bool EOF { get { return Inner.EOF; } }
		public override bool HasValue { get { return Inner.HasValue; } }
		public override bool IsDefault { get { return Inner.IsDefault; } }
		public override bool IsEmptyElement { get { return Inner.IsEmptyElement; } }
		public override string LocalName { get { return Inner.LocalName; } }
		public override string Name { get { return Inner.Name; } }
		public override string NamespaceURI { get { return Inner.NamespaceURI; } }
		public override XmlNameTable NameTable { get { return Inner.NameTable; } }
		public override XmlNodeType NodeType { get { return Inner.NodeType; } }
		public override string Prefix { get { return Inner.Prefix; } }
		public override ReadState ReadState { get { return _Reader == null ? ReadState.Initial : _Reader.ReadState; } }
		public override string Value { get { return Inner.Value; } }
		public override string GetAttribute(int i) { return Inner.GetAttribute(i); }
		public override string GetAttribute(string name) { return Inner.GetAttribute(name); }
		public override string GetAttribute(string name, string namespaceURI) { return Inner.GetAttribute(name, namespaceURI); }
		public override string LookupNamespace(string prefix) { return Inner.LookupNamespace(prefix); }
		public override bool MoveToAttribute(string name) { return Inner.MoveToAttribute(name); }
		public override bool MoveToAttribute(string name, string ns) { return Inner.MoveToAttribute(name, ns); }
		public override bool MoveToElement() { return Inner.MoveToElement(); }
		public override bool MoveToFirstAttribute() { return Inner.MoveToFirstAttribute(); }
		public override bool MoveToNextAttribute() { return Inner.MoveToNextAttribute(); }
		public override bool Read() { return Inner.Read(); }
		public override bool ReadAttributeValue() { return Inner.ReadAttributeValue(); }
		public override void ResolveEntity() { Inner.ResolveEntity(); }

		protected override void Dispose(bool disposing)
		{
			if (disposing && _Reader != null)
				_Reader.Dispose();
			base.Dispose(disposing);
		}
	}
}
