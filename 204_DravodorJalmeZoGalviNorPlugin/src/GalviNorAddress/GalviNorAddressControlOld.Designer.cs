using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

namespace Dravodor.JalmeZo.GalviNor.Plugin.GalviNorAddress
{
	partial class GalviNorAddressControlOld
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">
		/// true if managed resources should be disposed; otherwise, false.
		/// </param>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GalviNorAddressControlOld));
			_Label_C = new System.Windows.Forms.Label();
			_Label_ADMD = new System.Windows.Forms.Label();
			_Label_PRMD = new System.Windows.Forms.Label();
			_Label_ORG = new System.Windows.Forms.Label();
			_Label_OU = new System.Windows.Forms.Label();
			_Label_PN = new System.Windows.Forms.Label();
			_TextBox_Address = new System.Windows.Forms.TextBox();
			_Button_Copy = new System.Windows.Forms.Button();
			_ObjectReferenceValueEditorControl1 = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			_ObjectReferenceValueEditorControl2 = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			_ObjectReferenceValueEditorControl3 = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			_ObjectReferenceValueEditorControl6 = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			_ObjectReferenceValueEditorControl5 = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			_ObjectReferenceValueEditorControl4 = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this.SuspendLayout();
			// 
			// _Label_C
			// 
			_Label_C.AutoSize = true;
			_Label_C.Location = new System.Drawing.Point(3, 8);
			_Label_C.Name = "_Label_C";
			_Label_C.Size = new System.Drawing.Size(17, 13);
			_Label_C.TabIndex = 0;
			_Label_C.Text = "C:";
			// 
			// _Label_ADMD
			// 
			_Label_ADMD.AutoSize = true;
			_Label_ADMD.Location = new System.Drawing.Point(3, 34);
			_Label_ADMD.Name = "_Label_ADMD";
			_Label_ADMD.Size = new System.Drawing.Size(42, 13);
			_Label_ADMD.TabIndex = 2;
			_Label_ADMD.Text = "ADMD:";
			// 
			// _Label_PRMD
			// 
			_Label_PRMD.AutoSize = true;
			_Label_PRMD.Location = new System.Drawing.Point(3, 60);
			_Label_PRMD.Name = "_Label_PRMD";
			_Label_PRMD.Size = new System.Drawing.Size(42, 13);
			_Label_PRMD.TabIndex = 4;
			_Label_PRMD.Text = "PRMD:";
			// 
			// _Label_ORG
			// 
			_Label_ORG.AutoSize = true;
			_Label_ORG.Location = new System.Drawing.Point(3, 86);
			_Label_ORG.Name = "_Label_ORG";
			_Label_ORG.Size = new System.Drawing.Size(34, 13);
			_Label_ORG.TabIndex = 6;
			_Label_ORG.Text = "ORG:";
			// 
			// _Label_OU
			// 
			_Label_OU.AutoSize = true;
			_Label_OU.Location = new System.Drawing.Point(3, 110);
			_Label_OU.Name = "_Label_OU";
			_Label_OU.Size = new System.Drawing.Size(26, 13);
			_Label_OU.TabIndex = 8;
			_Label_OU.Text = "OU:";
			// 
			// _Label_PN
			// 
			_Label_PN.AutoSize = true;
			_Label_PN.Location = new System.Drawing.Point(3, 136);
			_Label_PN.Name = "_Label_PN";
			_Label_PN.Size = new System.Drawing.Size(25, 13);
			_Label_PN.TabIndex = 10;
			_Label_PN.Text = "PN:";
			// 
			// _TextBox_Address
			// 
			_TextBox_Address.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			_TextBox_Address.Location = new System.Drawing.Point(3, 159);
			_TextBox_Address.Name = "_TextBox_Address";
			_TextBox_Address.ReadOnly = true;
			_TextBox_Address.Size = new System.Drawing.Size(438, 20);
			_TextBox_Address.TabIndex = 12;
			// 
			// _Button_Copy
			// 
			_Button_Copy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			_Button_Copy.Image = global::Dravodor.JalmeZo.GalviNor.Plugin.Resource.CopyHS;
			_Button_Copy.Location = new System.Drawing.Point(447, 157);
			_Button_Copy.Name = "_Button_Copy";
			_Button_Copy.Size = new System.Drawing.Size(23, 23);
			_Button_Copy.TabIndex = 13;
			_Button_Copy.UseVisualStyleBackColor = true;
			_Button_Copy.Click += new System.EventHandler(_Button_Copy_Click);
			// 
			// _ObjectReferenceValueEditorControl1
			// 
			_ObjectReferenceValueEditorControl1.AdditionalContentsItemOIDs = null;
			_ObjectReferenceValueEditorControl1.AdditionalItems = new Dravodor.JalmeZo.ObjectModel.Data.ObjectDescriptor[0];
			_ObjectReferenceValueEditorControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			_ObjectReferenceValueEditorControl1.ContentsRestriction = null;
			_ObjectReferenceValueEditorControl1.EnableSelectButton = false;
			_ObjectReferenceValueEditorControl1.Location = new System.Drawing.Point(57, 3);
			_ObjectReferenceValueEditorControl1.Margin = new System.Windows.Forms.Padding(0);
			_ObjectReferenceValueEditorControl1.MinimumSize = new System.Drawing.Size(0, 21);
			_ObjectReferenceValueEditorControl1.Name = "_ObjectReferenceValueEditorControl1";
			_ObjectReferenceValueEditorControl1.Size = new System.Drawing.Size(412, 23);
			_ObjectReferenceValueEditorControl1.TabIndex = 1;
			// 
			// _ObjectReferenceValueEditorControl2
			// 
			_ObjectReferenceValueEditorControl2.AdditionalContentsItemOIDs = null;
			_ObjectReferenceValueEditorControl2.AdditionalItems = new Dravodor.JalmeZo.ObjectModel.Data.ObjectDescriptor[0];
			_ObjectReferenceValueEditorControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			_ObjectReferenceValueEditorControl2.ContentsRestriction = null;
			_ObjectReferenceValueEditorControl2.EnableSelectButton = false;
			_ObjectReferenceValueEditorControl2.Location = new System.Drawing.Point(57, 29);
			_ObjectReferenceValueEditorControl2.Margin = new System.Windows.Forms.Padding(0);
			_ObjectReferenceValueEditorControl2.MinimumSize = new System.Drawing.Size(0, 21);
			_ObjectReferenceValueEditorControl2.Name = "_ObjectReferenceValueEditorControl2";
			_ObjectReferenceValueEditorControl2.Size = new System.Drawing.Size(412, 23);
			_ObjectReferenceValueEditorControl2.TabIndex = 3;
			// 
			// _ObjectReferenceValueEditorControl3
			// 
			_ObjectReferenceValueEditorControl3.AdditionalContentsItemOIDs = null;
			_ObjectReferenceValueEditorControl3.AdditionalItems = new Dravodor.JalmeZo.ObjectModel.Data.ObjectDescriptor[0];
			_ObjectReferenceValueEditorControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			_ObjectReferenceValueEditorControl3.ContentsRestriction = null;
			_ObjectReferenceValueEditorControl3.EnableSelectButton = false;
			_ObjectReferenceValueEditorControl3.Location = new System.Drawing.Point(57, 55);
			_ObjectReferenceValueEditorControl3.Margin = new System.Windows.Forms.Padding(0);
			_ObjectReferenceValueEditorControl3.MinimumSize = new System.Drawing.Size(0, 21);
			_ObjectReferenceValueEditorControl3.Name = "_ObjectReferenceValueEditorControl3";
			_ObjectReferenceValueEditorControl3.Size = new System.Drawing.Size(412, 23);
			_ObjectReferenceValueEditorControl3.TabIndex = 5;
			// 
			// _ObjectReferenceValueEditorControl6
			// 
			_ObjectReferenceValueEditorControl6.AdditionalContentsItemOIDs = null;
			_ObjectReferenceValueEditorControl6.AdditionalItems = new Dravodor.JalmeZo.ObjectModel.Data.ObjectDescriptor[0];
			_ObjectReferenceValueEditorControl6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			_ObjectReferenceValueEditorControl6.ContentsRestriction = null;
			_ObjectReferenceValueEditorControl6.EnableSelectButton = false;
			_ObjectReferenceValueEditorControl6.Location = new System.Drawing.Point(56, 131);
			_ObjectReferenceValueEditorControl6.Margin = new System.Windows.Forms.Padding(0);
			_ObjectReferenceValueEditorControl6.MinimumSize = new System.Drawing.Size(0, 21);
			_ObjectReferenceValueEditorControl6.Name = "_ObjectReferenceValueEditorControl6";
			_ObjectReferenceValueEditorControl6.Size = new System.Drawing.Size(413, 23);
			_ObjectReferenceValueEditorControl6.TabIndex = 11;
			// 
			// _ObjectReferenceValueEditorControl5
			// 
			_ObjectReferenceValueEditorControl5.AdditionalContentsItemOIDs = null;
			_ObjectReferenceValueEditorControl5.AdditionalItems = new Dravodor.JalmeZo.ObjectModel.Data.ObjectDescriptor[0];
			_ObjectReferenceValueEditorControl5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			_ObjectReferenceValueEditorControl5.ContentsRestriction = null;
			_ObjectReferenceValueEditorControl5.EnableSelectButton = false;
			_ObjectReferenceValueEditorControl5.Location = new System.Drawing.Point(57, 105);
			_ObjectReferenceValueEditorControl5.Margin = new System.Windows.Forms.Padding(0);
			_ObjectReferenceValueEditorControl5.MinimumSize = new System.Drawing.Size(0, 21);
			_ObjectReferenceValueEditorControl5.Name = "_ObjectReferenceValueEditorControl5";
			_ObjectReferenceValueEditorControl5.Size = new System.Drawing.Size(412, 23);
			_ObjectReferenceValueEditorControl5.TabIndex = 9;
			// 
			// _ObjectReferenceValueEditorControl4
			// 
			_ObjectReferenceValueEditorControl4.AdditionalContentsItemOIDs = null;
			_ObjectReferenceValueEditorControl4.AdditionalItems = new Dravodor.JalmeZo.ObjectModel.Data.ObjectDescriptor[0];
			_ObjectReferenceValueEditorControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			_ObjectReferenceValueEditorControl4.ContentsRestriction = null;
			_ObjectReferenceValueEditorControl4.EnableSelectButton = false;
			_ObjectReferenceValueEditorControl4.Location = new System.Drawing.Point(57, 81);
			_ObjectReferenceValueEditorControl4.Margin = new System.Windows.Forms.Padding(0);
			_ObjectReferenceValueEditorControl4.MinimumSize = new System.Drawing.Size(0, 21);
			_ObjectReferenceValueEditorControl4.Name = "_ObjectReferenceValueEditorControl4";
			_ObjectReferenceValueEditorControl4.Size = new System.Drawing.Size(412, 21);
			_ObjectReferenceValueEditorControl4.TabIndex = 7;
			// 
			// GalviNorAddressControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(_Label_C);
			this.Controls.Add(_Label_OU);
			this.Controls.Add(_ObjectReferenceValueEditorControl1);
			this.Controls.Add(_Label_ADMD);
			this.Controls.Add(_Label_PRMD);
			this.Controls.Add(_Label_ORG);
			this.Controls.Add(_ObjectReferenceValueEditorControl2);
			this.Controls.Add(_Label_PN);
			this.Controls.Add(_Button_Copy);
			this.Controls.Add(_TextBox_Address);
			this.Controls.Add(_ObjectReferenceValueEditorControl3);
			this.Controls.Add(_ObjectReferenceValueEditorControl6);
			this.Controls.Add(_ObjectReferenceValueEditorControl5);
			this.Controls.Add(_ObjectReferenceValueEditorControl4);
			this.Name = "GalviNorAddressControl";
			this.Size = new System.Drawing.Size(473, 185);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label _Label_C;
		private System.Windows.Forms.Label _Label_ADMD;
		private System.Windows.Forms.Label _Label_PRMD;
		private System.Windows.Forms.Label _Label_ORG;
		private System.Windows.Forms.Label _Label_OU;
		private System.Windows.Forms.Label _Label_PN;
		private System.Windows.Forms.TextBox _TextBox_Address;
		private ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControl1;
		private ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControl2;
		private ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControl3;
		private ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControl4;
		private ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControl5;
		private ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControl6;
		private Button _Button_Copy;
	}
}
