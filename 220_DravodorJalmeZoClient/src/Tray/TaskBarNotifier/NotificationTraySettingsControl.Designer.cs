using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Client.Tray.TaskBarNotifier
{
    public class NotificationTraySettingsControl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox _CheckBoxStartWithWindows;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox _GroupBoxStartSettings;
        private System.Windows.Forms.GroupBox _GroupBoxNotifySettings;
        private System.Windows.Forms.CheckBox _CheckBoxSoundNotification;
        private System.Windows.Forms.Button _ButtonSelectFile;
        private System.Windows.Forms.TextBox _TextBoxFilePath;
        private System.Windows.Forms.CheckBox _CheckBoxCloseNotifierWithClient;
        private System.Windows.Forms.Label _LabelWarningDisabledAutoRun;
        private System.Windows.Forms.PictureBox _PictureBoxMessage;
        private System.Windows.Forms.Label _LabelTimeToShow;
        private System.Windows.Forms.NumericUpDown _NumericUpDown;
        private System.Windows.Forms.GroupBox _GroupBoxNotificationRepeatSettings;
        private System.Windows.Forms.Label _LabelRepeatTime;
        private System.Windows.Forms.NumericUpDown _NumericUpDownRepeatTime;
        private System.Windows.Forms.CheckBox _CheckBoxRepeatNotifications;

        public NotificationTraySettingsControl()
            : base()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationTraySettingsControl));
            this._CheckBoxStartWithWindows = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this._GroupBoxStartSettings = new System.Windows.Forms.GroupBox();
            this._CheckBoxCloseNotifierWithClient = new System.Windows.Forms.CheckBox();
            this._GroupBoxNotifySettings = new System.Windows.Forms.GroupBox();
            this._NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._LabelTimeToShow = new System.Windows.Forms.Label();
            this._CheckBoxSoundNotification = new System.Windows.Forms.CheckBox();
            this._ButtonSelectFile = new System.Windows.Forms.Button();
            this._TextBoxFilePath = new System.Windows.Forms.TextBox();
            this._LabelWarningDisabledAutoRun = new System.Windows.Forms.Label();
            this._PictureBoxMessage = new System.Windows.Forms.PictureBox();
            this._GroupBoxNotificationRepeatSettings = new System.Windows.Forms.GroupBox();
            this._LabelRepeatTime = new System.Windows.Forms.Label();
            this._NumericUpDownRepeatTime = new System.Windows.Forms.NumericUpDown();
            this._CheckBoxRepeatNotifications = new System.Windows.Forms.CheckBox();
            this._GroupBoxStartSettings.SuspendLayout();
            this._GroupBoxNotifySettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxMessage)).BeginInit();
            this._GroupBoxNotificationRepeatSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDownRepeatTime)).BeginInit();
            this.SuspendLayout();
            // 
            // _CheckBoxStartWithWindows
            // 
            resources.ApplyResources(this._CheckBoxStartWithWindows, "_CheckBoxStartWithWindows");
            this._CheckBoxStartWithWindows.Name = "_CheckBoxStartWithWindows";
            this._CheckBoxStartWithWindows.UseVisualStyleBackColor = true;
            this._CheckBoxStartWithWindows.CheckedChanged += new System.EventHandler(this._CheckBoxStartWithWindows_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _GroupBoxStartSettings
            // 
            resources.ApplyResources(this._GroupBoxStartSettings, "_GroupBoxStartSettings");
            this._GroupBoxStartSettings.Controls.Add(this._CheckBoxCloseNotifierWithClient);
            this._GroupBoxStartSettings.Controls.Add(this._CheckBoxStartWithWindows);
            this._GroupBoxStartSettings.Name = "_GroupBoxStartSettings";
            this._GroupBoxStartSettings.TabStop = false;
            // 
            // _CheckBoxCloseNotifierWithClient
            // 
            resources.ApplyResources(this._CheckBoxCloseNotifierWithClient, "_CheckBoxCloseNotifierWithClient");
            this._CheckBoxCloseNotifierWithClient.Name = "_CheckBoxCloseNotifierWithClient";
            this._CheckBoxCloseNotifierWithClient.UseVisualStyleBackColor = true;
            this._CheckBoxCloseNotifierWithClient.CheckedChanged += new System.EventHandler(this._CheckBoxCloseNotifierWithClient_CheckedChanged);
            // 
            // _GroupBoxNotifySettings
            // 
            resources.ApplyResources(this._GroupBoxNotifySettings, "_GroupBoxNotifySettings");
            this._GroupBoxNotifySettings.Controls.Add(this._NumericUpDown);
            this._GroupBoxNotifySettings.Controls.Add(this._LabelTimeToShow);
            this._GroupBoxNotifySettings.Controls.Add(this._CheckBoxSoundNotification);
            this._GroupBoxNotifySettings.Controls.Add(this._ButtonSelectFile);
            this._GroupBoxNotifySettings.Controls.Add(this._TextBoxFilePath);
            this._GroupBoxNotifySettings.Controls.Add(this.label1);
            this._GroupBoxNotifySettings.Name = "_GroupBoxNotifySettings";
            this._GroupBoxNotifySettings.TabStop = false;
            // 
            // _NumericUpDown
            // 
            resources.ApplyResources(this._NumericUpDown, "_NumericUpDown");
            this._NumericUpDown.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this._NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._NumericUpDown.Name = "_NumericUpDown";
            this._NumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._NumericUpDown.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            this._NumericUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDown1_KeyPress);
            // 
            // _LabelTimeToShow
            // 
            resources.ApplyResources(this._LabelTimeToShow, "_LabelTimeToShow");
            this._LabelTimeToShow.Name = "_LabelTimeToShow";
            // 
            // _CheckBoxSoundNotification
            // 
            resources.ApplyResources(this._CheckBoxSoundNotification, "_CheckBoxSoundNotification");
            this._CheckBoxSoundNotification.Name = "_CheckBoxSoundNotification";
            this._CheckBoxSoundNotification.UseVisualStyleBackColor = true;
            this._CheckBoxSoundNotification.CheckedChanged += new System.EventHandler(this._CheckBoxSoundNotification_CheckedChanged);
            this._CheckBoxSoundNotification.CheckStateChanged += new System.EventHandler(this._CheckBoxSoundNotification_CheckStateChanged);
            // 
            // _ButtonSelectFile
            // 
            resources.ApplyResources(this._ButtonSelectFile, "_ButtonSelectFile");
            this._ButtonSelectFile.Name = "_ButtonSelectFile";
            this._ButtonSelectFile.UseVisualStyleBackColor = true;
            this._ButtonSelectFile.Click += new System.EventHandler(this._ButtonSelectFile_Click);
            // 
            // _TextBoxFilePath
            // 
            resources.ApplyResources(this._TextBoxFilePath, "_TextBoxFilePath");
            this._TextBoxFilePath.Name = "_TextBoxFilePath";
            this._TextBoxFilePath.TextChanged += new System.EventHandler(this._TextBoxFilePath_TextChanged);
            // 
            // _LabelWarningDisabledAutoRun
            // 
            resources.ApplyResources(this._LabelWarningDisabledAutoRun, "_LabelWarningDisabledAutoRun");
            this._LabelWarningDisabledAutoRun.Name = "_LabelWarningDisabledAutoRun";
            // 
            // _PictureBoxMessage
            // 
            this._PictureBoxMessage.Image = Resources.message_information;
            resources.ApplyResources(this._PictureBoxMessage, "_PictureBoxMessage");
            this._PictureBoxMessage.Name = "_PictureBoxMessage";
            this._PictureBoxMessage.TabStop = false;
            // 
            // _GroupBoxNotificationRepeatSettings
            // 
            resources.ApplyResources(this._GroupBoxNotificationRepeatSettings, "_GroupBoxNotificationRepeatSettings");
            this._GroupBoxNotificationRepeatSettings.Controls.Add(this._LabelRepeatTime);
            this._GroupBoxNotificationRepeatSettings.Controls.Add(this._NumericUpDownRepeatTime);
            this._GroupBoxNotificationRepeatSettings.Controls.Add(this._CheckBoxRepeatNotifications);
            this._GroupBoxNotificationRepeatSettings.Name = "_GroupBoxNotificationRepeatSettings";
            this._GroupBoxNotificationRepeatSettings.TabStop = false;
            // 
            // _LabelRepeatTime
            // 
            resources.ApplyResources(this._LabelRepeatTime, "_LabelRepeatTime");
            this._LabelRepeatTime.Name = "_LabelRepeatTime";
            // 
            // _NumericUpDownRepeatTime
            // 
            resources.ApplyResources(this._NumericUpDownRepeatTime, "_NumericUpDownRepeatTime");
            this._NumericUpDownRepeatTime.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this._NumericUpDownRepeatTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._NumericUpDownRepeatTime.Name = "_NumericUpDownRepeatTime";
            this._NumericUpDownRepeatTime.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._NumericUpDownRepeatTime.ValueChanged += new System.EventHandler(this._NumericUpDownRepeatTime_ValueChanged);
            this._NumericUpDownRepeatTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._NumericUpDownRepeatTime_KeyPress);
            // 
            // _CheckBoxRepeatNotifications
            // 
            resources.ApplyResources(this._CheckBoxRepeatNotifications, "_CheckBoxRepeatNotifications");
            this._CheckBoxRepeatNotifications.Name = "_CheckBoxRepeatNotifications";
            this._CheckBoxRepeatNotifications.UseVisualStyleBackColor = true;
            this._CheckBoxRepeatNotifications.CheckedChanged += new System.EventHandler(this._CheckBoxRepeatNotifications_CheckedChanged);
            // 
            // NotificationTraySettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxNotificationRepeatSettings);
            this.Controls.Add(this._PictureBoxMessage);
            this.Controls.Add(this._LabelWarningDisabledAutoRun);
            this.Controls.Add(this._GroupBoxNotifySettings);
            this.Controls.Add(this._GroupBoxStartSettings);
            this.Name = "NotificationTraySettingsControl";
            this._GroupBoxStartSettings.ResumeLayout(false);
            this._GroupBoxStartSettings.PerformLayout();
            this._GroupBoxNotifySettings.ResumeLayout(false);
            this._GroupBoxNotifySettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxMessage)).EndInit();
            this._GroupBoxNotificationRepeatSettings.ResumeLayout(false);
            this._GroupBoxNotificationRepeatSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDownRepeatTime)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private void _ButtonSelectFile_Click(object sender, EventArgs e)
        {
            using (var result = new OpenFileDialog())
            {
                result.Multiselect = false;
                result.Filter = "Wave files|*.wav";

                if (result.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                string fileName = result.FileName;
                this._TextBoxFilePath.Text = fileName;
            }
        }

        private void _CheckBoxSoundNotification_CheckStateChanged(object sender, EventArgs e)
        {
            this._TextBoxFilePath.Enabled = this._ButtonSelectFile.Enabled = this._CheckBoxSoundNotification.Checked;

            this._FireOnValueChanged();
        }

        public decimal TimeToShowNotificationWindow
        {
            get
            {
                return this._NumericUpDown.Value;
            }
            set
            {
                this._NumericUpDown.Value = value;
            }
        }

        public decimal TimeToRepeatNotification
        {
            get
            {
                return this._NumericUpDownRepeatTime.Value;
            }
            set
            {
                this._NumericUpDownRepeatTime.Value = value;
            }
        }

        public string FilePath
        {
            get
            {
                return this._TextBoxFilePath.Text;
            }
            set
            {
                this._TextBoxFilePath.Text = value;
            }
        }

        public Boolean NotificationWithSound
        {
            get
            {
                return this._CheckBoxSoundNotification.Checked;
            }
            set
            {
                this._CheckBoxSoundNotification.Checked = value;
            }
        }

        public Boolean RepeatNotification
        {
            get
            {
                return this._CheckBoxRepeatNotifications.Checked;
            }
            set
            {
                this._NumericUpDownRepeatTime.Enabled = this._CheckBoxRepeatNotifications.Checked = value;
            }
        }
        public Boolean StartWithWindows
        {
            get
            {
                return this._CheckBoxStartWithWindows.Checked;
            }
            set
            {
                this._CheckBoxStartWithWindows.Checked = value;
            }
        }

        public Boolean CloseNotifierWithClient
        {
            get
            {
                return this._CheckBoxCloseNotifierWithClient.Checked;
            }
            set
            {
                this._CheckBoxCloseNotifierWithClient.Checked = value;
            }
        }

        private void _CheckBoxStartWithWindows_CheckedChanged(object sender, EventArgs e)
        {
            this._FireOnValueChanged();
        }

        private void _CheckBoxCloseNotifierWithClient_CheckedChanged(object sender, EventArgs e)
        {
            this._FireOnValueChanged();
        }

        private void _CheckBoxSoundNotification_CheckedChanged(object sender, EventArgs e)
        {
            this._FireOnValueChanged();
        }

        private void _TextBoxFilePath_TextChanged(object sender, EventArgs e)
        {
            this._FireOnValueChanged();
        }

        public event EventHandler OnValueChanged;

        private void _FireOnValueChanged()
        {
            if (this.OnValueChanged != null)
            {
                this.OnValueChanged(this, EventArgs.Empty);
            }
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            this._FireOnValueChanged();
        }

        private void numericUpDown1_KeyPress(object sender, KeyPressEventArgs e)
        {
            this._FireOnValueChanged();
        }

        private void _CheckBoxRepeatNotifications_CheckedChanged(object sender, EventArgs e)
        {
            this._NumericUpDownRepeatTime.Enabled = this._CheckBoxRepeatNotifications.Checked;
            this._FireOnValueChanged();
        }

        private void _NumericUpDownRepeatTime_ValueChanged(object sender, EventArgs e)
        {
            this._FireOnValueChanged();
        }

        private void _NumericUpDownRepeatTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            this._FireOnValueChanged();
        }
    }
}
