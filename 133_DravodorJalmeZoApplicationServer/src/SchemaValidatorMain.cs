/*
 * Runs the application server's schema validation steps inside one write-locked transaction while
 * acting as the administrator user. It first tries to rewrite the administrator object, recording
 * it as unlocked on success. Then it builds an events manager with event generation off, an access
 * control manager and an object data manager. Validators for access control, object locks,
 * categories, async triggers and versions run in that fixed order. The transaction is committed
 * only if every step returns without throwing, and the role is left in every case.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using OT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Acc = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectLocker;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
// Не убирать
using DPT = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using E = Dravodor.JalmeZo.ApplicationServer.Events;
using L = Dravodor.JalmeZo.ApplicationServer.Localization;
using Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema;
using Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema;

namespace Dravodor.JalmeZo.ApplicationServer
{
	internal class SchemaValidatorMain
	{
		internal static void Validate(IProvider provider, E.Controller eventsQueueManager, IUserConnection userConnection,
			Dravodor.JalmeZo.ApplicationServer.Localization.ILocalizationController localizationController,
			IAccessControlManagerFactory accessControlManagerFactory, IObjectDataManagerFactoryInternal objManagerFactory)
		{
			// Collects OIDs of objects unlocked during validation, compared with the OID comparer;
			// only keys matter, values stay null. The same dictionary is handed to the access
			// control and category validators.
			Dictionary<DS.OID, object> UnlockedObjects = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
			// The write lock and its connection span every step, so all validator writes belong to
			// one transaction that is committed at the end.
			using (TransactionLocker transactionLocker = new TransactionLocker(userConnection, DPT.LockType.Write))
			{
				#region 1. Удаление искусственной блокировки
				IConnection conn = transactionLocker.Connection;
				try
				{
					// Writes the administrator object with no property values; a NoError result
					// for that single OID marks it as unlocked. Any exception is swallowed so
					// validation continues regardless.
					OT.ObjectModificationResult[] result = conn.WriteObjectProperties(new DS.OID[] { AccessControl.Schema.Objects.AdministratorUserOID }, null, true);
					if (result != null && result[0].ObjectResult == OT.ObjectResult.NoError)
						UnlockedObjects[AccessControl.Schema.Objects.AdministratorUserOID] = null;
				}
				catch { }
				#endregion
				DS.OID admin = AccessControl.Schema.Objects.AdministratorUserOID;
				// EnterRole happens before the try, so LeaveRole in the finally only runs after a
				// successful entry.
				userConnection.EnterRole(admin);
				try
				{
					using (E.Manager eventsManager = new E.Manager(admin, eventsQueueManager))
					{
						IAssistant accessManagerAssistant = null;
						try
						{
							// The assistant comes back through an out parameter and is disposed in
							// the finally, after the access manager's using block has already
							// disposed the manager.
							using (IAccessControlManagerComplex accessManager = accessControlManagerFactory.GetAccessManagerForSchemaValidator(userConnection, eventsQueueManager, eventsManager, out accessManagerAssistant))
							{
								// Events are switched off so the validators' writes generate no
								// events.
								eventsManager.GenerateEvents = false;

								#region 2. Валидация и добавление данных в таблицы Access Manager-а
								IAccessControlManagerInternal autoSchemaValidationAccessManager = accessManager;
								OT.AccessControl.IManager autoSchemaValidationObjectManager = accessManager;
								// The cast to ApplicationServer.AccessControl.IManager is needed
								// to reach the group and user management parts of the same
								// manager.
								Acc.IGroupManagment autoSchemaValidationGroupManager = ((Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager)accessManager).GroupManagment;
								Acc.IUserManagment autoSchemaValidationUserManager = ((Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager)accessManager).UserManagment;
								using (OT.IObjectDataManagerInternal objectDataManager = objManagerFactory.GetObjectDataManagerForSchemaValidator(userConnection, accessManager, eventsManager))
								{

									#region 3. Валидация и добавление данных в таблицы Category Manager-а
									OT.Categories.IManager categoriesManager = objectDataManager.CategoriesManager;
									// Fetched once here and reused by the async trigger and
									// versions validators in steps 7 and 8.
									IDeployer categoriesDeployer = categoriesManager.Deployer;
									#endregion

									#region 4. Валидация и добавление данных в таблицы Access Manager-а
									using (OT.AccessControl.SchemaValidator schemaValidator = new OT.AccessControl.SchemaValidator(userConnection, autoSchemaValidationAccessManager,
										autoSchemaValidationObjectManager, autoSchemaValidationGroupManager, autoSchemaValidationUserManager, UnlockedObjects, localizationController))
									{
										schemaValidator.Validate();
										#region -- Чинение записи в Schema.EntryPoint -----------------------------------------
										// Reads the administrator's UserEntryPoint after access
										// control validation has run, so the repair sees the
										// validated state.
										DS.ObjectProperty[][] values2 = conn.GetObjectProperties(
											new DS.OID[] { AccessControl.Schema.Objects.AdministratorUserOID },
											new OT.UserPropertyTag[] { Converters.PropertyTag.ToUserPropertyTag(AccessControl.Schema.PropertyTags.UserEntryPoint,
											OT.Schema.Objects.UnspecifiedObjectOID) });
										// По какой-то причине в таблице Schema.EntryPoint запись с OID-ом администратора (и только с ним)
										// могла быть записана неверно ==> исправить
										if (((values2 != null) && (values2.Length != 0) && (values2[0] == null)) ||
											((values2 != null) && (values2.Length != 0) && (values2[0] != null) && (values2[0].Length != 0) &&
											(values2[0][0].PropertyTag.Type == 10)))
										{
											// Rewrites the entry point with a default OID when the
											// administrator has no property row or its first
											// property has tag type 10. Example: values2 of length
											// 1 with values2[0] null takes the first branch.
											conn.WriteObjectProperties(new DS.OID[] { AccessControl.Schema.Objects.AdministratorUserOID },
												new OT.UserProperty[][] { new OT.UserProperty[] { Converters.Properties.UserPropertyBuilder.Create(default(DS.OID), AccessControl.Schema.PropertyTags.UserEntryPoint) } }, false);
										}
										#endregion
									}
									#endregion


									#region 5. Сброс всех блокировок, сделанных при помощи IObjectLocker
									// Runs after access control validation and uses the same
									// access manager.
									OT.ObjectLocker.SchemaValidator objectLockerSchemaValidator = new OT.ObjectLocker.SchemaValidator(userConnection, accessManager, localizationController);
									objectLockerSchemaValidator.Validate();
									#endregion

									OT.IXmlObjectDeployer xmlObjectDeployer = objectDataManager.XmlObjectDeployer;
									// The data validator is shared by steps 6 and 7 and disposed
									// before step 8, which does not take it.
									using (IValidator validator = objectDataManager.CreateDataValidator())
									{
										#region 6. Заполнение таблицы bsUserCategoryInfo
										using (OT.Categories.SchemaValidator categoriesSchemaValidator = new OT.Categories.SchemaValidator(userConnection, autoSchemaValidationAccessManager,
											UnlockedObjects, localizationController, categoriesManager, xmlObjectDeployer, validator))
										{
											categoriesSchemaValidator.Validate();
										}
										#endregion

										#region 7. Добавление сущностей в таблицы Async Trigger-а
										Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.SchemaValidator schemaValidator1 = new Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.SchemaValidator(categoriesDeployer, validator);
										schemaValidator1.Validate();
										#endregion
									}

									#region 8. Добавление сущностей в таблицы Versions Manager-а
									// Step 8 receives the category and XML object deployers but no
									// data validator.
									Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.SchemaValidator schemaValidator2 = new Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.SchemaValidator(categoriesDeployer, xmlObjectDeployer);
									schemaValidator2.Validate();
									#endregion
								}
								#endregion

							}
						}
						finally
						{
							// Disposing here covers both normal exit and exceptions from any step,
							// and clearing the variable prevents a second dispose.
							if (accessManagerAssistant != null)
							{
								accessManagerAssistant.Dispose();
								accessManagerAssistant = null;
							}
						}
					}
					// Reached only when every step and every dispose returned without throwing;
					// otherwise the transaction is left uncommitted when the locker is disposed.
					transactionLocker.CommitTransaction();
				}
				finally
				{
					userConnection.LeaveRole();
				}
			}
		}
	}
}
