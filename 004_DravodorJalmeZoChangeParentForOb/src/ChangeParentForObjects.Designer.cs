namespace Dravodor.JalmeZo.ChangeParentForObjects.Plugin
{
    partial class ChangeParentForObjects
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeParentForObjects));
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.ProgressString = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ProgressBar
            // 
            resources.ApplyResources(this.ProgressBar, "ProgressBar");
            this.ProgressBar.Name = "ProgressBar";
            // 
            // ProgressString
            // 
            resources.ApplyResources(this.ProgressString, "ProgressString");
            this.ProgressString.Name = "ProgressString";
            // 
            // ChangeParentForObjects
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.ProgressString);
            this.Controls.Add(this.ProgressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ChangeParentForObjects";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.ProgressBar ProgressBar;
        public System.Windows.Forms.Label ProgressString;


    }
}
