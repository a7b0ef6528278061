/*
 * Imports the address-book schema into the session's object data manager from XML files embedded
 * in the executing assembly. Deploy loads three category files through the categories deployer,
 * then one object file through the localizable XML object deployer, in that order and between two
 * trace messages. Each import is paired with the resources that share the XML file's base name,
 * which supply its localized strings.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook
{
    using System.Reflection;
    using Dravodor.JalmeZo.ApplicationServer.IO;
    using Dravodor.JalmeZo.ApplicationServer.Resources;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

    internal class Deployer
    {
        /// <summary>
        /// This session's object data manager receives the imports; the constructor stores it
        /// without a null check.
        /// </summary>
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

        public void Deploy()
        {
            TraceSource.Instance.TraceInformation(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Views.Addressbook.Resource.StartLoadView);

            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Category.FAB.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Category.FAB", true);
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Category.AddressBookServerInfo.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Category.AddressBookServerInfo", true);
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Category.GlobalAddressBook.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Category.GlobalAddressBook", true);

            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Objects.GlobalAddressBook.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Objects.GlobalAddressBook", false);

            TraceSource.Instance.TraceInformation(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Views.Addressbook.Resource.FinishLoadView);
        }

        /// <summary>
        /// xmlFileName names a manifest resource of the executing assembly, and a null
        /// resourcesFileName passes no resource manager to the import. isCategories chooses the
        /// categories deployer instead of the XML object deployer.
        /// </summary>
        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            using (StreamEx stream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                ResourceManager rm = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());

                try
                {
                    if (isCategories)
                    {
                        Session.ObjectDataManager.CategoriesManager.Deployer.Import(stream, rm, false);
                    }
                    else
                    {
                        Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(stream, rm);
                    }
                }
                finally
                {
                    // This runs even when the import throws; the stream is disposed by the
                    // enclosing using block.
                    TemplateLibrary.Disposable.TryDisposeAndClear(ref rm);
                }
            }
        }
    }
}
