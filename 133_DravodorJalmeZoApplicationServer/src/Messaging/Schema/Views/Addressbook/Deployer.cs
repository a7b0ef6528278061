/*
 * Imports the address book view definition embedded in the assembly as XML, with its localized
 * strings, into the session's object store, and traces the start and end of the load.
 */
using Dravodor.JalmeZo.ApplicationServer;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Views.Addressbook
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
            TraceSource.Instance.TraceInformation(Resource.StartLoadView);
            // Passing false selects the localizable object import rather than the categories
            // deployer; the stream and ResourceManager are closed when _ImportXMLData returns.
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Views.Addressbook.View.xml",
                    "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Views.Addressbook.View", false);
            TraceSource.Instance.TraceInformation(Resource.FinishLoadView);
        }

        /// <summary>
        /// A null resourcesFileName yields a null ResourceManager, which the using block accepts.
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
