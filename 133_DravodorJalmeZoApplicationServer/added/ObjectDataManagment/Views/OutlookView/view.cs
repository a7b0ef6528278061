using System;
using System.Xml;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.OutlookView
{
	/// <summary>
	/// A mail client (Outlook) table view in its XML form: the view name and its columns; the other
	/// elements of the template the view starts from are kept as they are.
	/// </summary>
	[Serializable]
	[XmlRoot("view")]
	public class view
	{
		public string viewname;

		[XmlElement("column")]
		public viewColumn[] column;

		[XmlAnyElement]
		public XmlElement[] Any;

		[XmlAnyAttribute]
		public XmlAttribute[] AnyAttr;
	}
}
