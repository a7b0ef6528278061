using System;
using System.Xml;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.JalmeZoView
{
	/// <summary>
	/// The saved state of a view's list: its columns, one FieldAttributes element each.
	/// </summary>
	[Serializable]
	public class ViewPersistXMLObjectState
	{
		[XmlElement("FieldAttributes")]
		public ViewPersistXMLObjectStateFieldAttributes[] FieldAttributes;

		[XmlAnyElement]
		public XmlElement[] Any;

		[XmlAnyAttribute]
		public XmlAttribute[] AnyAttr;
	}
}
