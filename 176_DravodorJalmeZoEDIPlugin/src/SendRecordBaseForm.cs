/*
 * Shows an EDI send record's recipient code, department, result file name, send, delivery,
 * acceptance and rejection dates and error text in read-only text boxes, and offers a "request
 * receipts" action. ActivateRoutine fills the boxes from ObjectHolder, and UpdateActionsButtons
 * shows the action only to administrators and enables it only once a send date exists. Performing
 * the action finds the sending user's department through _GetDepartment, which may redirect to
 * another department when integration is off. It then adds the record as a child of that
 * department under the priority-acknowledgement tag. SendRecordBaseFormInfo registers the form
 * with the host as an in-place, high-priority form and adds the action to the base action list.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using String = System.String;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    #region declaration of visual control's base class

    /// <summary>
    ///  The controls base class must be declared for visual controls.
    ///  This class declaration is unnecessary for non-visual extensions.
    ///  This base class is the dotNet form class programmed by the standard Visual dotNet Studio
    ///  developing tool.
    ///  To create new base class the Visual dotNet Studio have to be used.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class SendRecordBaseForm : BasePropertiesControl
    {
        #region Public constants

        /// <summary>
        /// Current form unique name
        /// </summary>
        public static string UniqueName = typeof(SendRecordBaseForm).FullName;

        /// <summary>
        /// Request Entry Receipts
        /// </summary>
        public static string ActionRequestReceipts = "_ActionRequestReceipts";

        #endregion /-Public constants

        #region Non-Public declarations

        /// <summary>
        /// Required designer variable for visual extensions.
        /// Do not remove separator.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Each text box is paired with a label; InitializeComponent makes every text box ReadOnly,
        /// so the values only change when ActivateRoutine reloads them from the object.
        /// </summary>
        private Label _EDRPOURecipientLabel;
        private TextBox _EDRPOURecipientTextBox;
        private TextBox _RecipientDepartmentTextBox;
        private Label _RecipientDepartmentLabel;
        private TextBox _ResultFileNameTextBox;
        private Label _ResultFileNameLabel;
        private TextBox _SendedTextBox;
        private Label _SendedLabel;
        private TextBox _DeliveredTextBox;
        private Label _DeliveredLabel;
        private TextBox _AcceptedTextBox;
        private Label _AcceptedLabel;
        private TextBox _RejectedTextBox;
        private Label _RejectedLabel;
        private Label _ErrorLabel;
        private TextBox _ErrorTextBox;

        //-EndOfVSTemplateSeparator-//

        #endregion

        #region Constructors

        /// <summary>
        /// Extension base constructor
        /// </summary>
        public SendRecordBaseForm()
        {
            //-------------------------------------------------------------------
            // This separator is required for designer support. 
            // Do not delete or change it!!!

            InitializeComponent();

            //-EndOfVSTemplateSeparator-//
        }

        /// <summary>
        /// Current form unique name
        /// </summary>
        protected override string FormUniqueName
        {
            get
            {
                // This is the same string as SendRecordBaseFormInfo.UniqueName, since both take
                // the full type name of SendRecordBaseForm, which ties this form to its
                // registration.
                return UniqueName;
            }
        }

        private void _LoadStringProp(TextBox textBox, DS.TPropertyTag tag)
        {
            // The box is cleared first so that a value shown for an earlier object does not stay
            // visible when this object lacks the property.
            textBox.Text = null;
            IObjectPropertyHolder prop = ObjectHolder[tag];

            if (prop.Exists)
            {
                textBox.Text = prop.StringValue;
            }
        }

        private void _LoadDateProp(TextBox textBox, DS.TPropertyTag tag)
        {
            textBox.Text = null;
            IObjectPropertyHolder prop = ObjectHolder[tag];

            if (prop.Exists)
            {
                // The date is formatted with DateTime.ToString, so it follows the current
                // culture's default date and time pattern.
                textBox.Text = prop.DateValue.ToString();
            }
        }

        /// <summary>
        ///  The actions, inherited from base of generic form for all controls, must be overridden
        /// </summary>
        protected override void ActivateRoutine()
        {
            // The base routine runs first, so ObjectHolder is prepared before the properties below
            // are read from it.
            base.ActivateRoutine();

            _LoadStringProp(_EDRPOURecipientTextBox, BaseRecord.Attributes.RcvEdrpou.Tag);
            _LoadStringProp(_RecipientDepartmentTextBox, BaseRecord.Attributes.RcvDept.Tag);
            _LoadStringProp(_ResultFileNameTextBox, BaseRecord.Attributes.ResultUniqueFileName.Tag);

            // The four status dates share one loader; any stage the record has not reached yet
            // leaves its box empty.
            _LoadDateProp(_SendedTextBox, BaseRecord.Attributes.SendDate.Tag);
            _LoadDateProp(_DeliveredTextBox, BaseRecord.Attributes.DeliveredDate.Tag);
            _LoadDateProp(_AcceptedTextBox, BaseRecord.Attributes.AcceptDate.Tag);
            _LoadDateProp(_RejectedTextBox, BaseRecord.Attributes.RejectDate.Tag);

            _LoadStringProp(_ErrorTextBox, BaseRecord.Attributes.ErrorText.Tag);
        }

        protected override void UpdateActionsButtons()
        {
            // The base buttons are updated before this form's own action is adjusted.
            base.UpdateActionsButtons();
            // Update action button "Request receipts" state 
            bool actionRequestReceiptsEnabled = false;

            IObjectPropertyHolder propSendDate = ObjectHolder[BaseRecord.Attributes.SendDate.Tag];

            // The action is enabled only once the record has a send date; without it the button
            // stays disabled, though it may still be visible.
            if (propSendDate != null && propSendDate.Exists)
            {
                actionRequestReceiptsEnabled = true;
            }

            // One group is passed, so element 0 of the returned array is the user's membership in
            // the administrators group.
            bool isAdmin = this.ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0];

            IAction action = _FindActionByName(ActionRequestReceipts);
            // The action is missing when the action manager has not been set up; then nothing is
            // changed.
            if (action != null)
            {
                action.Visible = isAdmin;
                action.Enabled = actionRequestReceiptsEnabled;
            }
        }

        private IAction _FindActionByName(string name)
        {
            // Before an action manager exists, null is returned so that callers can skip the
            // action quietly.
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindAction(name);
        }

        private void _ActionRequestReceipts_Perform()
        {
            try
            {
                // The wait cursor is undone when the using block ends, including on the early
                // returns and on exceptions.
                using (new SystemWaitCursor())
                {
                    IObjectPropertyHolder prop = ObjectHolder[BaseRecord.Attributes.SenderUser.Tag];
                    // A record with no sender user cannot be routed to a department, so the action
                    // ends without any message.
                    if (prop == null || !prop.Exists)
                    {
                        return;
                    }

                    DS.OID userID = prop.OID;
                    DS.OID departmentID = _GetDepartment(userID);

                    // When no department qualifies, for example because integration is off and no
                    // substitute department is set, the action ends silently.
                    if (DS.OIDExtensions.IsEmptyOrUnspecified(departmentID))
                    {
                        return;
                    }
                    // The record's Id is added as a child of the chosen department under the
                    // priority-acknowledgement tag, which puts it on that department's priority
                    // list.
                    ObjectHolder.Session.ObjectDataManager.AddChild(departmentID, Settings.PriorityRecordsForDownloadAcknowledgement.Tag, ObjectHolder.Id);

                    // The confirmation names the department the request went to, which may differ
                    // from the user's own department after redirection.
                    MessageBox.Show(string.Format(Resource.EntryRequestReceiptsText, ObjectHolder.Session.GetObjectDisplayName(departmentID)), 
                        Resource.ActionRequestReceiptsText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exc)
            {
                // Any failure in the steps above is shown in an error dialog titled with the
                // action's text and is not rethrown.
                ExceptionForm.ShowException(exc, Resource.ActionRequestReceiptsText);
            }
        }

        /// <summary>
        /// gets the department that will work with record package.
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        private DS.OID _GetDepartment(DS.OID userID)
        {
            DS.OID departmentID = OID.Unspecified;
            // Only the Department property of the user is requested, so element 0 is checked
            // against that tag before it is trusted.
            DS.ObjectProperty[] oProperty = ObjectHolder.Session.ObjectDataManager.GetProperties(userID, new DS.TPropertyTag[] { Employee.Attributes.Department.Tag });

            if (oProperty == null || !DS.TPropertyTagExtensions.IsEquals(oProperty[0].PropertyTag, Employee.Attributes.Department.Tag))
            {
                return OID.Unspecified;
            }

            // From here on departmentID is the user's own department.
            departmentID = oProperty[0].Value.GetoidVal();

            // Both settings are requested in one call, in this order, so index 0 is
            // IntegrationEnabled and index 1 is UseDepartmentSettings.
            DS.ObjectProperty[] prop = ObjectHolder.Session.ObjectDataManager.GetProperties(departmentID,
                new DS.TPropertyTag[] { Settings.IntegrationEnabled.Tag, Settings.UseDepartmentSettings.Tag });

            if (prop == null)
            {
                return OID.Unspecified;
            }

            // If index 0 does not carry IntegrationEnabled, integration counts as disabled and the
            // redirect branch below is taken.
            bool enableInterchange = false;
            if (DS.TPropertyTagExtensions.IsEquals(prop[0].PropertyTag, Settings.IntegrationEnabled.Tag))
            {
                enableInterchange = prop[0].Value.GetbVal();

            }

            // Example: if the user is in D1 with integration off and UseDepartmentSettings
            // pointing to D2, D1's priority links are removed and D2 is returned. With integration
            // on, D1 is returned unchanged.
            if (!enableInterchange)
            {
                if (DS.TPropertyTagExtensions.IsEquals(prop[1].PropertyTag, Settings.UseDepartmentSettings.Tag))
                {
                    // The links are removed from the original department before departmentID is
                    // replaced, because afterwards it refers to the substitute department.
                    _RemovePriorityLinks(departmentID);
                    departmentID = prop[1].Value.GetoidVal();
                }
                else
                {
                    return OID.Unspecified;
                }
            }
            // The returned department may still be empty; the caller checks for that before adding
            // the record.
            return departmentID;
        }

        private void _RemovePriorityLinks(DS.OID departmentID)
        {
            // All children under the priority-acknowledgement tag are fetched so that they can be
            // removed in one call.
            DS.OID[] kids = ObjectHolder.Session.ObjectDataManager.GetChildren(departmentID, Settings.PriorityRecordsForDownloadAcknowledgement.Tag);
            // When there are no children, RemoveChildren is not called.
            if (kids == null || kids.Length == 0)
            {
                return;
            }
            ObjectHolder.Session.ObjectDataManager.RemoveChildren(departmentID, Settings.PriorityRecordsForDownloadAcknowledgement.Tag, kids);
        }
        
        
        /// <summary>
        ///  The action performing is overridden
        /// </summary>
        /// <param name="actionUniqueName">Action unique name as class constant</param>
        public override void ActionPerform(string actionUniqueName)
        {
            // The base handles its own actions first; this form then reacts only to its
            // request-receipts action, matched by exact string equality with the constant.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionRequestReceipts)
            {
                _ActionRequestReceipts_Perform();
                return;
            }
        }

        /// <summary>
        ///  The control's routines and events support
        /// </summary>
        /// <param name="disposing">This parameter is used by framework only</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; the controls themselves
            // are handled by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendRecordBaseForm));
            this._EDRPOURecipientLabel = new System.Windows.Forms.Label();
            this._EDRPOURecipientTextBox = new System.Windows.Forms.TextBox();
            this._RecipientDepartmentTextBox = new System.Windows.Forms.TextBox();
            this._RecipientDepartmentLabel = new System.Windows.Forms.Label();
            this._ResultFileNameTextBox = new System.Windows.Forms.TextBox();
            this._ResultFileNameLabel = new System.Windows.Forms.Label();
            this._SendedTextBox = new System.Windows.Forms.TextBox();
            this._SendedLabel = new System.Windows.Forms.Label();
            this._DeliveredTextBox = new System.Windows.Forms.TextBox();
            this._DeliveredLabel = new System.Windows.Forms.Label();
            this._AcceptedTextBox = new System.Windows.Forms.TextBox();
            this._AcceptedLabel = new System.Windows.Forms.Label();
            this._RejectedTextBox = new System.Windows.Forms.TextBox();
            this._RejectedLabel = new System.Windows.Forms.Label();
            this._ErrorLabel = new System.Windows.Forms.Label();
            this._ErrorTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _EDRPOURecipientLabel
            // 
            resources.ApplyResources(this._EDRPOURecipientLabel, "_EDRPOURecipientLabel");
            this._EDRPOURecipientLabel.Name = "_EDRPOURecipientLabel";
            // 
            // _EDRPOURecipientTextBox
            // 
            resources.ApplyResources(this._EDRPOURecipientTextBox, "_EDRPOURecipientTextBox");
            this._EDRPOURecipientTextBox.Name = "_EDRPOURecipientTextBox";
            this._EDRPOURecipientTextBox.ReadOnly = true;
            // 
            // _RecipientDepartmentTextBox
            // 
            resources.ApplyResources(this._RecipientDepartmentTextBox, "_RecipientDepartmentTextBox");
            this._RecipientDepartmentTextBox.Name = "_RecipientDepartmentTextBox";
            this._RecipientDepartmentTextBox.ReadOnly = true;
            // 
            // _RecipientDepartmentLabel
            // 
            resources.ApplyResources(this._RecipientDepartmentLabel, "_RecipientDepartmentLabel");
            this._RecipientDepartmentLabel.Name = "_RecipientDepartmentLabel";
            // 
            // _ResultFileNameTextBox
            // 
            resources.ApplyResources(this._ResultFileNameTextBox, "_ResultFileNameTextBox");
            this._ResultFileNameTextBox.Name = "_ResultFileNameTextBox";
            this._ResultFileNameTextBox.ReadOnly = true;
            // 
            // _ResultFileNameLabel
            // 
            resources.ApplyResources(this._ResultFileNameLabel, "_ResultFileNameLabel");
            this._ResultFileNameLabel.Name = "_ResultFileNameLabel";
            // 
            // _SendedTextBox
            // 
            resources.ApplyResources(this._SendedTextBox, "_SendedTextBox");
            this._SendedTextBox.Name = "_SendedTextBox";
            this._SendedTextBox.ReadOnly = true;
            // 
            // _SendedLabel
            // 
            resources.ApplyResources(this._SendedLabel, "_SendedLabel");
            this._SendedLabel.Name = "_SendedLabel";
            // 
            // _DeliveredTextBox
            // 
            resources.ApplyResources(this._DeliveredTextBox, "_DeliveredTextBox");
            this._DeliveredTextBox.Name = "_DeliveredTextBox";
            this._DeliveredTextBox.ReadOnly = true;
            // 
            // _DeliveredLabel
            // 
            resources.ApplyResources(this._DeliveredLabel, "_DeliveredLabel");
            this._DeliveredLabel.Name = "_DeliveredLabel";
            // 
            // _AcceptedTextBox
            // 
            resources.ApplyResources(this._AcceptedTextBox, "_AcceptedTextBox");
            this._AcceptedTextBox.Name = "_AcceptedTextBox";
            this._AcceptedTextBox.ReadOnly = true;
            // 
            // _AcceptedLabel
            // 
            resources.ApplyResources(this._AcceptedLabel, "_AcceptedLabel");
            this._AcceptedLabel.Name = "_AcceptedLabel";
            // 
            // _RejectedTextBox
            // 
            resources.ApplyResources(this._RejectedTextBox, "_RejectedTextBox");
            this._RejectedTextBox.Name = "_RejectedTextBox";
            this._RejectedTextBox.ReadOnly = true;
            // 
            // _RejectedLabel
            // 
            resources.ApplyResources(this._RejectedLabel, "_RejectedLabel");
            this._RejectedLabel.Name = "_RejectedLabel";
            // 
            // _ErrorLabel
            // 
            resources.ApplyResources(this._ErrorLabel, "_ErrorLabel");
            this._ErrorLabel.Name = "_ErrorLabel";
            // 
            // _ErrorTextBox
            // 
            resources.ApplyResources(this._ErrorTextBox, "_ErrorTextBox");
            this._ErrorTextBox.Name = "_ErrorTextBox";
            this._ErrorTextBox.ReadOnly = true;
            // 
            // SendRecordBaseForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ErrorTextBox);
            this.Controls.Add(this._ErrorLabel);
            this.Controls.Add(this._RejectedTextBox);
            this.Controls.Add(this._RejectedLabel);
            this.Controls.Add(this._AcceptedTextBox);
            this.Controls.Add(this._AcceptedLabel);
            this.Controls.Add(this._DeliveredTextBox);
            this.Controls.Add(this._DeliveredLabel);
            this.Controls.Add(this._SendedTextBox);
            this.Controls.Add(this._SendedLabel);
            this.Controls.Add(this._ResultFileNameTextBox);
            this.Controls.Add(this._ResultFileNameLabel);
            this.Controls.Add(this._RecipientDepartmentTextBox);
            this.Controls.Add(this._RecipientDepartmentLabel);
            this.Controls.Add(this._EDRPOURecipientTextBox);
            this.Controls.Add(this._EDRPOURecipientLabel);
            this.Name = "SendRecordBaseForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion /-Methods-//

        #endregion /-Constructors-//
    }
    //-EndOfVSTemplateSeparator-//

    #endregion /-declaration of visual control's base class-//

    /// <summary>
    /// This class implements IFormInfo interface. 
    /// The IFormInfo interface is used by FUIS and Framework to serve the externals data visualization.
    /// The Extensions service allows creating instances of Form and provides form attributes.
    /// </summary>
    public class SendRecordBaseFormInfo : Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOnlineHelp
    {
        #region Constants

        /// <summary>
        /// Extension unique name, the main constant for this class 
        /// </summary>
        public static readonly string UniqueName = typeof(SendRecordBaseForm).FullName;

        #endregion /-Constants-//

        #region IFormInfo Members

        /// <summary>
        /// Define the current form rendering without showing it
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
        {
            get
            {
                // The form is rendered in place inside the host rather than shown as a separate
                // window.
                return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Inplace;
            }
        }

        /// <summary>
        /// The form shoud have highest of this priority as possible
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get
            {
                // High priority makes the host prefer this form over others of lower priority that
                // could show the same object.
                return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.High;
            }
        }

        /// <summary>
        /// Creates an instance of current C# form
        /// It is used by FUIS extensions manager to create appropriate form
        /// </summary>
        /// <returns>Created by extensions manager object implementing the IForm interface</returns>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            // A new form is created on each call, so instances share no state.
            return new SendRecordBaseForm();
        }

        // May be used by the FUIS. It's the current C# form inforamtion
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            return null;
        }

        #endregion /-IFormInfo Members-//

        #region IExtensionContextInfo Members

        // May be used by the FUIS. The form icon
        public System.Drawing.Image Icon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Extension unique name, the main constant for this class 
        /// </summary>
        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
        {
            get
            {
                // This explicit implementation returns the class's static UniqueName, the same
                // value as the form's FormUniqueName.
                return UniqueName;
            }
        }

        // May be used by the FUIS. The form title
        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.Name
        {
            get
            {
                // Both the title and the Description use the same resource string.
                return Resource.RecordFormName;
            }
        }

        // May be used by the FUIS. The form description
        public String Description
        {
            get
            {
                return Resource.RecordFormName;
            }
        }

        #endregion /-IExtensionContextInfo Members-//


        #region ICommandsInfo Members

        // May be used by the FUIS. Form action categories
        public String[] CategoryNames
        {
            get
            {
                // A new array of five category names is built on every read.
                return new string[]
                {
                    "JalmeZo.EDI.Send record.Queue", 
                    "JalmeZo.EDI.Send record.Document sent",
                    "JalmeZo.EDI.Send record.Delivered", 
                    "JalmeZo.EDI.Send record.Accepted",
                    "JalmeZo.EDI.Send record.Rejected"
                };
            }
        }

        // May be used by the FUIS. Form action category attributes
        public String[] GetCategoryAttributeNames(String categoryName)
        {
            return null;
        }

        // May be used by the FUIS. Form actions list
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                System.Collections.Generic.List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> actionList = new System.Collections.Generic.List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
                // The base control's actions come first and the request-receipts action is
                // appended last.
                actionList.AddRange(BasePropertiesControlActions.ActionInfos);

                // The action's name is SendRecordBaseForm.ActionRequestReceipts, the same constant
                // that ActionPerform compares and that _FindActionByName looks up. A mismatch here
                // would leave the button without a handler.
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo menuAction =
                new Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(SendRecordBaseForm.ActionRequestReceipts,
                    Resource.ActionRequestReceiptsText,
                    Resource.ActionRequestReceiptsText,
                    Resource.mail_into_img,
                    -1 /*caption icon id*/, 
                    ToolStripItemDisplayStyle.ImageAndText,
                    true /*separator */,
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile /*menu html path*/,
                    null,
                    false,
                    Shortcut.None,
                    -1);

                // The action goes under the File menu with a separator before it, shows both image
                // and text, and has no shortcut.
                actionList.Add(menuAction);

                return actionList.ToArray();
            }
        }

        // May be used by the FUIS. FUIS support PI/PP online helps
        public string URL
        {
            get
            {
                return "https://jalmezo.com/";
            }
        }

        #endregion /-ICommandsInfo Members-//
    }
}
