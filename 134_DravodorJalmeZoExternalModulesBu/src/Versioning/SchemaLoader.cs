/*
 * Builds or updates the business-logic module's data schema in the application server. The base
 * class receives the module name and a schema version, and the LoadSchema override runs a long
 * fixed sequence of deployers and embedded XML imports against one SessionHolder. Embedded
 * resources are read from this assembly by full manifest name: categories go through the category
 * deployer and object data through the localizable XML object importer. Some deployers are called
 * at two points, first for their schema and later for their objects. Any failure in the main
 * sequence is logged and rethrown, so the access-right and record-upgrade steps at the end run
 * only after a complete deployment.
 */
using System;
using System.Reflection;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Advertising;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attachments;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.CreatableFolder;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSend;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailBox;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Numeration;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.QRCodes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.WordReports.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DisplaysLinkedDocument.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Triggers.AttachmentsSaver.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Triggers.UniversalConverter.Schema;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.TemplateLibrary;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Versioning
{
	/// <summary>
	/// Обеспечивает создание, обновление и управление схемой данных ED/2, специфичной
	/// с точки зрения внешнего модуля «ED.BusinessLogic».
	/// </summary>
	[CLSCompliant(false)]
	internal class SchemaLoader : SchemaVersionUpdater
	{
		#region Private data
		/// <summary>
		/// Session given to the constructor; _ImportXMLData and the category-parent checks in
		/// LoadSchema use it, while most deployers use the SessionHolder built from LoadSchema's
		/// own parameter.
		/// </summary>
		private ISession _Session;

        /// <summary>
        /// Objects removed at the end of each successful LoadSchema run; ids already absent from
        /// the database are skipped, so repeated runs only delete what still exists.
        /// </summary>
        private static readonly OID[] _DEPRECATED_OBJECTS = new OID[] {
            Converters.OID.FromString("00000004020BB3ABF47745A2A020DD8454E9FD6F"),
            Converters.OID.FromString("00000004E4D3AD0CD3CD414AB8E08AB089B1B679") };
		#endregion


		#region .ctor
		/// <summary>
		/// 364 is the schema version passed to SchemaVersionUpdater. Raise it whenever this
		/// loader's output changes, otherwise LoadSchema will not run again on existing databases.
		/// </summary>
		public SchemaLoader(ISession session)
			: base(session, "Business logic", 364)
		{
			_Session = session ?? throw new ArgumentNullException("session");
		}
		#endregion


        #region Enclosed methods
        /// <summary>
        /// Imports the file-handling settings: three category files that share one resource set,
        /// then the object data file with its own resource set.
        /// </summary>
        private void _DeployFileHandlingSettings() {
            _ImportXMLData(
				"Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema.Category.Allowed file types settings.Record.xml",
				"Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema.Category",
				true);

			_ImportXMLData(
				"Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema.Category.Allowed file types settings.xml",
				"Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema.Category",
				true);

			_ImportXMLData(
				"Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema.Category.xml",
				"Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema.Category",
				true);

			_ImportXMLData(
				"Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema.Object.xml",
				"Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema.Object",
				false);
        }

        /// <summary>
        /// Turns the department dictionary folder's inherited rights into explicit entries, but
        /// only while GetInheritance reports true; otherwise the method returns at once, so a rerun
        /// of LoadSchema leaves the folder's current rights untouched.
        /// </summary>
        private void _SetACLToDepartmentStorage(SessionHolder serverSessionHolder) {
            //Свойства папки Departments:
            if (!serverSessionHolder.ObjectDataManager.AccessControlManager.GetInheritance(Schema.DepartmentDictionary.Folder.OID))
                return;

            TraceSources.Registration.Instance.TraceInformation(Resource.BeginSetACLs);

            // Trustees of the new entries: index 0 pairs with administratorsGroupAcl and fields1,
            // index 1 with otherAcl and fields2, so aceOids, acls and fieldses must keep the same
            // order and length.
            OID[] aceOids = new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID,
										Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID };
            // Inheritance is reset before SetACLs, so the entries below are applied to a folder
            // that no longer takes its rights from its parent.
            serverSessionHolder.ObjectDataManager.AccessControlManager.ChangeInheritance(Schema.DepartmentDictionary.Folder.OID,
                InheritanceModificationFlags.Reset);


            // The administrators group gets every right set below, applied with Fields.All; the
            // actors dictionary entry gets Read only, and Fields.Read limits that entry to the
            // read field.
            ACL administratorsGroupAcl = new ACL();
            #region Administrators group ACL
            administratorsGroupAcl.ModifyAccessRights = PermissionState.Allowed;
            administratorsGroupAcl.ChangeOwner = PermissionState.Allowed;
            administratorsGroupAcl.CreateChildren = PermissionState.Allowed;
            administratorsGroupAcl.Delegate = PermissionState.Allowed;
            administratorsGroupAcl.Delete = PermissionState.Allowed;
            administratorsGroupAcl.DeleteChildren = PermissionState.Allowed;
            administratorsGroupAcl.Modify = PermissionState.Allowed;
            administratorsGroupAcl.Read = PermissionState.Allowed;
            ACL.Fields fields1 = ACL.Fields.All;
            #endregion

            ACL otherAcl = new ACL();
            ACL.Fields fields2 = ACL.Fields.Read;
            otherAcl.Read = PermissionState.Allowed;

            ACL[] acls = new ACL[] { administratorsGroupAcl, otherAcl };
            ACL.Fields[] fieldses = new ACL.Fields[] { fields1, fields2 };

            // One call applies both entries to the folder.
            serverSessionHolder.ObjectDataManager.AccessControlManager.SetACLs(Schema.DepartmentDictionary.Folder.OID,
                aceOids, acls, fieldses);

            TraceSources.Registration.Instance.TraceInformation(Resource.EndSetACLs);
        }

		/// <summary>
		/// Удаляет устаревшие объекты из базы
		/// </summary>
		/// <param name="obj"></param>
		private void _RemoveDeprecatedObjects(IObjectDataManager obj)
		{
			// Each deprecated id is checked and deleted one at a time; a failed delete is
			// swallowed, so it stops neither the loop nor LoadSchema.
			foreach (OID objId in _DEPRECATED_OBJECTS)
			{
				if (obj.GetExistance(objId))
				{
					try
					{
						obj.DeleteObjects(new OID[] { objId });
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Reads an embedded resource of this assembly by its full manifest name and imports it
		/// into _Session: as categories when isCategories is true, otherwise as localizable object
		/// data. A null resourcesFileName means the import gets no resource manager; when one is
		/// created, the finally block disposes it even if the import throws.
		/// </summary>
		private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
		{
			using (StreamEx schemaStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
			{
				ResourceManager resourcesSchema = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
				try
				{
					if (isCategories)
						_Session.ObjectDataManager.CategoriesManager.Deployer.Import(schemaStream, resourcesSchema, false);
					else
						_Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(schemaStream, resourcesSchema);
				}
				finally
				{
					Disposable.TryDisposeAndClear(ref resourcesSchema);
				}
			}
		}
        #endregion


		#region Overrides
		/// <summary>
		/// Производит загрузку схемы данных внешнего модуля.
		/// </summary>
		public override void LoadSchema(ISession session)
		{
			Main.Instance.TraceInformation(Resource.SchemaLoading);

			// Most deployers share this holder built from the session parameter; a few steps pass
			// session itself or go through the constructor's _Session instead.
			SessionHolder serverSessionHolder = new SessionHolder(session);
            // Any exception below is traced and rethrown as ApplicationException with
            // ex.ToString() in its message text and no inner exception, so nothing after the catch
            // runs on failure.
            try {
				// Схемы, которые будут сконвертированы программно
                ObjectsSchemaConverter schemaConverter = new ObjectsSchemaConverter(serverSessionHolder);
				
				// Created here but called twice later: DeployScheme after the category imports,
				// DeployObjects only after schemaConverter.Convert.
				OrganizationEntities.Deployer orgSchemaDeployer = new OrganizationEntities.Deployer(serverSessionHolder);
				
				// Программно конвертируем схему данных
				schemaConverter.DeployObjects();

				Main.Instance.TraceInformation(Resource.SchemaCategoriesLoading);

				DocumentTypeExtenderCategory.Controller.DeploySchema(serverSessionHolder);

				using (Reporting.Schema.Deployer reportingSchema = new Reporting.Schema.Deployer(serverSessionHolder, Main.Instance))
					reportingSchema.Deploy();

				// The priority-reserved-number file and the main Schema.xml both use the resource
				// set named Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema, and both pass
				// true as the third Import argument, unlike the false passed by _ImportXMLData.
				using (StreamEx priorityStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.PriorityReservedNumber.xml")))
				{
					using (ResourceManager priorityResources = new ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema", Assembly.GetExecutingAssembly()))
					{
						serverSessionHolder.CategoryDeployer.Import(priorityStream, priorityResources, true);
					}
				}

				using (StreamEx categoriesStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.xml")))
				{
					using (ResourceManager categoriesResources = new ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema", Assembly.GetExecutingAssembly()))
					{
						serverSessionHolder.CategoryDeployer.Import(categoriesStream, categoriesResources, true);
					}
				}
				
				DisplaysLinkedDocument.Schema.Deployer.Deploy(serverSessionHolder);

				// Доп. таблицы сотрудников и подразделений
				orgSchemaDeployer.DeployScheme();

				//Загрузка категорий, отвечающих за отображение объектов
				using (ViewCategories.Deployer viewCategoriesLoader = new ViewCategories.Deployer(serverSessionHolder, Main.Instance))
					viewCategoriesLoader.Deploy();

                // Only the schema part runs here; DeployObjects follows later, after the
                // registration schema deploy.
                ServerTasks.Deployer serverTasksSchemaDeployer = new ServerTasks.Deployer(serverSessionHolder);
                serverTasksSchemaDeployer.DeploySchema();

				Main.Instance.TraceInformation(Resource.SchemaCategoriesLoadingFinished);
				Main.Instance.TraceInformation(Resource.SchemaDataLoading);

				//Деплой схемы объектов внутренностей пользовательских объектов из XML
				using (StreamEx schemaStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.ObjectSchema.xml")))
				{
					using (ResourceManager schemaResources = new ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.ObjectSchema", Assembly.GetExecutingAssembly()))
					{
                        serverSessionHolder.XmlObjectDeployer.LocalizableImport(schemaStream, schemaResources);
					}
				}

				// The document project category (015), whose child categories are the document types of projects.
				ImportXMLData(session.ObjectDataManager, typeof(DocumentProject.Schema.Document).Assembly,
					"Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.Document.xml", null, true);
				// The nomenclature (a department's folder), which the nomenclature transfer moves documents into.
				_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema.Categories.xml", null, true);
				// The nomenclature categories and objects are imported in that order, both without
				// a resource manager.
				_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema.Objects.xml", null, false);
				// A department holds its nomenclatures' folders (the nomenclature dictionary's chooser lists them by department).
				if (!_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(Schema.Department.Category.OID, Nomenklature.Schema.ObjectWithNomenklature.Category.OID))
					_Session.ObjectDataManager.CategoriesManager.AppendParentCategories(Schema.Department.Category.OID, new OID[] { Nomenklature.Schema.ObjectWithNomenklature.Category.OID });

				// Схема регистрации
				using (Registration.Schema.Deployer registrationSchema = new Registration.Schema.Deployer(serverSessionHolder, Main.Instance))
					registrationSchema.Deploy();

				// Completes the two-step ServerTasks deployment begun above.
				serverTasksSchemaDeployer.DeployObjects();

				//Конверируем схему данных для регистрации из JalmeZo.ED2
				schemaConverter.Convert();

				//Мы не можем применить программно сконвертированную, т.к. новый класс выборки замещает старый
				orgSchemaDeployer.DeployObjects();

                Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Deployer workStatisticsSchemaDeployer = new Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Deployer(session);
                workStatisticsSchemaDeployer.DeploySchema(true);

				//Категория «Объект с руководителем подразделения» в неё заносим только записи объектов подразделений
				_ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Category.ObjectWithDepartmentHead.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Schema", true);

				//Добавяем на всякий случай нужные категории-родители для категории DepartmentHead
				Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager cateManager = _Session.ObjectDataManager.CategoriesManager;

				// Same guard as for the nomenclature parent: Department gets the
				// ObjectWithDepartmentHead parent only when it does not inherit from it already.
				if (!cateManager.IsOrInheritedFrom(Schema.Department.Category.OID, Schema.ObjectWithDepartmentHead.Category.ID))
					cateManager.AppendParentCategories(Schema.Department.Category.OID, new OID[] { Schema.ObjectWithDepartmentHead.Category.ID });

				//Загрузка схемы рассылки и согласования
                using (Coordination.Schema.Deployer coordinationSchema = new Coordination.Schema.Deployer(serverSessionHolder, Main.Instance))
					coordinationSchema.Deploy();

				using (Routes.Schema.Deployer routeSendingSchema = new Routes.Schema.Deployer(session, Main.Instance))
					routeSendingSchema.Deploy();
				
				//схема текстовых шаблонов документов
				using (TypicalText.Schema.Deployer typicalTextSchema = new TypicalText.Schema.Deployer(serverSessionHolder, Main.Instance))
					typicalTextSchema.Deploy();

				//схема рассылки документов
                using (DocumentSend.Schema.Deployer documentSendSchema = new DocumentSend.Schema.Deployer(serverSessionHolder, Main.Instance))
					documentSendSchema.Deploy();

				//Добавление данных по умолчанию

				//схема электронной подписи
                using (DigitalSignature.Schema.Deployer digitalSignatureSchema = new DigitalSignature.Schema.Deployer(serverSessionHolder, Main.Instance))
					digitalSignatureSchema.Deploy();

				// Sets the dictionary's default signature type to the files type only when the
				// dictionary exists and the property reads back as unset; a null result, or a
				// first entry whose tag differs from the requested one, counts as unset, so an
				// existing value is kept.
				if (serverSessionHolder.ObjectDataManager.GetExistance(DigitalSignature.Schema.Dictionary.OID))
				{
                    var allProp = serverSessionHolder.ObjectDataManager.GetProperties(DigitalSignature.Schema.Dictionary.OID, new TPropertyTag[] { DigitalSignature.Schema.Dictionary.Attributes.TypeDigitalSignatureDefault.Tag });

                    if (allProp == null || !Converters.PropertyTag.Equals(allProp[0].PropertyTag, DigitalSignature.Schema.Dictionary.Attributes.TypeDigitalSignatureDefault.Tag))
                    {
                        serverSessionHolder.ObjectDataManager.SetProperties(DigitalSignature.Schema.Dictionary.OID,
                            new ObjectProperty[] { Converters.Properties.ObjectPropertyBuilder.Create(DigitalSignature.Schema.DSType.Objects.FilesID,
						                                                                      DigitalSignature.Schema.Dictionary.Attributes.TypeDigitalSignatureDefault.Tag) });
                    }
				}

				//схема universalconverter
                using (Triggers.UniversalConverter.Schema.Deployer universalConverterSchema = new Triggers.UniversalConverter.Schema.Deployer(serverSessionHolder, Main.Instance))
					universalConverterSchema.Deploy();

				//Схема сохранения вложений
				using (Triggers.AttachmentsSaver.Schema.Deployer attachmentsSaverSchema = new Triggers.AttachmentsSaver.Schema.Deployer(serverSessionHolder, Main.Instance))
					attachmentsSaverSchema.Deploy();

				//Схема почтового ящика
                using (MailBox.Deployer mailBoxSchemaDeployer = new MailBox.Deployer(serverSessionHolder, Main.Instance))
					mailBoxSchemaDeployer.Deploy();

				//Схема отчётов Word
                using (Reporting.WordReports.Schema.Deployer wordReportsSchema = new Reporting.WordReports.Schema.Deployer(serverSessionHolder, Main.Instance))
					wordReportsSchema.Deploy();

				//Загрузка категорий и полей объекта сервиса Library (библиотеки документов)
                using (DocumentsLibrary.Deployer libraryDeployer = new DocumentsLibrary.Deployer(serverSessionHolder, Main.Instance))
					libraryDeployer.Deploy();

                //Загрузка категорий и полей календаря
                using (Calendar.Deployer calendarDeployer = new Calendar.Deployer(serverSessionHolder, Main.Instance))
                    calendarDeployer.Deploy();

                HumanResources.Controller.DeploySchema(serverSessionHolder);
				GroupedViews.Controller.DeploySchema(serverSessionHolder);

				using (GeoLocations.Deployer deployer = new GeoLocations.Deployer(serverSessionHolder, Main.Instance))
					deployer.Deploy();
				
				using (Advertising.Deployer deployer = new Advertising.Deployer(serverSessionHolder, Main.Instance))
					deployer.Deploy();
				
				using (NotificationManager.Deployer deployer = new NotificationManager.Deployer(serverSessionHolder, Main.Instance))
					deployer.Deploy();

				//Данные для статистики
				using (StreamEx schemaStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Object.xml")))
				{
					serverSessionHolder.XmlObjectDeployer.LocalizableImport(schemaStream, null);
				}

				using (Library.Deployer lib = new Library.Deployer(serverSessionHolder, Main.Instance))
					lib.Deploy();

				#region Добавляем права
				//Добавляем некоторым объектам ACL
				if (serverSessionHolder.ObjectDataManager.GetExistance(Schema.DepartmentDictionary.Folder.OID))
				{
					// Reached only when the department dictionary folder exists; without that
					// folder this import is skipped.
					using (StreamEx schemaStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Object.RegDepartment.xml")))
					{
                        serverSessionHolder.XmlObjectDeployer.LocalizableImport(schemaStream, null);
					}
				}
				#endregion

				using (CreatableFolder.Deployer createFolder = new CreatableFolder.Deployer(serverSessionHolder, Main.Instance))
					createFolder.Deploy();

				Numeration.Controller.DeployCategorySchema(serverSessionHolder);

				// Goes through _ImportXMLData, and so through the constructor's _Session rather
				// than serverSessionHolder.
				_DeployFileHandlingSettings();
                HomeFolders.Deployer homeFoldersDeployer = new HomeFolders.Deployer(session, Main.Instance);
                homeFoldersDeployer.Deploy();
				
				using (OnlineHelp.Deployer onlineHelpDeployer = new Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp.Deployer(serverSessionHolder, Main.Instance))
					onlineHelpDeployer.Deploy();

				using (Attachments.Deployer attachmentsDepoyer = new Attachments.Deployer(session, Main.Instance))
					attachmentsDepoyer.Deploy();
				
				using (AccessToCommands.Deployer deployer = new Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Deployer(serverSessionHolder, Main.Instance))
					deployer.Deploy();
				
                // Built from the object data manager alone and, unlike most deployers here, not
                // wrapped in using.
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.QRCodes.Deployer deployerQRCode = new Dravodor.JalmeZo.ExternalModules.BusinessLogic.QRCodes.Deployer(serverSessionHolder.ObjectDataManager);
                deployerQRCode.Deploy();

				using (MovingDocumentsToSubfolders.Deployer deployer = new Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders.Deployer(serverSessionHolder, Main.Instance))
					deployer.Deploy();

				// Deprecated objects are removed after every deployer in the sequence has run.
				_RemoveDeprecatedObjects(serverSessionHolder.ObjectDataManager);

				Main.Instance.TraceInformation(Resource.SchemaDataLoadingOver);
            }
			catch (Exception ex)
			{
				string errorMessage = string.Format(Resource.ErrorShemaLoading, ex.ToString());
				Main.Instance.TraceInformation(errorMessage);
                throw new ApplicationException(errorMessage);
            }

			#region Обновление прав роли «Отдел кадров» для действия «Добавление пользователя всем»
			// The steps from here run only when the whole try block succeeded, because the catch
			// always rethrows.
			TraceSources.Registration.Instance.TraceInformation(Resource.HumanResourcesRoleAccessBeginAplay);

			HumanResources.AccessRightsApply hresRoleUpdater = new HumanResources.AccessRightsApply(serverSessionHolder.Session);
			hresRoleUpdater.ApplyACL();

			TraceSources.Registration.Instance.TraceInformation(Resource.HumanResourcesRoleAccessEndAplay);
			#endregion

			#region Устанавливаем ACL для части папки "Сотрудники"
			//Устанавливаем ACL для части папки "Сотрудники"
			_SetACLToDepartmentStorage(serverSessionHolder);
			#endregion

            #region Обновление категории справочника «Подразделения»
            // Hands a DepartmentDictionaryVersionUpdater to the server's VersionUpdater, which
            // StartUpdate runs against the same session.
            Dravodor.JalmeZo.ApplicationServer.VersionControl.VersionUpdater updateFolderCategory = new Dravodor.JalmeZo.ApplicationServer.VersionControl.VersionUpdater(
                serverSessionHolder.Session, new DepartmentDictionaryVersionUpdater());
            updateFolderCategory.StartUpdate();
            #endregion

            #region Обновление записей справочника «Порождения ссылки на документ»
            // The upgrader is disposed once Upgrade returns or throws.
            using (UpgraderRoutesRecords upgradeRoutes = new UpgraderRoutesRecords(serverSessionHolder.Session))
                upgradeRoutes.Upgrade();
            #endregion

			// Logged only when every step, including those after the try block, has completed.
			Main.Instance.TraceInformation(Resource.SchemaLoadingFinished);
		}
		#endregion
	}
}
