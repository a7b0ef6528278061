namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.DocumentTypeCustomization
{
    partial class SignatureTypeForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignatureTypeForm));
            this._LabelDocTypes = new System.Windows.Forms.Label();
            this._DocumentTypes = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl();
            this._TextBoxName = new System.Windows.Forms.TextBox();
            this._LabelName = new System.Windows.Forms.Label();
            this._LabelDescription = new System.Windows.Forms.Label();
            this._TextBoxComment = new System.Windows.Forms.TextBox();
            this._LabelFields = new System.Windows.Forms.Label();
            this._FieldsContainer = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this._CheckBoxSignEachFile = new System.Windows.Forms.CheckBox();
            this._CheckBoxFileOIDsSign = new System.Windows.Forms.CheckBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelDocTypes
            // 
            resources.ApplyResources(this._LabelDocTypes, "_LabelDocTypes");
            this._ErrorProvider.SetError(this._LabelDocTypes, resources.GetString("_LabelDocTypes.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelDocTypes, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelDocTypes.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelDocTypes, ((int)(resources.GetObject("_LabelDocTypes.IconPadding"))));
            this._LabelDocTypes.Name = "_LabelDocTypes";
            // 
            // _DocumentTypes
            // 
            resources.ApplyResources(this._DocumentTypes, "_DocumentTypes");
            this._DocumentTypes.ContentsRestriction = null;
            this._DocumentTypes.DisplayAttributeTag = null;
            this._ErrorProvider.SetError(this._DocumentTypes, resources.GetString("_DocumentTypes.Error"));
            this._ErrorProvider.SetIconAlignment(this._DocumentTypes, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DocumentTypes.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._DocumentTypes, ((int)(resources.GetObject("_DocumentTypes.IconPadding"))));
            this._DocumentTypes.Name = "_DocumentTypes";
            this._DocumentTypes.ReadOnly = false;
            this._DocumentTypes.RecursiveDictionaryQuery = false;
            // 
            // _TextBoxName
            // 
            resources.ApplyResources(this._TextBoxName, "_TextBoxName");
            this._ErrorProvider.SetError(this._TextBoxName, resources.GetString("_TextBoxName.Error"));
            this._ErrorProvider.SetIconAlignment(this._TextBoxName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBoxName.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBoxName, ((int)(resources.GetObject("_TextBoxName.IconPadding"))));
            this._TextBoxName.Name = "_TextBoxName";
            // 
            // _LabelName
            // 
            resources.ApplyResources(this._LabelName, "_LabelName");
            this._ErrorProvider.SetError(this._LabelName, resources.GetString("_LabelName.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelName.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelName, ((int)(resources.GetObject("_LabelName.IconPadding"))));
            this._LabelName.Name = "_LabelName";
            // 
            // _LabelDescription
            // 
            resources.ApplyResources(this._LabelDescription, "_LabelDescription");
            this._ErrorProvider.SetError(this._LabelDescription, resources.GetString("_LabelDescription.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelDescription, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelDescription.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelDescription, ((int)(resources.GetObject("_LabelDescription.IconPadding"))));
            this._LabelDescription.Name = "_LabelDescription";
            // 
            // _TextBoxComment
            // 
            resources.ApplyResources(this._TextBoxComment, "_TextBoxComment");
            this._ErrorProvider.SetError(this._TextBoxComment, resources.GetString("_TextBoxComment.Error"));
            this._ErrorProvider.SetIconAlignment(this._TextBoxComment, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBoxComment.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBoxComment, ((int)(resources.GetObject("_TextBoxComment.IconPadding"))));
            this._TextBoxComment.Name = "_TextBoxComment";
            // 
            // _LabelFields
            // 
            resources.ApplyResources(this._LabelFields, "_LabelFields");
            this._ErrorProvider.SetError(this._LabelFields, resources.GetString("_LabelFields.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelFields, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelFields.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelFields, ((int)(resources.GetObject("_LabelFields.IconPadding"))));
            this._LabelFields.Name = "_LabelFields";
            // 
            // _FieldsContainer
            // 
            resources.ApplyResources(this._FieldsContainer, "_FieldsContainer");
            this._ErrorProvider.SetError(this._FieldsContainer, resources.GetString("_FieldsContainer.Error"));
            this._ErrorProvider.SetIconAlignment(this._FieldsContainer, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_FieldsContainer.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._FieldsContainer, ((int)(resources.GetObject("_FieldsContainer.IconPadding"))));
            this._FieldsContainer.IsHorizontalSplitterMoved = false;
            this._FieldsContainer.IsVerticalSplitterMoved = false;
            this._FieldsContainer.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_FieldsContainer.LinkedDocumentParentOID")));
            this._FieldsContainer.Name = "_FieldsContainer";
            this._FieldsContainer.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._FieldsContainer.SaveSettings = false;
            this._FieldsContainer.ShowLinkedDocument = false;
            this._FieldsContainer.ViewSite = null;
            // 
            // _CheckBoxSignEachFile
            // 
            resources.ApplyResources(this._CheckBoxSignEachFile, "_CheckBoxSignEachFile");
            this._ErrorProvider.SetError(this._CheckBoxSignEachFile, resources.GetString("_CheckBoxSignEachFile.Error"));
            this._ErrorProvider.SetIconAlignment(this._CheckBoxSignEachFile, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBoxSignEachFile.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._CheckBoxSignEachFile, ((int)(resources.GetObject("_CheckBoxSignEachFile.IconPadding"))));
            this._CheckBoxSignEachFile.Name = "_CheckBoxSignEachFile";
            this._CheckBoxSignEachFile.UseVisualStyleBackColor = true;
            // 
            // _CheckBoxFileOIDsSign
            // 
            resources.ApplyResources(this._CheckBoxFileOIDsSign, "_CheckBoxFileOIDsSign");
            this._ErrorProvider.SetError(this._CheckBoxFileOIDsSign, resources.GetString("_CheckBoxFileOIDsSign.Error"));
            this._ErrorProvider.SetIconAlignment(this._CheckBoxFileOIDsSign, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBoxFileOIDsSign.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._CheckBoxFileOIDsSign, ((int)(resources.GetObject("_CheckBoxFileOIDsSign.IconPadding"))));
            this._CheckBoxFileOIDsSign.Name = "_CheckBoxFileOIDsSign";
            this._CheckBoxFileOIDsSign.UseVisualStyleBackColor = true;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // SignatureTypeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CheckBoxFileOIDsSign);
            this.Controls.Add(this._CheckBoxSignEachFile);
            this.Controls.Add(this._LabelFields);
            this.Controls.Add(this._FieldsContainer);
            this.Controls.Add(this._TextBoxComment);
            this.Controls.Add(this._LabelDescription);
            this.Controls.Add(this._LabelName);
            this.Controls.Add(this._TextBoxName);
            this.Controls.Add(this._DocumentTypes);
            this.Controls.Add(this._LabelDocTypes);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "SignatureTypeForm";
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _LabelDocTypes;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl _DocumentTypes;
        private System.Windows.Forms.TextBox _TextBoxName;
        private System.Windows.Forms.Label _LabelName;
        private System.Windows.Forms.Label _LabelDescription;
        private System.Windows.Forms.TextBox _TextBoxComment;
        private System.Windows.Forms.Label _LabelFields;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _FieldsContainer;
        private System.Windows.Forms.CheckBox _CheckBoxSignEachFile;
        private System.Windows.Forms.CheckBox _CheckBoxFileOIDsSign;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
    }
}
