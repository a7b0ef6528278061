/*
 * Renames the mail domain of an outbound SMTP channel and can also rewrite the addresses of users
 * that send through it. The channel's DomainName is always written first, before any early return.
 * When asked, the code collects the users, then their address children in the internal-account
 * category tree. It reads the email, display name and SMTP server of each address and keeps those
 * whose server is this channel. The new values go out in one batch SetProperties call.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using AAC;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.InternetMail.Mail;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	internal class InternetMailTransportSupplier : DisposableMarshalByRefObject, Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Interfaces.IInternetMailTransportSupplier
	{
		public InternetMailTransportSupplier(ServerSession serverSession):base()
		{
			_ServerSession = serverSession;
		}

		private ServerSession _ServerSession;

		#region IInternetMailTransportSupplier Members

		/// <summary>
		/// changeDomainNameOfUsers false touches only the channel; no users, no addresses or no
		/// properties end the method after the channel update.
		/// </summary>
		public void ChangeDomainNameOfUsers(OID channelOID, string oldDomainName, string newDomainName, bool changeDomainNameOfUsers)
		{
			// change domain name on channel
			_ServerSession.Session.ObjectDataManager.SetProperties(channelOID, 
				new ObjectProperty[]{ObjectPropertyBuilder.Create(newDomainName, Schema.SMTPOutboundChannel.Attributes.DomainName.Tag)});
			
			// change addresses of and users in MAIL category 
			if(changeDomainNameOfUsers)
			{
				// Relies on the internal user session implementing IUserControl.
				OID[] userOIDs = ((IUserControl)_ServerSession.InternalUserSession).UserOIDs;
				if(userOIDs.Length == 0)
					return;
				// One AddressHierarchyTag for each user, so GetChildren reads the same hierarchy
				// on every user.
				TPropertyTag[]	proptags	= new TPropertyTag[userOIDs.Length];
				for(int i = 0; i < proptags.Length; i++)
					proptags[i] = ObjectWithAddresses.AddressHierarchyTag;
				// get MAIL category addresses tags
				OID[] mailAddrCatsOIDs	= _ServerSession.Session.ObjectDataManager.CategoriesManager.GetChildCategories(InternalAccount.Category.OID, true);
				// Appends the root category itself to its child categories, so the category list
				// covers the root as well as its children.
				Array.Resize<OID>(ref mailAddrCatsOIDs, mailAddrCatsOIDs.Length + 1);
				mailAddrCatsOIDs[mailAddrCatsOIDs.Length - 1] = InternalAccount.Category.OID;
				// find children
				PropertyRestriction propRestrict	= new PropertyRestriction();
				// The restriction's numeric codes are passed as the ObjectDataManager expects; the
				// value is the collected category OID list.
				TableRestriction tableRestrict        = new TableRestriction();
				tableRestrict.RestrictionType   = 4;
				PropertyRestrictionHelper propertyRestrict = new PropertyRestrictionHelper();
				propRestrict.PropertyTag              = PropertyTags.ObjectCategoryOID;
				propRestrict.PropertyValue.PropertyTag= PropertyTags.ObjectCategoryOID;
				propRestrict.PropertyValue.PropertyTag.Type = (short)0x1F00;
				propRestrict.PropertyValue.Value.SetMVoidVal(mailAddrCatsOIDs);
				propRestrict.relop                    = 4;
				tableRestrict.Restriction = new object[]{propRestrict};
				OID[] addresses = _ServerSession.Session.ObjectDataManager.GetChildren(userOIDs, proptags, tableRestrict);
				if(addresses.Length == 0)
					return;
			
				// check: is channal used by address or not
				List<OID> addrToChange = new List<OID>();
				List<ObjectProperty[]> newPropsList = new List<ObjectProperty[]>();
				// Results line up with addresses by index: [0] email, [1] display name, [2] SMTP
				// server.
				ObjectProperty[][] props = _ServerSession.Session.ObjectDataManager.GetProperties(addresses.ToArray(), new DS.TPropertyTag[] 
				{
					Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS,
					Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_DISPLAY_NAME,
					InternalAccount.Attributes.SMTPServer.Tag
				});
				if(props.Length == 0)
					return;
				for(int i = 0; i < props.Length; i++)
				{
					// Skips an address with no properties, one whose server is not an OID or is
					// another channel, or one whose email is not a string.
					if(props[i].Length == 0 ||  
						props[i][2].Value.Discriminator != DS.ptOID.ConstVal || 
						!OIDExtensions.IsEquals(channelOID, props[i][2].Value.GetoidVal()) ||
						props[i][0].Value.Discriminator != DS.ptString8.ConstVal)
					{
						continue;
					}

					string addressStr	= props[i][0].Value.GetstrVal();
					string displayName	= string.Empty;
					if(props[i][1].Value.Discriminator == DS.ptString8.ConstVal)
						displayName = props[i][1].Value.GetstrVal();
					
					Dravodor.InternetMail.Mail.MailAddress oldMailAddress = new Dravodor.InternetMail.Mail.MailAddress(addressStr, displayName);
					// Keeps the old address's User part and replaces only the domain with
					// newDomainName.
					Dravodor.InternetMail.Mail.MailAddress newMailAddress = new Dravodor.InternetMail.Mail.MailAddress(displayName, oldMailAddress.User, newDomainName);
					addrToChange.Add(addresses[i]);
					string newDisplayName = string.Empty;
					if(string.Compare(displayName, addressStr, StringComparison.OrdinalIgnoreCase) == 0)
						newDisplayName = newMailAddress.Address;
					else
						newDisplayName = displayName;
					newPropsList.Add(new ObjectProperty[] {
																ObjectPropertyBuilder.Create(newMailAddress.Address, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS),
																ObjectPropertyBuilder.Create(newDisplayName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_DISPLAY_NAME)
														  });	
				}
				// Both lists grow together, so they match whenever any address qualified.
				if(addrToChange.Count != 0 && addrToChange.Count == newPropsList.Count)
				{
					// change addresses in users
					_ServerSession.Session.ObjectDataManager.SetProperties(addrToChange.ToArray(), 
																			newPropsList.ToArray());
				}
			}
		}

		#endregion

		/// <summary>
		/// A null lease keeps this remoted object alive for the process lifetime.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null; // never die
		}
	}
}
