/*
 * Builds, on first use, a cached array of property tags for reading a contact's e-mail address
 * data and keeps it for the life of the instance. The getter asks the session's MAPI messaging
 * object to resolve 17 named properties, rejects the whole result if any tag comes back empty, and
 * then gives each resolved tag the type declared for it in the MailUser schema. Three fixed tags
 * follow the named ones: the standard e-mail address, the address type and the display name.
 * Callers depend on the slot order, so the request list and the type assignments must stay in
 * step.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts
{
	using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
	using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
	using Schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

	public class EmailAddressNamedPropertiesHelper
	{
		#region Constructor
		/// <summary>
		/// Only stores the session; nothing is resolved here, so the session's messaging manager
		/// must be usable when NamedTags is first read, not when the helper is created.
		/// </summary>
		public EmailAddressNamedPropertiesHelper(ISession session)
		{
			this.Session = session;
		}
		#endregion


		#region Named tags
		public ISession Session
		{
			get;
			protected set;
		}


		/// <summary>
		/// Stays null until a lookup succeeds; if the lookup throws, nothing is cached and the next
		/// read of NamedTags tries again.
		/// </summary>
		private DS.TPropertyTag[]   _NamedTags;
		/// <exception cref="System.ObjectDisposedException">Client object has been authorized</exception>
		/// <exception cref="Dravodor.JalmeZo.ApplicationServer.Exceptions.DispatchException"></exception>
		/// <exception cref="System.InvalidOperationException">Unable to get MAPIMessaging object from the session</exception>
		/// <exception cref="System.InvalidOperationException">Cannot obtain named prperties!</exception>
		public DS.TPropertyTag[]    NamedTags
		{
			get
			{
				if(this._NamedTags == null)
				{
					// MAPI_CREATE asks for IDs to be created for names that have none yet, so
					// lookup works even on a store where these properties were never used. The
					// order of the names fixes the slot each tag lands in.
					var nt = this.Session.MessagingManager.MAPIMessaging.GetIDsFromNames(
						Dravodor.JalmeZo.ApplicationServer.Messaging.GetIDsFromNamesFlags.MAPI_CREATE,
						new[] {
							Schema.MailUser.NamedProperties.EmailEmailAddress.MAPIName,
							Schema.MailUser.NamedProperties.EmailAddrType.MAPIName,

							Schema.MailUser.NamedProperties.Email2EmailAddress.MAPIName,
							Schema.MailUser.NamedProperties.Email2AddrType.MAPIName,

							Schema.MailUser.NamedProperties.Email3EmailAddress.MAPIName,
							Schema.MailUser.NamedProperties.Email3AddrType.MAPIName,

							Schema.MailUser.NamedProperties.Email1EmailAddressDisplayName.MAPIName,
							Schema.MailUser.NamedProperties.Email1EmailAddressOriginalDisplayName.MAPIName,

							Schema.MailUser.NamedProperties.Email2EmailAddressDisplayName.MAPIName,
							Schema.MailUser.NamedProperties.Email2EmailAddressOriginalDisplayName.MAPIName,

							Schema.MailUser.NamedProperties.Email3EmailAddressDisplayName.MAPIName,
							Schema.MailUser.NamedProperties.Email3EmailAddressOriginalDisplayName.MAPIName,

							Schema.MailUser.NamedProperties.Email1EmailAddressOriginalEntryID.MAPIName,
							Schema.MailUser.NamedProperties.Email2EmailAddressOriginalEntryID.MAPIName,
							Schema.MailUser.NamedProperties.Email3EmailAddressOriginalEntryID.MAPIName,

							Schema.MailUser.NamedProperties.PidLidAddressBookProviderArrayType.MAPIName,
							Schema.MailUser.NamedProperties.PidLidAddressBookProviderEmailList.MAPIName,
						});

					// One empty tag rejects the whole result. No partial array is kept, so the
					// cache stays null.
					if(!System.Array.TrueForAll(nt, t => !PropertyTag.IsEmpty(t)))
					{
						throw new System.InvalidOperationException("Cannot obtain named prperties!");
					}


					// With the 17 names requested this gives 20 slots: 0 to 16 for the named tags,
					// 17 and 18 for the standard address properties, and 19 for DisplayName.
					var newTags = new DS.TPropertyTag[nt.Length + 3];
					for(int i = 0; i < nt.Length; ++i)
					{
						newTags[i] = nt[i];
					}

					newTags[newTags.Length - 1] = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName;

					// Each slot gets the type of the schema entry at the same position in the
					// request list, so slot n here must match name n above.
					newTags[0].Type = Schema.MailUser.NamedProperties.EmailEmailAddress.Type;
					newTags[1].Type = Schema.MailUser.NamedProperties.EmailAddrType.Type;

					newTags[2].Type = Schema.MailUser.NamedProperties.Email2EmailAddress.Type;
					newTags[3].Type = Schema.MailUser.NamedProperties.Email2AddrType.Type;

					newTags[4].Type = Schema.MailUser.NamedProperties.Email3EmailAddress.Type;
					newTags[5].Type = Schema.MailUser.NamedProperties.Email3AddrType.Type;

					newTags[6].Type = Schema.MailUser.NamedProperties.Email1EmailAddressDisplayName.Type;
					newTags[7].Type = Schema.MailUser.NamedProperties.Email1EmailAddressOriginalDisplayName.Type;

					newTags[8].Type = Schema.MailUser.NamedProperties.Email2EmailAddressDisplayName.Type;
					newTags[9].Type = Schema.MailUser.NamedProperties.Email2EmailAddressOriginalDisplayName.Type;

					newTags[10].Type = Schema.MailUser.NamedProperties.Email3EmailAddressDisplayName.Type;
					newTags[11].Type = Schema.MailUser.NamedProperties.Email3EmailAddressOriginalDisplayName.Type;

					newTags[12].Type = Schema.MailUser.NamedProperties.Email1EmailAddressOriginalEntryID.Type;
					newTags[13].Type = Schema.MailUser.NamedProperties.Email2EmailAddressOriginalEntryID.Type;
					newTags[14].Type = Schema.MailUser.NamedProperties.Email3EmailAddressOriginalEntryID.Type;

					newTags[15].Type = Schema.MailUser.NamedProperties.PidLidAddressBookProviderArrayType.Type;
					newTags[16].Type = Schema.MailUser.NamedProperties.PidLidAddressBookProviderEmailList.Type;
					newTags[15].Type = Schema.MailUser.NamedProperties.PidLidAddressBookProviderArrayType.Type;
					newTags[16].Type = Schema.MailUser.NamedProperties.PidLidAddressBookProviderEmailList.Type;

					// These fixed indexes assume exactly 17 named results come back, which fills
					// slots 0 to 16.
					newTags[17] = Schema.Address.PR_EMAIL_ADDRESS;
					newTags[18] = Schema.Address.PR_ADDR_TYPE;


					this._NamedTags = newTags;
				}

				return this._NamedTags;
			}
		}
		#endregion
	}
}
