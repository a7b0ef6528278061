/*
 * Plain data holder for one attachment in a list: its OID, name, size text and system flag.
 */
namespace JalmeZo.Web.Attachment.Models.Attachment
{
	public class AttachmentItemInfo
	{

		public string oid
		{
			get;
			set;
		}



		public string name
		{
			get;
			set;
		}



		public string size
		{
			get;
			set;
		}



		public bool system
		{
			get;
			set;
		}
	}
}
