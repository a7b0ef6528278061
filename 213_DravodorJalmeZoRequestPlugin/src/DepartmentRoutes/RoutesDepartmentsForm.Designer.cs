using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

namespace Dravodor.JalmeZo.Request.Plugin.DepartmentRoutes
{
    partial class RoutesDepartmentsForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label _Label_Department;
        private ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControl_Department;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutesDepartmentsForm));
            this._Label_Department = new System.Windows.Forms.Label();
            this._ObjectReferenceValueEditorControl_Department = new ObjectReferenceValueEditorControl();
            this._GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBox
            // 
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            // 
            // _TextBox_DisplayName
            // 
            this._TextBox_DisplayName.ReadOnly = true;
            resources.ApplyResources(this._TextBox_DisplayName, "_TextBox_DisplayName");
            // 
            // _Label_Department
            // 
            resources.ApplyResources(this._Label_Department, "_Label_Department");
            this._Label_Department.Name = "_Label_Department";
            // 
            // _ObjectReferenceValueEditorControl_Department
            // 
            this._ObjectReferenceValueEditorControl_Department.AdditionalContentsItemOIDs = null;
            this._ObjectReferenceValueEditorControl_Department.AdditionalItems = new Dravodor.JalmeZo.ObjectModel.Data.ObjectDescriptor[0];
            resources.ApplyResources(this._ObjectReferenceValueEditorControl_Department, "_ObjectReferenceValueEditorControl_Department");
            this._ObjectReferenceValueEditorControl_Department.ContentsRestriction = null;
            this._ObjectReferenceValueEditorControl_Department.MinimumSize = new System.Drawing.Size(0, 21);
            this._ObjectReferenceValueEditorControl_Department.Name = "_ObjectReferenceValueEditorControl_Department";
            this._ObjectReferenceValueEditorControl_Department.UserGroup = ((global::DS.OID)(resources.GetObject("_ObjectReferenceValueEditorControl_Department.UserGroup")));
            // 
            // RoutesDepartmentsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._Label_Department);
            this.Controls.Add(this._ObjectReferenceValueEditorControl_Department);
            this.Name = "RoutesDepartmentsForm";
            this.Controls.SetChildIndex(this._ObjectReferenceValueEditorControl_Department, 0);
            this.Controls.SetChildIndex(this._Label_Department, 0);
            this.Controls.SetChildIndex(this._GroupBox, 0);
            this.Controls.SetChildIndex(this._PictureBox, 0);
            this._GroupBox.ResumeLayout(false);
            this._GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
