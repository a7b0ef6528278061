using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
namespace Dravodor.JalmeZo.EDMS.Plugins.GlobalSettings
{
    partial class TasksSettingsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(TasksSettingsControl));
            this._CloseCardCheckBox = new System.Windows.Forms.CheckBox();
            this._TasksGroupBox = new System.Windows.Forms.GroupBox();
            this._ApplyAllButton = new System.Windows.Forms.Button();
            this._EmailNotificationsGroupBox = new System.Windows.Forms.GroupBox();
            this._EmailTextBox = new System.Windows.Forms.TextBox();
            this._InfoLabel = new System.Windows.Forms.Label();
            this._GroupBoxTasksRedirect = new System.Windows.Forms.GroupBox();
            this._LabelEmployeeForTaskRedirect = new System.Windows.Forms.Label();
            this._RedirectTasksToUserControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._CheckBoxTaskRedirectActive = new System.Windows.Forms.CheckBox();
            this._TasksGroupBox.SuspendLayout();
            this._EmailNotificationsGroupBox.SuspendLayout();
            this._GroupBoxTasksRedirect.SuspendLayout();
            this.SuspendLayout();
            // 
            // _CloseCardCheckBox
            // 
            componentResourceManager.ApplyResources(this._CloseCardCheckBox, "_CloseCardCheckBox");
            this._CloseCardCheckBox.Name = "_CloseCardCheckBox";
            this._CloseCardCheckBox.UseVisualStyleBackColor = true;
            this._CloseCardCheckBox.CheckedChanged += new System.EventHandler(this._CloseCardCheckBox_CheckedChanged);
            // 
            // _TasksGroupBox
            // 
            componentResourceManager.ApplyResources(this._TasksGroupBox, "_TasksGroupBox");
            this._TasksGroupBox.Controls.Add(this._ApplyAllButton);
            this._TasksGroupBox.Controls.Add(this._CloseCardCheckBox);
            this._TasksGroupBox.Name = "_TasksGroupBox";
            this._TasksGroupBox.TabStop = false;
            // 
            // _ApplyAllButton
            // 
            componentResourceManager.ApplyResources(this._ApplyAllButton, "_ApplyAllButton");
            this._ApplyAllButton.Name = "_ApplyAllButton";
            this._ApplyAllButton.UseVisualStyleBackColor = true;
            this._ApplyAllButton.Click += new System.EventHandler(this._ApplyAllButton_Click);
            // 
            // _EmailNotificationsGroupBox
            // 
            componentResourceManager.ApplyResources(this._EmailNotificationsGroupBox, "_EmailNotificationsGroupBox");
            this._EmailNotificationsGroupBox.Controls.Add(this._EmailTextBox);
            this._EmailNotificationsGroupBox.Controls.Add(this._InfoLabel);
            this._EmailNotificationsGroupBox.Name = "_EmailNotificationsGroupBox";
            this._EmailNotificationsGroupBox.TabStop = false;
            // 
            // _EmailTextBox
            // 
            componentResourceManager.ApplyResources(this._EmailTextBox, "_EmailTextBox");
            this._EmailTextBox.Name = "_EmailTextBox";
            this._EmailTextBox.TextChanged += new System.EventHandler(this._EmailTextBox_TextChanged);
            // 
            // _InfoLabel
            // 
            componentResourceManager.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // _GroupBoxTasksRedirect
            // 
            componentResourceManager.ApplyResources(this._GroupBoxTasksRedirect, "_GroupBoxTasksRedirect");
            this._GroupBoxTasksRedirect.Controls.Add(this._LabelEmployeeForTaskRedirect);
            this._GroupBoxTasksRedirect.Controls.Add(this._RedirectTasksToUserControl);
            this._GroupBoxTasksRedirect.Controls.Add(this._CheckBoxTaskRedirectActive);
            this._GroupBoxTasksRedirect.Name = "_GroupBoxTasksRedirect";
            this._GroupBoxTasksRedirect.TabStop = false;
            // 
            // _LabelEmployeeForTaskRedirect
            // 
            componentResourceManager.ApplyResources(this._LabelEmployeeForTaskRedirect, "_LabelEmployeeForTaskRedirect");
            this._LabelEmployeeForTaskRedirect.Name = "_LabelEmployeeForTaskRedirect";
            // 
            // _RedirectTasksToUserControl
            // 
            componentResourceManager.ApplyResources(this._RedirectTasksToUserControl, "_RedirectTasksToUserControl");
            this._RedirectTasksToUserControl.Autocomplete = false;
            this._RedirectTasksToUserControl.ButtonImageCreate = ((System.Drawing.Image)(componentResourceManager.GetObject("_RedirectTasksToUserControl.ButtonImageCreate")));
            this._RedirectTasksToUserControl.ButtonImageEdit = ((System.Drawing.Image)(componentResourceManager.GetObject("_RedirectTasksToUserControl.ButtonImageEdit")));
            this._RedirectTasksToUserControl.ButtonImageOpen = ((System.Drawing.Image)(componentResourceManager.GetObject("_RedirectTasksToUserControl.ButtonImageOpen")));
            this._RedirectTasksToUserControl.ContentsRestriction = null;
            this._RedirectTasksToUserControl.DisableAutoselect = false;
            this._RedirectTasksToUserControl.DisplayAttributeTag = null;
            this._RedirectTasksToUserControl.FormManager = null;
            this._RedirectTasksToUserControl.Name = "_RedirectTasksToUserControl";
            this._RedirectTasksToUserControl.ReadOnly = false;
            this._RedirectTasksToUserControl.RecursiveDictionaryQuery = false;
            this._RedirectTasksToUserControl.SelectButtonOnly = false;
            this._RedirectTasksToUserControl.SelectIfContentMatched = false;
            // 
            // _CheckBoxTaskRedirectActive
            // 
            componentResourceManager.ApplyResources(this._CheckBoxTaskRedirectActive, "_CheckBoxTaskRedirectActive");
            this._CheckBoxTaskRedirectActive.Name = "_CheckBoxTaskRedirectActive";
            this._CheckBoxTaskRedirectActive.UseVisualStyleBackColor = true;
            // 
            // TasksSettingsControl
            // 
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxTasksRedirect);
            this.Controls.Add(this._EmailNotificationsGroupBox);
            this.Controls.Add(this._TasksGroupBox);
            this.Name = "TasksSettingsControl";
            this._TasksGroupBox.ResumeLayout(false);
            this._TasksGroupBox.PerformLayout();
            this._EmailNotificationsGroupBox.ResumeLayout(false);
            this._EmailNotificationsGroupBox.PerformLayout();
            this._GroupBoxTasksRedirect.ResumeLayout(false);
            this._GroupBoxTasksRedirect.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox _CloseCardCheckBox;
        private System.Windows.Forms.GroupBox _TasksGroupBox;
        private System.Windows.Forms.Button _ApplyAllButton;
        private System.Windows.Forms.GroupBox _EmailNotificationsGroupBox;
        private System.Windows.Forms.Label _InfoLabel;
        private System.Windows.Forms.TextBox _EmailTextBox;
        private System.Windows.Forms.GroupBox _GroupBoxTasksRedirect;
        private System.Windows.Forms.CheckBox _CheckBoxTaskRedirectActive;
        private ObjectReferenceValueEditorControl _RedirectTasksToUserControl;
        private System.Windows.Forms.Label _LabelEmployeeForTaskRedirect;
    }
}
