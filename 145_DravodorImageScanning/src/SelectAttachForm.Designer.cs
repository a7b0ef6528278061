using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace Dravodor.ImageScanning
{
	public class SelectAttachForm : Form
	{
		private bool _HideDocumentFormatSelection;

        private System.ComponentModel.IContainer components;
        private Button _CancelButton;
        private Button _OKButton;
        private Label _SelectExtensionLabel;
        public CheckBox _SaveInOneFileCheckBox;
        public ComboBox _ExtensionComboBox;
        public ListView _FilesCheckedListView;
        private ColumnHeader columnHeader1;

		public SelectAttachForm()
		{
			InitializeComponent();
			
			_SaveInOneFileCheckBox.Checked = false;
			_SaveInOneFileCheckBox.Enabled = false;
			_FilesCheckedListView.Columns[0].Width = _FilesCheckedListView.Width - 25;
			_UpdateActions(0);
		}
		
		public bool HideDocumentFormatSelection
		{
			get { return _HideDocumentFormatSelection; }
			set 
			{ 
				_HideDocumentFormatSelection = value;
				
				_SelectExtensionLabel.Visible = !_HideDocumentFormatSelection;
				_ExtensionComboBox.Visible = !_HideDocumentFormatSelection;
			}
		}

		private void _FilesCheckedListView_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			int checkedCount = 0;
			
			foreach (object item in _FilesCheckedListView.CheckedItems)
			{
				checkedCount++;
			}
			
			if (e.NewValue == CheckState.Checked)
			{
				checkedCount++;
			}
			else
			{
				checkedCount--;
			}
			
			_UpdateActions(checkedCount);
		}

		private void _UpdateActions(int checkedCount)
		{
			if (checkedCount > 1)
			{
				_SaveInOneFileCheckBox.Enabled = true;
			}
			else
			{
				_SaveInOneFileCheckBox.Checked = false;
				_SaveInOneFileCheckBox.Enabled = false;
			}
			
			_OKButton.Enabled = checkedCount > 0;
		}

		private void _FilesCheckedListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.A && e.Control)
			{
				foreach (object item in _FilesCheckedListView.Items)
				{
					((ListViewItem)item).Selected = true;
				}
			}
		}

		private void SelectAttachForm_Load(object sender, System.EventArgs e)
		{
			_FilesCheckedListView.Select();
		}

		public override LayoutEngine LayoutEngine
		{
			get { return SelectAttachFormLayoutEngine.Instance; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectAttachForm));
			this._CancelButton = new Button();
			this._OKButton = new Button();
			this._SaveInOneFileCheckBox = new CheckBox();
			this._ExtensionComboBox = new ComboBox();
			this._SelectExtensionLabel = new Label();
			this._FilesCheckedListView = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.SuspendLayout();
			// 
			// _CancelButton
			// 
			this._CancelButton.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _OKButton
			// 
			this._OKButton.DialogResult = DialogResult.OK;
			resources.ApplyResources(this._OKButton, "_OKButton");
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			// 
			// _SaveInOneFileCheckBox
			// 
			resources.ApplyResources(this._SaveInOneFileCheckBox, "_SaveInOneFileCheckBox");
			this._SaveInOneFileCheckBox.Name = "_SaveInOneFileCheckBox";
			this._SaveInOneFileCheckBox.UseVisualStyleBackColor = true;
			// 
			// _ExtensionComboBox
			// 
			this._ExtensionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this._ExtensionComboBox.FormattingEnabled = true;
			resources.ApplyResources(this._ExtensionComboBox, "_ExtensionComboBox");
			this._ExtensionComboBox.Name = "_ExtensionComboBox";
			// 
			// _SelectExtensionLabel
			// 
			resources.ApplyResources(this._SelectExtensionLabel, "_SelectExtensionLabel");
			this._SelectExtensionLabel.Name = "_SelectExtensionLabel";
			// 
			// _FilesCheckedListView
			// 
			this._FilesCheckedListView.CheckBoxes = true;
			this._FilesCheckedListView.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
			this._FilesCheckedListView.FullRowSelect = true;
			this._FilesCheckedListView.HeaderStyle = ColumnHeaderStyle.None;
			this._FilesCheckedListView.HideSelection = false;
			resources.ApplyResources(this._FilesCheckedListView, "_FilesCheckedListView");
			this._FilesCheckedListView.Name = "_FilesCheckedListView";
			this._FilesCheckedListView.UseCompatibleStateImageBehavior = false;
			this._FilesCheckedListView.View = View.Details;
			this._FilesCheckedListView.ItemCheck += new ItemCheckEventHandler(this._FilesCheckedListView_ItemCheck);
			this._FilesCheckedListView.KeyDown += new KeyEventHandler(this._FilesCheckedListView_KeyDown);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// SelectAttachForm
			// 
			this.AcceptButton = this._OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add(this._FilesCheckedListView);
			this.Controls.Add(this._SelectExtensionLabel);
			this.Controls.Add(this._ExtensionComboBox);
			this.Controls.Add(this._SaveInOneFileCheckBox);
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this._CancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectAttachForm";
			this.Load += new System.EventHandler(this.SelectAttachForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		private class SelectAttachFormLayoutEngine : LayoutEngine
		{
			private static SelectAttachFormLayoutEngine _Instance;

			public static SelectAttachFormLayoutEngine Instance
			{
				get
				{
					if (_Instance == null)
					{
						_Instance = new SelectAttachFormLayoutEngine();
					}
					return _Instance;
				}
			}
			
			public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
			{
				SelectAttachForm form = container as SelectAttachForm;
				
				int startX = 12;
				int startLabelX = 9;
				int startY = 12;
				int spacing = 5;
				
				int saveInOneFileCheckBoxWidthPredicted = form._SaveInOneFileCheckBox.Width + 20;
				int filesCheckedListViewHeightPredicted = form.ClientRectangle.Height - form._OKButton.Height - form._SaveInOneFileCheckBox.Height - 40;
				int filesCheckedListViewHeight = form.ClientRectangle.Height - form._OKButton.Height - form._ExtensionComboBox.Height - form._SelectExtensionLabel.Height - form._SaveInOneFileCheckBox.Height - 50;
				
				if (!form.HideDocumentFormatSelection)
				{
					form._FilesCheckedListView.SetBounds(startX, startY, form._FilesCheckedListView.Width, filesCheckedListViewHeight);
					startY = filesCheckedListViewHeight + startY + spacing;
					
					form._SaveInOneFileCheckBox.SetBounds(startX, startY, saveInOneFileCheckBoxWidthPredicted, form._SaveInOneFileCheckBox.Height);
					startY = startY + form._SaveInOneFileCheckBox.Height + spacing;
					
					form._SelectExtensionLabel.SetBounds(startLabelX, startY, form._SelectExtensionLabel.Width, form._SelectExtensionLabel.Height);
					startY = startY + form._SelectExtensionLabel.Height + spacing;
					
					form._ExtensionComboBox.SetBounds(startX, startY, form._ExtensionComboBox.Width, form._ExtensionComboBox.Height);
				}
				else 
				{
					form._FilesCheckedListView.SetBounds(startX, startY, form._FilesCheckedListView.Width, filesCheckedListViewHeightPredicted);
					startY = filesCheckedListViewHeightPredicted + startY + spacing;
					
					form._SaveInOneFileCheckBox.SetBounds(startX, startY, saveInOneFileCheckBoxWidthPredicted, form._SaveInOneFileCheckBox.Height);
				}
				
				return true;
			}
		}
	}
}
