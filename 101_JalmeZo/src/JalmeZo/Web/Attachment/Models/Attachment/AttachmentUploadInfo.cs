/*
 * Carries an upload request: the target object OID and property tag as text, typed accessors that
 * parse them, and the posted files.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace JalmeZo.Web.Attachment.Models.Attachment
{
	public class AttachmentUploadInfo
	{

		public string ObjectOIDText
		{
			get;
			set;
		}



		[ScriptIgnore]
		public DS.OID ObjectOID
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ObjectOIDText))
					return OID.Unspecified;

				return OID.FromFormattedString(this.ObjectOIDText);
			}
			set
			{
				this.ObjectOIDText = value.ToStringRepresentation();
			}
		}



		public string TagText
		{ 
			get;
			set; 
		}



		/// <summary>
		/// As with ObjectOID, a blank TagText reads as PropertyTag.Empty, and other text is parsed
		/// by PropertyTag.FromString on every read. ScriptIgnore keeps the typed value out of JSON.
		/// </summary>
		[ScriptIgnore]
		public DS.TPropertyTag Tag
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.TagText))
					return PropertyTag.Empty;

				return PropertyTag.FromString(this.TagText);
			}
			set
			{
				this.TagText = value.ToStringRepresentation();
			}
		}



		public IEnumerable<HttpPostedFileBase> Files
		{ 
			get; 
			set;
		}
	}
}
