using System;
using System.Xml;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.JalmeZoView
{
	/// <summary>
	/// The client's stored view layout (the XML body of a stored view), as read by
	/// Views.Manager when it builds the mail client's view from it. Parts the server does not
	/// read are kept as they are.
	/// </summary>
	[Serializable]
	[XmlRoot("View")]
	public class View
	{
		[XmlElement("PersistXMLObjectState")]
		public ViewPersistXMLObjectState[] PersistXMLObjectState;

		[XmlAnyElement]
		public XmlElement[] Any;

		[XmlAnyAttribute]
		public XmlAttribute[] AnyAttr;
	}
}
