using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using DS;

namespace Dravodor.JalmeZo.EDMS.Plugins.Vise
{
	partial class ViseBaseForm
	{
		private System.ComponentModel.IContainer components = null;

		#region UI members

		protected ObjectReferenceValueEditorControl _Author;
		private Label _LabelAuthor;
		private Label _LabelDate;
		protected DateTimePicker _Date;
		private Panel _PanelSendToVise;
		private CheckBox _SendToAuthor;
		private SplitContainer _SplitContainer;
		protected GroupBox _GroupBoxExecutors;
		protected TextBox _TextBoxContent;
		protected ObjectContainerControl _ExecutorsContainerControl;
		protected ErrorProvider _ErrorProvider;
		private Panel _PanelResponsibleExecutor;
		private ComboBox _ComboBoxResponsibleExecutor;
		private Label _LabelResponsibleExecutor;
		#endregion

		/// <summary> 
		/// Clears the resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_ReleaseAll();
				if (components != null)
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dravodor.JalmeZo.EDMS.Plugins.Vise.ViseBaseForm));
			this._SplitContainer = new System.Windows.Forms.SplitContainer();
			this._GroupBoxExecutors = new System.Windows.Forms.GroupBox();
			this._ExecutorsContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
			this._TextBoxContent = new System.Windows.Forms.TextBox();
			this._Author = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this._LabelAuthor = new System.Windows.Forms.Label();
			this._LabelDate = new System.Windows.Forms.Label();
			this._Date = new System.Windows.Forms.DateTimePicker();
			this._PanelSendToVise = new System.Windows.Forms.Panel();
			this._SendToAuthor = new System.Windows.Forms.CheckBox();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._PanelResponsibleExecutor = new System.Windows.Forms.Panel();
            this._ComboBoxResponsibleExecutor = new System.Windows.Forms.ComboBox();
            this._LabelResponsibleExecutor = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).BeginInit();
			this._SplitContainer.Panel1.SuspendLayout();
			this._SplitContainer.Panel2.SuspendLayout();
			this._SplitContainer.SuspendLayout();
			this._GroupBoxExecutors.SuspendLayout();
			this._PanelSendToVise.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this._PanelResponsibleExecutor.SuspendLayout();
			this.SuspendLayout();
			// 
			// _SplitContainer
			// 
			resources.ApplyResources(this._SplitContainer, "_SplitContainer");
			this._SplitContainer.Name = "_SplitContainer";
			// 
			// _SplitContainer.Panel1
			// 
			this._SplitContainer.Panel1.Controls.Add(this._GroupBoxExecutors);
			resources.ApplyResources(this._SplitContainer.Panel1, "_SplitContainer.Panel1");
			// 
			// _SplitContainer.Panel2
			// 
			this._SplitContainer.Panel2.Controls.Add(this._TextBoxContent);
			resources.ApplyResources(this._SplitContainer.Panel2, "_SplitContainer.Panel2");
			this._SplitContainer.TabStop = false;
			// 
			// _GroupBoxExecutors
			// 
			this._GroupBoxExecutors.Controls.Add(this._ExecutorsContainerControl);
			resources.ApplyResources(this._GroupBoxExecutors, "_GroupBoxExecutors");
			this._GroupBoxExecutors.Name = "_GroupBoxExecutors";
			this._GroupBoxExecutors.TabStop = false;
			// 
			// _ExecutorsContainerControl
			// 
			resources.ApplyResources(this._ExecutorsContainerControl, "_ExecutorsContainerControl");
			this._ExecutorsContainerControl.IsHorizontalSplitterMoved = false;
			this._ExecutorsContainerControl.IsVerticalSplitterMoved = false;
			this._ExecutorsContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ExecutorsContainerControl.LinkedDocumentParentOID")));
			this._ExecutorsContainerControl.Name = "_ExecutorsContainerControl";
			this._ExecutorsContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
			this._ExecutorsContainerControl.SaveSettings = false;
			this._ExecutorsContainerControl.ShowLinkedDocument = false;
			this._ExecutorsContainerControl.ViewSite = null;
			// 
			// _TextBoxContent
			// 
			resources.ApplyResources(this._TextBoxContent, "_TextBoxContent");
			this._TextBoxContent.Name = "_TextBoxContent";
			// 
			// _Author
			// 
			resources.ApplyResources(this._Author, "_Author");
			this._Author.Autocomplete = false;
			this._Author.DisableAutoselect = false;
			this._Author.DisplayAttributeTag = null;
			this._Author.FormManager = null;
			this._Author.Name = "_Author";
			this._Author.ReadOnly = false;
			this._Author.RecursiveDictionaryQuery = false;
			this._Author.SelectButtonOnly = false;
			this._Author.SelectIfContentMatched = false;
			// 
			// _LabelAuthor
			// 
			resources.ApplyResources(this._LabelAuthor, "_LabelAuthor");
			this._LabelAuthor.Name = "_LabelAuthor";
			// 
			// _LabelDate
			// 
			resources.ApplyResources(this._LabelDate, "_LabelDate");
			this._LabelDate.Name = "_LabelDate";
			// 
			// _Date
			// 
			resources.ApplyResources(this._Date, "_Date");
			this._Date.Name = "_Date";
			// 
			// _PanelSendToVise
			// 
			this._PanelSendToVise.Controls.Add(this._SendToAuthor);
			resources.ApplyResources(this._PanelSendToVise, "_PanelSendToVise");
			this._PanelSendToVise.Name = "_PanelSendToVise";
			// 
			// _SendToAuthor
			// 
			resources.ApplyResources(this._SendToAuthor, "_SendToAuthor");
			this._SendToAuthor.Checked = true;
			this._SendToAuthor.CheckState = System.Windows.Forms.CheckState.Checked;
			this._SendToAuthor.Name = "_SendToAuthor";
			this._SendToAuthor.UseVisualStyleBackColor = true;
			this._SendToAuthor.CheckedChanged += new System.EventHandler(this._SendToAuthor_CheckedChanged);
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			// 
			// _PanelResponsibleExecutor
			// 
			resources.ApplyResources(this._PanelResponsibleExecutor, "_PanelResponsibleExecutor");
			this._PanelResponsibleExecutor.Controls.Add(this._ComboBoxResponsibleExecutor);
			this._PanelResponsibleExecutor.Controls.Add(this._LabelResponsibleExecutor);
			this._PanelResponsibleExecutor.Name = "_PanelResponsibleExecutor";
			// 
			// _ComboBoxResponsibleExecutor
			// 
			resources.ApplyResources(this._ComboBoxResponsibleExecutor, "_ComboBoxResponsibleExecutor");
			this._ComboBoxResponsibleExecutor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ComboBoxResponsibleExecutor.FormattingEnabled = true;
			this._ComboBoxResponsibleExecutor.Name = "_ComboBoxResponsibleExecutor";
			// 
			// _LabelResponsibleExecutor
			// 
			resources.ApplyResources(this._LabelResponsibleExecutor, "_LabelResponsibleExecutor");
			this._LabelResponsibleExecutor.Name = "_LabelResponsibleExecutor";
			// 
			// ViseBaseForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._Date);
			this.Controls.Add(this._PanelResponsibleExecutor);
			this.Controls.Add(this._LabelDate);
			this.Controls.Add(this._SplitContainer);
			this.Controls.Add(this._LabelAuthor);
			this.Controls.Add(this._Author);
			this.Controls.Add(this._PanelSendToVise);
			this.Name = "ViseBaseForm";
			this._SplitContainer.Panel1.ResumeLayout(false);
			this._SplitContainer.Panel2.ResumeLayout(false);
			this._SplitContainer.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).EndInit();
			this._SplitContainer.ResumeLayout(false);
			this._GroupBoxExecutors.ResumeLayout(false);
			this._PanelSendToVise.ResumeLayout(false);
			this._PanelSendToVise.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
		    this._PanelResponsibleExecutor.ResumeLayout(false);
            this._PanelResponsibleExecutor.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
