using System;
using System.Xml;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.JalmeZoView
{
	/// <summary>
	/// One column of a saved view: its label, the attribute it shows (kind, kindType), the
	/// attribute's type (hexadecimal property type), format and width.
	/// </summary>
	[Serializable]
	public class ViewPersistXMLObjectStateFieldAttributes
	{
		[XmlAttribute]
		public string displayLabel;

		[XmlAttribute]
		public string displayName;

		[XmlAttribute]
		public string kind;

		[XmlAttribute]
		public string kindType;

		[XmlAttribute]
		public string type;

		[XmlAttribute]
		public string format;

		[XmlAttribute]
		public string columnWidth;

		[XmlAnyAttribute]
		public XmlAttribute[] AnyAttr;
	}
}
