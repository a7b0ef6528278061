/*
 * Edits three boolean settings stored as properties on the physical person subsystem folder
 * object, one checkbox each for creation, editing and deletion. On Activate the control enables
 * editing only for members of the administrators group, then reads each property from the session
 * into its checkbox's initial value. Dirty combines the base state with each checkbox's own dirty
 * state. SaveRoutine writes back only the checkboxes that are dirty, and SaveCompleted then makes
 * the current checked state the new baseline. A reload flag keeps value loading from raising dirty
 * notifications.
 */
using System;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    public class PhysicalPersonSettings : BasePropertiesControl
    {
        /// <summary>
        /// True only while _ReloadData runs, so _CheckBox_CheckedChanged can tell values set by
        /// loading apart from user clicks.
        /// </summary>
        private bool _fReloadData;

        #region .ctors

        public PhysicalPersonSettings()
        {
            InitializeComponent();
        }

        #endregion

        #region IObjectView Members

        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
        }

        public override void Activate()
        {
            // Membership of the current user in the administrators group decides whether the group
            // box holding all three checkboxes is enabled; other users still see the loaded values
            // but cannot change them.
            bool role = ((ISessionHolder)ObjectHolder).Session.AccessControlManager.UserManagment.IsUserInGroup(((ISessionHolder)ObjectHolder).Session.AccessControlManager.CurrentUserOID, ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID);

            if (role)
            {
                groupBox1.Enabled = true;
            }
            else
            {
                groupBox1.Enabled = false;
            }

            // Values are re-read on every activation, before base.Activate, so the checkboxes
            // reflect the stored properties each time the view is shown.
            _ReloadData();

            base.Activate();
        }

        #endregion

        #region IInplaceObjectView Members

        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);
        }

        #endregion

        #region IView Members

        public override System.Drawing.Icon FormIcon
        {
            get { return Resources.SettingsPP; }
            set { base.FormIcon = value; }
        }

        /// <summary>
        /// Query if the current object have unsaved changes
        /// </summary>
        public override bool Dirty
        {
            get { return base.Dirty || _CheckBox_CreatePP.Dirty || _CheckBox_ChangePP.Dirty || _CheckBox_DeletePP.Dirty; }
        }

        public override bool DeleteAllowed
        {
            // The settings object cannot be deleted from this view.
            get { return false; }
        }

        public override void SaveCompleted()
        {
            // Copying Checked into InitializeValue after a save makes the saved state the baseline
            // that later changes are compared against.
            _UpdateCheckBoxData(_CheckBox_CreatePP);
            _UpdateCheckBoxData(_CheckBox_ChangePP);
            _UpdateCheckBoxData(_CheckBox_DeletePP);

            base.SaveCompleted();
        }

        private void _UpdateCheckBoxData(CheckBoxWithDirtyState checkBoxWithDirtyState)
        {
            checkBoxWithDirtyState.InitializeValue = checkBoxWithDirtyState.Checked;
        }

        #endregion

        #region IObjectPropertiesControl Members

        protected override void SaveRoutine()
        {
            // Each checkbox is paired with one property tag; _ReloadData uses the same pairing,
            // and the two must stay in step.
            _SaveCheckBoxData(_CheckBox_CreatePP, PropertyTags.ObligatoryFieldsForCreation);
            _SaveCheckBoxData(_CheckBox_ChangePP, PropertyTags.ObligatoryFieldsForEditing);
            _SaveCheckBoxData(_CheckBox_DeletePP, PropertyTags.ObligatoryFieldsAtADelete);

            base.SaveRoutine();
        }

        private void _SaveCheckBoxData(CheckBoxWithDirtyState checkBoxWithDirtyState, TPropertyTag tPropertyTag)
        {
            // Clean checkboxes are skipped, so an unchanged setting causes no write; each dirty
            // one sends its own SetProperties call carrying a single boolean property.
            if (checkBoxWithDirtyState.Dirty)
            {
                IObjectDataManager objectDataManager = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager;

                objectDataManager.SetProperties(ExternalModules.PhysicalPerson.Schema.Objects.PhysicalPersonSubsystemFolderOID, new ObjectProperty[] { ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(checkBoxWithDirtyState.Checked, tPropertyTag) });
            }
        }

        private void _ReloadData()
        {
            _fReloadData = true;

            _FillDataCheckBox(_CheckBox_CreatePP, PropertyTags.ObligatoryFieldsForCreation);
            _FillDataCheckBox(_CheckBox_ChangePP, PropertyTags.ObligatoryFieldsForEditing);
            _FillDataCheckBox(_CheckBox_DeletePP, PropertyTags.ObligatoryFieldsAtADelete);

            _fReloadData = false;
        }

        private void _FillDataCheckBox(CheckBoxWithDirtyState checkBoxWithDirtyState, TPropertyTag tPropertyTag)
        {
            IJalmeZoSession iJalmeZoSession = ((ISessionHolder)ObjectHolder).Session;

            // One object and one tag are requested, so the only result sits at index [0][0].
            IPropertyValueHolder[][] objectProperties = iJalmeZoSession.GetObjectsProperties(new OID[] { ExternalModules.PhysicalPerson.Schema.Objects.PhysicalPersonSubsystemFolderOID }, new TPropertyTag[] { tPropertyTag });

            // A null result at any level, a property that does not exist, or a value that is not
            // boolean all fall through to false. For example, a folder that never had the setting
            // stored shows the box unchecked.
            if (objectProperties != null && objectProperties[0] != null && objectProperties[0][0] != null && objectProperties[0][0].Exists)
            {
                PropertyValue propertyValue = objectProperties[0][0].Property;
                if (propertyValue.Discriminator == DS.ptBoolean.ConstVal)
                {
                    checkBoxWithDirtyState.InitializeValue = objectProperties[0][0].Property.GetbVal();
                    return;
                }
            }
            checkBoxWithDirtyState.InitializeValue = false;
        }

        #endregion

        #region Control Events

        private void _CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Don't raise Dirty event on data revoke.
            if (!_fReloadData)
            {
                // Shared by all three checkboxes, so a click on any of them raises one dirty
                // notification.
                RaiseDirtyChanged(EventArgs.Empty);
            }
        }

        #endregion

        #region Form Boilerplate

        /// <summary>
        /// Release resources used by the control.
        /// </summary>
        /// <param name="disposing">Whether managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: text and placement come from resources, and every checkbox starts with
        /// InitializeValue false and is wired to the same CheckedChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhysicalPersonSettings));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this._CheckBox_DeletePP = new Plugin.CheckBoxWithDirtyState();
            this._CheckBox_ChangePP = new Plugin.CheckBoxWithDirtyState();
            this._CheckBox_CreatePP = new Plugin.CheckBoxWithDirtyState();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this._CheckBox_DeletePP);
            this.groupBox1.Controls.Add(this._CheckBox_ChangePP);
            this.groupBox1.Controls.Add(this._CheckBox_CreatePP);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _CheckBox_DeletePP
            // 
            resources.ApplyResources(this._CheckBox_DeletePP, "_CheckBox_DeletePP");
            this._CheckBox_DeletePP.InitializeValue = false;
            this._CheckBox_DeletePP.Name = "_CheckBox_DeletePP";
            this._CheckBox_DeletePP.UseVisualStyleBackColor = true;
            this._CheckBox_DeletePP.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // _CheckBox_ChangePP
            // 
            resources.ApplyResources(this._CheckBox_ChangePP, "_CheckBox_ChangePP");
            this._CheckBox_ChangePP.InitializeValue = false;
            this._CheckBox_ChangePP.Name = "_CheckBox_ChangePP";
            this._CheckBox_ChangePP.UseVisualStyleBackColor = true;
            this._CheckBox_ChangePP.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // _CheckBox_CreatePP
            // 
            resources.ApplyResources(this._CheckBox_CreatePP, "_CheckBox_CreatePP");
            this._CheckBox_CreatePP.InitializeValue = false;
            this._CheckBox_CreatePP.Name = "_CheckBox_CreatePP";
            this._CheckBox_CreatePP.UseVisualStyleBackColor = true;
            this._CheckBox_CreatePP.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // PhysicalPersonSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "PhysicalPersonSettings";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private CheckBoxWithDirtyState _CheckBox_CreatePP;
        private CheckBoxWithDirtyState _CheckBox_ChangePP;
        private CheckBoxWithDirtyState _CheckBox_DeletePP;

        #endregion
    }
}
