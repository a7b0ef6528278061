namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType.TypeDocuments
{
	using System.Diagnostics;
	using System.Windows.Forms;
	using System.Resources;

	partial class TypeDocumentsForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _LabelInfo;
		private System.Windows.Forms.ComboBox _AttributeComboBox;
		private System.Windows.Forms.ErrorProvider _ErrorProvider;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TypeDocumentsForm));
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._AttributeComboBox = new System.Windows.Forms.ComboBox();
            this._LabelInfo = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            //
            // _LabelInfo
            //
            this._LabelInfo.AutoSize = true;
            this._LabelInfo.Location = new System.Drawing.Point(8, 6);
            this._LabelInfo.Name = "_LabelInfo";
            this._LabelInfo.Size = new System.Drawing.Size(35, 13);
            this._LabelInfo.TabIndex = 1;
            this._LabelInfo.Text = "-";
            this._LabelInfo.ForeColor = System.Drawing.Color.Red;
            this._LabelInfo.AutoEllipsis = true;
            //
            // _ErrorProvider
            //
            this._ErrorProvider.ContainerControl = this;
            //
            // _AttributeComboBox
            //
            this._AttributeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;

            this.ObjectContainerControl.Dock = DockStyle.Bottom;

            this.Controls.Add(this._AttributeComboBox);
            this.Controls.Add(this._LabelInfo);

            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
		}
	}
}
