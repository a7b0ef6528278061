namespace Dravodor.JalmeZo.Messaging.Plugin.ManagementForm
{
    partial class ManagementForm
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagementForm));
            this._DoNotSendReadReportCheckBox = new System.Windows.Forms.CheckBox();
            this._DenySendToTheAddressJalmeZoCheckBox = new System.Windows.Forms.CheckBox();
            this._LabelMessAtOnce = new System.Windows.Forms.Label();
            this._MessagesAtOnce = new System.Windows.Forms.NumericUpDown();
            this._LabelInboundCheck = new System.Windows.Forms.Label();
            this._InboxCheckInterval = new System.Windows.Forms.NumericUpDown();
            this._OutboxCheckInterval = new System.Windows.Forms.NumericUpDown();
            this._LabelOutboxInterval = new System.Windows.Forms.Label();
            this._EmailAccountsDepartmentsGroupBox = new System.Windows.Forms.GroupBox();
            this._SwitchOnOffCheckBox = new System.Windows.Forms.CheckBox();
            this._GroupBoxDelegation = new System.Windows.Forms.GroupBox();
            this._LabelDutyTransfEmailDescr = new System.Windows.Forms.Label();
            this._DutyTransferDirectEmailUserGroupControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserGroupControl.UserGroupEditControl();
            this._CheckBoxEmailWithDutyTransferAddressForAllUsers = new System.Windows.Forms.CheckBox();
            this._AutomaticDeletionOldEmailsGroupBox = new System.Windows.Forms.GroupBox();
            this._InfoLabel = new System.Windows.Forms.Label();
            this._NumberEmails = new System.Windows.Forms.NumericUpDown();
            this._NumberEmailsLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._MessagesAtOnce)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._InboxCheckInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._OutboxCheckInterval)).BeginInit();
            this._EmailAccountsDepartmentsGroupBox.SuspendLayout();
            this._GroupBoxDelegation.SuspendLayout();
            this._AutomaticDeletionOldEmailsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumberEmails)).BeginInit();
            this.SuspendLayout();
            // 
            // _DoNotSendReadReportCheckBox
            // 
            resources.ApplyResources(this._DoNotSendReadReportCheckBox, "_DoNotSendReadReportCheckBox");
            this._DoNotSendReadReportCheckBox.Name = "_DoNotSendReadReportCheckBox";
            this._DoNotSendReadReportCheckBox.UseVisualStyleBackColor = true;
            // 
            // _DenySendToTheAddressJalmeZoCheckBox
            // 
            resources.ApplyResources(this._DenySendToTheAddressJalmeZoCheckBox, "_DenySendToTheAddressJalmeZoCheckBox");
            this._DenySendToTheAddressJalmeZoCheckBox.Name = "_DenySendToTheAddressJalmeZoCheckBox";
            this._DenySendToTheAddressJalmeZoCheckBox.UseVisualStyleBackColor = true;
            // 
            // _LabelMessAtOnce
            // 
            resources.ApplyResources(this._LabelMessAtOnce, "_LabelMessAtOnce");
            this._LabelMessAtOnce.Name = "_LabelMessAtOnce";
            // 
            // _MessagesAtOnce
            // 
            resources.ApplyResources(this._MessagesAtOnce, "_MessagesAtOnce");
            this._MessagesAtOnce.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this._MessagesAtOnce.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._MessagesAtOnce.Name = "_MessagesAtOnce";
            this._MessagesAtOnce.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // _LabelInboundCheck
            // 
            resources.ApplyResources(this._LabelInboundCheck, "_LabelInboundCheck");
            this._LabelInboundCheck.Name = "_LabelInboundCheck";
            // 
            // _InboxCheckInterval
            // 
            resources.ApplyResources(this._InboxCheckInterval, "_InboxCheckInterval");
            this._InboxCheckInterval.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this._InboxCheckInterval.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this._InboxCheckInterval.Name = "_InboxCheckInterval";
            this._InboxCheckInterval.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // _OutboxCheckInterval
            // 
            resources.ApplyResources(this._OutboxCheckInterval, "_OutboxCheckInterval");
            this._OutboxCheckInterval.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this._OutboxCheckInterval.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this._OutboxCheckInterval.Name = "_OutboxCheckInterval";
            this._OutboxCheckInterval.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // _LabelOutboxInterval
            // 
            resources.ApplyResources(this._LabelOutboxInterval, "_LabelOutboxInterval");
            this._LabelOutboxInterval.Name = "_LabelOutboxInterval";
            // 
            // _EmailAccountsDepartmentsGroupBox
            // 
            resources.ApplyResources(this._EmailAccountsDepartmentsGroupBox, "_EmailAccountsDepartmentsGroupBox");
            this._EmailAccountsDepartmentsGroupBox.Controls.Add(this._SwitchOnOffCheckBox);
            this._EmailAccountsDepartmentsGroupBox.Name = "_EmailAccountsDepartmentsGroupBox";
            this._EmailAccountsDepartmentsGroupBox.TabStop = false;
            // 
            // _SwitchOnOffCheckBox
            // 
            resources.ApplyResources(this._SwitchOnOffCheckBox, "_SwitchOnOffCheckBox");
            this._SwitchOnOffCheckBox.Name = "_SwitchOnOffCheckBox";
            this._SwitchOnOffCheckBox.UseVisualStyleBackColor = true;
            // 
            // _GroupBoxDelegation
            // 
            resources.ApplyResources(this._GroupBoxDelegation, "_GroupBoxDelegation");
            this._GroupBoxDelegation.Controls.Add(this._LabelDutyTransfEmailDescr);
            this._GroupBoxDelegation.Controls.Add(this._DutyTransferDirectEmailUserGroupControl);
            this._GroupBoxDelegation.Controls.Add(this._CheckBoxEmailWithDutyTransferAddressForAllUsers);
            this._GroupBoxDelegation.Name = "_GroupBoxDelegation";
            this._GroupBoxDelegation.TabStop = false;
            // 
            // _LabelDutyTransfEmailDescr
            // 
            resources.ApplyResources(this._LabelDutyTransfEmailDescr, "_LabelDutyTransfEmailDescr");
            this._LabelDutyTransfEmailDescr.AutoEllipsis = true;
            this._LabelDutyTransfEmailDescr.Name = "_LabelDutyTransfEmailDescr";
            // 
            // _DutyTransferDirectEmailUserGroupControl
            // 
            resources.ApplyResources(this._DutyTransferDirectEmailUserGroupControl, "_DutyTransferDirectEmailUserGroupControl");
            this._DutyTransferDirectEmailUserGroupControl.Name = "_DutyTransferDirectEmailUserGroupControl";
            // 
            // _CheckBoxEmailWithDutyTransferAddressForAllUsers
            // 
            resources.ApplyResources(this._CheckBoxEmailWithDutyTransferAddressForAllUsers, "_CheckBoxEmailWithDutyTransferAddressForAllUsers");
            this._CheckBoxEmailWithDutyTransferAddressForAllUsers.Name = "_CheckBoxEmailWithDutyTransferAddressForAllUsers";
            this._CheckBoxEmailWithDutyTransferAddressForAllUsers.UseVisualStyleBackColor = true;
            // 
            // _AutomaticDeletionOldEmailsGroupBox
            // 
            resources.ApplyResources(this._AutomaticDeletionOldEmailsGroupBox, "_AutomaticDeletionOldEmailsGroupBox");
            this._AutomaticDeletionOldEmailsGroupBox.Controls.Add(this._InfoLabel);
            this._AutomaticDeletionOldEmailsGroupBox.Controls.Add(this._NumberEmails);
            this._AutomaticDeletionOldEmailsGroupBox.Controls.Add(this._NumberEmailsLabel);
            this._AutomaticDeletionOldEmailsGroupBox.Name = "_AutomaticDeletionOldEmailsGroupBox";
            this._AutomaticDeletionOldEmailsGroupBox.TabStop = false;
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.AutoEllipsis = true;
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // _NumberEmails
            // 
            resources.ApplyResources(this._NumberEmails, "_NumberEmails");
            this._NumberEmails.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this._NumberEmails.Name = "_NumberEmails";
            // 
            // _NumberEmailsLabel
            // 
            resources.ApplyResources(this._NumberEmailsLabel, "_NumberEmailsLabel");
            this._NumberEmailsLabel.Name = "_NumberEmailsLabel";
            // 
            // ManagementForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._AutomaticDeletionOldEmailsGroupBox);
            this.Controls.Add(this._GroupBoxDelegation);
            this.Controls.Add(this._EmailAccountsDepartmentsGroupBox);
            this.Controls.Add(this._OutboxCheckInterval);
            this.Controls.Add(this._LabelOutboxInterval);
            this.Controls.Add(this._InboxCheckInterval);
            this.Controls.Add(this._LabelInboundCheck);
            this.Controls.Add(this._MessagesAtOnce);
            this.Controls.Add(this._LabelMessAtOnce);
            this.Controls.Add(this._DenySendToTheAddressJalmeZoCheckBox);
            this.Controls.Add(this._DoNotSendReadReportCheckBox);
            this.Name = "ManagementForm";
            ((System.ComponentModel.ISupportInitialize)(this._MessagesAtOnce)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._InboxCheckInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._OutboxCheckInterval)).EndInit();
            this._EmailAccountsDepartmentsGroupBox.ResumeLayout(false);
            this._EmailAccountsDepartmentsGroupBox.PerformLayout();
            this._GroupBoxDelegation.ResumeLayout(false);
            this._GroupBoxDelegation.PerformLayout();
            this._AutomaticDeletionOldEmailsGroupBox.ResumeLayout(false);
            this._AutomaticDeletionOldEmailsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumberEmails)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox _DoNotSendReadReportCheckBox;
        private System.Windows.Forms.CheckBox _DenySendToTheAddressJalmeZoCheckBox;
        private System.Windows.Forms.Label _LabelMessAtOnce;
        private System.Windows.Forms.NumericUpDown _MessagesAtOnce;
        private System.Windows.Forms.Label _LabelInboundCheck;
        private System.Windows.Forms.NumericUpDown _InboxCheckInterval;
        private System.Windows.Forms.NumericUpDown _OutboxCheckInterval;
        private System.Windows.Forms.Label _LabelOutboxInterval;
        private System.Windows.Forms.GroupBox _EmailAccountsDepartmentsGroupBox;
        private System.Windows.Forms.CheckBox _SwitchOnOffCheckBox;
        private System.Windows.Forms.GroupBox _GroupBoxDelegation;
        private System.Windows.Forms.CheckBox _CheckBoxEmailWithDutyTransferAddressForAllUsers;
        private System.Windows.Forms.Label _LabelDutyTransfEmailDescr;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserGroupControl.UserGroupEditControl _DutyTransferDirectEmailUserGroupControl;
        private System.Windows.Forms.GroupBox _AutomaticDeletionOldEmailsGroupBox;
        private System.Windows.Forms.Label _InfoLabel;
        private System.Windows.Forms.NumericUpDown _NumberEmails;
        private System.Windows.Forms.Label _NumberEmailsLabel;
    }
}
