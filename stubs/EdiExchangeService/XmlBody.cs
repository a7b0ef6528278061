// Replacement for the EDI provider's exchange service: the XML body of a document, built from the fields and tables that
// /ptn/makexmldoc is given (head fields, the route sides, then each table's rows of named fields) and read back into 180's
// ParsedDocument for the recipient (/ptn/rcv with ParseDocs). The provider's own document formats are not rebuilt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeXMLDoc;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeXMLDoc.Multiside;

namespace EdiExchangeService
{
	static class XmlBody
	{
		public static byte[] Build(MakeXMLDocInputParams p, DateTime created)
		{
			var head = new XElement("HEAD",
				new XElement("EDRPOU", p.Edrpou),
				new XElement("DEPT", p.Dept ?? string.Empty),
				new XElement("NAME", p.Name),
				new XElement("DOCNAME", p.DocName),
				new XElement("CHARCODE", p.CharCode),
				new XElement("TMPLOWNERCODE", p.TmplOwnerCode),
				new XElement("TMPLVERSION", p.TmplVersion),
				new XElement("SDOCTYPE", p.SdocType.ToString(CultureInfo.InvariantCulture)),
				new XElement("GRPID", Guid.NewGuid().ToString("N")),
				new XElement("DOCID", p.DocId),
				new XElement("OUTID", p.OutId),
				new XElement("NOTATION", p.Notation),
				new XElement("CREATED", created.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)));
			var root = new XElement("DOCUMENT", head);

			var multiside = p as MakeXMLDocInputParamsMultiside;
			if (multiside != null && multiside.Route != null)
			{
				root.Add(new XElement("ROUTE", multiside.Route.Select(s => new XElement("SIDE",
					new XAttribute("EDRPOU", s.Edrpou ?? string.Empty), new XAttribute("DEPT", s.Dept ?? string.Empty),
					new XAttribute("INN", s.Inn ?? string.Empty), new XAttribute("NAME", s.Name ?? string.Empty)))));
			}

			if (p.Tables != null)
			{
				foreach (var table in p.Tables.OrderBy(t => t.Key))
				{
					var tableElement = new XElement("TABLE", new XAttribute("ID", table.Key));
					foreach (var row in table.Value ?? new Dictionary<string, object>[0])
					{
						var rowElement = new XElement("ROW");
						if (row != null)
							foreach (var field in row)
								rowElement.Add(new XElement("FIELD", new XAttribute("NAME", field.Key), _Text(field.Value)));
						tableElement.Add(rowElement);
					}
					root.Add(tableElement);
				}
			}

			var output = new MemoryStream();
			using (var writer = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
				new XDocument(root).Save(writer);
			return output.ToArray();
		}

		/// <summary>The lines of the document's printed form.</summary>
		public static List<string> Lines(MakeXMLDocInputParams p)
		{
			var lines = new List<string>
			{
				p.DocName,
				"",
				"Sender: " + p.Name + " (EDRPOU " + p.Edrpou + ")",
				"Form: " + p.CharCode + " " + p.TmplOwnerCode + " " + p.TmplVersion,
			};
			if (!string.IsNullOrEmpty(p.Notation))
			{
				lines.Add("");
				lines.AddRange(p.Notation.Replace("\r", string.Empty).Split('\n'));
			}
			if (p.Tables != null)
			{
				foreach (var table in p.Tables.OrderBy(t => t.Key))
				{
					lines.Add("");
					foreach (var row in table.Value ?? new Dictionary<string, object>[0])
						if (row != null)
							foreach (var field in row)
								lines.Add(field.Key + ": " + _Text(field.Value));
				}
			}
			return lines;
		}

		/// <summary>Reads a body built by <see cref="Build"/>; null when the bytes are not such a body.</summary>
		public static ParsedDocument Parse(byte[] xml)
		{
			XElement root;
			try
			{
				using (var input = new MemoryStream(xml))
					root = XDocument.Load(input).Root;
			}
			catch (XmlException)
			{
				return null;
			}
			var head = root == null || root.Name != "DOCUMENT" ? null : root.Element("HEAD");
			if (head == null)
				return null;
			Func<string, string> h = name => (string)head.Element(name) ?? string.Empty;
			var tables = new Dictionary<int, Dictionary<string, object>[]>();
			foreach (var table in root.Elements("TABLE"))
			{
				tables[(int)table.Attribute("ID")] = table.Elements("ROW")
					.Select(r => r.Elements("FIELD").ToDictionary(f => (string)f.Attribute("NAME"), f => (object)f.Value))
					.ToArray();
			}
			return new ParsedDocument
			{
				Edrpou = h("EDRPOU"),
				Dept = h("DEPT"),
				Name = h("NAME"),
				DocName = h("DOCNAME"),
				CharCode = h("CHARCODE"),
				TmplOwnerCode = h("TMPLOWNERCODE"),
				TmplVersion = h("TMPLVERSION"),
				SDocType = h("SDOCTYPE"),
				GrpId = h("GRPID"),
				DocId = h("DOCID"),
				OutId = h("OUTID"),
				Notation = h("NOTATION"),
				Tables = tables
			};
		}

		static string _Text(object value)
		{
			if (value == null)
				return string.Empty;
			if (value is DateTime)
				return ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
			var formattable = value as IFormattable;
			return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
		}
	}
}
