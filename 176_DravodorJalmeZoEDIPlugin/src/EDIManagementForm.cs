/*
 * Provides an inplace properties control that edits two string attributes of the current object, a
 * template code and an owner code, together with a registration class that tells the plugin host
 * how to create the control and which actions it adds. On activation the stored values fill the
 * text boxes and become baselines, and only then are change handlers attached, so loading reports
 * no edits. Each edit is reported to the base class against its baseline, or as a deletion when
 * the box is emptied. SaveCompleted moves the current text into the baselines. The receipts action
 * is declared in ActionInfos, shown only to administrators by UpdateActionsButtons, and handled in
 * ActionPerform by opening a modal search dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using static Dravodor.JalmeZo.ExternalModules.EDI.Schema.Library.Attributes;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    /// <summary>
    /// The attributes keep this control out of the designer toolbox and property browser;
    /// EDIManagementFormFormInfo.CreateInstance is what creates it.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class EDIManagementForm : BasePropertiesControl
    {
        #region Constructor

        public EDIManagementForm()
        {
            InitializeComponent();

            // The font is applied after InitializeComponent, so it reaches the controls created
            // there.
            FontApplier.ApplyFont(this);
        }

        #endregion

        #region BasePropertiesControl overrides
        protected override string FormUniqueName
        {
            // Returns the same name EDIManagementFormFormInfo registers, so both refer to one
            // form.
            get { return EDIManagementFormFormInfo.UniqueName; }
        }

        public override void Activate()
        {
            base.Activate();
            
            // Runs after base.Activate on every activation and hides the personal design mode
            // action.
            _HideButton();
        }

        private void _HideButton()
        {
            // A null Control casts to null and is handled below; a Control of any other type makes
            // the cast throw.
            var inplaceFormContainerControl = (InplaceFormCollectionContainerControl)((IInplaceForm)InplaceFormCollectionContainer).Control;

            if (null != inplaceFormContainerControl)
            {
                var personalDesignModeAction = inplaceFormContainerControl.ActionManager.FindAction(StandardActionNames.ActionPersonalDesignMode);

                if (null != personalDesignModeAction)
                {
                    personalDesignModeAction.Visible = false;
                }
            }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Each attribute is read only if it exists; otherwise the box and its baseline keep
            // their earlier values, and the baseline stays string.Empty on first activation.
            if (ObjectHolder[CharCode.Tag].Exists)
            {
                _TemplateCodeTextBox.Text = _TemplateCode = ObjectHolder[CharCode.Tag].StringValue;
            }
            if (ObjectHolder[TmplOwnerCode.Tag].Exists)
            {
                _EDRPOUOwnerTextBox.Text = _EDRPOUOwner = ObjectHolder[TmplOwnerCode.Tag].StringValue;
            }

            // Handlers are attached after the boxes are filled, so setting Text above reports no
            // change.
            _AdviceEvents();

        }

        private void _AdviceEvents()
        {
            _TemplateCodeTextBox.TextChanged += _TemplateCodeTextBox_TextChanged;
            _EDRPOUOwnerTextBox.TextChanged += _EDRPOUOwnerTextBox_TextChanged;
        }

        private void _TemplateCodeTextBox_TextChanged(object sender, EventArgs e)
        {
            // An emptied box is reported as a deletion of the attribute, not as a change to an
            // empty string; e.g. with baseline "A", clearing the box calls
            // ProcessValueDeleted(CharCode.Tag).
            if (string.IsNullOrEmpty( _TemplateCodeTextBox.Text))
            {
                ProcessValueDeleted(CharCode.Tag);
            }
            else
            {
                // The change is compared with the value at load or last save; e.g. baseline "A"
                // and text "AB" give ProcessValueChanged(tag, "A", "AB").
                ProcessValueChanged(CharCode.Tag, _TemplateCode, _TemplateCodeTextBox.Text);
            }
        }
        
        private void _EDRPOUOwnerTextBox_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_EDRPOUOwnerTextBox.Text))
            {
                ProcessValueDeleted(TmplOwnerCode.Tag);
            }
            else
            {
                // Same rule as the template code box, applied to the TmplOwnerCode attribute.
                ProcessValueChanged(TmplOwnerCode.Tag, _EDRPOUOwner, _EDRPOUOwnerTextBox.Text);
            }
        }

        private void _UnadviceEvents()
        {
            _TemplateCodeTextBox.TextChanged -= _TemplateCodeTextBox_TextChanged;
            _EDRPOUOwnerTextBox.TextChanged -= _EDRPOUOwnerTextBox_TextChanged;
        }

        public override void SaveCompleted()
        {
            // Moves the saved text into the baselines, so later edits are compared with what was
            // saved rather than with what was loaded.
            _TemplateCode = _TemplateCodeTextBox.Text;
            _EDRPOUOwner = _EDRPOUOwnerTextBox.Text ;
            base.SaveCompleted();
        }

        public override void Shutdown()
        {
            base.Shutdown();

            // Detaches the handlers attached in ActivateRoutine.
            _UnadviceEvents();
        }

        //Hide button
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            
            // IsUserInGroups answers once per group passed; with a single OID, element 0 is the
            // result for the administrators group.
            bool administrator = ObjectHolder.Session.IsUserInGroups(new OID[] { Objects.AdministratorsGroupOID })[0];

            IAction actionByName = _FindActionByName(ActionRequestReceiptsInPeriod);
            
            if (null != actionByName)
            {
                // Users outside the administrators group get the action hidden. A missing action,
                // whether from no action manager or no such name, is skipped.
                actionByName.Visible = administrator;                
            }
        }

        private IAction _FindActionByName(string name)
        {
            // Returns null when there is no action manager, which callers treat as no action.
            if (null == _ActionManager)
                return null;

            return _ActionManager.FindAction(name);
        }

        private void _ActionRequestReceiptsInPeriod_Perform()
        {
            // The dialog is modal and the using block disposes it once it closes; it is given the
            // session's object data manager.
            using (var form = new SearchEDIRecordsForm (ObjectHolder.Session.ObjectDataManager))
            {
                form.ShowDialog();
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // Base handling runs first for every action; only the receipts action is handled here.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionRequestReceiptsInPeriod)
            {
                _ActionRequestReceiptsInPeriod_Perform();
                
                return;
            }
        }

        #endregion
        #region Dispose

        protected override void
        Dispose (bool disposing)
        {

            if (disposing
            &&  components != null)
            {
                components.Dispose ();
            }

            base.Dispose (disposing);
        }

        #endregion
        #region Designer Generated Code

        private IContainer components;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDIManagementForm));
            this._SettingsGroupBox = new System.Windows.Forms.GroupBox();
            this._EDRPOUOwnerTextBox = new System.Windows.Forms.TextBox();
            this._EDRPOUOwnerLabel = new System.Windows.Forms.Label();
            this._TemplateCodeTextBox = new System.Windows.Forms.TextBox();
            this._TemplateCodeLabel = new System.Windows.Forms.Label();
            this._SettingsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SettingsGroupBox
            // 
            resources.ApplyResources(this._SettingsGroupBox, "_SettingsGroupBox");
            this._SettingsGroupBox.Controls.Add(this._EDRPOUOwnerTextBox);
            this._SettingsGroupBox.Controls.Add(this._EDRPOUOwnerLabel);
            this._SettingsGroupBox.Controls.Add(this._TemplateCodeTextBox);
            this._SettingsGroupBox.Controls.Add(this._TemplateCodeLabel);
            this._SettingsGroupBox.Name = "_SettingsGroupBox";
            this._SettingsGroupBox.TabStop = false;
            // 
            // _EDRPOUOwnerTextBox
            // 
            resources.ApplyResources(this._EDRPOUOwnerTextBox, "_EDRPOUOwnerTextBox");
            this._EDRPOUOwnerTextBox.Name = "_EDRPOUOwnerTextBox";
            // 
            // _EDRPOUOwnerLabel
            // 
            resources.ApplyResources(this._EDRPOUOwnerLabel, "_EDRPOUOwnerLabel");
            this._EDRPOUOwnerLabel.Name = "_EDRPOUOwnerLabel";
            // 
            // _TemplateCodeTextBox
            // 
            resources.ApplyResources(this._TemplateCodeTextBox, "_TemplateCodeTextBox");
            this._TemplateCodeTextBox.Name = "_TemplateCodeTextBox";
            // 
            // _TemplateCodeLabel
            // 
            resources.ApplyResources(this._TemplateCodeLabel, "_TemplateCodeLabel");
            this._TemplateCodeLabel.Name = "_TemplateCodeLabel";
            // 
            // EDIManagementForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SettingsGroupBox);
            this.Name = "EDIManagementForm";
            this._SettingsGroupBox.ResumeLayout(false);
            this._SettingsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        private GroupBox _SettingsGroupBox;
        private TextBox _EDRPOUOwnerTextBox;
        private Label _EDRPOUOwnerLabel;
        private TextBox _TemplateCodeTextBox;
        private Label _TemplateCodeLabel;

        #endregion
        #region Fields

        /// <summary>
        /// Key of the receipts action: ActionInfos declares it, UpdateActionsButtons finds it by
        /// this name and ActionPerform matches it.
        /// </summary>
        public static string ActionRequestReceiptsInPeriod = "_ActionRequestReceiptsInPeriod";
        /// <summary>
        /// Baselines of the two attributes, set on load and after save; they stay string.Empty
        /// until an attribute is found.
        /// </summary>
        private string _TemplateCode = string.Empty;
        private string _EDRPOUOwner = string.Empty;

        #endregion
    }
    /// <summary>
    /// Registers the form with the plugin host. It shows inplace under the "JalmeZo.EDI.Library"
    /// category and contributes actions to the listed forms.
    /// </summary>
    public class EDIManagementFormFormInfo : 
    IFormInfoOverride, ICommandsInfo
    {
        #region Constructor

        // Some of the toolbars, menus, buttons must be inherited from other plugins
        // We just specifying the names of such parent plugins

        public static readonly string UniqueName = "EDIManagementForm";

        #endregion

        #region IFormInfo Members

        public FormContext Context
        {
            get
            {
                return FormContext.Inplace;
            }
        }

        public FormPriority Priority
        {
            get
            {
                return FormPriority.Normal;
            }
        }

        public IForm CreateInstance()
        {
            return new EDIManagementForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        #endregion

        #region IPlugin Members

        public System.Drawing.Image Icon
        {
            get
            {
                return null;
            }
        }

        public string Description
        {
            get
            {
                return Resource.EDIFormName;
            }
        }

        #endregion

        #region IExtensionContext Members

        public string[] CategoryNames
        {
            get
            {
                // The single category under which the host lists this form.
                return new string[] { "JalmeZo.EDI.Library"};
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        string IExtensionContextInfo.UniqueName
        {
            get
            {
                return (UniqueName);
            }
        }

        public string Name
        {
            get
            {
                return Resource.EDIFormName;
            }
        }

        #endregion

        #region ICommandsInfo Members

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Forms whose command sets take the actions listed in ActionInfos; the last entry
                // is a path-style name given as a literal.
                return new string[]
                {
                    LibraryForm.UniqueName,
                    DocumentTypeContainerForm.UniqueName,
                    ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder.FolderAccessForm.UniqueName,
                    "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access"
                };
            }
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();

                // The standard base properties actions come first, then the receipts action is
                // appended.
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

                // The first argument is the same key ActionPerform compares with; the action is
                // placed under the File menu and shows both image and text.
                ActionInfo actionRequestReceipts =
                    new ActionInfo
                (
                    EDIManagementForm.ActionRequestReceiptsInPeriod,
                    Resource.ActionRequestReceiptsForPeriodText,
                    Resource.ActionRequestReceiptsForPeriodText,
                    Resource.mail_into_img,
                        0,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    false,
                    Shortcut.None,
                    0
                );
                
                actionInfos.Add(actionRequestReceipts);

                return actionInfos.ToArray();
            }
        }

        #endregion
    }
}
