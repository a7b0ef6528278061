namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    partial class DictionaryOneFild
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DictionaryOneFild));
            this.groupBox_DicFields = new System.Windows.Forms.GroupBox();
            this.label_Value = new System.Windows.Forms.Label();
            this.textBox_DisplayName = new Dravodor.JalmeZo.PhysicalPerson.Plugin.TextBoxWithDirtyState();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox_DicFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_DicFields
            // 
            resources.ApplyResources(this.groupBox_DicFields, "groupBox_DicFields");
            this.groupBox_DicFields.Controls.Add(this.label_Value);
            this.groupBox_DicFields.Controls.Add(this.textBox_DisplayName);
            this.groupBox_DicFields.Name = "groupBox_DicFields";
            this.groupBox_DicFields.TabStop = false;
            // 
            // label_Value
            // 
            resources.ApplyResources(this.label_Value, "label_Value");
            this.label_Value.Name = "label_Value";
            // 
            // textBox_DisplayName
            // 
            resources.ApplyResources(this.textBox_DisplayName, "textBox_DisplayName");
            this.textBox_DisplayName.InitializeValue = "";
            this.textBox_DisplayName.Name = "textBox_DisplayName";
            this.textBox_DisplayName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_DisplayName_KeyPress);
            this.textBox_DisplayName.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // DictionaryOneFild
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_DicFields);
            this.Name = "DictionaryOneFild";
            this.groupBox_DicFields.ResumeLayout(false);
            this.groupBox_DicFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_DicFields;
        private TextBoxWithDirtyState textBox_DisplayName;
        private System.Windows.Forms.Label label_Value;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
