using System;
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ObjectModel.Data;

using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer
{
	#region persist class

	/// <summary>
	/// Holds the three recipient lists of one object and writes them back as child objects of a
	/// container property; Dirty gates whether Save does any work.
	/// </summary>
	internal class PersistRecipientTable
	{
		public PersistRecipientTable(IJalmeZoSession session)
		{
			Session = session;
		}

		#region properties

		public IJalmeZoSession Session
		{
			get; private set;
		}

		/// <summary>
		/// Checks if object has been edited
		/// </summary>
		public bool Dirty
		{
			get; private set;
		}

		public AddressDescription[] ToAddresses
		{
			get { return this._ToAddresses; }
			// Any assignment marks the table dirty, even of the same array, so Save will rewrite
			// all recipients.
			set { this._ToAddresses = value; Dirty = true; }
		}
		private AddressDescription[] _ToAddresses = new AddressDescription[0];
		
		public AddressDescription[] CopyAddresses
		{
			get { return this._CopyAddresses; }
			set { this._CopyAddresses = value; Dirty = true; }
		}
		private AddressDescription[] _CopyAddresses = new AddressDescription[0];

		public AddressDescription[] BCopyAddresses
		{
			get { return this._BCopyAddresses; }
			set { this._BCopyAddresses = value; Dirty = true; }
		}
		private AddressDescription[] _BCopyAddresses = new AddressDescription[0];
		#endregion

		#region load and save methods

		/// <summary>
		/// Sets the properties from object holder - only those, which contains data, otherwise the default property values are used.
		/// </summary>
		public void Load(IObjectHolder objectHolder, TPropertyTag containerTag)
		{
			// Cleared before loading so that values read from the holder do not count as edits;
			// Load writes the fields directly, bypassing the setters.
			Dirty = false;
			// Lists start empty, so recipients of an earlier Load never remain.
			this._ToAddresses = this._CopyAddresses = this._BCopyAddresses = new AddressDescription[0];
			IObjectPropertyHolder recipients = objectHolder[containerTag];
			// With no container the lists stay empty.
			if (recipients == null || !recipients.Exists) return;

			TPropertyTag[] propsTags = new TPropertyTag[]{
				ApplicationServer.Messaging.Schema.Address.PR_DISPLAY_NAME, Recipient.PR_RECIPIENT_TYPE, ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE, ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS, Recipient.PR_RECIPIENT_ENTRYID_OID
			};
			using (IObjectContainer children = recipients.OpenChildrenObjectsContainer())
			{
				//set the properties to fetch
				((IFetchedAttributes)children).ReSetFetchedAttributes(propsTags);
				List<AddressDescription> toAddresses = new List<AddressDescription>();
				List<AddressDescription> copyAddresses = new List<AddressDescription>();
				List<AddressDescription> bCopyAddresses = new List<AddressDescription>();
				// Offset 0 with false is meant to return every child.
				IObjectHolder[] objHolders = children.QueryObjects(0, false);//all of them
				for (int i = 0; i < objHolders.Length; i++)
				{
					Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2 address = new AddressDescription2();
					IObjectPropertyHolder prop = objHolders[i][propsTags[0]];
					if (prop.Exists)
					{						
						address.Name = prop.StringValue;//display name | also called as name
					}
					prop = objHolders[i][propsTags[1]];
					// A child without a recipient type is skipped entirely, even if it has a name
					// or address.
					if (prop.Exists)
					{
						RecipientType type = (RecipientType)prop.IntValue;
						prop = objHolders[i][propsTags[2]];
						if (prop.Exists)
						{
							address.Type = prop.StringValue;//SMTP, etc.
						}
						prop = objHolders[i][propsTags[3]];
						if (prop.Exists)
						{
							address.Address = prop.StringValue;//e-mail address
						}
						prop = objHolders[i][propsTags[4]];//object id of the person on recipient
						if (prop.Exists)
						{
						  address.ObjectOID = prop.OID;							
						}
						// Types other than To, CC and BCC are read but dropped.
						switch (type)
						{
							case RecipientType.To:
								toAddresses.Add(address);
								break;
							case RecipientType.CC:
								copyAddresses.Add(address);
								break;
							case RecipientType.Bcc:
								bCopyAddresses.Add(address);
								break;
						}
					}
				}
				// An empty result keeps the empty array set above.
				if (toAddresses.Count != 0)
				{
					this._ToAddresses = toAddresses.ToArray();
				}

				
				if (copyAddresses.Count != 0)
				{
					this._CopyAddresses = copyAddresses.ToArray();
				}
				
				if (bCopyAddresses.Count != 0)
				{
					this._BCopyAddresses = bCopyAddresses.ToArray();
				}
			}
		}

		/// <summary>
		/// Save the object.
		/// </summary>
		public void Save(OID objectOID, TPropertyTag containerTag)
		{
			// Nothing is written unless a setter ran since the last Load or Save.
			if (!Dirty)
			{
				return;
			}
			// In order to remove a previous recipient container, if any
			IJalmeZoSession session = this.Session;
			System.Diagnostics.Debug.Assert(session != null, "Session must be get into OM object");
			OID[] objOIDs = new OID[] { objectOID };
			IPropertyValueHolder[][] containerPropsHolder = session.GetObjectsProperties(objOIDs, new TPropertyTag[] { containerTag });
			// The old container is removed first so that the recreated children replace the
			// recipients instead of adding to them.
			if (containerPropsHolder != null && containerPropsHolder.Length != 0 && containerPropsHolder[0] != null 
				&& containerPropsHolder[0].Length != 0 && containerPropsHolder[0][0] != null && containerPropsHolder[0][0].Exists)
			{//remove it
				IPropertyValueHolder prop = containerPropsHolder[0][0];
				this.Session.ObjectDataManager.RemoveChildren(objectOID, containerTag, prop.Property.GetMVoidVal());
			}

			#region prepare for: OID[] parentOIDs, TPropertyTag[] containerTags, ObjectProperty[][] props
			List<OID> parentOIDs = new List<OID>();
			List<DS.TPropertyTag> containerTags = new List<DS.TPropertyTag>();
			List<ObjectProperty[]> props = new List<ObjectProperty[]>();
			// Order matters only for the order of creation: To, then CC, then BCC.
			_ProcessDescriptions(objectOID, containerTag, RecipientType.To, parentOIDs, containerTags, props, this.ToAddresses);
			_ProcessDescriptions(objectOID, containerTag, RecipientType.CC, parentOIDs, containerTags, props, this.CopyAddresses);
			_ProcessDescriptions(objectOID, containerTag, RecipientType.Bcc, parentOIDs, containerTags, props, this.BCopyAddresses);
			// CreateObjects is called once with parallel arrays; entry i of parentOIDs,
			// containerTags and props describes one recipient.
			if (parentOIDs.Count != 0)
			{//don't need to bind if there is no recipient
				//create them all at once - one call
				this.Session.ObjectDataManager.CreateObjects(parentOIDs.ToArray(), containerTags.ToArray(), props.ToArray());		
			}			
			#endregion			
			// Reset only after the server calls, so a failure above leaves the edits for a retry.
			Dirty = false;
		}

		/// <summary>
		/// Common method for add all the props in the enumeration of AddressDescription 
		/// </summary>
		private void _ProcessDescriptions(OID objOID, TPropertyTag containerTag, RecipientType recipientType, List<OID> parentOIDs, List<TPropertyTag> containerTags, List<ObjectProperty[]> props, AddressDescription[] addresses)
		{
			// A null list counts as no recipients.
			if (addresses == null) return;
			for (int i = 0; i < addresses.Length; i++)
			{							
				List<ObjectProperty> prop = new List<ObjectProperty>();
				//at first put into root mail message creates it and then binds it		  
				parentOIDs.Add(objOID);
				containerTags.Add(containerTag);
				prop.AddRange(new ObjectProperty[]{ObjectPropertyBuilder.Create(Recipient.CategoryOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(addresses[i].Name, ApplicationServer.Messaging.Schema.Address.PR_DISPLAY_NAME),
				ObjectPropertyBuilder.Create((int)recipientType, Recipient.PR_RECIPIENT_TYPE)
				});				
				// Empty type and address are left out rather than stored as empty strings.
				if (!string.IsNullOrEmpty(addresses[i].Type))
				{
					prop.Add(ObjectPropertyBuilder.Create(addresses[i].Type, ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE));
				}
				if (!string.IsNullOrEmpty(addresses[i].Address))
				{
					prop.Add(ObjectPropertyBuilder.Create(addresses[i].Address, ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS));
				}
				AddressDescription2 address2 = addresses[i] as AddressDescription2;
				// Only AddressDescription2 carries a person OID; plain descriptions are saved
				// without a link.
				if (address2 != null && !Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(address2.ObjectOID))
				{				
		      prop.Add(ObjectPropertyBuilder.Create(address2.ObjectOID, Recipient.PR_RECIPIENT_ENTRYID_OID));
				}

				// Always true, since three properties were added above.
				if (prop.Count != 0)
				{//We need now bind every single props to created one
					props.Add(prop.ToArray());
				}
			}
		}

		#endregion
	}
	#endregion
}
