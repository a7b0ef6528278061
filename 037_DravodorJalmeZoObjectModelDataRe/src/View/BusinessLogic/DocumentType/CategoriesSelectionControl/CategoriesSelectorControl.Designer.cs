namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoriesSelectionControl
{
    partial class CategoriesSelectorControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _DocumentTypeObjectReferenceValueEditorControl;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private CategoriesDataGridView _CategoriesDataGridView;
        private global::System.Windows.Forms.Label _TypeLabel;
        private global::System.Windows.Forms.ComboBox _CategoryTypeComboBox;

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
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(CategoriesSelectorControl));
            this._TypeLabel = new global::System.Windows.Forms.Label();
            this._CategoryTypeComboBox = new global::System.Windows.Forms.ComboBox();
            this._CategoriesDataGridView = new global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoriesSelectionControl.CategoriesDataGridView();
            this._DocumentTypeObjectReferenceValueEditorControl = new global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this.dataGridViewTextBoxColumn1 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            ((global::System.ComponentModel.ISupportInitialize)(this._CategoriesDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _TypeLabel
            // 
            this._TypeLabel.AutoSize = true;
            this._TypeLabel.Location = new System.Drawing.Point(5, 14);
            this._TypeLabel.Name = "_TypeLabel";
            this._TypeLabel.Size = new System.Drawing.Size(29, 13);
            this._TypeLabel.TabIndex = 4;
            this._TypeLabel.Text = "Тип:";
            // 
            // _CategoryTypeComboBox
            // 
            this._CategoryTypeComboBox.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this._CategoryTypeComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._CategoryTypeComboBox.FormattingEnabled = true;
            this._CategoryTypeComboBox.Location = new System.Drawing.Point(262, 9);
            this._CategoryTypeComboBox.Name = "_CategoryTypeComboBox";
            this._CategoryTypeComboBox.Size = new System.Drawing.Size(164, 21);
            this._CategoryTypeComboBox.TabIndex = 5;
            this._CategoryTypeComboBox.SelectedIndexChanged += new global::System.EventHandler(this._CategoryTypeComboBox_SelectedIndexChanged);
            // 
            // _CategoriesDataGridView
            // 
            this._CategoriesDataGridView.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom)
                        | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this._CategoriesDataGridView.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._CategoriesDataGridView.Location = new System.Drawing.Point(3, 33);
            this._CategoriesDataGridView.Name = "_CategoriesDataGridView";
            this._CategoriesDataGridView.Size = new System.Drawing.Size(423, 310);
            this._CategoriesDataGridView.TabIndex = 3;
            // 
            // _DocumentTypeObjectReferenceValueEditorControl
            // 
            this._DocumentTypeObjectReferenceValueEditorControl.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this._DocumentTypeObjectReferenceValueEditorControl.ButtonImageEdit = ((global::System.Drawing.Image)(resources.GetObject("_DocumentTypeObjectReferenceValueEditorControl.ButtonImageEdit")));
            this._DocumentTypeObjectReferenceValueEditorControl.ButtonImageOpen = ((global::System.Drawing.Image)(resources.GetObject("_DocumentTypeObjectReferenceValueEditorControl.ButtonImageOpen")));
            this._DocumentTypeObjectReferenceValueEditorControl.ContentsRestriction = null;
            this._DocumentTypeObjectReferenceValueEditorControl.DisableAutoselect = false;
            this._DocumentTypeObjectReferenceValueEditorControl.FormManager = null;
            this._DocumentTypeObjectReferenceValueEditorControl.Location = new System.Drawing.Point(38, 9);
            this._DocumentTypeObjectReferenceValueEditorControl.Margin = new System.Windows.Forms.Padding(0);
            this._DocumentTypeObjectReferenceValueEditorControl.MinimumSize = new System.Drawing.Size(0, 21);
            this._DocumentTypeObjectReferenceValueEditorControl.Name = "_DocumentTypeObjectReferenceValueEditorControl";
            this._DocumentTypeObjectReferenceValueEditorControl.ReadOnly = false;
            this._DocumentTypeObjectReferenceValueEditorControl.RecursiveDictionaryQuery = false;
            this._DocumentTypeObjectReferenceValueEditorControl.SelectButtonOnly = false;
            this._DocumentTypeObjectReferenceValueEditorControl.Size = new System.Drawing.Size(221, 21);
            this._DocumentTypeObjectReferenceValueEditorControl.TabIndex = 0;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // CategoriesSelectorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CategoryTypeComboBox);
            this.Controls.Add(this._TypeLabel);
            this.Controls.Add(this._CategoriesDataGridView);
            this.Controls.Add(this._DocumentTypeObjectReferenceValueEditorControl);
            this.Name = "CategoriesSelectorControl";
            this.Size = new System.Drawing.Size(430, 348);
            ((global::System.ComponentModel.ISupportInitialize)(this._CategoriesDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        } 

        #endregion
    }
}
