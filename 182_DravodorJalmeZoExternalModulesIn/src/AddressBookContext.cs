/*
 * Resolves free-form recipient strings into SMTP one-off addresses for the messaging address book,
 * and lists a user's addresses of a given type. ResolveNames and ResolveNames2 both send every
 * entry through _ResolveName and differ only in the shape of their output. _ResolveName takes the
 * text between the last '<' and the last '>', or the whole string when there is no '<'. It returns
 * null when the SMTP validator rejects that text. GetAddressDescriptionForUser prefers the server
 * session's own user address store and hands off to the site when that store has nothing matching.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using FD;
using AAC;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ServerAddresses;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.TemplateLibrary.Mail;
using UserAddresses = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ServerAddresses.UserAddresses;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	/// <summary>
	/// Built per logon from a site and a server session; the parameterless constructor leaves both
	/// fields null, which GetAddressDescriptionForUser needs set.
	/// </summary>
	internal class AddressBookContext : Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface, Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.IContext
	{
		private readonly ISite _Site;
		private readonly ServerSession _ServerSession;

		public AddressBookContext():base()
		{ }

		public AddressBookContext(ISite site, ServerSession serverSession):base()
		{
			this._Site = site;
			this._ServerSession = serverSession;
		}

		#region IContext Members

		/// <summary>
		/// Both outputs run parallel to the input: slot i is true and filled only when entry i
		/// resolved, otherwise it stays false and null. A null array throws, and an empty array
		/// gives empty results.
		/// </summary>
		public bool[] ResolveNames(string[] addressDisplayNames, out AddressDescription[] oneOffAddresses)
		{
			if(addressDisplayNames == null)
				throw new ArgumentNullException("addressDisplayNames");

			int count = addressDisplayNames.Length;

			oneOffAddresses = new AddressDescription[count];

			bool[] resolvedIndexes = new bool[count];
			for(int i = 0; i < count; i++)
			{
				AddressDescription oneOffAddress = _ResolveName(addressDisplayNames[i]);

				if (!(oneOffAddress == null))
				{
					oneOffAddresses[i] = oneOffAddress;

					resolvedIndexes[i] = true;
				}
			}

			return resolvedIndexes;
		}

		private AddressDescription2 _ResolveName(string name)
		{
			if(name == null)
				return null;

			string strAddress = name;

			int indx1 = name.LastIndexOf('<'), indx2 = name.LastIndexOf('>');

			// Without a '>' after the last '<', the end of the string serves as the closing
			// position.
			if (indx2 == -1 || indx2 < indx1)
			{
				indx2 = name.Length;

				// The appended '>' only completes the display name; indx2 already holds the old
				// length, so the cut below is unchanged.
				if (indx1 > 0) // Bug #53545 (Resolve names failed)
				{
					name += ">";
				}
			}

			// When there is no '<', indx1 is -1, so this start and length take the whole string.
			strAddress = name.Substring(indx1 +1, indx2 - indx1 - 1);

			if (indx1 == 0 ||
				(indx1 == -1 && indx2 == (name.Length - 1) || indx1 == 0 && indx2 == (name.Length - 1)))
			{
				name = strAddress;
			}

			if (EmailAddressValidator.IsValidSMTPAddress(strAddress))
				return new AddressDescription2(strAddress, "SMTP", indx1 == -1 ? string.Empty : name);

			return null;
		}

		/// <summary>
		/// Each resolved entry gets a one-element inner array; an unresolved entry leaves its inner
		/// array null.
		/// </summary>
		public bool[] ResolveNames2(string[] addressDisplayNames, out AddressDescription2[][] oneOffAddresses)
		{
			if(addressDisplayNames == null)
				throw new ArgumentNullException("addressDisplayNames");

			int count = addressDisplayNames.Length;

			bool[] resolvedIndexes = new bool[count];

			oneOffAddresses = new AddressDescription2[count][];

			for(int i = 0; i < count; i++)
			{
				AddressDescription2 oneOffAddress = _ResolveName(addressDisplayNames[i]);

				if(oneOffAddress == null)
				{
					resolvedIndexes[i] = false; // FDS3XUI - 2816 (QA. Tasks. FUIS - /Unhandled failure : System.MissingMethodException from import collection (.pst)/. - plus program freezes/)
				}
				else
				{
					resolvedIndexes[i] = true;

					oneOffAddresses[i] = new AddressDescription2[] {oneOffAddress};
				}
			}

			return resolvedIndexes;
		}

		public AddressDescription[] GetAddressDescriptionForUser(OID userOID, string addrType)
		{
			// Users unknown to the session's address store are answered entirely by the site.
			UserAddresses userAddresses = this._ServerSession.UsersAddresses.GetUserAddressesByOID(userOID);
			if(userAddresses == null)
				return this._Site.GetAddressDescriptionForUser(userOID, addrType);

			List<AddressDescription> addresses = new List<AddressDescription>();
			foreach(AddressDescription2 addressDescr2 in userAddresses.Addresses)
			{
				// Types compare case-insensitively, so "smtp" matches "SMTP".
				if(string.Compare(addressDescr2.Type, addrType, true) == 0)
					addresses.Add(addressDescr2);
			}

			if(addresses != null && addresses.Count > 0)
				return addresses.ToArray();

			// A user who is known locally but has no address of the requested type also falls back
			// to the site.
			return this._Site.GetAddressDescriptionForUser(userOID, addrType);
		}

		#endregion
	}
}
