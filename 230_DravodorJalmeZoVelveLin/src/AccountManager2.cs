/*
 * Keeps GalviNor mailbox accounts and the object store's address records in step for one session.
 * Boxes are created or re-addressed through the FPKProcessor router calls, while address objects,
 * their location strings and address-book folder levels are read and written through the session's
 * ObjectDataManager. UseBox is the main entry point: it checks the object's category, creates or
 * re-addresses the box, then creates or updates the object's FMAIL address child and deletes a
 * replaced box. ChangeAddressPrefix rewrites stored prefixes and the FMAIL addresses that start
 * with them, updating each affected box along the way. Location strings come from
 * GetAddressLocationString, which resolves each address level to a folder under the global address
 * book.
 */
using MSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.VelveLin.FMSchema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.VelveLin.Address.Converters;


using System;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using System.Collections.Generic;
using Dravodor.GalviNor.Provider;
using FPKProcessor = Dravodor.GalviNor.Provider.FPKProcessor;

namespace Dravodor.JalmeZo.VelveLin
{
	/// <summary>
	/// Each instance pairs the session given to the constructor with its own provider
	/// AccountManager; both fields are set once in the constructor and used by the methods below.
	/// </summary>
	public class AccountManager2 : DisposableMarshalByRefObject, IAccountManager2
	{
		#region Fields

		/// <summary>
		/// Every object-store call goes through this session; IsSMTPGateActive is the only member
		/// that checks it for null.
		/// </summary>
		protected Dravodor.JalmeZo.ApplicationServer.ISession _Session;

		/// <summary>
		/// Created per instance in the constructor; it supplies account names, name validation,
		/// account deletion and route item creation.
		/// </summary>
		private readonly AccountManager _AccountManager;

		#endregion Fields

		#region Constructors

		//-------------------------------------------------
		// Name:		AccountManager2
		// Description:	Конструктор
		//-------------------------------------------------
		public AccountManager2( FD.IUserSession oldSession )
		{
			// The explicit cast throws InvalidCastException when a non-null session that does not
			// implement ApplicationServer.ISession is passed, so construction fails instead of
			// keeping a session of the wrong kind.
			_Session = ( ApplicationServer.ISession )oldSession;
			//
			_AccountManager = new GalviNor.Provider.AccountManager();
		}

		#endregion Constructors

		#region Properties

		//-------------------------------------------------
		// Name:		AccountManager
		// Description:	Возвращает интерфейс управления учетными записями GalviNor.
		//-------------------------------------------------
		public IAccountManager AccountManager
		{
			get
			{
				// Returns the instance created in the constructor, so callers work on the same
				// account manager this object uses.
				return this._AccountManager;
			}
		}

		#endregion Properties
		#region Private Methods

		#region Работа c адресами абонентов


		//-------------------------------------------------
		// Name:		_CreateObjectAddress
		// Description:	Создает объект адрес абонента
		//-------------------------------------------------
		private DS.OID _CreateObjectAddress( DS.OID parentOID, string displayName, string boxName, string address, string addrType, string locationString )
		{
			// Creates the address as a child of parentOID under the address hierarchy tag, with
			// the address category, type, address string, location string and box name; a null or
			// empty display name is stored as an empty string so the property is always present.
			return _Session.ObjectDataManager.CreateObject(
				parentOID,
				ObjectWithAddresses.AddressHierarchyTag,
				new DS.ObjectProperty[] { 
					ObjectPropertyBuilder.Create( string.IsNullOrEmpty(displayName)? string.Empty : displayName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName ),
					ObjectPropertyBuilder.Create( FMSchema.Address.Category.OID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID ),
					ObjectPropertyBuilder.Create( addrType, MSchema.Address.PR_ADDR_TYPE ),
					ObjectPropertyBuilder.Create( address, MSchema.Address.PR_EMAIL_ADDRESS ),
					ObjectPropertyBuilder.Create( locationString, FMSchema.Address.Attributes.LocationString.Tag ),
					ObjectPropertyBuilder.Create(boxName, FMSchema.Address.Attributes.BoxName.Tag)
				}
				);
		}

		#endregion Работа c адресами абонентов
		#endregion Private Methods
		#region Public Methods

		//-------------------------------------------------
		// Name:		ChangeAddressPrefix
		// Description:	Change Prefix method.
		//-------------------------------------------------
		public void ChangeAddressPrefix( string oldPrefix, string newPrefix, params DS.OID[] objectOIDs )
		{
			//oldPrefix и newPrefix вводить в верхнем регистре
			string newPrefixLocStr = GetAddressLocationString(newPrefix, true);
			// Categories are fetched for all passed OIDs, and the check below compares them
			// one-to-one with an array that repeats the prefix-holder category, so
			// isPrefixContainer[i] answers for objectOIDs[i].
			DS.OID[] currentObjectsCategory = _Session.ObjectDataManager.CategoriesManager.GetObjectsCategory(objectOIDs);
			DS.OID[] prefixCompatibleCategory = new DS.OID[objectOIDs.Length];
			for(int i = 0; i < prefixCompatibleCategory.Length; i++)
				prefixCompatibleCategory[i] = FMSchema.BusinessLogic.Department.ObjectWithGalviNorAddressPrefix.Category.OID;
			bool[] isPrefixContainer = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(currentObjectsCategory, prefixCompatibleCategory);
			//	выбираем только объекты, способные содержать префиксы
			Dictionary<DS.OID, object> selectedObjects = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
			for(
				int i = 0;
				i < isPrefixContainer.Length;
				i++)
			{
				if(!isPrefixContainer[i])
					continue;
				selectedObjects[objectOIDs[i]] = null;
			}

			// From here the objects to update come from the dictionary keys, not from objectOIDs.
			DS.OID[] selectedObjectOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(selectedObjects);
			//если старый префикс отсутствовал
			List<DS.ObjectProperty[]> propValues = new List<DS.ObjectProperty[]>();
			// With no old prefix each selected object simply gets newPrefix as its stored prefix,
			// one property array per selected object, matching selectedObjectOIDs in count.
			if(string.IsNullOrEmpty(oldPrefix))
			{
				for(int i = 0; i < selectedObjects.Count; i++)
				{
					string locStr = GetAddressLocationString(newPrefix, true);
					propValues.Add(
						new DS.ObjectProperty[] {
							ObjectPropertyBuilder.Create(
								newPrefix,
								FMSchema.BusinessLogic.Department.ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag)
						});
				}
			}
			//если старый префикс был
			else
			{
				oldPrefix.ToUpper();
				DS.OID[] propsOIDs = selectedObjectOIDs;
				// Reads the stored prefix of every selected object; objKeys[i] lines up with
				// propsOIDs[i].
				DS.ObjectProperty[][] objKeys = _Session.ObjectDataManager.GetProperties(
						propsOIDs,
						new DS.TPropertyTag[] { FMSchema.BusinessLogic.Department.ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag });
				//
				List<DS.OID> keptOIDs = new List<DS.OID>();
				for(int i = 0; i < objKeys.Length; i++)
				{
					if(objKeys[i] == null ||
						objKeys[i][0].Value.Discriminator != DS.ptString8.ConstVal)
					{
						// Objects whose prefix is missing or not a string are dropped from
						// selectedObjects and get no entry in propValues; selectedObjectOIDs is
						// rebuilt below from the kept objects, so the two arrays passed to
						// SetProperties have the same length.
						selectedObjects.Remove(propsOIDs[i]);
						continue;
					}
					string oldPrefixLocStr = objKeys[i][0].Value.GetstrVal();
					// Example: oldPrefix "AB", newPrefix "XY", stored "abC1": upper-cased to
					// "ABC1", which starts with "AB", so the new stored value is "XY" + "C1" =
					// "XYC1".
					string upperOldPrefLocStr = oldPrefixLocStr.ToUpper();
					// Both sides are upper-cased before the leading match, so it is case-insensitive
					// only when oldPrefix and newPrefix are already upper case; a mixed-case
					// oldPrefix finds nothing and the stored value comes back upper-cased but
					// otherwise unchanged.
					string newPrefixLocStr2 = upperOldPrefLocStr.StartsWith( oldPrefix ) ? newPrefix + upperOldPrefLocStr.Substring( oldPrefix.Length ) : upperOldPrefLocStr;
					string locStr = GetAddressLocationString(newPrefixLocStr2, true);
					propValues.Add(
						new DS.ObjectProperty[] {
							ObjectPropertyBuilder.Create(
								newPrefixLocStr2,
								FMSchema.BusinessLogic.Department.ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag)
						});
					// Only objects that produced a property array are kept, so keptOIDs and
					// propValues stay in the same order.
					keptOIDs.Add(propsOIDs[i]);
				}
				// selectedObjectOIDs is replaced by the kept OIDs so the SetProperties call below
				// writes each rewritten prefix to the object it was read from.
				selectedObjectOIDs = keptOIDs.ToArray();
			}
			//
			_Session.ObjectDataManager.SetProperties( selectedObjectOIDs, propValues.ToArray() );
			//
			if(string.IsNullOrEmpty(oldPrefix))
				//это значит что префикс только добавляется, так что говорить адресам об этом не нужно
				return;
			// FMAIL addresses are looked up under all passed objects, including those that did not
			// qualify as prefix holders above.
			DS.OID[] addrOIDs = _GetAddressesOIDs("FMAIL", objectOIDs);

			if(addrOIDs == null || addrOIDs.Length < 1)
				//объекты не содержат адресов FMAIL
				return;
			// Column 0 is the address string and column 1 the box name; a row is null when the
			// address object returned nothing.
			DS.ObjectProperty[][] addFMailPropsVals = _Session.ObjectDataManager.GetProperties(
				addrOIDs,
				new DS.TPropertyTag[] { MSchema.Address.PR_EMAIL_ADDRESS, FMSchema.Address.Attributes.BoxName.Tag });
			List<DS.OID> foundfmailAddrOIDs = new List<DS.OID>();
			List<string> modifiedFMailAddresses = new List<string>();
			//
			for(int i = 0; i < addFMailPropsVals.Length; i++)
			{
				if(addFMailPropsVals[i] == null)
					continue;
				if(addFMailPropsVals[i][0].Value.Discriminator != DS.ptString8.ConstVal)
					continue;
				// Only a leading match qualifies, and only that leading prefix is rewritten.
				if(!addFMailPropsVals[i][0].Value.GetstrVal().ToUpper().StartsWith( oldPrefix ))
					continue;
				// The address is upper-cased before the prefix is replaced, so with oldPrefix
				// "AB", newPrefix "XY" and address "ab/q" the new address is "XY/Q".
				string newAddrSrt = newPrefix + addFMailPropsVals[i][0].Value.GetstrVal().ToUpper().Substring(oldPrefix.Length);
				modifiedFMailAddresses.Add(newAddrSrt);
				foundfmailAddrOIDs.Add(addrOIDs[i]);

				// When the box name is a string, that box's router entry is re-addressed at once
				// through ChangeBoxAddress; an exception there stops the loop before any address
				// object is written.
				if(addFMailPropsVals[i][1].Value.Discriminator == DS.ptString8.ConstVal)
					ChangeBoxAddress(addFMailPropsVals[i][1].Value.GetstrVal(), newAddrSrt);
			}
			//
			DS.ObjectProperty[][] propsVals = new DS.ObjectProperty[modifiedFMailAddresses.Count][];
			// Each changed address gets its new string written and its LocationString property
			// removed, in that order, by the two calls below.
			DS.TPropertyTag[][] propTags = new DS.TPropertyTag[modifiedFMailAddresses.Count][];
			for(int i = 0; i < modifiedFMailAddresses.Count; i++)
			{
				propsVals[i] = new DS.ObjectProperty[]{
					ObjectPropertyBuilder.Create(modifiedFMailAddresses[i], MSchema.Address.PR_EMAIL_ADDRESS)};
				propTags[i] = new DS.TPropertyTag[]{
					FMSchema.Address.Attributes.LocationString.Tag};
			}

			// Returns when no FMAIL address started with oldPrefix; by then the prefix writes
			// above have already been made.
			if(foundfmailAddrOIDs == null || foundfmailAddrOIDs.Count < 1)
				return;

			_Session.ObjectDataManager.SetProperties(foundfmailAddrOIDs.ToArray(), propsVals);
			_Session.ObjectDataManager.DeleteProperties(foundfmailAddrOIDs.ToArray(), propTags);

		}

		private void _ChangeObjectAddress( DS.OID addressOID, string displayName, string boxName, string address, string locationString )
		{
			// Updates the display name, address, location string and box name of an existing
			// address object; unlike _CreateObjectAddress it leaves the category and address type
			// as they are.
			_Session.ObjectDataManager.SetProperties(
				addressOID,
				new DS.ObjectProperty[] {
					ObjectPropertyBuilder.Create(
						string.IsNullOrEmpty(displayName)? string.Empty : displayName,
						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create( address, MSchema.Address.PR_EMAIL_ADDRESS ),
					ObjectPropertyBuilder.Create( locationString, FMSchema.Address.Attributes.LocationString.Tag ),
					ObjectPropertyBuilder.Create(boxName, FMSchema.Address.Attributes.BoxName.Tag)
				}
				);

		}

		//-------------------------------------------------
		// Name:		IsSMTPGateActive
		// Description:	Возвращает признак IsSMTPGate активный.
		//-------------------------------------------------
		public bool IsSMTPGateActive
		{
			get
			{
				// The gate is active only when the processor reports SMTP support, the session
				// exists and the settings object holds AllowSMTP as a single boolean set to true.
				bool smtpSup = FPKProcessor.ProcessorStarter.SMTPSupportEnabled;
				if(!smtpSup)
					return false;
				if(_Session == null)
					return false;
				DS.ObjectProperty[] filds = _Session.ObjectDataManager.GetProperties(
						   Dravodor.JalmeZo.VelveLin.FMSchema.Settings.Objects.SettingsOID,
						   new DS.TPropertyTag[] { FMSchema.Settings.Attributes.AllowSMTP.Tag });

				// A missing property, more than one value or a non-boolean value all count as
				// inactive.
				if(!(filds != null && filds.Length == 1 && filds[0].Value.Discriminator == DS.ptBoolean.ConstVal))
					return false;

				return filds[0].Value.GetbVal();
			}
		}

		//-------------------------------------------------
		// Name:		GenerateEmailAddress
		// Description:	Возвращает сгенерированный адрес
		//-------------------------------------------------
		public string GenerateEmailAddress( string boxName )
		{
			// Null or empty box names yield an empty string without calling the provider.
			if(string.IsNullOrEmpty(boxName))
				return string.Empty;
			return GalviNor.Provider.AccountManager.GenerateEmailAddress(boxName);
		}

		//-------------------------------------------------
		// Name:		RenameEmailAddress
		// Description:	Изменяет SMTP адрес в существующем почтовом ящике на указанный адрес.
		//-------------------------------------------------
		public void RenameEmailAddress( DS.OID objectOID, string boxName, string oldEMailAddress, string newEmailAddress )
		{
			// Only boxName and newEmailAddress reach the provider; objectOID and oldEMailAddress
			// are not used.
			GalviNor.Provider.AccountManager.RenameSMTPEmailAddress(boxName, newEmailAddress);
		}

		//-------------------------------------------------
		// Name:		UseBoxEmailAddress
		// Description:	Устанавливает указанный адрес SMTP адресом для указанного объекта.
		//-------------------------------------------------
		public void UseBoxEmailAddress( DS.OID objectOID, string boxName, string galviNorAddress, string emailAddress )
		{
			// Only boxName and emailAddress reach the provider; objectOID and galviNorAddress are
			// not used.
			GalviNor.Provider.AccountManager.UseBoxSMTPEmailAddress(boxName, emailAddress);

		}

		//-------------------------------------------------
		// Name:		_GetEmailAddressOID
		// Description:	Ищет объект Email адреса.
		//-------------------------------------------------
		private DS.OID _GetEmailAddressOID( string emailAddress, DS.OID objectOID )
		{
			// Searches the object's address children for an SMTP address equal to emailAddress,
			// both matches ignoring case.
			DS.OID[] addrOIDs = _Session.ObjectDataManager.GetChildren(
				new DS.OID[] { objectOID },
				new DS.TPropertyTag[] { ObjectWithAddresses.AddressHierarchyTag },
				new TableRestrictionHelper( 0, new IRestrictionHelper[] {
					new ContentRestrictionHelper( MSchema.Address.PR_ADDR_TYPE, "SMTP", DS.flIgnoreCase.ConstVal ),
					new ContentRestrictionHelper( MSchema.Address.PR_EMAIL_ADDRESS, emailAddress, DS.flIgnoreCase.ConstVal )
		}).GetTableRestriction());
			// With no match the unspecified OID is returned; with several, the first one returned
			// by GetChildren is used.
			if ( addrOIDs == null || addrOIDs.Length < 1 )
			{
				return Objects.UnspecifiedObjectOID;
			}

			return addrOIDs[0];
		}

		//-------------------------------------------------
		// Name:		UseBox
		// Description:	Устанавливает для указанного объекта местоположение в почтовых службах GalviNor. Устанавливается свойство PR_ADDR_TYPE (\"FMAIL\") и PR_EMAIL_ADDRESS на свойство boxNameAddress.
		//-------------------------------------------------
		public DS.OID UseBox( DS.OID objectOID, string boxName, string address, bool createBox )
		{
			// Returns the unspecified OID without changing anything when the object is not of the
			// addresses category or either string is null or empty.
			if ( !_ObjectsCategoriesInheritedFrom( ObjectWithAddresses.CategoryOID, new DS.OID[] { objectOID } ) || string.IsNullOrEmpty(address) || string.IsNullOrEmpty( boxName ) )
				return Objects.UnspecifiedObjectOID;
			// * Проверим есть ли абонент в GalviNor
			if ( !_BoxNameIsExist( boxName ) )
			{
				// A missing box is created only when createBox is set; otherwise nothing is
				// changed and the unspecified OID is returned.
				if ( createBox )
				{
					// * Создаем абонента
					AccountInformation accountTmp = new AccountInformation();				
					// The name is made valid before it is stored, and _CreateAccount then
					// upper-cases it, so the box created can differ from boxName. boxName takes
					// the created name so the address record below stores it.
					accountTmp.Name = this._AccountManager.MakeValidGalviNorAccountName(boxName);
					boxName = accountTmp.Name.ToUpperInvariant();
					accountTmp.Address = address;
					// Both the Name and Address flags are passed, so _CreateAccount uses this
					// address as given instead of generating one.
					_CreateAccount( accountTmp, AccountInformation.Fields.Name | AccountInformation.Fields.Address);
				}
				else
					return Objects.UnspecifiedObjectOID;
			}
			else
			{
				// An existing box keeps its account and only has its routed address replaced, and
				// only when the address differs.
				ChangeBoxAddress(boxName, address);
			}


			// The object's first FMAIL address child, if any, is reused, so a repeated call
			// updates that record instead of adding another.
			DS.OID addrOID = _GetGalviNorAddressOID( objectOID );
			// The location string is built from the value AddressSubLastLevel returns for the
			// address, creating missing folder levels.
			string locString = GetAddressLocationString( Dravodor.JalmeZo.VelveLin.Address.Converters.GalviNorAddressBuilder.AddressSubLastLevel(address), true );
			var dispName = _Session.ObjectDataManager.GetObjectDisplayName(objectOID);
			if ( OID.IsEmptyOrUnspecified( addrOID ) )
			{
				addrOID = _CreateObjectAddress( objectOID, dispName, boxName, address, "FMAIL", locString );
			}
			else
			{
				// The old box name is read before the update overwrites it, so a change of box can
				// be detected afterwards.
				var oldProps = _Session.ObjectDataManager.GetProperties(addrOID, new DS.TPropertyTag[] { FMSchema.Address.Attributes.BoxName.Tag });
				_ChangeObjectAddress(addrOID, dispName, boxName, address, locString);
				// Only a returned property whose type matches the box name tag is treated as the
				// old box name.
				if(oldProps != null && oldProps.Length != 0 && oldProps[0].PropertyTag.Type == FMSchema.Address.Attributes.BoxName.Tag.Type) {
					string oldBoxName = oldProps[0].Value.GetstrVal();
					try {
						// The old account is deleted only when its name differs from boxName
						// ignoring case, so re-using the same box keeps it.
						if(string.Compare(oldBoxName, boxName, true) != 0) {
							// Any exception from the deletion, including the one raised after the
							// second attempt that follows a -7 code, is only traced by the catch
							// below, and UseBox still returns the address OID.
							int errDelAccount = this._AccountManager.DeleteAccount(oldBoxName);
							if(errDelAccount == -7) { // * this account is manager for some groups
								errDelAccount = this._AccountManager.DeleteAccount(oldBoxName);
								throw new Exception(string.Format("Delete old account error: errcode = {0}", errDelAccount.ToString()));
							}
						}
					}
					catch(Exception err) {
						TraceSources.Main.Instance.TraceError(err.ToString());
					}
				}
			}
			return addrOID;//Отдадим. На 6-ом уровне относительно иерархии адресов она может пригодиться.
		}

		//-------------------------------------------------
		// Name:		_BoxNameIsExist
		// Description:	Проверяет есть ли в GalviNor абонент.
		//-------------------------------------------------
		private bool _BoxNameIsExist(string boxName)
		{
			// A null list of account names means no box exists.
			if (this._AccountManager.AccountNames == null)
				return false;

			string[] fmBoxes = this._AccountManager.AccountNames;
			// Names go into a case-insensitive dictionary, so "box1" matches a stored "BOX1" and
			// duplicate names collapse into one key.
			var ht = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
			for (int i = 0; i < fmBoxes.Length; i++)
			{
				ht[fmBoxes[i]] = null;
			}

			return ht.ContainsKey(boxName);
		}

		//-------------------------------------------------
		// Name:		_ObjectsCategoriesInheritedFrom
		// Description:	Проверяет принадлежит ли категория объекта категории categoryOID.
		//-------------------------------------------------
		private bool _ObjectsCategoriesInheritedFrom( DS.OID categoryOID, params DS.OID[] objectOIDs )
		{
			// Returns false when categories cannot be fetched or their count differs from the OIDs
			// passed; otherwise every object's category must be categoryOID or inherit from it.
			DS.OID[] objectsCategory = _Session.ObjectDataManager.CategoriesManager.GetObjectsCategory( objectOIDs );
			if ( objectsCategory == null || objectsCategory.Length != objectOIDs.Length )
				return false;
			for ( int i = 0; i < objectsCategory.Length; i++ )
			{
				if ( !_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom( objectsCategory[i], categoryOID ) )
					return false;
			}
			return true;
		}

		//-------------------------------------------------
		// Name:		_CreateAccount
		// Description:	Добавляет абонента в GalviNor.
		//-------------------------------------------------
		private void _CreateAccount( AccountInformation account, AccountInformation.Fields fields )
		{
			// A null or empty name is rejected before anything is sent to the router.
			if ( string.IsNullOrEmpty( account.Name ) )
				throw new ArgumentNullException( "Account name not specified." );

			// The name is upper-cased on the passed account object itself, so the caller sees the
			// name actually created.
			account.Name = account.Name.ToUpperInvariant();
			Dictionary<string, string> propsValues = new Dictionary<string, string>();
			GalviNor.Provider.AccountManager.PrepareBaseAccountData( account, fields, propsValues );
			string address;
			// Without the Address flag an address is generated from the name and escaped; with it,
			// account.Address is used unescaped.
			if ( ( fields & AccountInformation.Fields.Address ) == 0 )
			{
				address = FPKProcessor.ProcessorStarter.CreateAddress( account.Name );
				address = GalviNorAccountHelper.EscapeGalviNorPropertyValue( address );
			}
			else
				address = account.Address;
			// #ABSADDRESS carries the address in the property set given to AddRouteItem, replacing
			// any value PrepareBaseAccountData put there.
			propsValues["#ABSADDRESS"] = address;

			// A comment is added only when the Description flag is set and the text is not empty.
			if ( (fields & AccountInformation.Fields.Description) != 0 &&
					!string.IsNullOrEmpty( account.Description ) )
			{
				propsValues["#COMMENT"] = GalviNorAccountHelper.EscapeGalviNorPropertyValue( account.Description );
			}

			// The directory entry is created first; a non-zero code stops here with a COMException
			// carrying that code, before any route is added.
			int err = FPKProcessor.ProcessorStarter.DirAdd(
				account.Name, 0,
				false, false, false, 0);
			if ( err != 0 )
				throw new System.Runtime.InteropServices.COMException( "DirAdd function failed.", err );

			// The route item is registered at the address's last route level, using that level's
			// value and its router-side level name.
			Dravodor.JalmeZo.VelveLin.Address.Converters.GalviNorAddressBuilder fmailAddress = new Address.Converters.GalviNorAddressBuilder(address);
			try
			{
				err = FPKProcessor.ProcessorStarter.AddRouteItem(
					account.Name,
					fmailAddress.GetRoutLevelValue(fmailAddress.LastRoutLevel),
					_ConvertRouteLevel(fmailAddress.LastRoutLevel).ToString(),
					GalviNor.Provider.Router.RouteModifier.Abonent.ToString(),
					propsValues);
				// This code means the node's licensed user limit is exceeded and is reported as a
				// JalmeZoException; the entry is still rolled back below.
				if(err == unchecked((int)0x8000600D))
					throw new ApplicationServer.JalmeZoException("Превышен лимит лицензированных пользователей для данного узла GalviNor.");
				if ( err != 0 )
					throw new System.Runtime.InteropServices.COMException( "AddRouteItem function failed.", err );
			}
			catch
			{
				// roolback dir adding
				try 
				{ 
					// Any failure after DirAdd, including the exceptions thrown just above,
					// deletes the directory entry again; errors from that deletion are ignored and
					// the original exception is rethrown.
					FPKProcessor.ProcessorStarter.DirDelete(account.Name); 
				} 
				catch { }
				throw;
			}
		}

		//-------------------------------------------------
		// Name:		_ConvertRouteLevel
		// Description:	Convert method.
		//-------------------------------------------------
		private GalviNor.Provider.Router.RouteLevel _ConvertRouteLevel( GalviNor.Provider.RouteLevel routeLevel )
		{
			// Maps each provider RouteLevel to the router RouteLevel of the same name; any other
			// value throws, which stops account creation or re-addressing.
			switch ( routeLevel )
			{
				case GalviNor.Provider.RouteLevel.C:
					return GalviNor.Provider.Router.RouteLevel.C;
				case GalviNor.Provider.RouteLevel.ADMD:
					return GalviNor.Provider.Router.RouteLevel.ADMD;
				case GalviNor.Provider.RouteLevel.PRMD:
					return GalviNor.Provider.Router.RouteLevel.PRMD;
				case GalviNor.Provider.RouteLevel.ORG:
					return GalviNor.Provider.Router.RouteLevel.ORG;
				case GalviNor.Provider.RouteLevel.OU:
					return GalviNor.Provider.Router.RouteLevel.OU;
				case GalviNor.Provider.RouteLevel.PN:
					return GalviNor.Provider.Router.RouteLevel.PN;
				default:
					throw new Exception( "GalviNor Адрес абонента указан неверный." );
			}
		}

		//-------------------------------------------------
		// Name:		_GetGalviNorAddressOID
		// Description:	Выбирает адрес GalviNor из коллекции адресов объекта.
		//-------------------------------------------------
		private DS.OID _GetGalviNorAddressOID( DS.OID objectOID )
		{
			// Returns the first FMAIL address child of the object, or the unspecified OID when
			// there is none.
			DS.OID[] addrOIDs = _GetAddressesOIDs( "FMAIL", objectOID );
			if ( addrOIDs == null || addrOIDs.Length < 1 )
			{
				return Objects.UnspecifiedObjectOID;
			}

			return addrOIDs[0];
		}

		//-------------------------------------------------
		// Name:		_GetAddressesOIDs
		// Description:	Возвращает массив адресов объекта.
		//-------------------------------------------------
		private DS.OID[] _GetAddressesOIDs( string addressType, params DS.OID[] objectOIDs )
		{
			// A null array returns null, which both callers treat the same as finding no
			// addresses.
			if ( objectOIDs == null || objectOIDs.Length < 0 )
				return null;
			// Children under the address hierarchy tag are filtered by address type ignoring case,
			// so "FMAIL" also matches "fmail".
			return _Session.ObjectDataManager.GetChildren(
				objectOIDs,
				new DS.TPropertyTag[] { ObjectWithAddresses.AddressHierarchyTag },
				new TableRestrictionHelper( 3, new IRestrictionHelper[] {
					new ContentRestrictionHelper( MSchema.Address.PR_ADDR_TYPE, addressType, DS.flIgnoreCase.ConstVal )} ).GetTableRestriction() );
		}

		//-------------------------------------------------
		// Name:		ChangeBoxAddress
		// Description:	Updates fm box address string
		//-------------------------------------------------
		private void ChangeBoxAddress(string boxName, string address)
		{
			// oldProps is case-insensitive, so router keys that differ only in case keep the first
			// value seen.
			var oldProps = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
			var allAbonatesProps = new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);
			// The box name is upper-cased before the lookup, matching the upper-case names
			// _CreateAccount stores.
			boxName = boxName.ToUpper();
			int err = FPKProcessor.ProcessorStarter.GetAbonentInfo(boxName, GalviNor.Provider.Router.RouteLevel.GetAbonentFields.ToString(), out allAbonatesProps);
			// A non-zero router code is turned into its text description and thrown as
			// InvalidOperationException.
			if(err != 0) {
				string uerr = GalviNor.Provider.RouterErrors.GetErrorDescription((GalviNor.Provider.RouterErrors.Errors)err);
				throw new InvalidOperationException(uerr);
			}
			// Current properties are taken only when the router returns exactly one entry; if that
			// entry has no property set, the method returns without changes.
			if(allAbonatesProps.Count == 1) {
				foreach(var v in allAbonatesProps) {
					if(v.Value == null)
						return;
					foreach(var t in v.Value) {
						if(oldProps.ContainsKey(t.Key))
							continue;
						oldProps[t.Key] = t.Value;
					}
				}
			}
			string oldAddress;
			// Nothing is sent when the stored address already equals the new one ignoring case.
			if(oldProps.TryGetValue("#ABSADDRESS", out oldAddress) && string.Compare(oldAddress, address, true) == 0)
				return;
			// All other stored properties are kept in the set, so only the address value changes.
			oldProps["#ABSADDRESS"] = address;
			GalviNorAddressBuilder fmaddr = new GalviNorAddressBuilder(address);
			// The item is written under the value and router-side level name of the new address's
			// last route level.
			err = FPKProcessor.ProcessorStarter.AddRouteItem(boxName, fmaddr.GetRoutLevelValue(fmaddr.LastRoutLevel), _ConvertRouteLevel(fmaddr.LastRoutLevel).ToString(), GalviNor.Provider.Router.RouteModifier.Abonent.ToString(), oldProps);
			if(err != 0) {
				string uerr = GalviNor.Provider.RouterErrors.GetErrorDescription((GalviNor.Provider.RouterErrors.Errors)err);
				throw new InvalidOperationException(uerr);
			}
		}

		//-------------------------------------------------
		// Name:		AddAccountInformation
		// Description:	Добавляет в указанный почтовый ящик указанную информацию
		//-------------------------------------------------
		public void AddAccountInformation(string accountName, string[] keys, string[] values)
		{
			// Both arrays must be non-null and equal in length, and every key non-empty, before
			// the router is called.
			if(string.IsNullOrEmpty(accountName))
				throw new ArgumentNullException("accountName");
			if(keys == null)
				throw new ArgumentNullException("keys");
			if(values == null)
				throw new ArgumentNullException("values");
			if(keys.Length != values.Length)
				throw new ArgumentException("keys.Length != values.Length");

			var props = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
			var err = new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);
			for(int i = 0; i < keys.Length; i++) {
				if(string.IsNullOrEmpty(keys[i]))
					throw new ArgumentException("key is empty at index " + i.ToString());
				// Keys are upper-cased; a key given twice keeps its later value.
				props[keys[i].ToUpper()] = values[i];
			}
			int commErr = FPKProcessor.ProcessorStarter.GetAbonentInfo(accountName, GalviNor.Provider.Router.RouteLevel.GetAbonentFields.ToString(), out err);
			if(commErr != 0) {
				throw new InvalidOperationException("Router.GetAbonentInfo failed with code " + commErr);
			}
			// When exactly one entry comes back, its properties fill in only keys the caller did
			// not set, so caller values win. Example: key "note" with value "b", and stored NOTE=a
			// and #ABSADDRESS=x, sends NOTE=b and #ABSADDRESS=x.
			if(err.Count == 1) {
				foreach(var v in err) {
					if(v.Value == null)
						continue;
					foreach(var t in v.Value) {
						if(props.ContainsKey(t.Key))
							continue;
						props[t.Key] = t.Value;
					}
				}
			}
			// The merged set is written back with a fixed level value and level name rather than
			// ones taken from the account's address.
			commErr = FPKProcessor.ProcessorStarter.AddRouteItem(accountName, "LES5", GalviNor.Provider.Router.RouteLevel.GetAbonentFields.ToString(), GalviNor.Provider.Router.RouteModifier.Abonent.ToString(), props);
			if(commErr != 0) {
				string uerr = GalviNor.Provider.RouterErrors.GetErrorDescription((GalviNor.Provider.RouterErrors.Errors)commErr);
				throw new InvalidOperationException(uerr);
			}
		}
		

		//-------------------------------------------------
		// Name:		GetAddressLocationString
		// Description:	Преобразует GalviNor Адрес в строку содержащую иерархию OID (см. AddressBookService.GetPath)
		//-------------------------------------------------
		public string GetAddressLocationString(string address, bool createAddressLevels)
		{
			// A null or empty address gives an empty location string.
			if(string.IsNullOrEmpty(address))
				return string.Empty;
			Address.Converters.GalviNorAddressBuilder fma = new Address.Converters.GalviNorAddressBuilder(address);
			DS.OID rlOID;
			// Each level is looked up under the folder found for the level above; an empty level
			// passes that folder on. When a level is not found, its OID becomes unspecified, so
			// every lower level is searched under the unspecified OID.
			string resultStr = _AddToLocationStringLevel(string.Empty, GalviNor.Provider.RouteLevel.C, fma.C, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.GlobalAddressBook.Objects.GlobalAddressBookOID, createAddressLevels, out rlOID);
			resultStr = _AddToLocationStringLevel(resultStr, GalviNor.Provider.RouteLevel.ADMD, fma.ADMD, rlOID, createAddressLevels, out rlOID);
			resultStr = _AddToLocationStringLevel(resultStr, GalviNor.Provider.RouteLevel.PRMD, fma.PRMD, rlOID, createAddressLevels, out rlOID);
			resultStr = _AddToLocationStringLevel(resultStr, GalviNor.Provider.RouteLevel.ORG, fma.ORG, rlOID, createAddressLevels, out rlOID);
			resultStr = _AddToLocationStringLevel(resultStr, GalviNor.Provider.RouteLevel.OU, fma.OU, rlOID, createAddressLevels, out rlOID);
			// An empty result means no level resolved; otherwise the path is prefixed with the
			// global address book OID and the folders tag. Example: with C and ORG folders found
			// as c and o, the level calls build "/c/F/o" and the result is "/G/F/c/F/o", G being
			// the address book OID and F the folders tag.
			if(string.IsNullOrEmpty(resultStr))
				return resultStr;
			else
				return @"/" + OID.ToString(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.GlobalAddressBook.Objects.GlobalAddressBookOID) + @"/" + PropertyTag.ToString(MSchema.AddressBookFolder.Attributes.Folders.Tag) + resultStr;
		}

		//-------------------------------------------------
		// Name:		CreateRouteLevel
		// Description:	Создает объект на уровне маршрута
		//-------------------------------------------------
		public DS.OID CreateRouteLevel( DS.OID objectOID, DS.OID parentFolderOID, string levelValue, GalviNor.Provider.RouteLevel routeLevel )
		{
			// Adds the route item for levelValue at routeLevel through the account manager;
			// objectOID and parentFolderOID are not used, and the returned OID is OID.Unspecified
			// in every case.
			var result = OID.Unspecified;
			this._AccountManager.AddRouteItem(levelValue, routeLevel);
			return result;
		}

		//-------------------------------------------------
		// Name:		IsAddressExist
		// Description:	Возвращает признак существования адреса абонента в сети GalviNor.
		//-------------------------------------------------
		public bool IsAddressExist( string address )
		{
			// The lookup runs without creating levels, and an address counts as existing only
			// when every non-empty level resolves to an existing folder.
			string str = GetAddressLocationString( address, false );
			if ( string.IsNullOrEmpty( str ) )
				return false;
			// The levels are walked again from the global address book, skipping empty ones, each
			// looked up under the folder found for the level before.
			Address.Converters.GalviNorAddressBuilder fma = new Address.Converters.GalviNorAddressBuilder(address);
			DS.OID levelOID = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.GlobalAddressBook.Objects.GlobalAddressBookOID;
			foreach ( string levelValue in new string[] { fma.C, fma.ADMD, fma.PRMD, fma.ORG, fma.OU } )
			{
				if ( string.IsNullOrEmpty( levelValue ) )
					continue;
				levelOID = _GetOIDLevelObject( levelOID, levelValue );
				if ( OID.IsEmptyOrUnspecified( levelOID ) )
					return false;
			}
			return true;
		}

		//-------------------------------------------------
		// Name:		_AddToLocationStringLevel
		// Description:	Добавляет в строку местоположения указанный уровень.
		//-------------------------------------------------
		private string _AddToLocationStringLevel(
			string locationString,
			GalviNor.Provider.RouteLevel routeLevel,
			string routeLevelValue,
			DS.OID parentFolderOID,
			bool createAddressLevels,
			out DS.OID routeLevelOID )
		{
			// The parent is handed back first, so an empty level leaves the next level searched
			// under the same folder.
			routeLevelOID = parentFolderOID;
			if ( string.IsNullOrEmpty( routeLevelValue ) )
				return locationString;

			// A level that is neither found nor created leaves the string unchanged and hands the
			// unspecified OID to the next level.
			routeLevelOID = _GetOIDLevelObject( parentFolderOID, routeLevelValue, routeLevel, createAddressLevels );
			if ( OID.IsEmptyOrUnspecified( routeLevelOID ) )
			{
				return locationString;
			}
			else
			{
				// The first level found starts the string with "/" and its OID; each later level
				// adds the folders tag and its own OID.
				if ( string.IsNullOrEmpty( locationString ) )
					locationString = "/" + OID.ToString( routeLevelOID );
				else
					locationString = locationString + "/" + PropertyTag.ToString( MSchema.AddressBookFolder.Attributes.Folders.Tag ) + "/" + OID.ToString( routeLevelOID );
				return locationString;
			}
		}

		//-------------------------------------------------
		// Name:		_GetOIDLevelObject
		// Description:	Возвращает OID подходящего объекта. Если не существует и указан флаг createLevel создает новый объект уровня маршрута.
		//-------------------------------------------------
		private DS.OID _GetOIDLevelObject( DS.OID parentFolderOID, string levelValue, GalviNor.Provider.RouteLevel routeLevel, bool createLevel )
		{
			// The lookup always runs; creation is attempted only when nothing was found and
			// createLevel is set, and its result replaces the lookup's.
			DS.OID routeLevelOID = _GetOIDLevelObject( parentFolderOID, levelValue );
			if(OID.IsEmptyOrUnspecified(routeLevelOID) & createLevel) {
				return CreateRouteLevel(Objects.UnspecifiedObjectOID, parentFolderOID, levelValue, routeLevel);
			}
			return routeLevelOID;
		}

		//-------------------------------------------------
		// Name:		_GetOIDLevelObject
		// Description:	Возвращает OID подходящего объекта.
		//-------------------------------------------------
		private DS.OID _GetOIDLevelObject( DS.OID parentFolderOID, string levelValue )
		{
			// Looks among the parent's children under the folders tag for a UniqueName equal to
			// levelValue ignoring case; the first match is used, and no match gives the
			// unspecified OID.
			DS.OID[] children = _Session.ObjectDataManager.GetChildren(
				new DS.OID[] { parentFolderOID },
				new DS.TPropertyTag[] { MSchema.AddressBookFolder.Attributes.Folders.Tag },
				new TableRestrictionHelper( 3, new IRestrictionHelper[] {
					new ContentRestrictionHelper( Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, levelValue, DS.flIgnoreCase.ConstVal )} ).GetTableRestriction() );
			if ( children == null || children.Length < 1 )
				return Objects.UnspecifiedObjectOID;
			else
				return children[0];
		}

		#endregion Public Methods
	}
}
