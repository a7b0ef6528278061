/*
 * Holds one discussion message (sender, sender ID, recipient, creation time and text), which
 * XmlSerializer writes as attributes with one- or two-letter names.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion
{
	[Serializable]
	public class DiscussionRecordInfo
	{
		[XmlAttribute("f")]
		public string From { get; set; }

		[XmlAttribute("fi")]
		public string FromID { get; set; }

		[XmlAttribute("t")]
		public string To { get; set; }

		[XmlAttribute("c")]
		public long CreationDate { get; set; }

		[XmlAttribute("m")]
		public string Message { get; set; }
	}
}
