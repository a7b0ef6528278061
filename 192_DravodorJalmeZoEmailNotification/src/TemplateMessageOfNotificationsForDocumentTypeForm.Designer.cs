using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

namespace Dravodor.JalmeZo.EmailNotifications.Plugin
{
    partial class TemplateMessageOfNotificationsForDocumentTypeForm
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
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
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateMessageOfNotificationsForDocumentTypeForm));
            this._DocumentTypeLabel = new System.Windows.Forms.Label();
            this._DocumentType = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this.__MessageTemplateLabel = new System.Windows.Forms.Label();
            this._MessageTemplate = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._TypeNotificationLabel = new System.Windows.Forms.Label();
            this._TypeNotificationComboBox = new System.Windows.Forms.ComboBox();
            this._UseDefaultCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _DocumentTypeLabel
            // 
            resources.ApplyResources(this._DocumentTypeLabel, "_DocumentTypeLabel");
            this._DocumentTypeLabel.Name = "_DocumentTypeLabel";
            // 
            // _DocumentType
            // 
            resources.ApplyResources(this._DocumentType, "_DocumentType");
            this._DocumentType.Autocomplete = false;
            this._DocumentType.DisableAutoselect = false;
            this._DocumentType.DisplayAttributeTag = null;
            this._DocumentType.FormManager = null;
            this._DocumentType.Name = "_DocumentType";
            this._DocumentType.ObjectDescriptorsGetter = null;
            this._DocumentType.ReadOnly = false;
            this._DocumentType.RecursiveDictionaryQuery = false;
            this._DocumentType.SelectButtonOnly = false;
            this._DocumentType.SelectIfContentMatched = false;
            // 
            // __MessageTemplateLabel
            // 
            resources.ApplyResources(this.__MessageTemplateLabel, "__MessageTemplateLabel");
            this.__MessageTemplateLabel.Name = "__MessageTemplateLabel";
            // 
            // _MessageTemplate
            // 
            resources.ApplyResources(this._MessageTemplate, "_MessageTemplate");
            this._MessageTemplate.Autocomplete = false;
            this._MessageTemplate.DisableAutoselect = false;
            this._MessageTemplate.DisplayAttributeTag = null;
            this._MessageTemplate.FormManager = null;
            this._MessageTemplate.Name = "_MessageTemplate";
            this._MessageTemplate.ObjectDescriptorsGetter = null;
            this._MessageTemplate.ReadOnly = false;
            this._MessageTemplate.RecursiveDictionaryQuery = false;
            this._MessageTemplate.SelectButtonOnly = false;
            this._MessageTemplate.SelectIfContentMatched = false;
            // 
            // _TypeNotificationLabel
            // 
            resources.ApplyResources(this._TypeNotificationLabel, "_TypeNotificationLabel");
            this._TypeNotificationLabel.Name = "_TypeNotificationLabel";
            // 
            // _TypeNotificationComboBox
            // 
            resources.ApplyResources(this._TypeNotificationComboBox, "_TypeNotificationComboBox");
            this._TypeNotificationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._TypeNotificationComboBox.FormattingEnabled = true;
            this._TypeNotificationComboBox.Name = "_TypeNotificationComboBox";
            // 
            // _UseDefaultCheckBox
            // 
            resources.ApplyResources(this._UseDefaultCheckBox, "_UseDefaultCheckBox");
            this._UseDefaultCheckBox.Name = "_UseDefaultCheckBox";
            this._UseDefaultCheckBox.UseVisualStyleBackColor = true;
            // 
            // TemplateMessageOfNotificationsForDocumentTypeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._UseDefaultCheckBox);
            this.Controls.Add(this._TypeNotificationComboBox);
            this.Controls.Add(this._TypeNotificationLabel);
            this.Controls.Add(this._MessageTemplate);
            this.Controls.Add(this.__MessageTemplateLabel);
            this.Controls.Add(this._DocumentType);
            this.Controls.Add(this._DocumentTypeLabel);
            this.Name = "TemplateMessageOfNotificationsForDocumentTypeForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _DocumentTypeLabel;
        private ObjectReferenceValueEditorControl _DocumentType;
        private System.Windows.Forms.Label __MessageTemplateLabel;
        private ObjectReferenceValueEditorControl _MessageTemplate;
        private System.Windows.Forms.Label _TypeNotificationLabel;
        private System.Windows.Forms.ComboBox _TypeNotificationComboBox;
        private System.Windows.Forms.CheckBox _UseDefaultCheckBox;
    }
}
