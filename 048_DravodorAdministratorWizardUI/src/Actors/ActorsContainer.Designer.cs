namespace Dravodor.AdministratorWizard.UI.Actors
{
    partial class ActorsContainer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Dispose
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
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this._ToolStrip = new System.Windows.Forms.ToolStrip();
            this._ActorsListEx = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsListEx();
            this._AddActorToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._EditActorToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._DeleteActorToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ToolStrip
            // 
            this._ToolStrip.AutoSize = false;
            this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._ToolStrip.ImageScalingSize = new System.Drawing.Size(48, 48);
            this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._AddActorToolStripButton,
            this._EditActorToolStripButton,
            this._DeleteActorToolStripButton});
            this._ToolStrip.Location = new System.Drawing.Point(0, 0);
            this._ToolStrip.Name = "_ToolStrip";
            this._ToolStrip.Size = new System.Drawing.Size(575, 50);
            this._ToolStrip.TabIndex = 0;
            this._ToolStrip.Text = "toolStrip1";
            // 
            // _ActorsListEx
            // 
            this._ActorsListEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ActorsListEx.Location = new System.Drawing.Point(0, 50);
            this._ActorsListEx.Name = "_ActorsListEx";
            this._ActorsListEx.ShowDisabledUsers = false;
            this._ActorsListEx.Size = new System.Drawing.Size(575, 387);
            this._ActorsListEx.TabIndex = 1;
            // 
            // _AddActorToolStripButton
            // 
            this._AddActorToolStripButton.Image = global::Dravodor.AdministratorWizard.UI.Properties.Resources.user1_add;
            this._AddActorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._AddActorToolStripButton.Name = "_AddActorToolStripButton";
            this._AddActorToolStripButton.Size = new System.Drawing.Size(111, 47);
            this._AddActorToolStripButton.Text = "Add actor";
            this._AddActorToolStripButton.Click += new System.EventHandler(this._AddActorToolStripButton_Click);
            // 
            // _EditActorToolStripButton
            // 
            this._EditActorToolStripButton.Image = global::Dravodor.AdministratorWizard.UI.Properties.Resources.user1_edit;
            this._EditActorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._EditActorToolStripButton.Name = "_EditActorToolStripButton";
            this._EditActorToolStripButton.Size = new System.Drawing.Size(109, 47);
            this._EditActorToolStripButton.Text = "Edit actor";
            this._EditActorToolStripButton.Click += new System.EventHandler(this._EditActorToolStripButton_Click);
            // 
            // _DeleteActorToolStripButton
            // 
            this._DeleteActorToolStripButton.Image = global::Dravodor.AdministratorWizard.UI.Properties.Resources.user1_delete;
            this._DeleteActorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._DeleteActorToolStripButton.Name = "_DeleteActorToolStripButton";
            this._DeleteActorToolStripButton.Size = new System.Drawing.Size(122, 47);
            this._DeleteActorToolStripButton.Text = "Delete actor";
            this._DeleteActorToolStripButton.Click += new System.EventHandler(this._DeleteActorToolStripButton_Click);
            // 
            // ActorsContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ActorsListEx);
            this.Controls.Add(this._ToolStrip);
            this.Name = "ActorsContainer";
            this.Size = new System.Drawing.Size(575, 437);
            this._ToolStrip.ResumeLayout(false);
            this._ToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolStrip _ToolStrip;
        private System.Windows.Forms.ToolStripButton _AddActorToolStripButton;
        private System.Windows.Forms.ToolStripButton _EditActorToolStripButton;
        private System.Windows.Forms.ToolStripButton _DeleteActorToolStripButton;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsListEx _ActorsListEx;


    }
}
