/*
 * A dialog for viewing and editing a message's priority, label and requests for delivery and read
 * reports. The constructor loads the caller's values into two drop-down lists and two check boxes,
 * locks all four when the message has already been sent, and picks the check box wording by
 * whether it was opened from the settings. After the dialog closes, the caller reads the choices
 * back through the four read-only properties, which return the controls' current state.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
    /// <summary>
    /// Форма для задания параметров сообщения
    /// </summary>
    public class MessagePropertiesForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkReadedProperty;
        private System.Windows.Forms.CheckBox checkDeliveryProperty;
        private System.Windows.Forms.ComboBox comboPriority;
        private System.Windows.Forms.Label labelPriority;
        private System.Windows.Forms.Button _CanselButton;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.ComboBox comboLabel;
        private System.Windows.Forms.Button _OKButton;

        /// <summary>
        /// Форма для задания параметров сообщения
        /// Создание.
        /// </summary>
        /// <param name="Priority">Текущий приоритет.</param>
        /// <param name="Delivery">Текущий статус запроса отчета о доставке.</param>
        /// <param name="Readed">Текущий статус запроса отчета о прочтении.</param>
        /// <param name="Label">Метка</param>
        /// <param name="isSubmited">Является ли формой отправленного письма</param>
        /// <param name="isCallInSettings">Вызвано ли формой с опциями</param>
        public MessagePropertiesForm(Int32 Priority, Boolean Delivery, Boolean Readed, Int32 Label,bool isSubmited, bool isCallInSettings)
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);

            // For a sent message the values stay visible but cannot be changed.
            checkReadedProperty.Enabled = checkDeliveryProperty.Enabled = comboLabel.Enabled= comboPriority.Enabled= !isSubmited;

            // The integers are used directly as list positions; comboLabel holds four items and
            // comboPriority three, so Label must be 0 to 3 and Priority 0 to 2, since ComboBox
            // throws ArgumentOutOfRangeException for an index below -1 or at or above the item
            // count.
            comboLabel.SelectedIndex = Label;
            comboPriority.SelectedIndex = Priority;
            checkDeliveryProperty.Checked = Delivery;
            checkReadedProperty.Checked = Readed;

            // Settings wording refers to messages in general, while the other wording refers to
            // this one message.
            if (isCallInSettings)
            {
                checkDeliveryProperty.Text = Resource.NotifyOnDeliveryMessagesText;
                checkReadedProperty.Text = Resource.NotifyWhenMessagesAreReadText;
            }
            else
            {
                checkDeliveryProperty.Text = Resource.NotifyOnDeliveryThisMessageText;
                checkReadedProperty.Text = Resource.NotifyWhenThisMessageAreReadText;
            }
        }

        public Int32 Priority
        {
            // Returns the selected position, not the item text, so it uses the same numbering the
            // constructor accepted.
            get { return comboPriority.SelectedIndex; }
        }

        public Int32 Label
        {
            get { return comboLabel.SelectedIndex; }
        }

        public Boolean IsDeliveryReportRequested
        {
            get { return checkDeliveryProperty.Checked; }
        }

        public Boolean IsReadReportRequested
        {
            get { return checkReadedProperty.Checked; }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// OK and Cancel are made the form's AcceptButton and CancelButton, so Enter and Escape
        /// close the dialog with those results; all list items and captions come from the form's
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessagePropertiesForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelMessage = new System.Windows.Forms.Label();
            this.comboLabel = new System.Windows.Forms.ComboBox();
            this.labelPriority = new System.Windows.Forms.Label();
            this.checkReadedProperty = new System.Windows.Forms.CheckBox();
            this.checkDeliveryProperty = new System.Windows.Forms.CheckBox();
            this.comboPriority = new System.Windows.Forms.ComboBox();
            this._CanselButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelMessage);
            this.groupBox1.Controls.Add(this.comboLabel);
            this.groupBox1.Controls.Add(this.labelPriority);
            this.groupBox1.Controls.Add(this.checkReadedProperty);
            this.groupBox1.Controls.Add(this.checkDeliveryProperty);
            this.groupBox1.Controls.Add(this.comboPriority);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelMessage
            // 
            resources.ApplyResources(this.labelMessage, "labelMessage");
            this.labelMessage.Name = "labelMessage";
            // 
            // comboLabel
            // 
            resources.ApplyResources(this.comboLabel, "comboLabel");
            this.comboLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLabel.FormattingEnabled = true;
            this.comboLabel.Items.AddRange(new object[] {
            resources.GetString("comboLabel.Items"),
            resources.GetString("comboLabel.Items1"),
            resources.GetString("comboLabel.Items2"),
            resources.GetString("comboLabel.Items3")});
            this.comboLabel.Name = "comboLabel";
            // 
            // labelPriority
            // 
            resources.ApplyResources(this.labelPriority, "labelPriority");
            this.labelPriority.Name = "labelPriority";
            // 
            // checkReadedProperty
            // 
            resources.ApplyResources(this.checkReadedProperty, "checkReadedProperty");
            this.checkReadedProperty.Name = "checkReadedProperty";
            this.checkReadedProperty.UseVisualStyleBackColor = true;
            // 
            // checkDeliveryProperty
            // 
            resources.ApplyResources(this.checkDeliveryProperty, "checkDeliveryProperty");
            this.checkDeliveryProperty.Name = "checkDeliveryProperty";
            this.checkDeliveryProperty.UseVisualStyleBackColor = true;
            // 
            // comboPriority
            // 
            resources.ApplyResources(this.comboPriority, "comboPriority");
            this.comboPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPriority.FormattingEnabled = true;
            this.comboPriority.Items.AddRange(new object[] {
            resources.GetString("comboPriority.Items"),
            resources.GetString("comboPriority.Items1"),
            resources.GetString("comboPriority.Items2")});
            this.comboPriority.Name = "comboPriority";
            // 
            // _CanselButton
            // 
            resources.ApplyResources(this._CanselButton, "_CanselButton");
            this._CanselButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CanselButton.Name = "_CanselButton";
            this._CanselButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // MessagePropertiesForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CanselButton;
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CanselButton);
            this.Controls.Add(this.groupBox1);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessagePropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
