namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.PublicationOfDocumentInFolderPoint
{
    partial class PublicationOfDocumentInFolderForm
    {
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublicationOfDocumentInFolderForm));
            this._FolderLabel = new System.Windows.Forms.Label();
            this._Folder = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _FolderLabel
            // 
            resources.ApplyResources(this._FolderLabel, "_FolderLabel");
            this._ErrorProvider.SetError(this._FolderLabel, resources.GetString("_FolderLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._FolderLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_FolderLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._FolderLabel, ((int)(resources.GetObject("_FolderLabel.IconPadding"))));
            this._FolderLabel.Name = "_FolderLabel";
            // 
            // _Folder
            // 
            resources.ApplyResources(this._Folder, "_Folder");
            this._Folder.Autocomplete = false;
            this._Folder.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_Folder.ButtonImageEdit")));
            this._Folder.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_Folder.ButtonImageOpen")));
            this._Folder.ContentsRestriction = null;
            this._Folder.DisableAutoselect = false;
            this._Folder.DisplayAttributeTag = null;
            this._ErrorProvider.SetError(this._Folder, resources.GetString("_Folder.Error"));
            this._Folder.FormManager = null;
            this._ErrorProvider.SetIconAlignment(this._Folder, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Folder.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Folder, ((int)(resources.GetObject("_Folder.IconPadding"))));
            this._Folder.Name = "_Folder";
            this._Folder.ReadOnly = false;
            this._Folder.RecursiveDictionaryQuery = false;
            this._Folder.SelectButtonOnly = false;
            this._Folder.SelectIfContentMatched = false;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // PublicationOfDocumentInFolderForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._Folder);
            this.Controls.Add(this._FolderLabel);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "PublicationOfDocumentInFolderForm";
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _FolderLabel;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _Folder;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;

    }
}
