/*
 * Builds sender address descriptions for a message held by an object holder. The constructor
 * passes the eight sender and sent-representing tags to ReSetFetchedAttributes before anything is
 * read. The simple flow fills only Sender, preferring reply-to and sent-representing data, then
 * the sender properties, then an OID lookup. The full flow fills Sender and SentRepresenting,
 * resolving any description lacking address or type through the OID stored on the message.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using _Schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;

namespace Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer
{
	/// <summary>
	/// This is a helping class for GetAddressDescriptionInformationSimple and 
	/// LoadAddressDescriptionInformation methods.
	/// </summary>
	public class SenderAddressDescriptionHelper
	{
		private readonly IObjectHolder _MessageHolder;

		public SenderAddressDescriptionHelper(IObjectHolder messageHolder)
		{
			_MessageHolder = messageHolder;
			_PrepareData();
		}

		#region public static methods

		/// <summary>
		/// Convenience entry point for the simple flow; the helper is discarded afterwards, so
		/// SentRepresenting is never exposed here.
		/// </summary>
		public static AddressDescription2 GetAddressDescriptionInformationSimple(IObjectHolder messageHolder)
		{
			var addressDescriptionHelper = new SenderAddressDescriptionHelper(messageHolder);
			addressDescriptionHelper.LoadAddressDescriptionInformationSimple();
			
			return addressDescriptionHelper.Sender;
		}
		#endregion

		#region private helping methods

		private void _PrepareData()
		{
			DS.TPropertyTag[] tags = {
					_Schema.PR_SENDER_EMAIL_ADDRESS, 
					_Schema.PR_SENDER_ADDRTYPE, 
					_Schema.PR_SENDER_NAME, 
					_Schema.PR_SENDER_OID,
					_Schema.PR_SENT_REPRESENTING_EMAIL_ADDRESS,
					_Schema.PR_SENT_REPRESENTING_ADDRTYPE,
					_Schema.PR_SENT_REPRESENTING_NAME,
					_Schema.PR_SENT_REPRESENTING_OID
				};

			this._MessageHolder.ReSetFetchedAttributes(tags);
		}

		/// <summary>
		/// Fills the message "Sender" property using the reply-to, sent representing and sender
		/// properties of the message; falls back to the address description of the sender object.
		/// </summary>
		public void LoadAddressDescriptionInformationSimple()
		{
			// The representing data is tried first; if its address or type is blank or whitespace,
			// the sender properties replace it entirely, not field by field.
			Sender = _GetRepresentingAddressDescription();
			
			if (String.IsNullOrWhiteSpace(Sender.Address) || 
				String.IsNullOrWhiteSpace(Sender.Type))
			{
				Sender = _GetSenderAddressDescription();
			}

			// A still-empty address with a usable OID is resolved through the messaging manager; a
			// result that is not an AddressDescription2 leaves Sender unchanged. A whitespace-only
			// address is not empty here, so it skips this lookup.
			if (String.IsNullOrEmpty(Sender.Address) && !DS.OIDExtensions.IsEmptyOrUnspecified(Sender.ObjectOID))
			{
				AddressDescription ad = _MessageHolder.Session.MessagingManager.GetAddressDescriptions(new[] { Sender.ObjectOID })[0];
				if (ad is AddressDescription2)
				{
					Sender = ad as AddressDescription2;
				}
			}
		}

		private AddressDescription2 _GetSenderAddressDescription()
		{
			var ad = new AddressDescription2();

			if (_MessageHolder[_Schema.PR_SENDER_NAME].Exists)
			{
				ad.Name = _MessageHolder[_Schema.PR_SENDER_NAME].StringValue;
			}

			if (_MessageHolder[_Schema.PR_SENDER_EMAIL_ADDRESS].Exists)
			{
				ad.Address = _MessageHolder[_Schema.PR_SENDER_EMAIL_ADDRESS].StringValue;
			}

			if (_MessageHolder[_Schema.PR_SENDER_ADDRTYPE].Exists)
			{
				ad.Type = _MessageHolder[_Schema.PR_SENDER_ADDRTYPE].StringValue;
			}

			if (_MessageHolder[_Schema.PR_SENDER_OID].Exists)
			{
				ad.ObjectOID = _MessageHolder[_Schema.PR_SENDER_OID].OID;
			}

			return ad;
		}

		private AddressDescription2 _GetRepresentingAddressDescription()
		{
			var ad = new AddressDescription2();

			// A reply-to address wins over the sent-representing properties and returns at once,
			// with SMTP as the type when none is stored; this path never sets ObjectOID.
			if (_MessageHolder[_Schema.PR_REPLY_TO_EMAIL_ADDRESS].Exists)
			{
				ad.Address = _MessageHolder[_Schema.PR_REPLY_TO_EMAIL_ADDRESS].StringValue;

				if (_MessageHolder[_Schema.PR_REPLY_TO_NAME].Exists)
				{
					ad.Name = _MessageHolder[_Schema.PR_REPLY_TO_NAME].StringValue;
				}

				if (_MessageHolder[_Schema.PR_REPLY_TO_ADDRTYPE].Exists)
				{
					ad.Type = _MessageHolder[_Schema.PR_REPLY_TO_ADDRTYPE].StringValue;
				}
				else
				{
					ad.Type = "SMTP";
				}

				return ad;
			}

			if (_MessageHolder[_Schema.PR_SENT_REPRESENTING_NAME].Exists)
			{
				ad.Name = _MessageHolder[_Schema.PR_SENT_REPRESENTING_NAME].StringValue;
			}

			if (_MessageHolder[_Schema.PR_SENT_REPRESENTING_EMAIL_ADDRESS].Exists)
			{
				ad.Address = _MessageHolder[_Schema.PR_SENT_REPRESENTING_EMAIL_ADDRESS].StringValue;
			}

			if (_MessageHolder[_Schema.PR_SENT_REPRESENTING_ADDRTYPE].Exists)
			{
				ad.Type = _MessageHolder[_Schema.PR_SENT_REPRESENTING_ADDRTYPE].StringValue;
			}

			if (_MessageHolder[_Schema.PR_SENT_REPRESENTING_OID].Exists)
			{
				ad.ObjectOID = _MessageHolder[_Schema.PR_SENT_REPRESENTING_OID].OID;
			}

			return ad;
		}

		public void LoadAddressDescriptionInformation()
		{
			AddressDescription2 sentRepresenting = _GetRepresentingAddressDescription();
			AddressDescription2 sd = _GetSenderAddressDescription();

			// When both descriptions are equal only Sender is resolved, and SentRepresenting is
			// filled only if that resolution returns null, so a resolved Sender leaves
			// SentRepresenting unset by this call. Otherwise both are resolved independently.
			if (sentRepresenting.Equals(sd))
			{
				 Sender = _GetCorectAddressDescription(sd, _Schema.PR_SENDER_OID);
				
				if(Sender == null)
				{
					SentRepresenting = _GetCorectAddressDescription(sentRepresenting, _Schema.PR_SENT_REPRESENTING_OID);
				}
			}
			else
			{
				Sender = _GetCorectAddressDescription(sd, _Schema.PR_SENDER_OID);
				SentRepresenting = _GetCorectAddressDescription(sentRepresenting, _Schema.PR_SENT_REPRESENTING_OID);
			}
		}

		private AddressDescription2 _GetCorectAddressDescription(AddressDescription2 addressDescription, DS.TPropertyTag tag)
		{
			// A description is kept as is when it has both address and type; otherwise the OID
			// under the given tag is looked up, and without that OID the result is null.
			if (!String.IsNullOrEmpty(addressDescription.Address) && !String.IsNullOrEmpty(addressDescription.Type))
			{
				return addressDescription;
			}
			if (_MessageHolder[tag].Exists)
			{
				return _GetAddressDescriptionByOID(_MessageHolder.Session, _MessageHolder[tag].OID);
			}

			return null;

		}

		private AddressDescription2 _GetAddressDescriptionByOID(IJalmeZoSession jalmeZoSession, DS.OID addressOID)
		{
			AddressDescription2 value = null;
			// Employees are resolved through their user addresses, keeping the last one of type
			// JALMEZO (compared case-insensitively). Anything else uses the plain address lookup.
			if (jalmeZoSession.ObjectDataCategoriesManager.IsObjectBelongsToCategory(addressOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID, false))
			{
				var adList = jalmeZoSession.MessagingManager.GetUsersAddressDescriptions(new[] { addressOID });
				for (int i = 0; i < adList[0].Length; i++)
				{
					if (String.Compare(adList[0][i].Type, "JALMEZO", true) == 0)
					{
						value = adList[0][i] as AddressDescription2;
					}
				}
			}
			else
			{
				var adList = jalmeZoSession.MessagingManager.GetAddressDescriptions(new[] { addressOID });
				if (adList.Length > 0)
				{
					value = adList[0] as AddressDescription2;
				}
			}

			// A found description whose ToString is null or empty is treated as not found.
			if (value == null || String.IsNullOrEmpty(value.ToString()))
			{
				return null;
			}

			return value;
		}

		#endregion

		/// <summary>
		/// Set by the load methods; null until one of them runs, or after the full flow when no
		/// description could be resolved.
		/// </summary>
		public AddressDescription2 Sender
		{
			
			get; set;
		}

		public AddressDescription2 SentRepresenting
		{
			get; set;
		}
	}
}
