/*
 * Deploys built-in scheduled task objects and brings their stored settings up to date. Deploy
 * first imports three embedded XML task definitions with their localized resources. It then
 * enables two tasks with a start time of one minute past today's midnight, unless they already
 * have an Enabled value. Finally it makes sure the logs archiving task has a start time and an
 * archive folder equal to the instance's Logs folder. All reads and writes go through the
 * session's object data manager.
 */
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Dravodor.JalmeZo.ApplicationServer.Tasks
{
	/// <summary>
	/// The session given at construction is not checked for null, so a null one fails only when
	/// Deploy first uses it.
	/// </summary>
	internal class Deployer
	{
		protected ISession _Session;
		public ISession Session
		{
			get
			{
				return _Session;
			}
		}

		public Deployer(ISession session)
		{
			_Session = session;
		}

		/// <summary>
		/// Enables a task and sets its start time only when the task has no Enabled value yet.
		/// Enabled is requested first, so index 0 is its entry. An entry whose tag equals the
		/// requested one counts as a stored value, and any other tag counts as absent. A null
		/// result writes nothing.
		/// </summary>
		private void _ActivateTask(OID taskID, DateTime plannedStartTime)
		{
			var result = Session.ObjectDataManager.GetProperties(taskID, new[] { PropertyTags.Enabled, PropertyTags.StartTime });
			if (result == null) return;
			var enabled = result[0];
			if (enabled.PropertyTag.IsEquals(PropertyTags.Enabled)) return; //Таск уже был запущен и обладает своими индивидуальными настройками

			List<ObjectProperty> propertiesNew = new List<ObjectProperty>();
			propertiesNew.Add(ObjectPropertyBuilder.Create(true, PropertyTags.Enabled));
			propertiesNew.Add(ObjectPropertyBuilder.Create(plannedStartTime, PropertyTags.StartTime));

			_Session.ObjectDataManager.SetProperties(taskID, propertiesNew.ToArray());
		}

		public void Deploy()
		{
			// The resource base name is the XML resource name without its .xml suffix, and false
			// routes the import to the localizable XML object deployer rather than the category
			// deployer.
			_ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Tasks.DeleteObjects.Object.DeleteAllDeferredObjectsTask.xml",
				"Dravodor.JalmeZo.ApplicationServer.Tasks.DeleteObjects.Object.DeleteAllDeferredObjectsTask", false);
			_ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Tasks.DeleteObjects.Object.DeletingOldMessagesFromWastebasket.xml",
				"Dravodor.JalmeZo.ApplicationServer.Tasks.DeleteObjects.Object.DeletingOldMessagesFromWastebasket", false);
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Tasks.LogsArchiver.LogsArchiver.xml",
                "Dravodor.JalmeZo.ApplicationServer.Tasks.LogsArchiver.LogsArchiver", false);

            // This is the local date of the run at 00:01:00; a Deploy run at 15:30 yields 00:01 of
            // that same day.
            DateTime startTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 1, 0);
			_ActivateTask(ObjectDataManagment.Schema.Tasks.UnlockObjectsTaskOID, startTime);
			_ActivateTask(ObjectDataManagment.Schema.Tasks.DeletingOldMessagesFromWastebasketOID, startTime);

            // Indexes follow the requested tag order: 0 is the archive folder path and 1 is the
            // start time.
            ObjectProperty[] properties = this.Session.ObjectDataManager.GetProperties(
                    Objects.LogsArchivingTask, new TPropertyTag[] { 
                                                                PropertyTags.PathToFolderAddedToArchive, 
                                                                PropertyTags.StartTime});

            List<ObjectProperty> newProperties = new List<ObjectProperty>();

            if (properties != null)
            {
                if (!properties[1].PropertyTag.IsEquals(PropertyTags.StartTime))
                {
                    // A missing start time becomes midnight seven days from today.
                    newProperties.Add(ObjectPropertyBuilder.Create(DateTime.Today.AddDays(7), PropertyTags.StartTime));
                }

                if (!properties[0].PropertyTag.IsEquals(PropertyTags.PathToFolderAddedToArchive))
                {
                    newProperties.Add(_CreateLogPathProperty());
                }
                else
                {
                    string path = properties[0].Value.GetstrVal();
                    string currentPath = System.IO.Path.Combine(_Session.ServerSettings.InstanceFolderPath, "Logs");

                    // The stored folder is replaced whenever it differs, by exact string
                    // comparison, from the Logs folder under InstanceFolderPath, so a moved
                    // instance folder is picked up on the next Deploy.
                    if (path != currentPath)
                    {
                        newProperties.Add(_CreateLogPathProperty());
                    }                    
                }                
            }
            else
            {
                newProperties.Add(ObjectPropertyBuilder.Create(DateTime.Today.AddDays(7), PropertyTags.StartTime));
                newProperties.Add(_CreateLogPathProperty());
            }

            // Nothing is written when both values are present and the path already matches.
            if (newProperties.Count == 0)
            {
                return;
            }

            this.Session.ObjectDataManager.SetProperties(Objects.LogsArchivingTask, newProperties.ToArray());
		}

        ObjectProperty _CreateLogPathProperty()
        {
            return ObjectPropertyBuilder.Create(
                            System.IO.Path.Combine(_Session.ServerSettings.InstanceFolderPath, "Logs"), 
                            PropertyTags.PathToFolderAddedToArchive);
        }

        /// <summary>
        /// Reads the embedded XML from this assembly's manifest resources and hands it, with an
        /// optional resource manager, to the category deployer or the XML object deployer. A null
        /// resourcesFileName gives a null manager, which the using statement accepts.
        /// </summary>
        void _ImportXMLData(String xmlFileName, String resourcesFileName, bool isCategories)
		{
			var assembly = Assembly.GetExecutingAssembly();

			using (var schemaStream = new StreamExWrapper(assembly.GetManifestResourceStream(xmlFileName)))
			using (var resourceManager = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()))
			{
				if (isCategories)
				{
					this.Session.ObjectDataManager.CategoriesManager.Deployer.Import(schemaStream, resourceManager, false);
				}
				else
				{
					this.Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(schemaStream, resourceManager);
				}
			}
		}
	}
}
