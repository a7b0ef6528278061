namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentSignature
{
    partial class DocumentSignatureInplaceForm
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentSignatureInplaceForm));
            this._SplitContainer = new System.Windows.Forms.SplitContainer();
            this._Author = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._Label_Author = new System.Windows.Forms.Label();
            this._Date = new System.Windows.Forms.DateTimePicker();
            this._Label_Date = new System.Windows.Forms.Label();
            this._GroupBox = new System.Windows.Forms.GroupBox();
            this._TableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._Panel1 = new System.Windows.Forms.Panel();
            this._Panel3 = new System.Windows.Forms.Panel();
            this._Panel4 = new System.Windows.Forms.Panel();
            this._Panel2 = new System.Windows.Forms.Panel();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._SplitContainer.SuspendLayout();
            this._GroupBox.SuspendLayout();
            this._TableLayoutPanel1.SuspendLayout();
            this._Panel1.SuspendLayout();
            this._Panel3.SuspendLayout();
            this._Panel4.SuspendLayout();
            this._Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _SplitContainer
            // 
            resources.ApplyResources(this._SplitContainer, "_SplitContainer");
            this._SplitContainer.Name = "_SplitContainer";
            this._SplitContainer.TabStop = false;
            // 
            // _Author
            // 
            this._Author.AdditionalContentsItemOIDs = null;
            resources.ApplyResources(this._Author, "_Author");
            this._Author.ContentsRestriction = null;
            this._Author.FormManager = null;
            this._Author.MinimumSize = new System.Drawing.Size(0, 21);
            this._Author.Name = "_Author";
            this._Author.ReadOnly = false;
            this._Author.RecursiveDictionaryQuery = false;
            // 
            // _Label_Author
            // 
            resources.ApplyResources(this._Label_Author, "_Label_Author");
            this._Label_Author.Name = "_Label_Author";
            // 
            // _Date
            // 
            resources.ApplyResources(this._Date, "_Date");
            this._Date.Name = "_Date";
            // 
            // _Label_Date
            // 
            resources.ApplyResources(this._Label_Date, "_Label_Date");
            this._Label_Date.Name = "_Label_Date";
            // 
            // _GroupBox
            // 
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            this._GroupBox.Controls.Add(this._TableLayoutPanel1);
            this._GroupBox.Controls.Add(this._SplitContainer);
            this._GroupBox.Name = "_GroupBox";
            this._GroupBox.TabStop = false;
            // 
            // _TableLayoutPanel1
            // 
            resources.ApplyResources(this._TableLayoutPanel1, "_TableLayoutPanel1");
            this._TableLayoutPanel1.Controls.Add(this._Panel1, 0, 0);
            this._TableLayoutPanel1.Controls.Add(this._Panel3, 2, 0);
            this._TableLayoutPanel1.Controls.Add(this._Panel4, 3, 0);
            this._TableLayoutPanel1.Controls.Add(this._Panel2, 1, 0);
            this._TableLayoutPanel1.Name = "_TableLayoutPanel1";
            // 
            // _Panel1
            // 
            resources.ApplyResources(this._Panel1, "_Panel1");
            this._Panel1.Controls.Add(this._Label_Author);
            this._Panel1.Name = "_Panel1";
            // 
            // _Panel3
            // 
            resources.ApplyResources(this._Panel3, "_Panel3");
            this._Panel3.Controls.Add(this._Label_Date);
            this._Panel3.Name = "_Panel3";
            // 
            // _Panel4
            // 
            resources.ApplyResources(this._Panel4, "_Panel4");
            this._Panel4.Controls.Add(this._Date);
            this._Panel4.Name = "_Panel4";
            // 
            // _Panel2
            // 
            resources.ApplyResources(this._Panel2, "_Panel2");
            this._Panel2.Controls.Add(this._Author);
            this._Panel2.Name = "_Panel2";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // DocumentSignatureInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBox);
            this.Name = "DocumentSignatureInplaceForm";
            this._SplitContainer.ResumeLayout(false);
            this._GroupBox.ResumeLayout(false);
            this._TableLayoutPanel1.ResumeLayout(false);
            this._Panel1.ResumeLayout(false);
            this._Panel1.PerformLayout();
            this._Panel3.ResumeLayout(false);
            this._Panel3.PerformLayout();
            this._Panel4.ResumeLayout(false);
            this._Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }
     #endregion

     private System.Windows.Forms.SplitContainer _SplitContainer;
     private System.Windows.Forms.Label _Label_Author;
     private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _Author;
     private System.Windows.Forms.DateTimePicker _Date;
     private System.Windows.Forms.Label _Label_Date;
     private System.Windows.Forms.ErrorProvider _ErrorProvider;
     private System.Windows.Forms.GroupBox _GroupBox;
     public static string UniqueName = "DocumentSignatureInplaceForm_00000000DB799004D9A64E2280C2761CC2E0D6DD";
     private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel1;
     private System.Windows.Forms.Panel _Panel1;
     private System.Windows.Forms.Panel _Panel3;
     private System.Windows.Forms.Panel _Panel4;
     private System.Windows.Forms.Panel _Panel2;
    }
}
