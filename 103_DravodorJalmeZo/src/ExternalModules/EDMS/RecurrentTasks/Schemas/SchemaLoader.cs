/*
 * Installs the schema for the recurrent-tasks module and then moves reminders from the older EDMS
 * module over to it. LoadSchema is the single entry point. It stores the session in _Session,
 * which every private method uses, and then runs _DeploySchema followed by _ConvertOldReminders.
 * _DeploySchema imports a fixed list of embedded XML resources through _ImportXMLData.
 * _ConvertOldReminders finds old reminder objects, hands them to _ChangeModule in batches, and
 * records a flag on the library object so it returns early on later loads.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.IO;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Logging;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.TemplateLibrary.IO;
using Dravodor.TemplateLibrary;
using SortOrderSet = DS.SortOrderSet;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas
{
	/// <summary>
	/// Конфигурационный класс
	/// </summary>
	public class SchemaLoader : SchemaVersionUpdater
	{
		/// <summary>
		/// Объект сессии
		/// </summary>
		ISession _Session;


		/// <summary>
		/// Имя экземпляра сервера для репликации
		/// </summary>
		readonly string _ServerInstanceName;


		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="session">объект сессии</param>
		/// <param name="serverInstanceName">Имя экземпляра сервера для репликации</param>
		internal SchemaLoader(ISession session, string serverInstanceName)
			: base(session, "EDMS.Recurrent tasks", 15)
		{
			// The base constructor receives the module name "EDMS.Recurrent tasks" and the number
			// 15. The same name is written into converted reminders by _ChangeModule and is used
			// by the module's trace source.
			this._ServerInstanceName = serverInstanceName;
		}

		/// <summary>
		/// Реализация механизма обновления конфигурации
		/// </summary>
		public override void LoadSchema(ISession session)
		{
			// This must be set before either step runs, because every helper reads the session
			// from this field rather than taking it as a parameter.
			this._Session = session;

			// Deployment runs first. That way the categories and the library object that the
			// conversion reads and writes have already been imported when the conversion starts.
			this._DeploySchema();

			this._ConvertOldReminders();
		}

		/// <summary>
		/// Перевести старые регулярные поручения в новый модуль
		/// </summary>
		private void _ConvertOldReminders()
		{
			// The conversion runs at most once. It is skipped when the done attribute comes back
			// under its own tag on the library object. Only the attribute's presence is checked,
			// not its value.
			ObjectProperty[] libraryObjectArray = _Session.ObjectDataManager.GetProperties(
				Schema.Library.Objects.LibraryOID, Schema.Library.Attributes.ConvertationOldRemindersDone.Tag);
			if (libraryObjectArray != null && libraryObjectArray.Length > 0
				&& libraryObjectArray[0].PropertyTag.IsEquals(
				Schema.Library.Attributes.ConvertationOldRemindersDone.Tag))
			{
				return;
			}
			// The query has two property conditions, each wrapped in its own table helper and then
			// combined under one aggregating helper. The first condition matches objects whose
			// category is the reminder category. The second matches objects whose responsible
			// module is "EDMS".
			PropertyRestrictionHelper tmpCategoryPropHelper = new PropertyRestrictionHelper(
				ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
				Schema.Reminder.Category.OID, 4);
			TableRestrictionHelper tmpCategoryTableHelper = new TableRestrictionHelper(4,
				new IRestrictionHelper[] { tmpCategoryPropHelper });
			PropertyRestrictionHelper tmpModulePropHelper = new PropertyRestrictionHelper(
				Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.ResponsibleExternalModuleName, "EDMS", 4);
			TableRestrictionHelper tmpModuleTableHelper = new TableRestrictionHelper(4,
				new IRestrictionHelper[] { tmpModulePropHelper });
			TableRestrictionHelper tmpAggregationTableHelper = new TableRestrictionHelper(0,
				new IRestrictionHelper[] { tmpCategoryTableHelper, tmpModuleTableHelper });
			// A null container list means the search is not limited to particular containers, and
			// the sort order is empty.
			OID[] remindersOIDs = _Session.ObjectDataManager.GetObjectsInContainers(null,
				tmpAggregationTableHelper, new SortOrderSet());
			if (remindersOIDs != null && remindersOIDs.Length > 0)
			{
				List<OID> changeList = new List<OID>();
				// The found reminders are updated in batches of at most 100. For example, 250
				// reminders give calls of 100, 100 and 50, and the leftover 50 are flushed by the
				// block after the loop.
				foreach (OID oidReminder in remindersOIDs)
				{
					changeList.Add(oidReminder);
					if (changeList.Count >= 100)
					{
						this._ChangeModule(changeList.ToArray());
						changeList.Clear();
					}
				}
				if (changeList.Count > 0)
				{
					this._ChangeModule(changeList.ToArray());
					changeList.Clear();
				}
			}
			// The TaskTermIsActivationDate setting is read from the older EDMS library object and,
			// when present, is copied unchanged onto this module's library object. TaskManager
			// reads that copied setting when it picks the planned start time.
			ObjectProperty[] oldLibraryObjectArray = _Session.ObjectDataManager.GetProperties(
				Library.Schema.Library.Objects.LibraryOID, Schema.Library.Attributes.TaskTermIsActivationDate.Tag);
			if (oldLibraryObjectArray != null && oldLibraryObjectArray.Length > 0
				&& oldLibraryObjectArray[0].PropertyTag.IsEquals(
				Schema.Library.Attributes.TaskTermIsActivationDate.Tag))
			{
				_Session.ObjectDataManager.SetProperties(
				Schema.Library.Objects.LibraryOID, oldLibraryObjectArray);
			}
			// The done flag is written even if a batch failed. _ChangeModule logs and swallows its
			// own exceptions, so reminders from a failed batch are not picked up again on the next
			// load.
			ObjectProperty tmpDoneProperty = ObjectPropertyBuilder.Create(true,
				Schema.Library.Attributes.ConvertationOldRemindersDone.Tag);
			_Session.ObjectDataManager.SetProperties(Schema.Library.Objects.LibraryOID,
				new ObjectProperty[] { tmpDoneProperty });
		}

		/// <summary>
		/// Сменить модуль ответственности перечню напоминаний
		/// </summary>
		/// <param name="remindersIDs">перечень напоминаний</param>
		private void _ChangeModule(OID[] remindersIDs)
		{
			// Returning on an empty array avoids cloning a session and issuing an empty update.
			if (remindersIDs == null || remindersIDs.Length == 0)
			{
				return;
			}
			try
			{
				// The update uses a cloned session with object locks ignored. This lets reminders
				// that other sessions currently hold still be reassigned. Both scopes are disposed
				// when the block exits.
				using (ISession sessionForWork = this._Session.Clone())
				{
					using (sessionForWork.ObjectDataManager.BeginIgnoreObjectLocks())
					{
						// Every reminder gets the same single property, which moves responsibility
						// to "EDMS.Recurrent tasks". After that, the reminder no longer matches
						// the "EDMS" module filter used in _ConvertOldReminders.
						ObjectProperty[] tmpProperties = new ObjectProperty[]
						{
							ObjectPropertyBuilder.Create("EDMS.Recurrent tasks",
							Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.ResponsibleExternalModuleName)
						};
						// One row per reminder is needed for the bulk SetProperties overload. All
						// rows share the same property array instance.
						ObjectProperty[][] properties = new ObjectProperty[remindersIDs.Length][];
						for (int i = 0; i < remindersIDs.Length; i++)
						{
							properties[i] = tmpProperties;
						}
						sessionForWork.ObjectDataManager.SetProperties(remindersIDs, properties);
						TraceSources.Main.Instance.TraceInformation(
							"RecurrentTasks._ChangeModule converted {0} old recurrent tasks to new module",
							remindersIDs.Length);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure here is logged as non-fatal and not rethrown. Schema loading
				// therefore continues and the caller still marks the conversion as done.
				TraceSources.Main.Instance.TraceError("RecurrentTasks._ChangeModule failed(non-fatal): " + ex.ToString());
			}
		}

		/// <summary>
		/// Метод инсталляции схемы
		/// </summary>
		private void _DeploySchema()
		{
			TraceSources.Main.Instance.TraceInformation(Resource.DeploySchemaStarted, DateTime.Now);
			// A fixed template object is deleted if it exists, so the following imports create it
			// anew instead of meeting an existing object.
			OID tmpTemplateOID = ApplicationServer.Converters.OID.FromString("00000004C2DA57CA5CCF4C62A9DB7DF908793FEF");
			if (_Session.ObjectDataManager.GetExistance(tmpTemplateOID))
			{
				_Session.ObjectDataManager.DeleteObjects(new OID[] { tmpTemplateOID });
			}
			// The files are imported in a fixed order. Each object file comes after the category
			// file of the same name, for example Objects.Reminder after Category.Reminder. The
			// boolean argument sends category files and object files to different deployers.
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.RecurrentLibrary.TemplateDictionary.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.RecurrentLibrary.TemplateDictionary", true);
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.RecurrentLibrary.TemplateFolder.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.RecurrentLibrary.TemplateFolder", true);
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.RecurrentLibrary.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.RecurrentLibrary", true);
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Objects.RecurrentLibrary.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Objects.RecurrentLibrary", false);
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.RecurrentEDMS.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.RecurrentEDMS", true);
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.Reminder.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.Reminder", true);
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.Reminder.Document.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.Reminder.Document", true);
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.Reminder.Folder.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Category.Reminder.Folder", true);
			// This file and two others pass null as the resource name, so they are imported
			// without localization.
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Object.Document.Reminder.xml", null, false);
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Object.Remainder.ContainerView.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Object.Remainder.ContainerView", false);
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Objects.Reminder.xml", null, false);
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Objects.Reminder.Folder.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Objects.Reminder.Folder", false);
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.Objects.Links.xml", null, false);
			this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.reminderhelp.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schemas.reminderhelp", false);
			TraceSources.Main.Instance.TraceInformation(Resource.DeploySchemaFinished, DateTime.Now);
		}

		/// <summary>
		/// Импортировать XML-данные
		/// </summary>
		/// <param name="xmlFileName">Полное имя файла данных, включая путь и расширение</param>
		/// <param name="resourcesFileName">Полное имя файла ресурсов, включая путь и расширение; может быть null</param>
		/// <param name="isCategories">Указывает, что файл содержит определения категорий</param>
		private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
		{
			// The XML is read from a resource embedded in this assembly, looked up by its full
			// manifest name, and the stream is closed by the using block.
			using (StreamEx data = new StreamExWrapper(
				Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
			{
				// A resource manager is created only when a resource name is given. Otherwise null
				// is passed on to the importer.
				Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager localizator =
					resourcesFileName == null ? null : new Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager(
					resourcesFileName, System.Reflection.Assembly.GetExecutingAssembly());
				try
				{
					// Category definitions go to the categories deployer, with false as its third
					// argument. Everything else goes to the localizable object importer.
					if (isCategories)
					{
						_Session.ObjectDataManager.CategoriesManager.Deployer.Import(data, localizator, false);
					}
					else
					{
						_Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(data, localizator);
					}
				}
				finally
				{
					// The resource manager is released in finally, so it is disposed even when the
					// import throws. TryDisposeAndClear is handed a reference that may be null.
					Disposable.TryDisposeAndClear(ref localizator);
				}
			}
		}
	}
}
