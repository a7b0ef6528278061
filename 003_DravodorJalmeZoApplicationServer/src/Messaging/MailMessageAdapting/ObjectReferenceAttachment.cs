/*
 * Wraps an object identifier as a mail attachment whose content is an empty in-memory stream, so
 * the attachment carries a reference instead of data.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
	public class ObjectReferenceAttachment : Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedAttachment
	{
		DS.OID _OID;
		public DS.OID OID { get { return _OID; } }

		public ObjectReferenceAttachment(DS.OID oid, string name) : base(new System.IO.MemoryStream(), name, null)
		{
			this._OID = oid;
		}
	}
}
