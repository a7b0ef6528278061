/*
 * Resolves which object holds the mail account for a user or a department and forwards internal
 * SMTP address work to an InternalSMTPAddressManager bound to that object. For a department, the
 * account is the linked employee, opened separately and disposed by _Clear; otherwise it is the
 * wrapped object itself. IsDepartment stays cached until Initialaze, and IsAddressUsersDefault
 * until any reload.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.TemplateLibrary;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty
{
	public class InternetMailAccountPropertyHelper
	{
		private IObjectHolder _ObjectHolder;
		private bool? _IsDepartment;
		private bool? _IsAddressUsersDefault;

		private IObjectHolder _AccountObjectHolder;
		private InternalSMTPAddressManager _InternalSMTPAddressManager = new InternalSMTPAddressManager();

		/// <summary>
		/// Resets the cached department flag, which ReloadAccountObjectHolder keeps, because the
		/// wrapped object changes.
		/// </summary>
		public void Initialaze(IObjectHolder objectHolder)
		{
			_ObjectHolder = objectHolder;
			_IsDepartment = null;
			_Clear();

			ReloadAccountObjectHolder();
		}

		/// <summary>
		/// The AccountObjectHolder read after _Clear reopens the linked employee for a department
		/// before the manager is bound to it.
		/// </summary>
		public void ReloadAccountObjectHolder()
		{
			_Clear();
			_InternalSMTPAddressManager.Initialize(AccountObjectHolder);
		}

		/// <summary>
		/// Признак того, что адрес, выбранный по умолчанию для данной учетной записи, совпадает с тем, что используется для ее пользователя.
		/// </summary>
		public bool IsAddressUsersDefault
		{
			get
			{
				if (AccountObjectHolder == null)
				{
					return false;
				}

				if (_IsAddressUsersDefault.HasValue)
				{
					return _IsAddressUsersDefault.Value;
				}

				// Compares the default address's e-mail, fetched by its OID, case-sensitively with
				// the internal SMTP address; a missing default address or e-mail gives false.
				// Assumes GetObjectsProperties returns at least one row and one property.
				var defaultAddrProp = AccountObjectHolder[ObjectWithAddresses.DefaultAddressTag];

				if (defaultAddrProp.Exists)
				{
					var props = AccountObjectHolder.Session.GetObjectsProperties(new[] { defaultAddrProp.OID }, new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS });

					if (props != null && props[0][0].Exists)
					{
						string defEmailAddress = props[0][0].Property.GetstrVal();
						string internalSMTPAddress = _InternalSMTPAddressManager.InternalSMTPAddress;
						_IsAddressUsersDefault = string.Compare(defEmailAddress, internalSMTPAddress, false) == 0;
					}
					else
					{
						_IsAddressUsersDefault = false;
					}
				}
				else
				{
					_IsAddressUsersDefault = false;
				}

				return _IsAddressUsersDefault.Value;
			}
		}

		/// <summary>
		/// Only clears the value on the account holder; nothing is saved here.
		/// </summary>
		public void DeleteUsersDefaultAccount()
		{
			AccountObjectHolder[ObjectWithAddresses.DefaultAddressTag].DeleteValue();
		}

		public bool IsDepartment
		{
			get
			{
				if (_ObjectHolder == null)
				{
					return false;
				}

				if (!_IsDepartment.HasValue)
				{
					// Inherited categories count, so subcategories of Department are treated as
					// departments.
					_IsDepartment = _ObjectHolder.Session.ObjectDataCategoriesManager.IsOrInheritedFrom(_ObjectHolder.CategoryId, Department.Category.OID);
				}

				return _IsDepartment.Value;
			}
		}

		/// <summary>
		/// Returns the first address whose category is exactly the internal account category, or
		/// null; a null element throws.
		/// </summary>
		public static IObjectHolder SelectInternalSMTPAddress(IObjectHolder[] addresses)
		{
			if (addresses == null)
				return null;

			for (int i = 0; i < addresses.Length; i++)
			{
				// указанный адрес - внутренний
				var address = addresses[i];
				if (DS.OIDExtensions.IsEquals(address.CategoryId, InternalAccount.Category.OID))
				{
					return address;
				}
			}

			return null;
		}

		public string AddressForAccount
		{
			get
			{
				if (AccountObjectHolder == null)
				{
					return string.Empty;
				}

				// A department reads the display attribute of the account holder's category; a
				// user reads UserLogin.
				var emailAddressAttr = IsDepartment ? AccountObjectHolder[AccountObjectHolder.Category.DisplayAttribute.Tag] : AccountObjectHolder[PropertyTags.UserLogin];
				if (emailAddressAttr.Exists)
				{
					return emailAddressAttr.StringValue;
				}

				return string.Empty;
			}
		}

		public IObjectHolder AccountObjectHolder
		{
			get
			{
				if (!IsDepartment)
				{
					return _ObjectHolder;
				}

				// When no employee is linked the field stays null, so each access retries the load
				// and falls back to the wrapped object.
				if (_AccountObjectHolder == null)
				{
					_ReloadAssociatedUser();
				}

				return _AccountObjectHolder ?? _ObjectHolder;
			}
		}

		public bool AssociatedUserExist
		{
			get
			{
				return IsDepartment && _ObjectHolder[Department.Attributes.LinkedEmployee.Tag].Exists;
			}
		}

		/// <summary>
		/// The opened object only shows through AccountObjectHolder when the wrapped object is a
		/// department; the manager is rebound either way.
		/// </summary>
		public void ReloadAssociatedUserByOID(DS.OID associatedUserOID)
		{
			_Clear();
			_AccountObjectHolder = _ObjectHolder.Session.OpenObject(associatedUserOID);
			_InternalSMTPAddressManager.Initialize(AccountObjectHolder);
		}

		private void _ReloadAssociatedUser()
		{
			if (!AssociatedUserExist)
			{
				return;
			}

			_Clear();
			_AccountObjectHolder = _ObjectHolder[Department.Attributes.LinkedEmployee.Tag].OpenObject();
		}

		/// <summary>
		/// Disposes only the separately opened linked user, never the wrapped object, which this
		/// field does not hold.
		/// </summary>
		private void _Clear()
		{
			Disposable.TryDisposeAndClear(ref _AccountObjectHolder);
			_IsAddressUsersDefault = null;
		}

		public string InternalSMTPAddress
		{
			get
			{
				return _InternalSMTPAddressManager.InternalSMTPAddress;
			}
		}

		public string GetInternalEmailAddress(string leftPartAddress)
		{
			return _InternalSMTPAddressManager.GetInternalEmailAddress(leftPartAddress);
		}

		public void CreateInternalSMTPAddress(string address)
		{
			_InternalSMTPAddressManager.CreateInternalSMTPAddress(address);
		}

		public void DeleteInternalSMTPAddresses()
		{
			_InternalSMTPAddressManager.DeleteInternalSMTPAddresses();

			// For a department, the account holder is saved here: the linked user, or the
			// department itself when none is linked.
			if (IsDepartment)
			{
				AccountObjectHolder.SaveChanges();
			}
		}

		public void SaveChanges()
		{
			_InternalSMTPAddressManager.SaveChanges();

			// The account holder is saved only when a linked employee exists; otherwise saving the
			// wrapped object is left to the caller.
			if (!AssociatedUserExist)
			{
				return;
			}

			AccountObjectHolder.SaveChanges();
		}

		public void ClearCreatedInternalSMTPAddressObjects()
		{
			_InternalSMTPAddressManager.ClearCreatedInternalSMTPAddressObjects();
		}
	}
}
