namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    partial class LinkedDocumentsControl
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkedDocumentsControl));
            this._InformationLabel = new System.Windows.Forms.Label();
            this._ObjectReferenceValueEditorControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._InTabCheckBox = new System.Windows.Forms.CheckBox();
            this._LinkEditorButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _ErrorProvider
            // 
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // _RequiredFieldCheckBox
            // 
            resources.ApplyResources(this._RequiredFieldCheckBox, "_RequiredFieldCheckBox");
            this._RequiredFieldCheckBox.ImageKey = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
            // 
            // _MaxTextBox
            // 
            resources.ApplyResources(this._MaxTextBox, "_MaxTextBox");
            // 
            // _MaxLabel
            // 
            resources.ApplyResources(this._MaxLabel, "_MaxLabel");
            this._MaxLabel.ImageKey = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
            // 
            // _MinTextBox
            // 
            resources.ApplyResources(this._MinTextBox, "_MinTextBox");
            // 
            // _MinLabel
            // 
            resources.ApplyResources(this._MinLabel, "_MinLabel");
            this._MinLabel.ImageKey = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
            // 
            // _InformationLabel
            // 
            resources.ApplyResources(this._InformationLabel, "_InformationLabel");
            this._InformationLabel.ImageKey = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
            this._InformationLabel.Name = "_InformationLabel";
            // 
            // _ObjectReferenceValueEditorControl
            // 
            resources.ApplyResources(this._ObjectReferenceValueEditorControl, "_ObjectReferenceValueEditorControl");
            this._ObjectReferenceValueEditorControl.Autocomplete = false;
            this._ObjectReferenceValueEditorControl.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_ObjectReferenceValueEditorControl.ButtonImageEdit")));
            this._ObjectReferenceValueEditorControl.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_ObjectReferenceValueEditorControl.ButtonImageOpen")));
            this._ObjectReferenceValueEditorControl.ContentsRestriction = null;
            this._ObjectReferenceValueEditorControl.DisableAutoselect = false;
            this._ObjectReferenceValueEditorControl.DisplayAttributeTag = null;
            this._ObjectReferenceValueEditorControl.FormManager = null;
            this._ObjectReferenceValueEditorControl.MinimumSize = new System.Drawing.Size(0, 21);
            this._ObjectReferenceValueEditorControl.Name = "_ObjectReferenceValueEditorControl";
            this._ObjectReferenceValueEditorControl.ReadOnly = false;
            this._ObjectReferenceValueEditorControl.RecursiveDictionaryQuery = false;
            this._ObjectReferenceValueEditorControl.SelectButtonOnly = false;
            this._ObjectReferenceValueEditorControl.SelectIfContentMatched = false;
            // 
            // _InTabCheckBox
            // 
            resources.ApplyResources(this._InTabCheckBox, "_InTabCheckBox");
            this._InTabCheckBox.ImageKey = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
            this._InTabCheckBox.Name = "_InTabCheckBox";
            this._InTabCheckBox.UseVisualStyleBackColor = true;
            // 
            // _LinkEditorButton
            // 
            resources.ApplyResources(this._LinkEditorButton, "_LinkEditorButton");
            this._LinkEditorButton.ImageKey = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
            this._LinkEditorButton.Name = "_LinkEditorButton";
            this._LinkEditorButton.UseVisualStyleBackColor = true;
            this._LinkEditorButton.Click += new System.EventHandler(this._LinkEditorButton_Click);
            // 
            // LinkedDocumentsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LinkEditorButton);
            this.Controls.Add(this._InTabCheckBox);
            this.Controls.Add(this._ObjectReferenceValueEditorControl);
            this.Controls.Add(this._InformationLabel);
            this.Name = "LinkedDocumentsControl";
            this.Controls.SetChildIndex(this._InformationLabel, 0);
            this.Controls.SetChildIndex(this._ObjectReferenceValueEditorControl, 0);
            this.Controls.SetChildIndex(this._RequiredFieldCheckBox, 0);
            this.Controls.SetChildIndex(this._MinLabel, 0);
            this.Controls.SetChildIndex(this._MinTextBox, 0);
            this.Controls.SetChildIndex(this._MaxLabel, 0);
            this.Controls.SetChildIndex(this._MaxTextBox, 0);
            this.Controls.SetChildIndex(this._InTabCheckBox, 0);
            this.Controls.SetChildIndex(this._LinkEditorButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _InformationLabel;
        private ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControl;
        private System.Windows.Forms.CheckBox _InTabCheckBox;
        private System.Windows.Forms.Button _LinkEditorButton;
    }
}
