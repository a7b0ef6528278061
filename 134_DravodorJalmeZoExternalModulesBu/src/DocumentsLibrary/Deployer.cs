/*
 * Deploys the documents-library schema and then runs a one-step data upgrade. Deploy imports
 * category and object XML resources in a fixed order through _ImportXMLData. It sets a default for
 * the QR-code flag only when that attribute was absent before the import, and it ends with
 * _Upgrade. _Upgrade compares the version stored on the library storage object with VERSION. When
 * the stored version is lower, it runs _FixLibraryLinksInFolderCategories and writes VERSION back,
 * and it traces its errors instead of letting them leave Deploy.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using System.Diagnostics;
using System.Reflection;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary
{
    /// <summary>
    /// Класс разворачивающий схему для внешнего модуля
    /// </summary>
    internal class Deployer : IDisposable
    {
        #region Private fields
        SessionHolder _Session;
        TraceSource _TraceSource;
        /// <summary>
        /// Data version that this deployer brings the storage object to. _Upgrade skips its fix
        /// when the stored value is at least this, so raising it makes the fix run again on
        /// existing data.
        /// </summary>
        const int VERSION = 1; 
        #endregion // private fields

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="session"></param>
        public Deployer(SessionHolder session, TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }
        #endregion // constructor

        #region Methods
        /// <summary>
        /// Imports one embedded XML resource, with isCategories choosing between the category
        /// deployer (flag false) and the localizable object import. A null resourcesFileName gives
        /// a null ResourceManager, which the using statement accepts and does not dispose.
        /// </summary>
        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            using (var xmlFile = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            using (var resMgr = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()))
            {
                if (isCategories)
                    _Session.CategoryManager.Deployer.Import(xmlFile, resMgr, false);
                else
                    _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlFile, resMgr);
            }
        }

        /// <summary>
        /// Развернуть схему
        /// </summary>
        public void Deploy()
        {
            #region DocumentsLibrary
            // Within each area the category file is imported before the object file, and the
            // storage area follows the library area.
            _ImportXMLData(
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Category.DocumentsLibrary.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Category.DocumentsLibrary",
                true);

            _ImportXMLData(
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Objects.DocumentsLibrary.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Objects.DocumentsLibrary",
                false);
            #endregion // DocumentsLibrary

            #region Storage
            _ImportXMLData(
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Category.DocumentsLibraryStorage.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Category.DocumentsLibraryStorage",
                true);

            _ImportXMLData(
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Objects.DocumentsLibraryStorage.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Objects.DocumentsLibraryStorage",
                false);

            _ImportXMLData(
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Category.ServerLibraries.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Category.ServerLibraries",
                true);

            _ImportXMLData(
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Objects.LibraryOfTheServer.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Objects.LibraryOfTheServer",
                false);

            // No resource name is given, so this object file is imported without a
            // ResourceManager.
            _ImportXMLData(
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Objects.LibraryOfTheDocumentType.xml",
                null,
                false);
            #endregion // Storage

            #region QRCode
            // Checked before the QR-code category import, since that import may create the
            // attribute. The saved result tells a first deployment from a repeated one.
            var generatePDFAndAddQRCodesBak = _Session.ObjectDataManager.GetExistance(Schema.ServerLibraries.Attributes.GeneratePDFAndAddQRCodes.OID);
            _ImportXMLData(
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Category.QRCodeSettings.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Category.QRCodeSettings",
                true);

            _ImportXMLData(
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.Schema.Object.QRCodeSettings.xml",
                null,
                false);

            // The library-of-the-server object gets true only when the attribute did not exist
            // before, so a value stored by an earlier deployment is not overwritten.
            if (!generatePDFAndAddQRCodesBak)
            {
                var prop = ObjectPropertyBuilder.Create(true, Schema.ServerLibraries.Attributes.GeneratePDFAndAddQRCodes.Tag);
                _Session.ObjectDataManager.SetProperties(
                    Schema.DocumentsLibrary.Objects.LibraryOfTheServerOID,
                    new[] { prop });
            }
            #endregion // QRCode
            
            // Runs after all imports, when the storage object and its Libraries attribute have
            // been imported.
            _Upgrade();
        }

        /// <summary>
        /// Исправить ссылки на библиотеку у типов документов, унаследованных от базовой категории папки
        /// </summary>
        private void _FixLibraryLinksInFolderCategories()
        {
            var categories = _Session.ObjectDataManager.GetChildren(
                Schema.DocumentsLibraryStorage.Objects.OID,
                Schema.DocumentsLibraryStorage.Attributes.Libraries.Tag);
            // With no libraries under the storage object there is nothing to relink.
            if (categories == null || categories.Length == 0)
                return;

            // Reads each library's base folder category and its document types in one call. props
            // is indexed like categories, and a row is used only when both values come back in the
            // requested order.
            var props = _Session.ObjectDataManager.GetProperties(categories, new[] { Schema.DocumentsLibrary.Attributes.BaseCategoryForFolderType.Tag, Schema.DocumentsLibrary.Attributes.DocumentTypes.Tag });
            for (var i = 0; i < categories.Length; i++)
            {
                var categoryOid = categories[i];
                var keyValuePairList = props[i];
                if (keyValuePairList != null && DS.TPropertyTagExtensions.IsEquals(keyValuePairList[0].PropertyTag, Schema.DocumentsLibrary.Attributes.BaseCategoryForFolderType.Tag) && DS.TPropertyTagExtensions.IsEquals(keyValuePairList[1].PropertyTag, Schema.DocumentsLibrary.Attributes.DocumentTypes.Tag))
                {
                    var baseCategoryForFolderTypeOid = keyValuePairList[0].Value.GetoidVal();
                    var documentTypesOids = keyValuePairList[1].Value.GetMVoidVal();
                    if (documentTypesOids != null)
                    {
                        var documentTypeOidsList = new System.Collections.Generic.List<DS.OID>();
                        var propertiesList = new System.Collections.Generic.List<DS.ObjectProperty[]>();
                        for (var j = 0; j < documentTypesOids.Length; j++)
                        {
                            var documentTypeOid = documentTypesOids[j];
                            // Only document types that are, or inherit from, the library's base
                            // folder category get their Library attribute set to this library.
                            // Example: base category F with document types T1 (inherits F) and T2
                            // (does not) updates T1 only.
                            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(documentTypeOid, baseCategoryForFolderTypeOid))
                            {
                                documentTypeOidsList.Add(documentTypeOid);
                                propertiesList.Add(new[] { ObjectPropertyBuilder.Create(categoryOid, Schema.DocumentType.Attributes.Library.Tag) });
                            }
                        }
                        // One SetProperties call per library, skipped when no document type
                        // matched.
                        if (documentTypeOidsList.Count > 0)
                            _Session.ObjectDataManager.SetProperties(documentTypeOidsList.ToArray(), propertiesList.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Апгрейд версии БЛ Библиотек
        /// </summary>
        private void _Upgrade()
        {
            try
            {
                // A null result means the storage object does not exist, and the upgrade stops.
                var properties = _Session.ObjectDataManager.GetProperties(Schema.DocumentsLibraryStorage.Objects.OID, new DS.TPropertyTag[] { ApplicationServer.VersionControl.Schema.PropertyTags.Version});
                if (properties == null)
                    return; // Объект Хранилище библиотек не существует!
                
                // The fix is skipped only when the Version property came back and is at least
                // VERSION, so a missing Version lets the fix run. Example: stored 0 with VERSION 1
                // runs the fix and stores 1, and the next Deploy returns here.
                if (DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, ApplicationServer.VersionControl.Schema.PropertyTags.Version))
                    if (properties[0].Value.GetlVal() >= VERSION)
                        return; // Версия уже актуальна - исправление не требуется!

                _FixLibraryLinksInFolderCategories();

                // Установить новый номер версии
                var version = ObjectPropertyBuilder.Create(VERSION, ApplicationServer.VersionControl.Schema.PropertyTags.Version);
                // Written only after the fix finishes, so a failed fix leaves the old version and
                // the fix runs again on the next Deploy.
                _Session.ObjectDataManager.SetProperties(Schema.DocumentsLibraryStorage.Objects.OID, new[] { version });
            }
            catch (Exception ex)
            {
                // Any failure during the upgrade is only traced to the main source, so Deploy
                // still completes.
                TraceSources.Main.Instance.TraceError("DocumentsLibrary.Deployer._Upgrade: " + ex.Message);
            }
        }
        #endregion // methods

        #region IDisposable
        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Clears references only, so the deployer is not usable afterwards.
            _Session = null;
            _TraceSource = null;
        }
        #endregion // IDisposable
    }
}
