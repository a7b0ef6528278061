/*
 * Enforces license limits on user accounts and schema extension for one user connection.
 * MaxUserAccounts adds a trial bonus to the licensed count while the trial is unexpired; a value
 * of 0 turns off every user check. The active count comes from a child-object query under the
 * actors dictionary, filtered on the Disabled account flag. EnsureTermsNotViolated resolves an
 * over-limit state by disabling surplus accounts in a write transaction. The EnsureNew… methods
 * refuse creations that would exceed the limit. Creation inside the categories storage object is
 * gated by the license's schema-extending flag instead.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using AccessControlSchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using ObjectSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	internal class UserAccountAndSchemaLicenseTermsGuard: ITermsGuard, IDisposable, IUserAccountAndSchemaLicenseTermsGuard
	{
		#region Data

		private readonly IUserConnection _Connection;
		private readonly License _License;
		#endregion Data

		#region Construct

		public UserAccountAndSchemaLicenseTermsGuard(License license, IUserConnection userConnection)
		{
			_Connection = userConnection;
			_License = license;
		}

		#endregion Construct

		#region Private methods

		/// <summary>
		/// Returns the number of matching user containers and hands back their OIDs. If
		/// GetChildObjects returns null, the count is 0 and the out array stays null. The query
		/// runs under a read lock built from the same connection.
		/// </summary>
		private int _GetActiveUsersCount(out OID[] activeUsersIDs)
		{
			using (
				TransactionLocker locker = new TransactionLocker(_Connection, LockType.Read))
			{
				OID[] parentIDs = new OID[] { AccessControlSchema.Objects.ActorsDictionaryOID };
				TPropertyTag[] columnTags = new TPropertyTag[] { AccessControlSchema.PropertyTags.UserContainer };
				int matchState = (int)(AccountOptions.Disabled);
				BitMaskRestrictionHelper condition = new BitMaskRestrictionHelper(
					AccessControlSchema.PropertyTags.AccountOptions,
					0,
					matchState
					);
				TableRestrictionHelper recursiveCondition = new TableRestrictionHelper(
					6, //0x00000006
					condition
					);
				int result = 0;
				activeUsersIDs = locker.Connection.GetChildObjects(
					parentIDs,
					columnTags,
					recursiveCondition,
					true
					);
				if (activeUsersIDs != null)
					result = activeUsersIDs.Length;
				return result;
			}
		}

		#endregion

		#region ITermsGuard Members

		/// <summary>
		/// Example: MaxUserAccounts 10, TrialUserAccounts 5, expiry in the future gives 15. An
		/// expired trial, a trial count of 0 or an expiry of MinValue gives 10. A MaxUserAccounts
		/// of 0 gives 0 whatever the trial. Because expiry is compared with local DateTime.Now,
		/// repeated reads within one call can differ.
		/// </summary>
		public int MaxUserAccounts
		{
			get
			{
				if (_License.MaxUserAccounts == 0)
				{
					// infinite - trial or perpetual
					return 0;
				}
				if (_License.TrialUserAccounts == 0 || _License.TrialUserAccountsExpDate == DateTime.MinValue)
					return _License.MaxUserAccounts; // no trial, only max user number
				
				if (_License.TrialUserAccountsExpDate < DateTime.Now)
					return _License.MaxUserAccounts; // trial expired
				// trial ok
				return _License.MaxUserAccounts + _License.TrialUserAccounts;
			}
		}

		/// <summary>
		/// Does nothing when the count is within the limit. Otherwise it disables just enough
		/// accounts to cover the surplus, or throws TermsViolatedException if that fails.
		/// </summary>
		public void EnsureTermsNotViolated()
		{
			if (MaxUserAccounts == 0)
				return;
			OID[] activeUsersIDs;
			int activeUsersCount = _GetActiveUsersCount(out activeUsersIDs);
			if (activeUsersCount > MaxUserAccounts)
			{
				TraceSource.Instance.TraceError(ObjectDataManagment.Resource.LicencesuserNumberOverflow);
				// Disable active users (non-"Category User")
				int overActiveUsersCount = activeUsersCount - MaxUserAccounts;

				// Properties come back in this tag order and are indexed 0, 1, 2 below. Each is
				// checked against its expected tag before use.
				var disableUserTags = new UserPropertyTag[]
				{
					new UserPropertyTag(ObjectSchema.PropertyTags.ObjectCategoryOID),
					new UserPropertyTag(ObjectSchema.PropertyTags.DisplayName),
					new UserPropertyTag(AccessControlSchema.PropertyTags.AccountOptions)
				};
				
				var usersForDisable = new List<OID>();
				var usersPropertiesForDisable = new List<UserProperty[]>();
				
				using (var locker = new TransactionLocker(_Connection, LockType.Write))
				{
					var activeUsersProperties = locker.Connection.GetObjectProperties(
						activeUsersIDs,
						disableUserTags);

					// Walks users in query order. It skips null property sets and users whose
					// category equals CategoryUserOID, and stops once the surplus reaches zero. If
					// fewer users qualify, all qualifying users are disabled.
					for (int i = 0; i < activeUsersIDs.Length; i++)
					{
						ObjectProperty[] activeUserProperties = activeUsersProperties[i];

						if (activeUserProperties != null
							&& activeUserProperties[0].PropertyTag.IsEquals(ObjectSchema.PropertyTags.ObjectCategoryOID)
							&& !activeUserProperties[0].Value.GetoidVal().IsEquals(AccessControlSchema.Categories.CategoryUserOID)
							)
						{// if active "user" not category (account "Administrator" we dont want to disable)
							String userName = activeUsersIDs[i].ToStringRepresentation();
							if (activeUserProperties[1].PropertyTag.IsEquals(ObjectSchema.PropertyTags.DisplayName))
							{
								userName = activeUserProperties[1].Value.GetstrVal();
							}
							// Existing flags are kept and Disabled is OR-ed in; if the property is
							// missing, options start from 0.
							AccountOptions options = 0;
							if (activeUserProperties[2].PropertyTag.IsEquals(AccessControlSchema.PropertyTags.AccountOptions))
							{
								options = (AccountOptions)activeUserProperties[2].Value.GetlVal();
							}

							TraceSource.Instance.TraceInformation("Disabling user account: {0}", userName);

							options |= AccountOptions.Disabled;

							ObjectProperty property = Converters.Properties.ObjectPropertyBuilder.Create(
								(int)options,
								AccessControlSchema.PropertyTags.AccountOptions);
							UserProperty userProperty = new UserProperty(property);
							usersForDisable.Add(activeUsersIDs[i]);
							usersPropertiesForDisable.Add(new UserProperty[] { userProperty });
							overActiveUsersCount--;

							if (overActiveUsersCount == 0)
								break;
						}
					}//for

					// When no account qualified, the method throws and the write transaction is
					// never committed.
					if (usersForDisable.Count > 0)
					{
						locker.Connection.WriteObjectProperties(
							usersForDisable.ToArray(),
							usersPropertiesForDisable.ToArray(),
							false
							);

						// Check once more
						OID[] stillActiveUsersIDs;
						// Recounts after the write. If the count is still over the limit, the
						// exception skips CommitTransaction.
						if (this._GetActiveUsersCount(out stillActiveUsersIDs) > MaxUserAccounts)
						{
							// Not enogh active users, no licence for another one
							throw new TermsViolatedException(ObjectDataManagment.Resource.LicencesuserNumberOverflow);
						}

						locker.CommitTransaction();
						TraceSource.Instance.TraceInformation("Disabling user accounts done");
					}//if disabled
					else
					{
						// No active users to disable, no licence for another one
						throw new TermsViolatedException(ObjectDataManagment.Resource.LicencesuserNumberOverflow);
					}
				}
			}
		}

		/// <summary>
		/// A new account created with the Disabled flag never counts toward the limit. Otherwise at
		/// least one free slot is required: with a limit of 10 and 10 active users, leftUsers is 0
		/// and the call throws.
		/// </summary>
		public void EnsureNewUserCreationAllowed(UserInfo info)
		{
			if (MaxUserAccounts == 0)
				return;

			if ((info.AccountOptions & AccountOptions.Disabled) != 0)
				return;

			OID[] activeUsersIDs;
			int activeUsersCount = _GetActiveUsersCount(out activeUsersIDs);
			int leftUsers = MaxUserAccounts - activeUsersCount;
			if (leftUsers <= 0)
				throw new TermsViolatedException(ObjectDataManagment.Resource.LicencesuserNumberOverflow);
		}

		/// <summary>
		/// Requires enough free slots for the whole batch. With a limit of 10, 8 active users and 3
		/// new users, leftUsers is 2, which is less than 3, so the call throws.
		/// </summary>
		public void EnsureNewUsersCreationAllowed(int numberOfNewUsers)
		{
			if (MaxUserAccounts == 0 || numberOfNewUsers == 0)
				return;

			OID[] activeUsersIDs;
			int activeUsersCount = _GetActiveUsersCount(out activeUsersIDs);
			int leftUsers = MaxUserAccounts - activeUsersCount;
			if (leftUsers <= 0 || leftUsers < numberOfNewUsers)
				throw new TermsViolatedException(ObjectDataManagment.Resource.LicencesuserNumberOverflow);
		}

		/// <summary>
		/// The categories-storage check applies even when user accounts are unlimited. In the
		/// actors dictionary, any number of UserContainer tags counts as exactly one new user.
		/// </summary>
		public void EnsureCreationInObjectAllowed(OID oid, params TPropertyTag[] propertyTags)
		{
			if (Converters.OID.Equals(oid, ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID))
			{
				if (!this._License.SchemaExtendingAllowed)
					throw new TermsViolatedException(ObjectDataManagment.Resource.SchemaDilateNotLicensing);
			}
			else
			{
				if (MaxUserAccounts == 0)
					return;
				if (Converters.OID.Equals(oid, AccessControlSchema.Objects.ActorsDictionaryOID))
				{
					int usersToCreate = 0;
					for (int i = 0; i < propertyTags.Length; i++)
					{
						if (Converters.PropertyTag.Equals(propertyTags[i], AccessControlSchema.PropertyTags.UserContainer))
						{
							usersToCreate = 1;
							break;
						}
					}
					if (usersToCreate > 0)
						EnsureNewUsersCreationAllowed(usersToCreate);
				}
			}
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Holds nothing to release; the connection passed to the constructor is not disposed here.
		/// </summary>
		public void Dispose()
		{
			
		}

		#endregion
	}
}
