using System.Windows.Forms;

namespace Dravodor.ImageScanning
{
	public class ScanAndRecognizeForm : Form
	{
		private int _CountScannedFiles;
		private bool _HideDocumentFormatSelection;

        private System.ComponentModel.IContainer components;
        public RadioButton _ContinueScanRadioButton;
        public RadioButton _CompleteAndRecognizeRadioButton;
        public CheckBox _SaveOneFileCheckBox;
        private Label _SelectExtensionLabel;
        public ComboBox _ExtensionComboBox;
        private Button _CancelButton;
        private Button _OKButton;
        public Label _InfoScanLabel;

        public ScanAndRecognizeForm(int countScannedFiles)
		{
			InitializeComponent();

            _CountScannedFiles = countScannedFiles;
            _InfoScanLabel.Text = string.Format(Resources.ScannedCountFileText, countScannedFiles);
            _UpdateControlState();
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
		
		private void _UpdateControlState() 
		{
			_SaveOneFileCheckBox.Enabled = _CompleteAndRecognizeRadioButton.Checked && _CountScannedFiles > 1;
			_ExtensionComboBox.Enabled = _CompleteAndRecognizeRadioButton.Checked;
		}

		private void _ContinueScanRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			_UpdateControlState();
		}

		private void _CompleteAndRecognizeRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			_UpdateControlState();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanAndRecognizeForm));
			this._ContinueScanRadioButton = new RadioButton();
			this._CompleteAndRecognizeRadioButton = new RadioButton();
			this._SaveOneFileCheckBox = new CheckBox();
			this._SelectExtensionLabel = new Label();
			this._ExtensionComboBox = new ComboBox();
			this._CancelButton = new Button();
			this._OKButton = new Button();
			this._InfoScanLabel = new Label();
			this.SuspendLayout();
			// 
			// _ContinueScanRadioButton
			// 
			resources.ApplyResources(this._ContinueScanRadioButton, "_ContinueScanRadioButton");
			this._ContinueScanRadioButton.Checked = true;
			this._ContinueScanRadioButton.Name = "_ContinueScanRadioButton";
			this._ContinueScanRadioButton.TabStop = true;
			this._ContinueScanRadioButton.UseVisualStyleBackColor = true;
			this._ContinueScanRadioButton.CheckedChanged += new System.EventHandler(this._ContinueScanRadioButton_CheckedChanged);
			// 
			// _CompleteAndRecognizeRadioButton
			// 
			resources.ApplyResources(this._CompleteAndRecognizeRadioButton, "_CompleteAndRecognizeRadioButton");
			this._CompleteAndRecognizeRadioButton.Name = "_CompleteAndRecognizeRadioButton";
			this._CompleteAndRecognizeRadioButton.UseVisualStyleBackColor = true;
			this._CompleteAndRecognizeRadioButton.CheckedChanged += new System.EventHandler(this._CompleteAndRecognizeRadioButton_CheckedChanged);
			// 
			// _SaveOneFileCheckBox
			// 
			resources.ApplyResources(this._SaveOneFileCheckBox, "_SaveOneFileCheckBox");
			this._SaveOneFileCheckBox.Name = "_SaveOneFileCheckBox";
			this._SaveOneFileCheckBox.UseVisualStyleBackColor = true;
			// 
			// _SelectExtensionLabel
			// 
			resources.ApplyResources(this._SelectExtensionLabel, "_SelectExtensionLabel");
			this._SelectExtensionLabel.Name = "_SelectExtensionLabel";
			// 
			// _ExtensionComboBox
			// 
			this._ExtensionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			resources.ApplyResources(this._ExtensionComboBox, "_ExtensionComboBox");
			this._ExtensionComboBox.FormattingEnabled = true;
			this._ExtensionComboBox.Name = "_ExtensionComboBox";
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
			// _InfoScanLabel
			// 
			resources.ApplyResources(this._InfoScanLabel, "_InfoScanLabel");
			this._InfoScanLabel.Name = "_InfoScanLabel";
			// 
			// ScanAndRecognizeForm
			// 
			this.AcceptButton = this._OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._ExtensionComboBox);
			this.Controls.Add(this._SelectExtensionLabel);
			this.Controls.Add(this._SaveOneFileCheckBox);
			this.Controls.Add(this._CompleteAndRecognizeRadioButton);
			this.Controls.Add(this._ContinueScanRadioButton);
			this.Controls.Add(this._InfoScanLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScanAndRecognizeForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
