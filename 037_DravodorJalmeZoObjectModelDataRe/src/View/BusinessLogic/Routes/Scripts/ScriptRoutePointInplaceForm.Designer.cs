namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Scripts
{
    internal partial class ScriptRoutePointInplaceForm
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _StatusLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox _StatusTextBox;
        private System.Windows.Forms.Label label3;
        private ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _ScriptReferenceValueEditorControl;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptRoutePointInplaceForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this._StatusLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._StatusTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this._ScriptReferenceValueEditorControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.script_48x48;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _StatusLabel
            // 
            resources.ApplyResources(this._StatusLabel, "_StatusLabel");
            this._StatusLabel.Name = "_StatusLabel";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._StatusTextBox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _StatusTextBox
            // 
            resources.ApplyResources(this._StatusTextBox, "_StatusTextBox");
            this._StatusTextBox.Name = "_StatusTextBox";
            this._StatusTextBox.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _ScriptReferenceValueEditorControl
            // 
            resources.ApplyResources(this._ScriptReferenceValueEditorControl, "_ScriptReferenceValueEditorControl");
            this._ScriptReferenceValueEditorControl.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_ScriptReferenceValueEditorControl.ButtonImageEdit")));
            this._ScriptReferenceValueEditorControl.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_ScriptReferenceValueEditorControl.ButtonImageOpen")));
            this._ScriptReferenceValueEditorControl.ContentsRestriction = null;
            this._ScriptReferenceValueEditorControl.DisableAutoselect = false;
            this._ScriptReferenceValueEditorControl.DisplayAttributeTag = null;
            this._ScriptReferenceValueEditorControl.FormManager = null;
            this._ScriptReferenceValueEditorControl.MinimumSize = new System.Drawing.Size(0, 21);
            this._ScriptReferenceValueEditorControl.Name = "_ScriptReferenceValueEditorControl";
            this._ScriptReferenceValueEditorControl.ReadOnly = false;
            this._ScriptReferenceValueEditorControl.RecursiveDictionaryQuery = false;
            this._ScriptReferenceValueEditorControl.SelectButtonOnly = false;
            this._ScriptReferenceValueEditorControl.SelectIfContentMatched = false;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // ScriptRoutePointInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._ScriptReferenceValueEditorControl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._StatusLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ScriptRoutePointInplaceForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
