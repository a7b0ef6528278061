/*
 * Installs the notification module's categories and objects from embedded XML, then runs a
 * one-time migration of per-user notification settings. Deploy imports four files in a fixed order
 * through _ImportXMLData and only then calls _ConvertSettingsStorage. The migration uses the
 * Version property of the notification dictionary object as a marker. When that property is
 * missing, the already-loaded flag and the Settings value are copied from each user's private
 * entry point folder onto the user object, and Version is then set to 1. Once the marker exists,
 * later deployments skip the copy.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Reflection;

    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using IO = Dravodor.JalmeZo.ApplicationServer.IO;
    using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Utilities = Dravodor.JalmeZo.ApplicationServer.Utilities;
    using Resources = Dravodor.JalmeZo.ApplicationServer.Resources;
    using VersionControl = Dravodor.JalmeZo.ApplicationServer.VersionControl;

    using DS;
    using Dravodor.TemplateLibrary;
    /// <summary>
    /// Импортирует xml части модуля в базу ViDE (данные, атрибуты).
    /// </summary>
    internal class Deployer : IDisposable
    {
        /// <summary>
        /// Session used for the imports and for every read and write of the migration; Dispose only
        /// clears it.
        /// </summary>
        Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder _Session;
        TraceSource _TraceSource;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="session">Session.</param>
        /// <param name="traceSource">Trace source or <c>null</c>.</param>
        public Deployer(
            Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder session,
            TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }
 
        /// <summary>
        /// Opens the named manifest resource and imports it either as categories or as objects.
        /// When resourcesFileName is null, no resource manager is made and null is passed to the
        /// importer.
        /// </summary>
        void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            using (IO.StreamEx xml = new IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                Resources.ResourceManager resourceManager = resourcesFileName == null
                    ? null
                    : new Resources.ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
                try
                {
                    if (isCategories)
                    {
                        _Session.CategoryManager.Deployer.Import(xml, resourceManager, false);
                    }
                    else
                    {
                        _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xml, resourceManager);
                    }
                }
                finally
                {
                    // Releases the resource manager even when the import throws.
                    Disposable.TryDisposeAndClear(ref resourceManager);
                }
            }
        }
        /// <summary>
        /// Импортирует данные в базу ViDE.
        /// </summary>
        public void Deploy()
        {
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema.NotificationCategory.xml",
                           "Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema.NotificationCategory",
                           true);
            // The notification object file has no resource set, so it is imported with a null
            // resource manager.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema.NotificationObject.xml",
                           null,
                           false);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Notifications.Category.NotificationDictionary.xml",
                           "Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Notifications.Category.NotificationDictionary",
                           true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Notifications.Object.NotificationDictionary.xml",
                           "Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Notifications.Object.NotificationDictionary",
                           false);
            // Runs after all four imports, so the Version marker is read only once the dictionary
            // files are in the database.
            _ConvertSettingsStorage();
        }

        /// <summary>
        /// Copies notification settings from user folders to user objects once per database. If the
        /// dictionary object yields no properties at all, the method returns without setting the
        /// marker, so the migration is attempted again on the next deployment.
        /// </summary>
        void _ConvertSettingsStorage()
        {
            var props = _Session.ObjectDataManager.GetProperties(Schema.NotificationDictionary.ObjectOID, new DS.TPropertyTag[] { VersionControl.Schema.PropertyTags.Version });
            if (props == null)
            {
                return;
            }
            // Only the presence of Version is tested, so any stored value counts as already
            // migrated.
            if (props[0].PropertyTag.IsEquals(VersionControl.Schema.PropertyTags.Version))
            {
                return;
            }
            else
            {
                // copy settings to users
                DS.OID[] usersIDs = _Session.Session.AccessControlManager.UserManagment.Users;
                // With no users the copy is skipped, but the marker below is still written.
                if (usersIDs != null && usersIDs.Length > 0)
                {
                    // One batch read of private entry points; userProps[i] belongs to usersIDs[i].
                    DS.ObjectProperty[][] userProps = _Session.ObjectDataManager.GetProperties(usersIDs,
                        new DS.TPropertyTag[]
                        { AccessControl.Schema.PropertyTags.UserPrivateEntryPoint });
                    for (int i = 0; i < usersIDs.Length; i++)
                    {
                        DS.ObjectProperty[] properties = userProps[i];
                        // Users without a private entry point are left unchanged.
                        if ((properties != null) && 
                            properties[0].PropertyTag.IsEquals(AccessControl.Schema.PropertyTags.UserPrivateEntryPoint))
                        {
                            DS.OID userFolderID = properties[0].Value.GetoidVal();
                            var userProps1 = _Session.ObjectDataManager.GetProperties(
                                userFolderID,
                                new DS.TPropertyTag[] { Schema.Notification.Attributes.AllReadyLoadedFromAdministrativeSettings.Tag, Schema.Notification.Attributes.Settings.Tag });
                            // If the folder returns nothing, this user is skipped and the loop
                            // continues with the next one.
                            if (userProps1 == null)
                            {
                                continue;
                            }
                            List<DS.ObjectProperty> propsToSet = new List<DS.ObjectProperty>();
                            // Each of the two properties is copied only if the folder actually
                            // returned it, and the returned ObjectProperty itself is passed on to
                            // the user object.
                            if (userProps1[0].PropertyTag.IsEquals(Schema.Notification.Attributes.AllReadyLoadedFromAdministrativeSettings.Tag))
                            {
                                propsToSet.Add(userProps1[0]);
                            }
                            if (userProps1[1].PropertyTag.IsEquals(Schema.Notification.Attributes.Settings.Tag))
                            {
                                propsToSet.Add(userProps1[1]);
                            }
                            // Nothing is written when the folder has neither property. Example: a
                            // folder with Settings but without the flag gives one property to set
                            // on the user.
                            if (propsToSet.Count > 0)
                            {
                                DS.OID userid = usersIDs[i];
                                _Session.ObjectDataManager.SetProperties(userid, propsToSet.ToArray());
                                Trace.TraceInformation("Notification settings copied for user: {0}", userid.ToStringRepresentation());
                            }
                        }

                    }
                }
                // set new ver
                var proupdated = Converters.Properties.ObjectPropertyBuilder.Create(1,
                    VersionControl.Schema.PropertyTags.Version);
                // Written only after the loop, so an exception while copying for any user leaves
                // the marker unset. The whole copy then runs again on the next deployment and
                // rewrites the users already copied.
                _Session.ObjectDataManager.SetProperties(Schema.NotificationDictionary.ObjectOID, new DS.ObjectProperty[] { proupdated });
            }
        }
        /// <summary>
        /// Clears the references only.
        /// </summary>
        public void Dispose()
        {
            _Session = null;
            _TraceSource = null;
        }
    }
}
