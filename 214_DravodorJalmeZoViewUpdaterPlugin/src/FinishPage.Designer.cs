namespace Dravodor.JalmeZo.ViewUpdater.Plugin.Wizard.Pages
{
    partial class FinishPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishPage));
            this._CheckBox_Again = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _CheckBox_Again
            // 
            this._CheckBox_Again.AccessibleDescription = null;
            this._CheckBox_Again.AccessibleName = null;
            resources.ApplyResources(this._CheckBox_Again, "_CheckBox_Again");
            this._CheckBox_Again.BackgroundImage = null;
            this._CheckBox_Again.Font = null;
            this._CheckBox_Again.Name = "_CheckBox_Again";
            this._CheckBox_Again.UseVisualStyleBackColor = true;
            // 
            // FinishPage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this._CheckBox_Again);
            this.Finished = true;
            this.Font = null;
            this.Name = "FinishPage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Interior;
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.FinishPage_ValidatePage);
            this.Controls.SetChildIndex(this._CheckBox_Again, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox _CheckBox_Again;
    }
}
