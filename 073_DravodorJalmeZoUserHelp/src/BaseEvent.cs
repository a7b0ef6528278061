using System;
using System.Drawing;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.UserHelp
{
	/// <summary>
	/// Ads info
	/// </summary>
	public abstract class BaseEvent
	{
		/// <summary>
		/// Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// URL
		/// </summary>
		public string URL { get; set; }

		/// <summary>
		/// Image URL
		/// </summary>
		public string ImageURL { get; set; }

		/// <summary>
		/// Date time
		/// </summary>
		public DateTime Date { get; set; }	
		
		/// <summary>
		/// Image from file system
		/// </summary>
		[XmlIgnore]
		public Bitmap Image { get; set; }
	}
}
