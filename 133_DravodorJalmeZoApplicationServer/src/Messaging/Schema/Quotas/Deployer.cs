/*
 * Deploys the quota schema. Embedded XML resources are imported in a fixed order: first the
 * categories through the categories deployer, then the objects through the localizable XML import,
 * each with a resource manager for its localized strings. The access rights of the quota storage
 * object are then replaced once, and a version number in its Version property records that this
 * was done. A later Deploy still imports the XML again but skips the rights while that version
 * matches ACL_VERSION.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Obj = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.IO;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas
{
    /// <summary>
    /// Manage quota storage objects (categories, quota storage).
    /// </summary>
    internal class Deployer
    {
        /// <summary>
        /// Written to the Version property after the rights are set; raising it makes the next
        /// Deploy apply the rights again once.
        /// </summary>
        private const int ACL_VERSION = 1;

        /// <summary>
        /// Only a value with this discriminator is read as a long; any other gives version 0.
        /// </summary>
        private const int LONG_VALUE_DISCRIMINATOR = 3;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="session">User session</param>
        public Deployer(ISession session)
        {
            // Not checked for null; all work goes through the Session property.
            _Session = session;
        }

        /// <summary>
        /// Start loading xml files.
        /// </summary>
        public void Deploy()
        {
            TraceSource.Instance.TraceInformation(Resources.StartLoadQuotasSchem);

            // To load quota storage xml files
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Category.Base quota.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Category.Base quota", true);
            // Several XML files share one resource base name, so their localized strings come from
            // the same resource set.
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Category.Email amount qouta.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Category.User quota", true);
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Category.Email amount qouta.Task.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Category.User quota", true);
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Category.User quota.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Category.User quota", true);
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Category.Quota storage.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Category.Quota storage", true);

            // To load messages for quota storage on different language
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Object.Template.Messages.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Object.Template.Messages", false);
            // Object imports go through LocalizableImport, after all the category imports.
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Object.Quota storage.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Object.Quota storage", false);
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Object.Email amount qouta.Task.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.Object.Quota storage", false);

            // Change access rights
            _ApplyAccessRights(QuotaStorage.Objects.QuotaStorageOID);

            // Logged only after every import and the rights step completed without throwing.
            TraceSource.Instance.TraceInformation(Resources.FinishLoadQuotasSchem);
        }

        /// <summary>
        /// Apply access rights
        /// </summary>
        private void _ApplyAccessRights(OID objectOID)
        {
            // Check if access rights is allready exist
            if (_GetVersion(objectOID) == ACL_VERSION)
                return;

            // Clean ACL
            _CleanACL(objectOID);

            // The three lists stay parallel: entry k gives one identity, its ACL and the mask of
            // ACL fields to apply.
            List<OID> identityOIDsList = new List<OID>();
            List<ACL> aclList = new List<ACL>();
            List<ACL.Fields> fieldsList = new List<ACL.Fields>();

            // Special
            {
                // The actors dictionary gets only Read allowed and the other set rights
                // Unspecified; Delegate is in the mask but is never assigned, so it keeps the
                // ACL's initial value.
                ACL acl = new ACL();
                acl.Read = PermissionState.Allowed;
                acl.Modify = PermissionState.Unspecified;
                acl.Delete = PermissionState.Unspecified;
                acl.DeleteChildren = PermissionState.Unspecified;
                acl.ChangeOwner = PermissionState.Unspecified;
                acl.CreateChildren = PermissionState.Unspecified;
                acl.ModifyAccessRights = PermissionState.Unspecified;

                identityOIDsList.Add(Objects.ActorsDictionaryOID);
                aclList.Add(acl);
                fieldsList.Add(ACL.Fields.Read | ACL.Fields.Modify | ACL.Fields.Delete | ACL.Fields.CreateChildren | ACL.Fields.DeleteChildren |
                               ACL.Fields.ChangeOwner | ACL.Fields.ModifyAccessRights | ACL.Fields.Delegate);
            }

            // Administrator group
            {
                // The administrators group gets every right, including Delegate.
                ACL acl = new ACL();
                acl.Read = PermissionState.Allowed;
                acl.Modify = PermissionState.Allowed;
                acl.Delete = PermissionState.Allowed;
                acl.DeleteChildren = PermissionState.Allowed;
                acl.ChangeOwner = PermissionState.Allowed;
                acl.CreateChildren = PermissionState.Allowed;
                acl.ModifyAccessRights = PermissionState.Allowed;
                acl.Delegate = PermissionState.Allowed;

                identityOIDsList.Add(Objects.AdministratorsGroupOID);
                aclList.Add(acl);
                fieldsList.Add(ACL.Fields.Read | ACL.Fields.Modify | ACL.Fields.Delete | ACL.Fields.CreateChildren | ACL.Fields.DeleteChildren |
                               ACL.Fields.ChangeOwner | ACL.Fields.ModifyAccessRights | ACL.Fields.Delegate);
            }

            // The version is written only after SetACLs returns, so if SetACLs throws, the version
            // stays unset and the next Deploy runs this step again.
            TraceSource.Instance.TraceInformation("Applying access rights for quotas storage...");

            // Apply ACL
            Session.ObjectDataManager.AccessControlManager.SetACLs(objectOID, identityOIDsList.ToArray(), aclList.ToArray(), fieldsList.ToArray());

            // Save acl version
            _SetVersion(ACL_VERSION, objectOID);
        }

        /// <summary>
        /// Gets user session.
        /// </summary>
        public ISession Session
        {
            get
            {
                return _Session;
            }
        }

        #region Private implementation
        /// <summary>
        ///  Load XML data.
        /// </summary>
        /// <param name="xmlFileName">The file name of the data should be imported.</param>
        /// <param name="resourcesFileName">The file name of the resources.</param>
        /// <param name="isCategories">If to operation with categories.</param>
        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            // The file is read as a manifest resource of this assembly by its full name.
            using (StreamEx inStrm =
                   new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                // A null resource name gives no resource manager; every call in Deploy passes a
                // name.
                ResourceManager resManager = resourcesFileName == null
                    ? null
                    : new ResourceManager(resourcesFileName,
                                      Assembly.GetExecutingAssembly());

                // The finally block frees the resource manager even when the import throws, and
                // the using block closes the stream.
                try
                {
                    // isCategories selects the importer: the categories deployer for true, the
                    // localizable object importer for false.
                    if (isCategories)
                        Session.ObjectDataManager.CategoriesManager.Deployer.Import(inStrm, resManager, false);
                    else
                        Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(inStrm, resManager);
                }
                finally
                {
                    Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref resManager);
                }
            }
        }

        /// <summary>
        /// Get version from object properties.
        /// </summary>
        private int _GetVersion(OID objectVersionOID)
        {
            // Reads only the Version property of the given object.
            var properties = Session.ObjectDataManager.GetProperties(
                objectVersionOID, new[] { VersionControl.Schema.PropertyTags.Version });

            // Example: a stored long 1 gives 1, which equals ACL_VERSION, so the rights step is
            // skipped; a value of any other kind gives 0 and the rights are applied.
            return properties[0].Value.Discriminator == LONG_VALUE_DISCRIMINATOR
                       ? properties[0].Value.GetlVal()
                       : 0;
        }

        /// <summary>
        /// Store version in object properties.
        /// </summary>
        private void _SetVersion(int version, OID objectVersionOID)
        {
            // Stores the version as a Version property value built by the property builder.
            Session.ObjectDataManager.SetProperties(objectVersionOID,
                    new[] { Obj.Create(version, VersionControl.Schema.PropertyTags.Version) });
        }

        /// <summary>
        /// Clean ACL.
        /// </summary>
        private void _CleanACL(OID objectID)
        {
            // Only inheritance is changed here: it is reset when the object currently inherits
            // rights, and nothing happens otherwise.
            var manager = Session.ObjectDataManager.AccessControlManager;
            // Remove inheritance
            if (manager.GetInheritance(objectID))
                manager.ChangeInheritance(objectID, InheritanceModificationFlags.Reset);
        }
        #endregion

        #region Fields
        /// <summary>
        /// User session.
        /// </summary>
        protected ISession _Session;
        #endregion
    }
}
