using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

namespace Dravodor.JalmeZo.EDMS.Plugins.Controllable.TasksOnControl
{
    partial class TaskControlFolderForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskControlFolderForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._LabelShowClosedTasks = new System.Windows.Forms.Label();
            this._LabelUsers = new System.Windows.Forms.Label();
            this._UsersControl = new ObjectReferenceMultiValueEditorControl();
            this._NumericUpDownDays = new System.Windows.Forms.NumericUpDown();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDownDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this._ErrorProvider.SetError(this.pictureBox1, resources.GetString("pictureBox1.Error"));
            this._ErrorProvider.SetIconAlignment(this.pictureBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.pictureBox1, ((int)(resources.GetObject("pictureBox1.IconPadding"))));
            this.pictureBox1.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Properties.Resources.folder_tasks_control;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._ErrorProvider.SetError(this._LabelMain, resources.GetString("_LabelMain.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelMain, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelMain.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelMain, ((int)(resources.GetObject("_LabelMain.IconPadding"))));
            this._LabelMain.Name = "_LabelMain";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._ErrorProvider.SetError(this._LabelDescr, resources.GetString("_LabelDescr.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelDescr, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelDescr.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelDescr, ((int)(resources.GetObject("_LabelDescr.IconPadding"))));
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _LabelShowClosedTasks
            // 
            resources.ApplyResources(this._LabelShowClosedTasks, "_LabelShowClosedTasks");
            this._ErrorProvider.SetError(this._LabelShowClosedTasks, resources.GetString("_LabelShowClosedTasks.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelShowClosedTasks, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelShowClosedTasks.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelShowClosedTasks, ((int)(resources.GetObject("_LabelShowClosedTasks.IconPadding"))));
            this._LabelShowClosedTasks.Name = "_LabelShowClosedTasks";
            // 
            // _LabelUsers
            // 
            resources.ApplyResources(this._LabelUsers, "_LabelUsers");
            this._ErrorProvider.SetError(this._LabelUsers, resources.GetString("_LabelUsers.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelUsers, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelUsers.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelUsers, ((int)(resources.GetObject("_LabelUsers.IconPadding"))));
            this._LabelUsers.Name = "_LabelUsers";
            // 
            // _UsersControl
            // 
            resources.ApplyResources(this._UsersControl, "_UsersControl");
            this._UsersControl.DisplayAttributeTag = null;
            this._ErrorProvider.SetError(this._UsersControl, resources.GetString("_UsersControl.Error"));
            this._ErrorProvider.SetIconAlignment(this._UsersControl, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_UsersControl.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._UsersControl, ((int)(resources.GetObject("_UsersControl.IconPadding"))));
            this._UsersControl.Name = "_UsersControl";
            this._UsersControl.ReadOnly = false;
            this._UsersControl.RecursiveDictionaryQuery = false;
            // 
            // _NumericUpDownDays
            // 
            resources.ApplyResources(this._NumericUpDownDays, "_NumericUpDownDays");
            this._ErrorProvider.SetError(this._NumericUpDownDays, resources.GetString("_NumericUpDownDays.Error"));
            this._ErrorProvider.SetIconAlignment(this._NumericUpDownDays, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_NumericUpDownDays.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._NumericUpDownDays, ((int)(resources.GetObject("_NumericUpDownDays.IconPadding"))));
            this._NumericUpDownDays.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this._NumericUpDownDays.Name = "_NumericUpDownDays";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // TaskControlFolderForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._NumericUpDownDays);
            this.Controls.Add(this._UsersControl);
            this.Controls.Add(this._LabelUsers);
            this.Controls.Add(this._LabelShowClosedTasks);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this.pictureBox1);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "TaskControlFolderForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDownDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.Label _LabelShowClosedTasks;
        private System.Windows.Forms.Label _LabelUsers;
        private ObjectReferenceMultiValueEditorControl _UsersControl;
        private System.Windows.Forms.NumericUpDown _NumericUpDownDays;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
    }
}
