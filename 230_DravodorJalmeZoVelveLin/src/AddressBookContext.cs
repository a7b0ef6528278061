/*
 * Resolves recipient strings into address descriptions for the address book interfaces.
 * ResolveNames treats each string as a one-off address through _ResolveName. ResolveNames2 first
 * searches the global address book by display name and falls back to _ResolveName only when
 * nothing matches. _ResolveName accepts addresses matching the X400 regex outright, but SMTP
 * addresses only while _IsSMTPGateActive, which checks a global switch before a per-user setting
 * read through the stored site.
 */
namespace Dravodor.JalmeZo.VelveLin {
	using System;
	using Dravodor.JalmeZo.VelveLin.Regexs;
	using Dravodor.TemplateLibrary.Mail;
	using Dravodor.GalviNor.Provider.FPKProcessor;
	using Schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
	using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
	using Types = Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

	using FD;
	using Dravodor.JalmeZo.ApplicationServer.Implementation;
	using Dravodor.JalmeZo.ApplicationServer.Messaging;
	using Dravodor.JalmeZo.ApplicationServer.Converters;

	internal class AddressBookContext: Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface, Types.IContext {

		/// <summary>
		/// Gives access to the user session for settings and global address book queries; it stays
		/// null when the parameterless constructor is used.
		/// </summary>
		private Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.ISite _Site; 

		/// <summary>
		/// Leaves _Site null, so the SMTP gate can then open only through the global switch.
		/// </summary>
		public AddressBookContext() 
		{
		
		}

		/// <summary>
		/// Recomputed on every access. The global switch wins outright; otherwise the AllowSMTP
		/// setting is read, and a null result, a result without exactly one entry, or a
		/// discriminator other than 11 counts as closed.
		/// </summary>
		private bool _IsSMTPGateActive
		{
			get{
				Boolean isGlobalSwitch=ProcessorStarter.SMTPSupportEnabled;
				if(isGlobalSwitch)
					return true;
				if(_Site==null)
					return false;
				var userSettings=_Site.UserSession.ObjectDataManager.GetProperties(FMSchema.Settings.Objects.SettingsOID, 
				                                            		new DS.TPropertyTag[]{
				                                            			FMSchema.Settings.Attributes.AllowSMTP.Tag
				                                            		  }
				                                             	);
				if(userSettings==null || 
				   userSettings.Length!=1 || 
				   userSettings[0].Value.Discriminator!=11)
					return false;
				
				return userSettings[0].Value.GetbVal();
			}
		}

		public AddressBookContext(Types.ISite site)
		{
			this._Site=site;
		}

		/// <summary>
		/// Output arrays match the input index for index. A rejected or null string leaves false
		/// and a null entry at its position, so callers must check resolved[i] before using
		/// oneOffAddresses[i]; only a null array throws.
		/// </summary>
		public bool[] ResolveNames(string[] addressDisplayNames, out AddressDescription[] oneOffAddresses) {
			if(addressDisplayNames==null)
				throw new ArgumentNullException("addressDisplayNames");

			int numberOfAddresses=addressDisplayNames.Length;

			oneOffAddresses=new AddressDescription[numberOfAddresses];
			bool[] resolved=new bool[numberOfAddresses];

			for(int i=0; i<numberOfAddresses; i++)
			{
				var address=_ResolveName(addressDisplayNames[i]);

				if(address==null)
					continue;
				else
				{
					oneOffAddresses[i]=address;
					resolved[i]=true;
				}
			}

			return resolved;
		}

		/// <summary>
		/// Splits "Display &lt;addr&gt;" at the last '&lt;' and last '&gt;' into name and address;
		/// without '&lt;' the whole string serves as both. If '&gt;' is missing or stands before it, the name keeps the
		/// '&lt;' and the address is the whole string.
		/// </summary>
		private AddressDescription2 _ResolveName(string name) {
			
			if(name==null)
				return null;
			
			string plainAddress=name;
			
			int addressPartIndex=name.LastIndexOf('<');

			if(addressPartIndex!=-1)
			{
				int addressPart2Index=name.LastIndexOf('>');

				if(addressPart2Index>addressPartIndex)
				{
					plainAddress=name.Substring(addressPartIndex+1, addressPart2Index-addressPartIndex-1);
					name=name.Substring(0, addressPartIndex);
				}
			}
			else
			{
				plainAddress=name;
			}
			
			// An X400 match is typed "FMAIL" with an upper-cased name whatever the gate says;
			// anything else needs the gate open and a valid SMTP address, and null means
			// unresolved.
			Boolean isx400Address=RegexFactory.X400RegexFactory.Instance.IsMatch(plainAddress);

			if(isx400Address)
				return new AddressDescription2(plainAddress, "FMAIL", name.ToUpperInvariant());
			else
			{
				if(_IsSMTPGateActive)
				{
					Boolean isSMTPAddress=EmailAddressValidator.IsValidSMTPAddress(plainAddress);
					if(isSMTPAddress)
						return new AddressDescription2(plainAddress, "SMTP", name);
				}
				return null;
			}
		}

		#region IContext2 Members

		/// <summary>
		/// Any global address book hit marks the entry resolved and yields one description per
		/// contact, while no hit falls back to _ResolveName. Unresolved entries keep a null inner
		/// array. This path dereferences _Site, so it needs a context built with a site.
		/// </summary>
		public bool[] ResolveNames2(string[] addressDisplayNames, out AddressDescription2[][] oneOffAddresses) {
			if(addressDisplayNames==null)
				throw new ArgumentNullException("addressDisplayNames");

			int numberOfAddresses=addressDisplayNames.Length;

			oneOffAddresses=new AddressDescription2[numberOfAddresses][];
			bool[] resolved=new bool[numberOfAddresses];

			AddressDescription2[][] result=new AddressDescription2[numberOfAddresses][];
			for(Int32 j=0; j<numberOfAddresses; j++)
			{
				#region [Check GAL]

				DS.TPropertyTag recordsTag=Schema.AddressBookFolder.Attributes.Records.Tag;
				DS.TPropertyTag emailAddressTag=Schema.Address.PR_EMAIL_ADDRESS;
				DS.TPropertyTag addressTypeTag=Schema.Address.PR_ADDR_TYPE;
				DS.TPropertyTag displayNameTag=Schema.Address.PR_DISPLAY_NAME;
				
				// Matching is by substring, so "Ann" also finds "Joanne" and one input can resolve
				// to many contacts.
				var contentRestrictionHelper=new ContentRestrictionHelper(PropertyTags.DisplayName, addressDisplayNames[j], DS.flSubString.ConstVal);
				var tableRestrictionHelper=new TableRestrictionHelper(DS.resAND.ConstVal, contentRestrictionHelper);

				var contactOIDs=_Site.UserSession.ObjectDataManager.GetChildren(
					new DS.OID[]{Schema.GlobalAddressBook.Objects.GlobalAddressBookOID},
					new DS.TPropertyTag[]{recordsTag},
					tableRestrictionHelper);
				#endregion

				Int32 contactsCount=contactOIDs.Length;
				if(contactsCount==0)
				{
					var singleAddress=_ResolveName(addressDisplayNames[j]);
					if(singleAddress==null)
						resolved[j]=false;
					else
					{
						resolved[j]=true;
						result[j]=new AddressDescription2[]{singleAddress};
					}
				}
				else
				{
					
					// Counts as resolved even when a contact has no e-mail address; such entries
					// carry only ObjectOID.
					resolved[j]=true;
					result[j]=new AddressDescription2[contactsCount];
					var oneOffResult=_Site.UserSession.ObjectDataManager.GetProperties(contactOIDs, new DS.TPropertyTag[]{emailAddressTag, addressTypeTag, displayNameTag});
					
					for(Int32 i=0; i<contactsCount; i++)
					{
						if(result[j][i]==null)
							result[j][i]=new AddressDescription2();

						result[j][i].ObjectOID=contactOIDs[i];
						// Values arrive in the requested order: address, type, name. Type and name
						// are copied only when the address is non-empty.
						if(!string.IsNullOrEmpty(oneOffResult[i][0].Value.GetstrVal()))
						{
							result[j][i].Address=oneOffResult[i][0].Value.GetstrVal();
							result[j][i].Type=oneOffResult[i][1].Value.GetstrVal();
							result[j][i].Name=oneOffResult[i][2].Value.GetstrVal();
						}
					}
				}
			}

			oneOffAddresses=result;

			return resolved;
		}
		#endregion

		#region IContext2 Members

		public Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription[] GetAddressDescriptionForUser(DS.OID userOID, string addrType) {
			return _Site.GetAddressDescriptionForUser(userOID,addrType);
		}

		#endregion
	}
}
