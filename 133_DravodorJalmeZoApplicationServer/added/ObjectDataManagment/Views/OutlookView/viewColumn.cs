using System;
using System.Xml;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.OutlookView
{
	/// <summary>
	/// One column of a mail client view (the column element of the view XML).
	/// </summary>
	[Serializable]
	public class viewColumn
	{
		public string heading;
		public string prop;
		public string type;
		public string width;
		public string style;
		public string format;
		public string displayformat;
		public string editable;
		public string sortable;
		public string maxrows;
		public string bestfitdate;
		public string bitmap;

		[XmlAnyElement]
		public XmlElement[] Any;
	}
}
