namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType
{
    partial class SetupFieldsForCopy
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The clean up.
        /// </summary>
        /// <param name="disposing">The disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupFieldsForCopy));
			_FieldsLabel = new System.Windows.Forms.Label();
			_CancelButton = new System.Windows.Forms.Button();
			_OKButton = new System.Windows.Forms.Button();
			_FieldsContainer = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
			this.SuspendLayout();
			// 
			// _FieldsLabel
			// 
			resources.ApplyResources(_FieldsLabel, "_FieldsLabel");
			_FieldsLabel.Name = "_FieldsLabel";
			// 
			// _CancelButton
			// 
			resources.ApplyResources(_CancelButton, "_CancelButton");
			_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_CancelButton.Name = "_CancelButton";
			_CancelButton.UseVisualStyleBackColor = true;
			// 
			// _OKButton
			// 
			resources.ApplyResources(_OKButton, "_OKButton");
			_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			_OKButton.Name = "_OKButton";
			_OKButton.UseVisualStyleBackColor = true;
			_OKButton.Click += new System.EventHandler(_OKButton_Click);
			// 
			// _FieldsContainer
			// 
			resources.ApplyResources(_FieldsContainer, "_FieldsContainer");
			_FieldsContainer.IsHorizontalSplitterMoved = false;
			_FieldsContainer.IsVerticalSplitterMoved = false;
			_FieldsContainer.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_FieldsContainer.LinkedDocumentParentOID")));
			_FieldsContainer.Name = "_FieldsContainer";
			_FieldsContainer.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
			_FieldsContainer.SaveSettings = false;
			_FieldsContainer.ShowLinkedDocument = false;
			_FieldsContainer.ViewSite = null;
			// 
			// SetupFieldsForCopy
			// 
			this.AcceptButton = _OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = _CancelButton;
			this.Controls.Add(_FieldsContainer);
			this.Controls.Add(_OKButton);
			this.Controls.Add(_CancelButton);
			this.Controls.Add(_FieldsLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetupFieldsForCopy";
			this.Load += new System.EventHandler(this.SetupFieldsForCopy_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

		private System.Windows.Forms.Label _FieldsLabel;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Button _OKButton;
		private ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _FieldsContainer;

        #endregion
    }
}
