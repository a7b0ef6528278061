namespace Dravodor.JalmeZo.EDI.Plugin
{
   partial class DocumentTypeSettingsForm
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentTypeSettingsForm));
         this._TemplateCodeLabel = new System.Windows.Forms.Label();
         this._TemplateCodeTextBox = new System.Windows.Forms.TextBox();
         this._FieldsLabel = new System.Windows.Forms.Label();
         this._DocumentTypeFields = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
         this._CancelButton = new System.Windows.Forms.Button();
         this._OKButton = new System.Windows.Forms.Button();
         this._TemplateVersionTextBox = new System.Windows.Forms.TextBox();
         this._TemplateVersionLabel = new System.Windows.Forms.Label();
         this._EDRPOUTemplateOwnerTextBox = new System.Windows.Forms.TextBox();
         this._EDRPOUTemplateOwnerLabel = new System.Windows.Forms.Label();
         this._NotUsedEDIRadioButton = new System.Windows.Forms.RadioButton();
         this._UniversalEDITemplateRadioButton = new System.Windows.Forms.RadioButton();
         this._ManualEDIRadioButton = new System.Windows.Forms.RadioButton();
         this._CheckBoxAcceptanceRequiresRegistration = new System.Windows.Forms.CheckBox();
         this._LabelEDITemplatesForIncoming = new System.Windows.Forms.Label();
         this._TextBoxTemplateCodesForIncoming = new System.Windows.Forms.TextBox();
         this._ButtonBrowseTemplateCodesForIncoming = new System.Windows.Forms.Button();
         this.SuspendLayout();
         //
         // _TemplateCodeLabel
         //
         resources.ApplyResources(this._TemplateCodeLabel, "_TemplateCodeLabel");
         this._TemplateCodeLabel.Name = "_TemplateCodeLabel";
         //
         // _TemplateCodeTextBox
         //
         resources.ApplyResources(this._TemplateCodeTextBox, "_TemplateCodeTextBox");
         this._TemplateCodeTextBox.Name = "_TemplateCodeTextBox";
         //
         // _FieldsLabel
         //
         resources.ApplyResources(this._FieldsLabel, "_FieldsLabel");
         this._FieldsLabel.Name = "_FieldsLabel";
         //
         // _DocumentTypeFields
         //
         resources.ApplyResources(this._DocumentTypeFields, "_DocumentTypeFields");
         this._DocumentTypeFields.IsHorizontalSplitterMoved = false;
         this._DocumentTypeFields.IsVerticalSplitterMoved = false;
         this._DocumentTypeFields.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_DocumentTypeFields.LinkedDocumentParentOID")));
         this._DocumentTypeFields.Name = "_DocumentTypeFields";
         this._DocumentTypeFields.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
         this._DocumentTypeFields.SaveSettings = false;
         this._DocumentTypeFields.ShowLinkedDocument = false;
         this._DocumentTypeFields.ViewSite = null;
         //
         // _CancelButton
         //
         resources.ApplyResources(this._CancelButton, "_CancelButton");
         this._CancelButton.Name = "_CancelButton";
         this._CancelButton.UseVisualStyleBackColor = true;
         //
         // _OKButton
         //
         resources.ApplyResources(this._OKButton, "_OKButton");
         this._OKButton.Name = "_OKButton";
         this._OKButton.UseVisualStyleBackColor = true;
         //
         // _TemplateVersionTextBox
         //
         resources.ApplyResources(this._TemplateVersionTextBox, "_TemplateVersionTextBox");
         this._TemplateVersionTextBox.Name = "_TemplateVersionTextBox";
         //
         // _TemplateVersionLabel
         //
         resources.ApplyResources(this._TemplateVersionLabel, "_TemplateVersionLabel");
         this._TemplateVersionLabel.Name = "_TemplateVersionLabel";
         //
         // _EDRPOUTemplateOwnerTextBox
         //
         resources.ApplyResources(this._EDRPOUTemplateOwnerTextBox, "_EDRPOUTemplateOwnerTextBox");
         this._EDRPOUTemplateOwnerTextBox.Name = "_EDRPOUTemplateOwnerTextBox";
         //
         // _EDRPOUTemplateOwnerLabel
         //
         resources.ApplyResources(this._EDRPOUTemplateOwnerLabel, "_EDRPOUTemplateOwnerLabel");
         this._EDRPOUTemplateOwnerLabel.Name = "_EDRPOUTemplateOwnerLabel";
         //
         // _NotUsedEDIRadioButton
         //
         resources.ApplyResources(this._NotUsedEDIRadioButton, "_NotUsedEDIRadioButton");
         this._NotUsedEDIRadioButton.Name = "_NotUsedEDIRadioButton";
         this._NotUsedEDIRadioButton.TabStop = true;
         this._NotUsedEDIRadioButton.UseVisualStyleBackColor = true;
         //
         // _UniversalEDITemplateRadioButton
         //
         resources.ApplyResources(this._UniversalEDITemplateRadioButton, "_UniversalEDITemplateRadioButton");
         this._UniversalEDITemplateRadioButton.Name = "_UniversalEDITemplateRadioButton";
         this._UniversalEDITemplateRadioButton.TabStop = true;
         this._UniversalEDITemplateRadioButton.UseVisualStyleBackColor = true;
         //
         // _ManualEDIRadioButton
         //
         resources.ApplyResources(this._ManualEDIRadioButton, "_ManualEDIRadioButton");
         this._ManualEDIRadioButton.Name = "_ManualEDIRadioButton";
         this._ManualEDIRadioButton.TabStop = true;
         this._ManualEDIRadioButton.UseVisualStyleBackColor = true;
         //
         // _CheckBoxAcceptanceRequiresRegistration
         //
         resources.ApplyResources(this._CheckBoxAcceptanceRequiresRegistration, "_CheckBoxAcceptanceRequiresRegistration");
         this._CheckBoxAcceptanceRequiresRegistration.Name = "_CheckBoxAcceptanceRequiresRegistration";
         this._CheckBoxAcceptanceRequiresRegistration.UseVisualStyleBackColor = true;
         //
         // _LabelEDITemplatesForIncoming
         //
         resources.ApplyResources(this._LabelEDITemplatesForIncoming, "_LabelEDITemplatesForIncoming");
         this._LabelEDITemplatesForIncoming.Name = "_LabelEDITemplatesForIncoming";
         //
         // _TextBoxTemplateCodesForIncoming
         //
         resources.ApplyResources(this._TextBoxTemplateCodesForIncoming, "_TextBoxTemplateCodesForIncoming");
         this._TextBoxTemplateCodesForIncoming.Name = "_TextBoxTemplateCodesForIncoming";
         //
         // _ButtonBrowseTemplateCodesForIncoming
         //
         resources.ApplyResources(this._ButtonBrowseTemplateCodesForIncoming, "_ButtonBrowseTemplateCodesForIncoming");
         this._ButtonBrowseTemplateCodesForIncoming.Name = "_ButtonBrowseTemplateCodesForIncoming";
         this._ButtonBrowseTemplateCodesForIncoming.UseVisualStyleBackColor = true;
         this._ButtonBrowseTemplateCodesForIncoming.Click += new System.EventHandler(this._ButtonBrowseTemplateCodesForIncoming_Click);
         //
         // DocumentTypeSettingsForm
         //
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this._ButtonBrowseTemplateCodesForIncoming);
         this.Controls.Add(this._TextBoxTemplateCodesForIncoming);
         this.Controls.Add(this._LabelEDITemplatesForIncoming);
         this.Controls.Add(this._CheckBoxAcceptanceRequiresRegistration);
         this.Controls.Add(this._ManualEDIRadioButton);
         this.Controls.Add(this._UniversalEDITemplateRadioButton);
         this.Controls.Add(this._NotUsedEDIRadioButton);
         this.Controls.Add(this._EDRPOUTemplateOwnerTextBox);
         this.Controls.Add(this._EDRPOUTemplateOwnerLabel);
         this.Controls.Add(this._TemplateVersionTextBox);
         this.Controls.Add(this._TemplateVersionLabel);
         this.Controls.Add(this._OKButton);
         this.Controls.Add(this._CancelButton);
         this.Controls.Add(this._DocumentTypeFields);
         this.Controls.Add(this._FieldsLabel);
         this.Controls.Add(this._TemplateCodeTextBox);
         this.Controls.Add(this._TemplateCodeLabel);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "DocumentTypeSettingsForm";
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private System.Windows.Forms.Label _TemplateCodeLabel;
      private System.Windows.Forms.TextBox _TemplateCodeTextBox;
      private System.Windows.Forms.Label _FieldsLabel;
      private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _DocumentTypeFields;
      private System.Windows.Forms.Button _CancelButton;
      private System.Windows.Forms.Button _OKButton;
      private System.Windows.Forms.TextBox _TemplateVersionTextBox;
      private System.Windows.Forms.Label _TemplateVersionLabel;
      private System.Windows.Forms.TextBox _EDRPOUTemplateOwnerTextBox;
      private System.Windows.Forms.Label _EDRPOUTemplateOwnerLabel;
      private System.Windows.Forms.RadioButton _NotUsedEDIRadioButton;
      private System.Windows.Forms.RadioButton _UniversalEDITemplateRadioButton;
      private System.Windows.Forms.RadioButton _ManualEDIRadioButton;
      private System.Windows.Forms.CheckBox _CheckBoxAcceptanceRequiresRegistration;
      private System.Windows.Forms.Label _LabelEDITemplatesForIncoming;
      private System.Windows.Forms.TextBox _TextBoxTemplateCodesForIncoming;
      private System.Windows.Forms.Button _ButtonBrowseTemplateCodesForIncoming;
   }
}
