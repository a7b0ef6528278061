/*
 * Shows a dialog with four checkboxes for blocked folder commands and a user-group editor, and
 * presets the boxes from an integer bitmask. The constructor builds the controls first, binds the
 * group editor to the folder holder and a fixed group object, then tests one flag per box. The OK
 * and Cancel buttons carry DialogResult values and are the form's Accept and Cancel buttons, so
 * Enter and Escape close the dialog with those results.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserGroupControl;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder
{
    public class AccessToCommandsForm : Form
    {
        private IObjectHolder _FolderHolder;
        public AccessToCommandsForm(IObjectHolder folderHolder, int accessValue)
        {
            // Must run first: every control field is created here, and the lines below would hit
            // null fields without it.
            this.InitializeComponent();
            _FolderHolder = folderHolder;

            // Binds the group editor to the folder and to the object that holds the
            // blocked-commands group.
            _AccessToCommandsGroupEditControl.Initialize(_FolderHolder, Objects.AccessToBlockedCommandsGroupOID);

            // A zero or negative value skips every test, so all four boxes stay unchecked.
            if (accessValue > 0)
            {
                int mask = accessValue;

                // Each test checks one bit on its own, so any mix of flags can be set. For
                // example, a value holding BlockedDeletingDocuments and BlockedCreatingSubfolders
                // checks exactly those two boxes.
                if ((accessValue & (int)AccessToCommandsEnum.BlockedDeletingDocuments) != 0)
                {
                    this._BlockedDeletingDocumentsCheckBox.Checked = true;
                }

                // The BlockedDeletingFolder flag drives the delete-subfolders box.
                if ((mask & (int)AccessToCommandsEnum.BlockedDeletingFolder) != 0)
                {
                    this._BlockedDeletingSubfoldersCheckBox.Checked = true;
                }

                if ((mask & (int)AccessToCommandsEnum.BlockedCreatingDocuments) != 0)
                {
                    this._BlockedCreatingDocumentsCheckBox.Checked = true;
                }

                if ((mask & (int)AccessToCommandsEnum.BlockedCreatingSubfolders) != 0)
                {
                    this._BlockedCreatingSubfoldersCheckBox.Checked = true;
                }
            }
            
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccessToCommandsForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this._DescriptionLabel = new System.Windows.Forms.Label();
            this._BlockedDeletingDocumentsCheckBox = new System.Windows.Forms.CheckBox();
            this._BlockedDeletingSubfoldersCheckBox = new System.Windows.Forms.CheckBox();
            this._BlockedCreatingSubfoldersCheckBox = new System.Windows.Forms.CheckBox();
            this._BlockedCreatingDocumentsCheckBox = new System.Windows.Forms.CheckBox();
            this._AccessToCommandsGroupEditControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserGroupControl.UserGroupEditControl();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _DescriptionLabel
            // 
            resources.ApplyResources(this._DescriptionLabel, "_DescriptionLabel");
            this._DescriptionLabel.Name = "_DescriptionLabel";
            // 
            // _BlockedDeletingDocumentsCheckBox
            // 
            resources.ApplyResources(this._BlockedDeletingDocumentsCheckBox, "_BlockedDeletingDocumentsCheckBox");
            this._BlockedDeletingDocumentsCheckBox.Name = "_BlockedDeletingDocumentsCheckBox";
            this._BlockedDeletingDocumentsCheckBox.UseVisualStyleBackColor = true;
            // 
            // _BlockedDeletingSubfoldersCheckBox
            // 
            resources.ApplyResources(this._BlockedDeletingSubfoldersCheckBox, "_BlockedDeletingSubfoldersCheckBox");
            this._BlockedDeletingSubfoldersCheckBox.Name = "_BlockedDeletingSubfoldersCheckBox";
            this._BlockedDeletingSubfoldersCheckBox.UseVisualStyleBackColor = true;
            // 
            // _BlockedCreatingSubfoldersCheckBox
            // 
            resources.ApplyResources(this._BlockedCreatingSubfoldersCheckBox, "_BlockedCreatingSubfoldersCheckBox");
            this._BlockedCreatingSubfoldersCheckBox.Name = "_BlockedCreatingSubfoldersCheckBox";
            this._BlockedCreatingSubfoldersCheckBox.UseVisualStyleBackColor = true;
            // 
            // _BlockedCreatingDocumentsCheckBox
            // 
            resources.ApplyResources(this._BlockedCreatingDocumentsCheckBox, "_BlockedCreatingDocumentsCheckBox");
            this._BlockedCreatingDocumentsCheckBox.Name = "_BlockedCreatingDocumentsCheckBox";
            this._BlockedCreatingDocumentsCheckBox.UseVisualStyleBackColor = true;
            // 
            // _AccessToCommandsGroupEditControl
            // 
            resources.ApplyResources(this._AccessToCommandsGroupEditControl, "_AccessToCommandsGroupEditControl");
            this._AccessToCommandsGroupEditControl.Name = "_AccessToCommandsGroupEditControl";
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // AccessToCommandsForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._AccessToCommandsGroupEditControl);
            this.Controls.Add(this._BlockedCreatingDocumentsCheckBox);
            this.Controls.Add(this._BlockedCreatingSubfoldersCheckBox);
            this.Controls.Add(this._BlockedDeletingSubfoldersCheckBox);
            this.Controls.Add(this._BlockedDeletingDocumentsCheckBox);
            this.Controls.Add(this._DescriptionLabel);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AccessToCommandsForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region My.Designer
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _DescriptionLabel;
        /// <summary>
        /// Public, so code outside the form can read which boxes are checked.
        /// </summary>
        public System.Windows.Forms.CheckBox _BlockedDeletingDocumentsCheckBox;
        public System.Windows.Forms.CheckBox _BlockedDeletingSubfoldersCheckBox;
        public System.Windows.Forms.CheckBox _BlockedCreatingSubfoldersCheckBox;
        public System.Windows.Forms.CheckBox _BlockedCreatingDocumentsCheckBox;
        private UserGroupEditControl _AccessToCommandsGroupEditControl;
        private Button _CancelButton;
        private Button _OKButton;
        private System.ComponentModel.IContainer components;
        #endregion My.Designer
    }
}
