/*
 * Deploys server-task data into a server session from resources embedded in this assembly.
 * DeployObjects first imports task objects through the session's shared XML object deployer, with
 * its flags changed for that import. It then imports the old-message-removal task category through
 * the category deployer and finally computes a start time for that task. The deployer flags are
 * session state, so restoring them affects whatever import runs next on the same session.
 */
using System;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using TP = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks
{
    class Deployer
    {
        /// <summary>
        /// Supplies both the shared XmlObjectDeployer and the CategoryDeployer used below.
        /// </summary>
        private ApplicationServer.Utilities.SessionHolder _SSH;

        public Deployer(ApplicationServer.Utilities.SessionHolder serverSessionHolder)
        {
            _SSH = serverSessionHolder;
        }

        internal void DeploySchema()
        {
        }

        internal void DeployObjects()
        {
            TraceSources.Main.Instance.TraceInformation(Resource.LoadServerTasksObjects);

            using (var Stream = new ApplicationServer.IO.StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.Schema.obj.xml")))
            {
                // The flags are set on the session's shared deployer: the ones it had are put back
                // after this import, since the later schema imports of the session need relations.
                var previousFlags = _SSH.XmlObjectDeployer.Flags;
                // Only object data, binary data and implicit child objects are enabled for this
                // import.
                _SSH.XmlObjectDeployer.Flags = ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ObjectsData 
                    | ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ObjectsBinaryData
                    | ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ImplicitChildObjects;

                using (var Resources = new ApplicationServer.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.Schema.obj", System.Reflection.Assembly.GetExecutingAssembly()))
                {
                    _SSH.XmlObjectDeployer.LocalizableImport(Stream, Resources);
                }
                // This line runs only when LocalizableImport returns normally. If it throws, the
                // flags set above stay on the shared deployer.
                _SSH.XmlObjectDeployer.Flags = previousFlags;
            }

            #region Категории.
            using (var Stream = new ApplicationServer.IO.StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.OldMessagesRemover.TaskDeleteOldMessagesSchema.xml")))
            {
                using (var Resources = new ApplicationServer.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.OldMessagesRemover.TaskDeleteOldMessagesSchema", System.Reflection.Assembly.GetExecutingAssembly()))
                {
                    // Unlike the category imports of the other deployers in this module, this one
                    // passes true as the third argument.
                    _SSH.CategoryDeployer.Import(Stream, Resources, true);
                }
            }
            #endregion

            #region Зад:Удаление старых писем.
            //Настройка свойств задачи удаления старых писем.
            var now = DateTime.UtcNow;
            // Keeps the current UTC year, month and day and replaces the time with 23:00:00. A
            // call at 14:35 UTC gives 23:00 of the same day. The DateTimeKind is Unspecified,
            // since none is passed.
            var valueStartTask = new DateTime(now.Year, now.Month, now.Day, 23, 0, 0);
            ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(valueStartTask, TP.StartTime);
            #endregion
        }
    }
}
