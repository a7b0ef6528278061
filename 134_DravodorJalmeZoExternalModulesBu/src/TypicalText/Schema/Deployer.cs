/*
 * Deploys the typical-text schema into the held session and then grants rights on
 * Objects.TypicalTextInDocuments. Deploy imports embedded category and object XML files in
 * sequence through _ImportXMLData and traces the start and end. It then reads the ACLs of three
 * actors on that object. Unless the first actor can already read it, Deploy resets inheritance and
 * writes new ACLs, built in three parallel lists and passed together to SetACLs.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System.Reflection;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema
{
    class Deployer:IDisposable
    {
        SessionHolder _Session;
        System.Diagnostics.TraceSource _TraceSource;


        public Deployer(SessionHolder session, System.Diagnostics.TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }

        // Deploy methods
        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            // The manifest stream is wrapped for the deployers and disposed with the optional
            // resource manager when the block ends. A null resourcesFileName gives a null manager.
            using (var pStreamEx = new ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            using (var rm = (resourcesFileName == null) ? null : new ApplicationServer.Resources.ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()))
            {
                if (isCategories)
                    _Session.CategoryManager.Deployer.Import(pStreamEx, rm, false);
                else
                    _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(
                       pStreamEx /* streamEx - поток данных для deployer-а */
                     , rm /* ресурсы объектов */
                        );
            }
        }


        public void Deploy()
        {
            _TraceSource.TraceInformation(Resources.LoadingSchemaStart);

            // attributes
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Category.TypicalText.RootDictionary.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Category.TypicalText.RootDictionary", true);
            // Each object file comes right after the category file of the same name. The groups
            // run in this order: root dictionary, group, group dictionary, text, text dictionary.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Objects.TypicalText.RootDictionary.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Objects.TypicalText.RootDictionary", false);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Category.TypicalText.Group.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Category.TypicalText.Group", true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Category.TypicalText.GroupDictionary.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Category.TypicalText.GroupDictionary", true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Objects.TypicalText.GroupDictionary.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Objects.TypicalText.GroupDictionary", false);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Category.TypicalText.Text.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Category.TypicalText.Text", true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Category.TypicalText.TextDictionary.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Category.TypicalText.TextDictionary", true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Objects.TypicalText.TextDictionary.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Objects.TypicalText.TextDictionary", false);
            //objects
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Object.TypicalTextOperators.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Object.TypicalTextOperators", false);

            _TraceSource.TraceInformation(Resources.LoadingSchemaFinish);
            _TraceSource.TraceInformation(Resources.RigthForTypicalTextStart);

            #region Выдача прав
            // Entries are read by position. acls[0] decides the early exit, and acls[1] is the ACL
            // edited below and paired with the actors dictionary OID.
            var acls = _Session.ObjectDataManager.AccessControlManager.GetACLs(Objects.TypicalTextInDocuments, new DS.OID[] { TypicalTextOperators.OID,
                    ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID });
            // When acls[0] already allows reading, the method returns here. Inheritance is then
            // not reset, no ACLs are written and the finishing trace is not emitted.
            if (acls[0].Read == PermissionState.Allowed)
                return;
            // The flag returned by the reset is kept in b. It forces the actors dictionary's read
            // grant below, even when that ACL already allows reading.
            var b = _Session.ObjectDataManager.AccessControlManager.ChangeInheritance(Objects.TypicalTextInDocuments, InheritanceModificationFlags.Reset);
            //если необходимо что-то менять
            var al = new System.Collections.Generic.List<ApplicationServer.ObjectDataManagment.AccessControl.ACL>();
            // al, fl and os are parallel lists: entry i pairs an ACL, the fields of it to apply
            // and the actor OID. All three must be appended together and in the same order.
            var fl = new System.Collections.Generic.List<ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields>();
            var os = new System.Collections.Generic.List<DS.OID>();

            var acl = acls[1];
            // Example: if the actors dictionary already allows reading and the reset returned
            // false, this block is skipped and SetACLs gets two entries, operators then
            // administrators. Otherwise it gets three, with the actors dictionary first and only
            // its Read field applied.
            if ((acl.Read != PermissionState.Allowed) || b)
            {
                acl.Read = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
                os.Add(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
                al.Add(acl); fl.Add(ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.Read);
            }

            acl = acls[1];
            acl.ChangeOwner = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.CreateChildren = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.Delegate = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.Delete = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.DeleteChildren = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.Modify = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.ModifyAccessRights = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.Read = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;

            // The operators entry and the administrators group entry both carry the ACL filled in
            // above with Fields.All, so every right set in it is applied to them.
            fl.Add(ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.All);
            al.Add(acl);
            os.Add(TypicalTextOperators.OID);
            fl.Add(ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.All);
            al.Add(acl);
            os.Add(ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID);

            // The three arrays keep the order in which they were built, so index i of each
            // describes one actor on Objects.TypicalTextInDocuments.
            _Session.ObjectDataManager.AccessControlManager.SetACLs(Objects.TypicalTextInDocuments, os.ToArray(), al.ToArray(), fl.ToArray());
            #endregion

            _TraceSource.TraceInformation(Resources.RigthForTypicalTextFinish);
        }

        public void Dispose()
        {
            // Clears references only; neither the session nor the trace source is disposed.
            _Session = null;
            _TraceSource = null;
            GC.SuppressFinalize(this);
        }
    }//class Deployer
}//namespace
