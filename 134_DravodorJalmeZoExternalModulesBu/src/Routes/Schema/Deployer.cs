/*
 * Installs the routes schema through the session's object data manager, then schedules its tasks
 * and sets access rights. Deploy imports a fixed sequence of XML documents embedded in this
 * assembly, each with an optional resource set for localized text. Category documents go to the
 * categories deployer and the rest go to the object deployer. After all imports it schedules two
 * tasks for the next day and adjusts ACLs on the route templates object and the department
 * dictionary folder. Both ACL steps check the current state first and return early when nothing
 * needs changing.
 */
using System;
using System.Diagnostics;
using System.Reflection;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Managment;
using Dravodor.JalmeZo.ApplicationServer.Resources;

using DS;

using SchemaXMLOIDs = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema
{
    /// <summary>
    /// Dispose only clears the session and trace source references and does not dispose either
    /// object, so the caller keeps ownership of both.
    /// </summary>
    internal class Deployer : IDisposable
    {
        ISession _Session;
        TraceSource _TraceSource;

        public Deployer(ISession session, TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }

        /// <summary>
        /// The steps run in a fixed order: category documents come before the object documents
        /// listed after them, and task scheduling and ACL changes start only once every import has
        /// returned. Nothing here catches an import exception, so it ends Deploy at that point,
        /// keeps the earlier imports and skips every later step.
        /// </summary>
        public void Deploy()
        {
            _TraceSource.TraceInformation(DeployerResources.SchemaLoading);
            // The third argument picks the importer: true sends the document to the categories
            // deployer, false to the object deployer. The second argument names the resource set
            // used to localize the document's strings.
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SchemaCategories.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Resources", true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Category.Folder.Month.RoutesStorage.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Resources", true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Category.Routes.Folder.Year.RoutesStorage.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Resources", true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Category.RoutesStorage.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Resources", true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Category.ProtectionAgainstModificationFieldsRoute.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Resources", true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SchemaObjects.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Resources", false);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Objects.Groups.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Objects.Groups", false);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SchemaCategoriesCoordination.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Resources", true);
            // This document is imported without a resource set, so no ResourceManager is created
            // and null is passed to the importer.
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SchemaObjectsCategoriesCoordination.xml", null, false);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SpecialExecutors.Category.TaskSubsystem.SpecialExecutor.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SpecialExecutors.Resource", true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SpecialExecutors.Category.TaskSubsystem.SpecialExecutors.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SpecialExecutors.Resource", true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SpecialExecutors.Objects.SpecialExecutors.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SpecialExecutors.Resource", false);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.DepartmentHeads.Category.TaskSubsystem.DepartmentHead.xml","Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.DepartmentHeads.Resource",true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.DepartmentHeads.Category.TaskSubsystem.DepartmentHeads.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.DepartmentHeads.Resource", true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.DepartmentHeads.Objects.DepartmentHeads.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.DepartmentHeads.Resource", false);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SystemTasks.Category.Remove temporary workflows.Task.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Resources", true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Objects.Tasks.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Resources", false);
            this._InitTasks();
            this._SetACLToRouteTemplates();
            this._SetACLToDepartmentDictionary();
            _TraceSource.TraceInformation(DeployerResources.SchemaLoadingCompleted);
        }

        /// <summary>
        /// Both times are counted from local midnight of the current day. Any failure is only
        /// written to the routes trace source, so Deploy goes on to the ACL steps even if neither
        /// task was initialized.
        /// </summary>
        private void _InitTasks()
        {
            try
            {
                ApplicationServer.Managment.TaskManager.TaskInitializer taskInitializer = new ApplicationServer.Managment.TaskManager.TaskInitializer(_Session.ObjectDataManager);
                // Always tomorrow at 03:00 local time: deploying at 14:30 gives 03:00 the next
                // day, and deploying at 00:10 also gives 03:00 the next day, never the same day.
                DateTime executeTime = DateTime.Now.Date.AddDays(1).AddHours(3);
                taskInitializer.InitializeTask(Tasks.RouteConverterTaskOID, executeTime);

                // Tomorrow at 01:00 local time, two hours before the converter task.
                DateTime removeTime = DateTime.Now.Date.AddDays(1).AddHours(1);
                taskInitializer.InitializeTask(Tasks.TemporaryWorkflowsRemovingTaskID, removeTime);
            }
            catch (Exception ex)
            {
                TraceSources.Routes.Instance.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the named manifest resource from this assembly, so the name must match the
        /// embedded resource exactly, including the spaces in the temporary workflows task
        /// document. A ResourceManager is created only when a resource set name is given. The
        /// finally block passes it to TryDisposeAndClear whether or not the import throws, and the
        /// using block disposes the stream.
        /// </summary>
        private void _ImportXMLData(String xmlFileName, String resourcesFileName, Boolean isCategories)
        {
            using (StreamEx aStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                ApplicationServer.Resources.ResourceManager resources = null;
                if (resourcesFileName != null)
                    // ReSharper disable once RedundantNameQualifier
                    resources = new ApplicationServer.Resources.ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
                try
                {
                    if (isCategories)
                        _Session.ObjectDataManager.CategoriesManager.Deployer.Import(aStream, resources, false);
                    else
                        _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(aStream, resources);
                }
                finally
                {
                    Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref resources);
                }
            }
        }
        /// <summary>
        /// Gives the route templates object explicit ACLs. It acts only while the object still
        /// inherits access rights; when inheritance is already off it returns, so a repeated deploy
        /// leaves any rights set since then untouched.
        /// </summary>
        private void _SetACLToRouteTemplates()
        {
            IManager am = _Session.ObjectDataManager.AccessControlManager;
            if (am.GetInheritance(RoutesTemplates.OID) == false)
            {
                return;
            }
            _TraceSource.TraceInformation(DeployerResources.SchemaLoadingSetACLRouteTemplates);
            // Inheritance is changed with the Reset flag before the explicit entries are written.
            am.ChangeInheritance(RoutesTemplates.OID, InheritanceModificationFlags.Reset);
            ACL adminACL;
            adminACL = new ACL();
            adminACL.ChangeOwner = PermissionState.Allowed;
            adminACL.CreateChildren = PermissionState.Allowed;
            adminACL.Delegate = PermissionState.Allowed;
            adminACL.Delete = PermissionState.Allowed;
            adminACL.DeleteChildren = PermissionState.Allowed;
            adminACL.Modify = PermissionState.Allowed;
            adminACL.ModifyAccessRights = PermissionState.Allowed;
            adminACL.Read = PermissionState.Allowed;
            // The field mask tells SetACLs which ACL members to apply; here it covers all eight
            // permissions set to Allowed above.
            const ACL.Fields adminACLFields = ACL.Fields.Read | ACL.Fields.CreateChildren | ACL.Fields.Delete | ACL.Fields.DeleteChildren | ACL.Fields.ChangeOwner | ACL.Fields.Modify | ACL.Fields.ModifyAccessRights | ACL.Fields.Delegate;
            ACL valuesReadACL;
            valuesReadACL = new ACL();
            valuesReadACL.Read = PermissionState.Allowed;
            const ACL.Fields valuesReadACLFields = ACL.Fields.Read;
            ACL acl;
            acl = new ACL();
            // Operators get no permission flags, only the right to create children under the
            // Routes attribute.
            acl.AllowedPropertyTagsForChildCreation = new TPropertyTag[] { RoutesStorage.Attributes.Routes.Tag };
            const ACL.Fields createChildrenFields = ACL.Fields.AllowedPropertyTagsForChildCreation;
            // The three arrays are parallel: the group at index i receives the ACL and the field
            // mask at index i. Administrators get full control, the actors dictionary gets read
            // access, and route template operators can create Routes children. Adding a group
            // means adding an entry at the same position in all three arrays.
            _Session.ObjectDataManager.AccessControlManager.SetACLs(RoutesTemplates.OID, new OID[]
            {
                ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID,
                ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID,
                Groups.Objects.GroupRouteTemplateOperatorsOID
            }, new ACL[]
            {
                adminACL,
                valuesReadACL,
                acl
            }, new ACL.Fields[]
            {
                adminACLFields,
                valuesReadACLFields,
                createChildrenFields
            });
        }
        /// <summary>
        /// Lets route template operators create Routes children and lets the actors dictionary
        /// create UserViews children in the department dictionary folder. It first reads each
        /// group's current ACL and returns when both tags are already allowed. A null tag list
        /// counts as not allowed.
        /// </summary>
        private void _SetACLToDepartmentDictionary()
        {
            OID dictionary = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID;
            IManager am = _Session.ObjectDataManager.AccessControlManager;
            ACL acl = am.GetACL(dictionary, Groups.Objects.GroupRouteTemplateOperatorsOID);
            bool routesIsAllowed = false;
            TPropertyTag[] allowedTags = acl.AllowedPropertyTagsForChildCreation;
            if (allowedTags != null)
                routesIsAllowed = Array.Exists(allowedTags, element => element.IsEquals(RoutesStorage.Attributes.Routes.Tag));

            bool viewsIsAllowed = false;
            allowedTags = am.GetACL(dictionary, ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID).AllowedPropertyTagsForChildCreation;
            if (allowedTags != null)
                viewsIsAllowed = Array.Exists(allowedTags, element => element.IsEquals(ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithAttributiveViews.Attributes.UserViews.Tag));

            // If either check fails, both entries are written again, not only the missing one.
            if (routesIsAllowed && viewsIsAllowed)
                return;

            _TraceSource.TraceInformation(DeployerResources.SchemaLoadingSetACLDepartmentDictionary);
            acl = new ACL();
            acl.AllowedPropertyTagsForChildCreation = new TPropertyTag[] { RoutesStorage.Attributes.Routes.Tag };
            const ACL.Fields rGACLFields = ACL.Fields.AllowedPropertyTagsForChildCreation;

            ACL routesViewsAcl = new ACL();
            routesViewsAcl.AllowedPropertyTagsForChildCreation = new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithAttributiveViews.Attributes.UserViews.Tag };
            const ACL.Fields routesViewsACLFields = ACL.Fields.AllowedPropertyTagsForChildCreation;

            // The arrays are parallel, as in the route templates method: each group gets the ACL
            // and mask at its own index, and each mask limits the change to
            // AllowedPropertyTagsForChildCreation.
            am.SetACLs(dictionary, new OID[] { 
                Groups.Objects.GroupRouteTemplateOperatorsOID,
                ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID}, new ACL[] { acl, routesViewsAcl }, new ACL.Fields[] { rGACLFields, routesViewsACLFields });
        }

        #region IDisposable Members

        public void Dispose()
        {
            _Session = null;
            _TraceSource = null;
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
