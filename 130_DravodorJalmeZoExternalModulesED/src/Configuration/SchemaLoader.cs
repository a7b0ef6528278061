/*
 * Installs the contacts module schema by importing XML definitions from this assembly in a fixed
 * order. LoadSchema keeps the session it is given and runs _DeploySchema to import category
 * definitions and object data. It then sets two properties on the library object and imports one
 * last XML file. Every import goes through _ImportXMLData, which hands the stored session's
 * ObjectDataManager and this assembly to the inherited ImportXMLData. Because that helper reads
 * _Session, imports work only after LoadSchema has assigned it.
 */
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Attributes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Library;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Configuration
{
    public class SchemaLoader : SchemaVersionUpdater
    {
        /// <summary>
        /// Assigned in LoadSchema, not in the constructor, so it is null until LoadSchema runs;
        /// calling _DeploySchema or _ImportXMLData earlier would fail.
        /// </summary>
        private ISession _Session;
        private readonly string _ServerInstanceName;

        /// <summary>
        /// Internal, so instances are created only inside this assembly; the session, the name
        /// "EDMS.Contacts" and the value 20 go to SchemaVersionUpdater, while the server instance
        /// name is kept here.
        /// </summary>
        internal SchemaLoader(ISession session, string serverInstanceName) :
            base(session, "EDMS.Contacts", 20)
        {
           _ServerInstanceName = serverInstanceName;
        }

        public override void LoadSchema(ISession session)
        {
            // Must be stored before _DeploySchema because every import reads _Session, and this
            // session is a separate argument from the one given to the constructor.
            _Session = session;
            _DeploySchema();


            // Runs after _DeploySchema, which imports the ContactsLibrary template folder and
            // template dictionary categories; each template category OID is paired with a base
            // category tag and set as a property of the library object.
            _Session.ObjectDataManager.SetProperties(Library.Objects.LibraryOID,
                ObjectPropertyBuilder.Create(Library.Objects.TemplateFolderCategoryOID, BaseCategoryForFolderType.Tag),
                ObjectPropertyBuilder.Create(Library.Objects.TemplateDictionaryCategoryOID, BaseCategoryForDictionaryType.Tag)
                );
            // Imported last, after the library properties are set, with no resources name and as
            // object data rather than categories.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Objects.AddLinkToLibrary.xml", null, false);
        }

        private void _DeploySchema()
        {
            // Imports run in the listed order; category files pass true for isCategories and
            // object files pass false, and a given resources name is usually the XML name without
            // its .xml suffix.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Category.CounteragentsLibrary.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Category.CounteragentsLibrary",true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Objects.CounteragentsLibrary.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Objects.CounteragentsLibrary",false);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Library.Category.ContactsLibrary.TemplateDictionary.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Library.Category.ContactsLibrary.TemplateDictionary",true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Library.Category.ContactsLibrary.TemplateFolder.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Library.Category.ContactsLibrary.TemplateFolder",true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Category.ActivityDictionaryDocument.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Category.ActivityDictionaryDocument",true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Category.ActivityDictionary.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Category.ActivityDictionary", true);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Category.EDMSMailUser.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Category.EDMSMailUser", true);

            // Like the EDMSMailUser objects import at the end, these pass null as the resources
            // name.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.TypeActivity.Category.TypeActivity.xml", null, true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.TypeActivity.Objects.TypeActivity.xml", null, false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.TypeActivity.Objects.TypeActivity.Dictinary.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.TypeActivity.Objects.TypeActivity.Dictinary", false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.TypeActivity.Objects.TypeActivity.Dictinary.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.TypeActivity.Objects.TypeActivity.Dictinary", false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Category.Korrespondent.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Category.Korrespondent", true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Category.ContactPersonDictionary.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Category.ContactPersonDictionary", true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Category.KorrespondentDictionary.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Category.KorrespondentDictionary", true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Objects.Dictionary.ContactPersons.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Objects.Dictionary.ContactPersons", false);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Objects.Dictionary.Korrespondents.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Objects.Dictionary.Korrespondents", false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Objects.Korrespondent.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Objects.Korrespondent", false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Category.DocumentWithCorrespondent.xml", "Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Category.DocumentWithCorrespondent", true);
            
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Objects.ContactPerson.View.xml","Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Korrespondent.Objects.Korrespondent", false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Objects.EDMSMailUser.xml", null, false);
            
        }

        /// <summary>
        /// Wraps the inherited ImportXMLData with the current session's ObjectDataManager and the
        /// executing assembly, which is the one containing this class, so resource names are
        /// resolved against it.
        /// </summary>
        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            ImportXMLData(_Session.ObjectDataManager,
                System.Reflection.Assembly.GetExecutingAssembly(),
                xmlFileName,
                resourcesFileName,
                isCategories);
        }
    }
}
