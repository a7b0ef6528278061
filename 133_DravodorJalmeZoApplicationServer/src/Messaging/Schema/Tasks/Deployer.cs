/*
 * Imports the task definitions embedded in the assembly as XML, then gives the address book
 * synchronization task a start time, tracing start and finish with the address book view's
 * resource strings. Deploy first runs _ImportXMLData with the task XML and its resource set, then
 * reads the task's StartTime property through the session's object data manager. A failure in the
 * start-time step is traced and swallowed, while an import failure propagates out of Deploy.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Tasks
{
    class Deployer
    {
        protected ISession _Session;

        public ISession Session
        {
            get { return _Session; }
        }

        public Deployer(ISession session)
        {
            _Session = session;
        }


        public void Deploy()
        {
            TraceSource.Instance.TraceInformation(Views.Addressbook.Resource.StartLoadView);

            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Tasks.Tasks.xml",
                    "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Tasks.Tasks", false);

            //Новое время запуска
            try
            {
                var currentProperty = _Session.ObjectDataManager.GetProperties(SynchronizeAddressBookTask.OID,
                new DS.TPropertyTag[] { PropertyTags.StartTime });

                // A start time is written only when the first returned entry carries a tag other
                // than StartTime; a null result skips the write.
                if (currentProperty != null && !DS.TPropertyTagExtensions.IsEquals(currentProperty[0].PropertyTag, PropertyTags.StartTime))
                {
                    // Ten minutes after the session's time, in local time: a session UTC time of
                    // 09:00 with a +03:00 local offset gives 12:10.
                    var newProp = ObjectPropertyBuilder.Create(_Session.UTCTime.ToLocalTime().AddMinutes(10), PropertyTags.StartTime);
                    _Session.ObjectDataManager.SetProperties(SynchronizeAddressBookTask.OID, new DS.ObjectProperty[] { newProp });
                }
            }
            catch (Exception ex)
            {
                TraceSource.Instance.TraceError(ex.ToString());
            }

            TraceSource.Instance.TraceInformation(Views.Addressbook.Resource.FinishLoadView);
        }

        /// <summary>
        /// Reads the named manifest resource from this assembly and passes it to the categories
        /// deployer or to the localizable XML object import, depending on isCategories. The
        /// ResourceManager is null when resourcesFileName is null, and both objects are disposed
        /// once the import returns or throws.
        /// </summary>
        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            using (StreamEx xmlStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            using (ResourceManager resources = (resourcesFileName == null) ? null : new ResourceManager(resourcesFileName, System.Reflection.Assembly.GetExecutingAssembly()))
            {
                if (isCategories)
                    Session.ObjectDataManager.CategoriesManager.Deployer.Import(xmlStream, resources, false);
                else
                    Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlStream, resources);
            }
        }
    }
}
