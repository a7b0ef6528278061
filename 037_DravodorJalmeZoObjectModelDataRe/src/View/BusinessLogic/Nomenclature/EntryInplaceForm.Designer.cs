namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Nomenclature {
    partial class EntryInplaceForm {
        /// <summary>
        /// Определяет контейнер компонентов.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освобождает используемые ресурсы.
        /// </summary>
        /// <param name="disposing">true, если управляемые ресурсы следует освободить.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Инициализирует элементы управления формы.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryInplaceForm));
            this._SplitContainer = new System.Windows.Forms.SplitContainer();
            this._TextBox_Tome = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._TextBox_Page = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this._GroupBox = new System.Windows.Forms.GroupBox();
            this._Button_Show = new System.Windows.Forms.Button();
            this._TextBox_Affair = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._EntryInplaceControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentsTransferJournal.EntryInplaceControl();
            this._SplitContainer.Panel1.SuspendLayout();
            this._SplitContainer.Panel2.SuspendLayout();
            this._SplitContainer.SuspendLayout();
            this._GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SplitContainer
            // 
            resources.ApplyResources(this._SplitContainer, "_SplitContainer");
            this._SplitContainer.Name = "_SplitContainer";
            // 
            // _SplitContainer.Panel1
            // 
            this._SplitContainer.Panel1.Controls.Add(this._TextBox_Tome);
            this._SplitContainer.Panel1.Controls.Add(this.label2);
            // 
            // _SplitContainer.Panel2
            // 
            this._SplitContainer.Panel2.Controls.Add(this._TextBox_Page);
            this._SplitContainer.Panel2.Controls.Add(this.label3);
            this._SplitContainer.TabStop = false;
            // 
            // _TextBox_Tome
            // 
            resources.ApplyResources(this._TextBox_Tome, "_TextBox_Tome");
            this._TextBox_Tome.Name = "_TextBox_Tome";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _TextBox_Page
            // 
            resources.ApplyResources(this._TextBox_Page, "_TextBox_Page");
            this._TextBox_Page.Name = "_TextBox_Page";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _GroupBox
            // 
            this._GroupBox.Controls.Add(this._SplitContainer);
            this._GroupBox.Controls.Add(this._Button_Show);
            this._GroupBox.Controls.Add(this._TextBox_Affair);
            this._GroupBox.Controls.Add(this.label1);
            this._GroupBox.Controls.Add(this._EntryInplaceControl);
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            this._GroupBox.Name = "_GroupBox";
            this._GroupBox.TabStop = false;
            // 
            // _Button_Show
            // 
            resources.ApplyResources(this._Button_Show, "_Button_Show");
            this._Button_Show.Name = "_Button_Show";
            this._Button_Show.UseVisualStyleBackColor = true;
            // 
            // _TextBox_Affair
            // 
            resources.ApplyResources(this._TextBox_Affair, "_TextBox_Affair");
            this._TextBox_Affair.Name = "_TextBox_Affair";
            this._TextBox_Affair.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _EntryInplaceControl
            // 
            resources.ApplyResources(this._EntryInplaceControl, "_EntryInplaceControl");
            this._EntryInplaceControl.CreateNewDisplayName = true;
            this._EntryInplaceControl.EditOnlyDocumentTypeNoteAndDate = true;
            this._EntryInplaceControl.FormManager = null;
            this._EntryInplaceControl.Name = "_EntryInplaceControl";
            this._EntryInplaceControl.ShowDepartment = true;
            this._EntryInplaceControl.ShowReciver = false;
            this._EntryInplaceControl.ShowRetunedData = false;
            this._EntryInplaceControl.TextSender = "Sender employee:";
            // 
            // EntryInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBox);
            this.Name = "EntryInplaceForm";
            this._SplitContainer.Panel1.ResumeLayout(false);
            this._SplitContainer.Panel1.PerformLayout();
            this._SplitContainer.Panel2.ResumeLayout(false);
            this._SplitContainer.Panel2.PerformLayout();
            this._SplitContainer.ResumeLayout(false);
            this._GroupBox.ResumeLayout(false);
            this._GroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.GroupBox _GroupBox;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentsTransferJournal.EntryInplaceControl _EntryInplaceControl;
        private System.Windows.Forms.TextBox _TextBox_Affair;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _Button_Show;
        private System.Windows.Forms.SplitContainer _SplitContainer;
        private System.Windows.Forms.TextBox _TextBox_Tome;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox _TextBox_Page;
    }
}
