/*
 * Backs a messaging settings panel. ActivateRoutine reads three numeric settings from the server
 * settings object and several mail flags through ObjectHolder, checks whether the department
 * category already has ObjectWithAddresses as a child, fills the controls and only then attaches
 * change handlers. Each setting has a baseline field holding the last loaded or saved value. The
 * numeric settings and the department switch are compared with their baselines in Dirty and
 * SaveRoutine, while the flags and the folder limit go to ProcessValueChanged together with their
 * baselines. SaveRoutine writes only what changed, SaveCompleted moves the baselines to the
 * current control values, and Shutdown detaches the handlers that ActivateRoutine attached.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MailLibrary = Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary.MailLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.Messaging.Plugin.ManagementForm
{
    [System.ComponentModel.ToolboxItem(false)]
    [Browsable(false)]
    public partial class ManagementForm : BasePropertiesControl
    {
        /// <summary>
        /// Baselines for the settings, holding the last loaded or saved value; comparing a control
        /// against its baseline is what makes a setting count as changed.
        /// </summary>
        private bool _DoNotSendReadReport;
        private bool _DenySendToTheAddressJalmeZo;
        private int _NumberOfEmailsDownloadedAtOnce;
        private int _InboxCheckIntervalSeconds;
        private int _OutboxCheckIntervalSeconds;
        private bool _DutySendEnabledForAllInitial;
        private int _NumberOfEmailsInFolders;

        /// <summary>
        /// Baseline for the department switch. It is true when ObjectWithAddresses was found among
        /// the department category's children, or when the last successful save left the box
        /// checked.
        /// </summary>
        private bool _SwitchOnOffCheckBoxInitializeValue;
        /// <summary>
        /// Set by the switch handler when the box differs from its baseline. Dirty reports it, and
        /// SaveRoutine rewrites the category links only while it is set.
        /// </summary>
        private bool _SwitchOnOffCheckBoxDirty;
        /// <summary>
        /// Raised by the add and remove helpers when the server call throws. SaveCompleted then
        /// keeps the switch dirty and its old baseline, so the next save sends the change again.
        /// </summary>
        private bool _SwitchOnOffSaveFailed;

        public ManagementForm()
            : base()
        {
            InitializeComponent();
        }
        protected override string FormUniqueName
        {
            get { return ManagementFormInfo.UniqueName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // Defaults are set before the server read, so any setting that does not exist keeps
            // them: a missing inbound interval stays at 60 seconds, and a missing folder limit
            // stays at 0.
            _DoNotSendReadReport = false;
            _NumberOfEmailsDownloadedAtOnce = 5;
            _InboxCheckIntervalSeconds = 60;
            _OutboxCheckIntervalSeconds = 60;
            _NumberOfEmailsInFolders = 0;

            // The results come back in the order of the tags requested: index 0 is the batch size,
            // 1 is the inbound interval and 2 is the outbound interval. The indices below depend
            // on that order.
            var properties = Session.GetObjectProperties(ApplicationServer.ServerSettings.Schema.Settings.ObjectID, new TPropertyTag[] {
                MessagingSettings.Attributes.NumberOfEmailsDownloadedAtOnce.Tag,
                MessagingSettings.Attributes.InboundMessagesPollingInterval.Tag,
                MessagingSettings.Attributes.OutboundMessagesPollingInterval.Tag });

            if (properties[0].Exists)
                _NumberOfEmailsDownloadedAtOnce = properties[0].Property.GetlVal();
            // The range is widened before Value is assigned, because NumericUpDown throws when
            // Value falls outside Minimum..Maximum. For example, a stored batch size of 1000
            // raises Maximum from 500 to 1000.
            _PrepareNumericControl(_MessagesAtOnce, _NumberOfEmailsDownloadedAtOnce);
            _MessagesAtOnce.Value = (decimal)_NumberOfEmailsDownloadedAtOnce;

            if (properties[1].Exists)
                _InboxCheckIntervalSeconds = properties[1].Property.GetlVal();
            _PrepareNumericControl(_InboxCheckInterval, _InboxCheckIntervalSeconds);
            _InboxCheckInterval.Value = (decimal)_InboxCheckIntervalSeconds;

            if (properties[2].Exists)
                _OutboxCheckIntervalSeconds = properties[2].Property.GetlVal();
            _PrepareNumericControl(_OutboxCheckInterval, _OutboxCheckIntervalSeconds);
            _OutboxCheckInterval.Value = (decimal)_OutboxCheckIntervalSeconds;

            // The indexer result is checked for null and for Exists, so a flag that is absent
            // leaves both the checkbox and its baseline at their current values.
            var doNotSendReadReportObjectHolder = ObjectHolder[MailLibrary.Attributes.DoNotSendReadReport.Tag];
            if (doNotSendReadReportObjectHolder != null && doNotSendReadReportObjectHolder.Exists)
                _DoNotSendReadReportCheckBox.Checked = _DoNotSendReadReport = doNotSendReadReportObjectHolder.BoolValue;

            var denySendToTheInternalAddressesJalmeZoObjectHolder = ObjectHolder[MailLibrary.Attributes.DenySendToTheInternalAddressesJalmeZo.Tag];
            if (denySendToTheInternalAddressesJalmeZoObjectHolder != null && denySendToTheInternalAddressesJalmeZoObjectHolder.Exists)
                _DenySendToTheAddressJalmeZoCheckBox.Checked = _DenySendToTheAddressJalmeZo = denySendToTheInternalAddressesJalmeZoObjectHolder.BoolValue;

            // These are the categories currently linked under the department category through
            // ParentCategories; the loop below scans them for ObjectWithAddresses.
            OID[] departmentChildCategories = ObjectHolder.Session.ObjectDataManager.GetChildren(Department.Category.OID,
                ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories);
            bool licenseVelveLinLite = false;
            // The license value is parsed with bool.TryParse, so only "true" in any letter case
            // hides the group. An empty, missing or unparsable value such as "yes" leaves
            // licenseVelveLinLite false.
            string licenseValue = ObjectHolder.Session.GetLicenseValue("VelveLinLite");
            if (!String.IsNullOrWhiteSpace(licenseValue))
            {
                bool tmp;
                if (bool.TryParse(licenseValue, out tmp))
                    licenseVelveLinLite = tmp;
            }
            if (licenseVelveLinLite)
            {
                // With the group hidden, the switch keeps its false baseline and its dirty flag
                // stays false, so SaveRoutine never touches the category links.
                _EmailAccountsDepartmentsGroupBox.Visible = false;
            }
            else
            {
                // Unchecked is the default. It changes only when ObjectWithAddresses is found
                // among the children, and the loop stops at the first match.
                _SwitchOnOffCheckBox.Checked = _SwitchOnOffCheckBoxInitializeValue = false;
                if (departmentChildCategories != null && departmentChildCategories.Length > 0)
                {
                    for (int i = 0; i < departmentChildCategories.Length; i++)
                    {
                        if (departmentChildCategories[i].IsEquals(ObjectWithAddresses.CategoryOID))
                        {
                            _SwitchOnOffCheckBox.Checked = _SwitchOnOffCheckBoxInitializeValue = true;
                            break;
                        }
                    }
                }
            }

            _DutyTransferDirectEmailUserGroupControl.Initialize(
                this.ObjectHolder, 
                ExternalModules.BusinessLogic.Schema.Objects.SendMailWithDutyTransferUserAddressGroup);

            var dontPreserveActingUserInformationDuringDelegatedMail = false;
            var dontPreserveActingUserInformationDuringDelegatedMailObjectHolder = ObjectHolder[MailLibrary.Attributes.DontPreserveActingUserInformationDuringDelegatedMail.Tag];

            if (dontPreserveActingUserInformationDuringDelegatedMailObjectHolder != null && dontPreserveActingUserInformationDuringDelegatedMailObjectHolder.Exists)
            {
                dontPreserveActingUserInformationDuringDelegatedMail = dontPreserveActingUserInformationDuringDelegatedMailObjectHolder.BoolValue;
            }

            IObjectPropertyHolder numberOfEmailsThatCanBeStoredInUsersFoldersObjectHolder = ObjectHolder[MailLibrary.Attributes.NumberOfEmailsThatCanBeStoredInUsersFolders.Tag];
            if (numberOfEmailsThatCanBeStoredInUsersFoldersObjectHolder != null && numberOfEmailsThatCanBeStoredInUsersFoldersObjectHolder.Exists)
            {
                // Unlike the three server settings, this value does not pass through
                // _PrepareNumericControl, so it has to lie within the designer range of 0 to
                // 100000.
                _NumberEmails.Value = _NumberOfEmailsInFolders = numberOfEmailsThatCanBeStoredInUsersFoldersObjectHolder.IntValue;
            }

            // The checkbox and its baseline both start from the
            // DontPreserveActingUserInformationDuringDelegatedMail flag, which stays false when
            // that flag does not exist.
            _CheckBoxEmailWithDutyTransferAddressForAllUsers.Checked = _DutySendEnabledForAllInitial = dontPreserveActingUserInformationDuringDelegatedMail;

            // Handlers are attached only after every control has its loaded value. Setting Checked
            // or Value earlier would fire them and mark the panel dirty during loading.
            _CheckBoxEmailWithDutyTransferAddressForAllUsers.CheckedChanged += new EventHandler(_CheckBoxEmailWithDutyTransferAddressForAllUsers_CheckedChanged);
            _DoNotSendReadReportCheckBox.CheckedChanged += new EventHandler(_DoNotSendReadReportCheckBox_CheckedChanged);
            _DenySendToTheAddressJalmeZoCheckBox.CheckedChanged += new EventHandler(_DenySendToTheAddressJalmeZoCheckBox_CheckedChanged);
            _MessagesAtOnce.ValueChanged += new EventHandler(_MessagesAtOnce_ValueChanged);
            _InboxCheckInterval.ValueChanged += new EventHandler(_InboxCheckInterval_ValueChanged);
            _OutboxCheckInterval.ValueChanged += new EventHandler(_OutboxCheckInterval_ValueChanged);
            _SwitchOnOffCheckBox.CheckedChanged += new EventHandler(_SwitchOnOffCheckBox_CheckedChanged);
            _NumberEmails.ValueChanged += new EventHandler(_NumberEmails_ValueChanged);
        }

        /// <summary>
        /// Passes the baseline and the current value to ProcessValueChanged. This setting is not
        /// compared in Dirty or SaveRoutine here.
        /// </summary>
        private void _NumberEmails_ValueChanged(object sender, EventArgs e)
        {
            ProcessValueChanged<int>(MailLibrary.Attributes.NumberOfEmailsThatCanBeStoredInUsersFolders.Tag,
                _NumberOfEmailsInFolders, (int)_NumberEmails.Value);
        }

        private void _CheckBoxEmailWithDutyTransferAddressForAllUsers_CheckedChanged(object sender, EventArgs e)
        {
            ProcessValueChanged<bool>(MailLibrary.Attributes.DontPreserveActingUserInformationDuringDelegatedMail.Tag,
                _DutySendEnabledForAllInitial, _CheckBoxEmailWithDutyTransferAddressForAllUsers.Checked);
        }

        private void _SwitchOnOffCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is recomputed from scratch on each change, so toggling the box away from
            // its baseline and back clears it again.
            _SwitchOnOffCheckBoxDirty = false;
            if (_SwitchOnOffCheckBox.Checked != _SwitchOnOffCheckBoxInitializeValue)
            {
                _SwitchOnOffCheckBoxDirty = true;
            }
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Unlinks the given categories from the department category. On an exception it records
        /// the failure instead of rethrowing, so SaveRoutine continues.
        /// </summary>
        private void _RemoveChildInDepartmentCategory(OID[] childCategoryOIDs)
        {
            try
            {
                ObjectHolder.Session.ObjectDataManager.RemoveChildren(Department.Category.OID,
                    ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories, childCategoryOIDs);
            }
            catch
            {
                _SwitchOnOffSaveFailed = true;
            }
        }

        /// <summary>
        /// Links the given categories under the department category through ParentCategories,
        /// recording the failure in the same way as the remove helper.
        /// </summary>
        private void _AddChildInDepartmentCategory(OID[] childCategoryOIDs)
        {
            try
            {
                ObjectHolder.Session.ObjectDataManager.AddChildren(Department.Category.OID,
                    ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories, childCategoryOIDs);
            }
            catch
            {
                _SwitchOnOffSaveFailed = true;
            }
        }
        /// <summary>
        /// Only ever widens the range, never narrows it. A value inside min..max leaves the control
        /// unchanged, and a value below Minimum lowers Minimum to that value.
        /// </summary>
        private void _PrepareNumericControl(NumericUpDown control, int value)
        {
            int min = (int)control.Minimum;
            int max = (int)control.Maximum;
            if (value < min)
                control.Minimum = value;
            if (value > max)
                control.Maximum = value;
        }
        /// <summary>
        /// The three numeric handlers only signal a change. Their values are checked in Dirty
        /// against the baselines.
        /// </summary>
        private void _OutboxCheckInterval_ValueChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(EventArgs.Empty);
        }
        private void _InboxCheckInterval_ValueChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(EventArgs.Empty);
        }
        private void _MessagesAtOnce_ValueChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(EventArgs.Empty);
        }
        private void _DenySendToTheAddressJalmeZoCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ProcessValueChanged<bool>(MailLibrary.Attributes.DenySendToTheInternalAddressesJalmeZo.Tag,
                _DenySendToTheAddressJalmeZo, _DenySendToTheAddressJalmeZoCheckBox.Checked);
        }

        private void _DoNotSendReadReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ProcessValueChanged<bool>(MailLibrary.Attributes.DoNotSendReadReport.Tag,
                _DoNotSendReadReport, _DoNotSendReadReportCheckBox.Checked);
        }

        /// <summary>
        /// Runs after a save and moves each baseline to the control's current value, so Dirty
        /// returns false until the user edits again.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            _DoNotSendReadReport = _DoNotSendReadReportCheckBox.Checked;
            _DenySendToTheAddressJalmeZo = _DenySendToTheAddressJalmeZoCheckBox.Checked;
            _NumberOfEmailsDownloadedAtOnce = (int)_MessagesAtOnce.Value;
            _InboxCheckIntervalSeconds = (int)_InboxCheckInterval.Value;
            _OutboxCheckIntervalSeconds = (int)_OutboxCheckInterval.Value;
            // The switch baseline is advanced only if neither helper failed. The failure flag is
            // then cleared either way, ready for the next save.
            if (!_SwitchOnOffSaveFailed)
            {
                _SwitchOnOffCheckBoxDirty = false;
                _SwitchOnOffCheckBoxInitializeValue = _SwitchOnOffCheckBox.Checked;
            }
            _SwitchOnOffSaveFailed = false;
            _DutySendEnabledForAllInitial = _CheckBoxEmailWithDutyTransferAddressForAllUsers.Checked;
            _NumberOfEmailsInFolders = (int)_NumberEmails.Value;
        }

        /// <summary>
        /// Skips everything when the panel was never activated, because the baselines and controls
        /// would then hold only their defaults.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            if (!Activated)
                return;

            // Only settings that differ from their baseline are collected, and SetProperties is
            // called only when at least one changed.
            List<ObjectProperty> newProperties = new List<ObjectProperty>();

            int newNumberOfMessagesAtOnce = (int)_MessagesAtOnce.Value;
            if (_NumberOfEmailsDownloadedAtOnce != newNumberOfMessagesAtOnce)
                newProperties.Add(ObjectPropertyBuilder.Create(newNumberOfMessagesAtOnce, MessagingSettings.Attributes.NumberOfEmailsDownloadedAtOnce.Tag));

            int newInboxCheckIntervalSeconds = (int)_InboxCheckInterval.Value;
            if (_InboxCheckIntervalSeconds != newInboxCheckIntervalSeconds)
                newProperties.Add(ObjectPropertyBuilder.Create(newInboxCheckIntervalSeconds, MessagingSettings.Attributes.InboundMessagesPollingInterval.Tag));

            int newOutboxCheckIntervalSeconds = (int)_OutboxCheckInterval.Value;
            if (_OutboxCheckIntervalSeconds != newOutboxCheckIntervalSeconds)
                newProperties.Add(ObjectPropertyBuilder.Create(newOutboxCheckIntervalSeconds, MessagingSettings.Attributes.OutboundMessagesPollingInterval.Tag));

            if (newProperties.Count > 0)
                Session.ObjectDataManager.SetProperties(ApplicationServer.ServerSettings.Schema.Settings.ObjectID, newProperties.ToArray());

            // The same set of categories is added or removed as a group. Only OIDs that
            // GetExistance reports as present are included, and the call is skipped when none
            // exist.
            if (_SwitchOnOffCheckBoxDirty)
            {
                List<OID> tmpList = new List<OID>();
                if (ObjectHolder.Session.ObjectDataManager.GetExistance(ObjectWithAddresses.CategoryOID))
                    tmpList.Add(ObjectWithAddresses.CategoryOID);

                OID Domino = ApplicationServer.Converters.OID.FromString("000000048902D6033A564CCC937280FF58D09F04");
                OID Exchange = ApplicationServer.Converters.OID.FromString("0000000424EA5512165545DCB211B3B777D4C1D8");
                OID POP3 = ApplicationServer.Converters.OID.FromString("00000004FC3F24AC72364FA795B8552942F9B5E7");

                if (ObjectHolder.Session.ObjectDataManager.GetExistance(Domino))
                    tmpList.Add(Domino);
                if (ObjectHolder.Session.ObjectDataManager.GetExistance(Exchange))
                    tmpList.Add(Exchange);
                if (ObjectHolder.Session.ObjectDataManager.GetExistance(POP3))
                    tmpList.Add(POP3);
                
                if (tmpList.Count > 0)
                {
                    // The checked state alone decides the direction: checked links every collected
                    // category under the department category, and unchecked unlinks them.
                    if (_SwitchOnOffCheckBox.Checked)
                        _AddChildInDepartmentCategory(tmpList.ToArray());
                    else
                        _RemoveChildInDepartmentCategory(tmpList.ToArray());
                }
            }
        }

        /// <summary>
        /// Compares the three numeric controls and the switch flag against their baselines. The
        /// checkbox flags and the folder limit are not compared here, so only base.Dirty can report
        /// them.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                if (Activated)
                {
                    int newNumberOfMessagesAtOnce = (int)_MessagesAtOnce.Value;
                    if (_NumberOfEmailsDownloadedAtOnce != newNumberOfMessagesAtOnce)
                        return true;

                    int newInboxCheckIntervalSeconds = (int)_InboxCheckInterval.Value;
                    if (_InboxCheckIntervalSeconds != newInboxCheckIntervalSeconds)
                        return true;

                    int newOutboxCheckIntervalSeconds = (int)_OutboxCheckInterval.Value;
                    if (_OutboxCheckIntervalSeconds != newOutboxCheckIntervalSeconds)
                        return true;

                    if (_SwitchOnOffCheckBoxDirty)
                        return true;
                }

                return base.Dirty;
            }
        }

        /// <summary>
        /// Each handler is removed with a new delegate for the same method on the same instance;
        /// delegate equality makes that remove the handler attached in ActivateRoutine.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
            _DoNotSendReadReportCheckBox.CheckedChanged -= new EventHandler(_DoNotSendReadReportCheckBox_CheckedChanged);
            _MessagesAtOnce.ValueChanged -= new EventHandler(_MessagesAtOnce_ValueChanged);
            _DenySendToTheAddressJalmeZoCheckBox.CheckedChanged -= new EventHandler(_DenySendToTheAddressJalmeZoCheckBox_CheckedChanged);
            _InboxCheckInterval.ValueChanged -= new EventHandler(_InboxCheckInterval_ValueChanged);
            _OutboxCheckInterval.ValueChanged -= new EventHandler(_OutboxCheckInterval_ValueChanged);
            _CheckBoxEmailWithDutyTransferAddressForAllUsers.CheckedChanged -= new EventHandler(_CheckBoxEmailWithDutyTransferAddressForAllUsers_CheckedChanged);
            _DoNotSendReadReport = false;
            _NumberEmails.ValueChanged -= new EventHandler(_NumberEmails_ValueChanged);
            _SwitchOnOffCheckBox.CheckedChanged -= new EventHandler(_SwitchOnOffCheckBox_CheckedChanged);

        }
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
