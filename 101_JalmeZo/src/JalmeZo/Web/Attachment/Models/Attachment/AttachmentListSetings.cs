/*
 * Holds attachment list settings: the object OID kept as text, plus the PrefixID and
 * ParentContainerID strings.
 */
using DS;
using System.Web.Script.Serialization;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;


namespace JalmeZo.Web.Attachment.Models.Attachment
{
	public class AttachmentListSetings
	{
		public string ObjectOIDText{get;set;}


		/// <summary>
		/// ScriptIgnore leaves only ObjectOIDText in JavaScriptSerializer output. Blank text reads
		/// as Unspecified, and any other text is parsed again on every read.
		/// </summary>
		[ScriptIgnore]
		public OID ObjectOID{ 
			get {
				if(string.IsNullOrWhiteSpace(this.ObjectOIDText))
					return Converters.OID.Unspecified;

				return Converters.OID.FromFormattedString(this.ObjectOIDText);
			}
			set{ 
				this.ObjectOIDText = value.ToStringRepresentation();
			}
		}




		public string PrefixID{get;set;}



		public string ParentContainerID{ get; set; }



	}
}
