/*
 * Validates and normalizes an address book folder's name before saving, then registers the saved
 * folder as a route item with an account manager obtained from the session's external module. On
 * activation, a new folder ensures the account manager holder exists and records its route level,
 * while an existing folder gets a read-only name. CanSave derives the name, SaveRoutine stores the
 * folder and adds the route item, and Dispose releases the manager reference.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.VelveLin;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.GalviNor.Provider;
using CategorySchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using FMSchema = Dravodor.JalmeZo.VelveLin.FMSchema;

namespace Dravodor.JalmeZo.GalviNor.Plugin
{
    public class GalviNorAddressBookFolderForm : FolderControl
    {
        private ObjectLevelHelper _ObjectLevelHelper = new ObjectLevelHelper();

        /// <summary>
        /// Captured in ActivateRoutine only for new folders, then passed to AddRouteItem in
        /// SaveRoutine.
        /// </summary>
        private RouteLevel _RouteLevel;
        /// <summary>
        /// Set for a new folder that already has a display name, so Dirty reports true and CanSave
        /// runs its validation; cleared in SaveCompleted.
        /// </summary>
        private bool _Dirty;
        protected ObjRefControl<InterfaceHolder<IAccountManager>> _AccountManager;
        private System.ComponentModel.IContainer components;

        protected override string FormUniqueName
        {
            get { return GalviNorAddressBookFolderFormInfo.UniqueName; }
        }

        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);
        }
        public GalviNorAddressBookFolderForm()
        {
            InitializeComponent();
        }

        public override bool Dirty
        {
            get
            {
                return base.Dirty || _Dirty;
            }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();


            // Existing folders keep their name: the box is locked and the rest of activation,
            // including the route level lookup, is skipped.
            if (!IsNew)
            {
                _NameTextBox.ReadOnly = true;
                return;
            }
            else
            {
                // auf before save event unseres Site-Objekts registrieren
                var site2 = ObjectSite as IObjectSite2;
                // Without IObjectSite2 there is no BeforeSave event, so the account manager holder
                // is created right away instead.
                try
                {
                    if (site2 == null)
                        throw new NotSupportedException();

                    site2.BeforeSave += site2_BeforeSave;
                }
                catch (NotSupportedException)
                {
                    var d = AccountManager.Obj.Interface;
                }
            }

            if (ObjectHolder[PropertyTags.DisplayName].Exists)
            {
                _Dirty = IsNew;
            }
            _RouteLevel = _ObjectLevelHelper.GetObjectLevel(ObjectHolder);
        }

        private void site2_BeforeSave(object sender, EventArgs e)
        {
            // Reading the property forces the lazy account manager holder to exist before the save
            // starts.
            var d = AccountManager.Obj.Interface;
        }

        public virtual ObjRefControl<InterfaceHolder<IAccountManager>> AccountManager
        {
            get
            {
                // Created once per form; the AddRef here is balanced by the Release in Dispose.
                if (_AccountManager == null)
                {
                    _AccountManager = new ObjRefControl<InterfaceHolder<IAccountManager>>
                        (new InterfaceHolder<IAccountManager>(((ISessionHolder)ObjectHolder).Session, FMSchema.ExternalModule.Name, typeof(IAccountManager).FullName));
                    _AccountManager.AddRef();
                }
                return _AccountManager;
            }
        }

        public override bool CanSave
        {
            get
            {
                // Inactive or unchanged forms pass without validation, which leaves _UniqueName as
                // it was.
                if (!Activated)
                    return true;
                if (!Dirty)
                    return true;

                _UniqueName = AccountManager.Obj.Interface.MakeValidGalviNorAccountName(_NameTextBox.Text).Trim();

                // Counts sibling folders under the parent that already use this unique name; for an
                // existing folder the count includes the folder itself.
                var contextId = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager
                    .GetChildrenCount(ObjectHolder.Parent.Id, AddressBookFolder.Attributes.Folders.Tag,
                        new TableRestrictionHelper(3, new ContentRestrictionHelper(CategorySchema.PropertyTags.UniqueName, _UniqueName, 65536))
                        .GetTableRestriction());

                // Example: a new folder whose name matches one sibling gives a count of 1 > 0 and
                // is rejected, while an existing folder that finds only itself gives 1, which
                // passes.
                if (string.IsNullOrEmpty(_UniqueName) || contextId > (IsNew ? 0 : 1))
                {
                    MessageBox.Show(Resource.InvalideFolderName, Resource.ErrorSaving, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }                

                // Both properties take the normalized name, so what is stored matches what was
                // checked against the siblings.
                ObjectHolder[PropertyTags.DisplayName].StringValue = _UniqueName;
                ObjectHolder[CategorySchema.PropertyTags.UniqueName].StringValue = _UniqueName;

                return base.CanSave;
            }
        }
        /// <summary>
        /// Set by CanSave and read by SaveRoutine, so CanSave must run first for the route item to
        /// get the current name.
        /// </summary>
        private string _UniqueName;

        protected override void SaveRoutine()
        {
            var p = ObjectHolder[MessagesFolder.PR_CONTAINER_CLASS];
            if (p != null)
                p.StringValue = "IPF.Contact";
            base.SaveRoutine();
            // Uses the field rather than the property, so it relies on the holder having been
            // created earlier by activation, the BeforeSave handler or CanSave. It runs only after
            // the base save has completed.
            _AccountManager.Obj.Interface.AddRouteItem(_UniqueName, _RouteLevel);
        }


        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // After a successful save the name is fixed, matching how activation treats existing
            // folders.
            _NameTextBox.ReadOnly = true;
            _Dirty = false;
        }
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
        
    /// <summary> 
    /// Benutzretn Operationen bereinigen.
    /// </summary>
        protected override void Dispose(bool disposing)
        {
        if (disposing && (components != null))
        {
        components.Dispose();
        }
        // Setting the field to null after Release keeps a second Dispose call from releasing the
        // reference twice.
        if (disposing && _AccountManager != null)
        {
        _AccountManager.Release();
        _AccountManager = null;
        }
        base.Dispose(disposing);
        }

        #region Komponenten-Designer-generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }

}
