/*
 * Creates the library schema from embedded XML resources and then runs a one-time upgrade guarded
 * by a version number stored on the mail library object. Deploy imports eight resources in a fixed
 * order, mixing category and object imports. It calls _Upgrade last, so the upgrade runs against
 * the freshly imported data. _Upgrade detaches up to four categories from the department category
 * through _RemoveChildInDepartmentCategory and then records the version, so later deployments skip
 * it.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using System.Diagnostics;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using System.Reflection;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library
{
    /// <summary>
    /// Класс позволяет развернуть модуль Library (библиотеки)
    /// </summary>
    public class Deployer : IDisposable
    {
        #region Variables

        private SessionHolder _Session;
        private TraceSource _TraceSources;

        /// <summary>
        /// Upgrade level written to the mail library object; raising it makes _Upgrade run again on
        /// servers that stored a lower value.
        /// </summary>
        private const int VERSION = 1;
        #endregion

        #region Constructor

        public Deployer(SessionHolder session, TraceSource traceSource)
        {
            _Session = session;
            _TraceSources = traceSource;
        }

        #endregion

        #region Private

        /// <summary>
        /// A null resourcesFileName gives a null ResourceManager, as for the two object resources
        /// imported without localized strings.
        /// </summary>
        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            using (Dravodor.JalmeZo.ApplicationServer.IO.StreamEx xmlStream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            using (ResourceManager resourceManager = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()))
            {
                if (isCategories)
                {
                    _Session.CategoryManager.Deployer.Import(xmlStream, resourceManager, false);
                }
                else
                {
                    _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlStream, resourceManager);
                }
            }
        }

        #endregion

        #region Public

        public void Deploy()
        {
            // The LibraryMail category is imported before its objects, and the
            // ExtensionPropertiesFoldersMessages category before its object resource.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Category.LibraryMail.xml",
                 "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Category.LibraryMail",
                 true);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Objects.LibraryMail.xml",
                 "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Objects.LibraryMail",
                 false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Objects.xml",
              null,
              false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Category.ObjectWithLibraries.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Category.ObjectWithLibraries",
                true);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Object.Groups.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Object.Groups",
                false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Object.Tasks.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Object.Tasks",
                false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Category.ExtensionPropertiesFoldersMessages.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Category.ExtensionPropertiesFoldersMessages",
                true);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Library.Object.ExtensionPropertiesFoldersMessages.xml",
                null,
                false);

            // Runs on every Deploy but returns early once the stored version is current.
            _Upgrade();
        }


        private void _Upgrade()
        {

            try
            {
                DS.ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(MailLibrary.MailLibrary.Objects.LibraryOID, new DS.TPropertyTag[] { ApplicationServer.VersionControl.Schema.PropertyTags.Version });

                // The upgrade is skipped only when a property comes back under the Version tag
                // with a value of at least VERSION; for example, a stored 1 skips it, while a
                // stored 0 or a null result runs it.
                if (properties != null && properties[0].PropertyTag.IsEquals(ApplicationServer.VersionControl.Schema.PropertyTags.Version) && properties[0].Value.GetlVal() >= VERSION)
                {
                    return;
                }

                // Each removal is guarded by an existence check, so a category no longer on the
                // server is passed over.
                if (_Session.ObjectDataManager.GetExistance(ApplicationServer.Messaging.Schema.ObjectWithAddresses.CategoryOID))
                {
                    _RemoveChildInDepartmentCategory(ApplicationServer.Messaging.Schema.ObjectWithAddresses.CategoryOID);
                }

                // Three further categories, identified by fixed OIDs, are detached from the
                // department category in the same way.
                DS.OID library_mail_compliant_with_the_gost_oid = ApplicationServer.Converters.OID.FromString("000000048902D6033A564CCC937280FF58D09F04");
                DS.OID library_mail_oid = ApplicationServer.Converters.OID.FromString("0000000424EA5512165545DCB211B3B777D4C1D8");
                DS.OID library_mail_with_smtp_oid = ApplicationServer.Converters.OID.FromString("00000004FC3F24AC72364FA795B8552942F9B5E7");

                if (_Session.ObjectDataManager.GetExistance(library_mail_compliant_with_the_gost_oid))
                {
                    _RemoveChildInDepartmentCategory(library_mail_compliant_with_the_gost_oid);
                }

                if (_Session.ObjectDataManager.GetExistance(library_mail_oid))
                {
                    _RemoveChildInDepartmentCategory(library_mail_oid);
                }

                if (_Session.ObjectDataManager.GetExistance(library_mail_with_smtp_oid))
                {
                    _RemoveChildInDepartmentCategory(library_mail_with_smtp_oid);
                }

                // The version is written last, after all removals, so an exception earlier in the
                // block leaves it unwritten and the next Deploy repeats the upgrade.
                DS.ObjectProperty property = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(VERSION, ApplicationServer.VersionControl.Schema.PropertyTags.Version);

                _Session.ObjectDataManager.SetProperties(Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary.MailLibrary.Objects.LibraryOID, new DS.ObjectProperty[] { property });
            }
            catch (Exception ex)
            {
                // Only the exception message is traced, without the stack trace, and the error is
                // not rethrown, so Deploy returns normally even when the upgrade fails.
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance.TraceError("LibraryMail.Deployer._Upgrade: " + ex.Message);
                return;
            }
        }

        private void _RemoveChildInDepartmentCategory(DS.OID childCategoryOID)
        {
            // Removes the given category OID from the ParentCategories property of the department
            // category.
            _Session.ObjectDataManager.RemoveChild(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID,
                                       ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories,
                                       childCategoryOID);

        }


        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Clears both references; Deploy called afterwards throws on the null session.
            _Session = null;
            _TraceSources = null;
        }

        #endregion
    }
}
