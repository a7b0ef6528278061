/*
 * Writes a message's recipients as one TNEF recipient table. It lists the OIDs of the recipient
 * objects, opens each one and has a RecipientConverter write its properties into that same
 * attribute.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
	internal class RecipientTableSerializer
	{
		private IManager _Manager;
		private DS.IObject _DataObject;
		public RecipientTableSerializer(IManager manager, DS.IObject dataObject)
		{
			this._DataObject = dataObject;
			this._Manager = manager;
		}

		public virtual void Write(TnefWriter tnefWriter)
		{
			DS.OID[] oIDs = this._DataObject.GetObjectOIDsByPropertyTag(Message.PR_MESSAGE_RECIPIENTS);
			// When there are no recipients, no recipient table attribute is started at all.
			if (oIDs == null || oIDs.Length == 0)
				return;
			tnefWriter.StartAttribute(TnefAttributeTag.RecipientTable, TnefAttributeLevel.Message);
			for (int i = 0; i < oIDs.Length; i++)
			{
				DS.IObject recipObj = this._DataObject.OpenObject(Message.PR_MESSAGE_RECIPIENTS, oIDs[i]);
				try
				{
					RecipientConverter recipConverter = new RecipientConverter(this._Manager, recipObj);
					recipConverter.SaveTo(tnefWriter, TnefAttributeTag.MapiProperties, TnefAttributeLevel.Message);
				}
				finally
				{
					// Destroy runs in finally, so each opened recipient is released even if its
					// conversion throws.
					recipObj.Destroy();
				}
			}
		}
	}
}
