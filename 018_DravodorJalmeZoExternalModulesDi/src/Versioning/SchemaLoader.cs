/*
 * Imports the module's schema from XML resources embedded in this assembly, working through the
 * base SchemaVersionUpdater under the name Digital signature. LoadSchema imports the files in a
 * fixed order. It imports the signature status category only when that feature is licensed, a flag
 * set when ServerSession constructs the loader.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Versioning
{
    class SchemaLoader : SchemaVersionUpdater
    {
        private ApplicationServer.ISession _Session;
        /// <summary>
        /// Copied from the license check in ServerSession; it decides whether LoadSchema imports
        /// the signature status category file.
        /// </summary>
        private bool _SignatureStatusLicensed;

        public SchemaLoader(ApplicationServer.ISession session, bool signatureStatusLicensed) :
            base(session, "Digital signature", 8)
        {
            _Session = session;
            _SignatureStatusLicensed = signatureStatusLicensed;
        }

        public override void LoadSchema(ApplicationServer.ISession session)
        {
            // The resource names are looked up in this assembly, so each XML file must be embedded
            // under exactly these manifest names.
            Assembly assembly = Assembly.GetExecutingAssembly();
            IObjectDataManager objectDataManager = session.ObjectDataManager;
            // Each call passes a resource name, a second resource name or null, and a flag to the
            // base ImportXMLData. The list keeps each area's category files ahead of its object
            // files, for example the Library categories before the Library objects, and new files
            // should follow that order.
            ImportXMLData(objectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Category.DigitalSignature.Settings.xml", "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Category.DigitalSignature.Settings", true);
            ImportXMLData(objectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Object.DigitalSignature.xml", null, false);
            ImportXMLData(objectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Library.Category.DigitalSignature.TemplateDictionary.xml", "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Library.Resource", true);
            ImportXMLData(objectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Library.Category.DigitalSignature.TemplateFolder.xml", "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Library.Resource", true);
            ImportXMLData(objectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Library.Category.DigitalSignature.Library.xml", "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Library.Resource", true);
            ImportXMLData(objectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Library.Objects.DigitalSignature.Library.xml", "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Library.Resource", false);
            ImportXMLData(objectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Category.EmployeeSigner.xml", "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Category.EmployeeSigner", true);            
            ImportXMLData(objectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Category.EmployeeSigner.Dictionary.xml", "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Category.EmployeeSigner", true);
            ImportXMLData(objectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Object.EmployeeSigner.Dictionary.xml", "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Category.EmployeeSigner", false);
            // Unlicensed sessions skip this file, so its category is not imported for them; the
            // Groups import after it runs in either case.
            if (_SignatureStatusLicensed)
            {
                ImportXMLData(objectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Category.DigitalSignature.SignatureStatus.xml", "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Category.DigitalSignature.Settings", true);
            }
            ImportXMLData(objectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Objects.Groups.xml", "Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Objects.Groups", false);
        }
    }
}
