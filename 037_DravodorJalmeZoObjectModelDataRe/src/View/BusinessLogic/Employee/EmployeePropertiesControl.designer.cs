using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.Properties;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee
{
    public partial class EmployeePropertiesControl
    {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeePropertiesControl));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._EmployeeNumberTextBox = new System.Windows.Forms.TextBox();
            this._EmployeeNumberLabel = new System.Windows.Forms.Label();
            this._ManagerComboBox = new System.Windows.Forms.ComboBox();
            this._PositionComboBox = new System.Windows.Forms.ComboBox();
            this._ManagerLabel = new System.Windows.Forms.Label();
            this._PositionLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._DepartmentLabel = new System.Windows.Forms.LinkLabel();
            this._ChooseDepartmentButton = new System.Windows.Forms.Button();
            this._DepartmentTextBox = new System.Windows.Forms.TextBox();
            this._CompanyTextBox = new System.Windows.Forms.TextBox();
            this._CompanyLabel = new System.Windows.Forms.Label();
            this._LocalTelephoneNumberLabel = new System.Windows.Forms.Label();
            this._LocalTelephoneNumberTextBox = new System.Windows.Forms.TextBox();
            this._OfficeTextBox = new System.Windows.Forms.TextBox();
            this._OfficeLabel = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._StateLabel = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._GeoControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._LabelGeoLocation = new System.Windows.Forms.Label();
            this._StateComboBox = new System.Windows.Forms.ComboBox();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._EmployeeNumberTextBox);
            this.groupBox1.Controls.Add(this._EmployeeNumberLabel);
            this.groupBox1.Controls.Add(this._ManagerComboBox);
            this.groupBox1.Controls.Add(this._PositionComboBox);
            this.groupBox1.Controls.Add(this._ManagerLabel);
            this.groupBox1.Controls.Add(this._PositionLabel);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _EmployeeNumberTextBox
            // 
            resources.ApplyResources(this._EmployeeNumberTextBox, "_EmployeeNumberTextBox");
            this._EmployeeNumberTextBox.Name = "_EmployeeNumberTextBox";
            this._EmployeeNumberTextBox.TextChanged += new System.EventHandler(this._EmployeeNumberTextBox_TextChanged);
            // 
            // _EmployeeNumberLabel
            // 
            resources.ApplyResources(this._EmployeeNumberLabel, "_EmployeeNumberLabel");
            this._EmployeeNumberLabel.Name = "_EmployeeNumberLabel";
            // 
            // _ManagerComboBox
            // 
            resources.ApplyResources(this._ManagerComboBox, "_ManagerComboBox");
            this._ManagerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ManagerComboBox.FormattingEnabled = true;
            this._ManagerComboBox.Name = "_ManagerComboBox";
            this._ManagerComboBox.DropDown += new System.EventHandler(this._ManagerComboBox_DropDown);
            this._ManagerComboBox.SelectedIndexChanged += new System.EventHandler(this._ManagerComboBox_SelectedIndexChanged);
            // 
            // _PositionComboBox
            // 
            resources.ApplyResources(this._PositionComboBox, "_PositionComboBox");
            this._PositionComboBox.FormattingEnabled = true;
            this._PositionComboBox.Name = "_PositionComboBox";
            this._ToolTip.SetToolTip(this._PositionComboBox, resources.GetString("_PositionComboBox.ToolTip"));
            this._PositionComboBox.DropDown += new System.EventHandler(this._PositionComboBox_DropDown);
            this._PositionComboBox.SelectedIndexChanged += new System.EventHandler(this._PositionComboBox_SelectedIndexChanged);
            this._PositionComboBox.TextChanged += new System.EventHandler(this._PositionComboBox_TextChanged);
            this._PositionComboBox.Enter += new System.EventHandler(this._PositionComboBox_Enter);
            this._PositionComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._PositionComboBox_KeyDown);
            this._PositionComboBox.Leave += new System.EventHandler(this._PositionComboBox_Leave);
            this._PositionComboBox.Validating += new System.ComponentModel.CancelEventHandler(this._PositionComboBox_Validating);
            // 
            // _ManagerLabel
            // 
            resources.ApplyResources(this._ManagerLabel, "_ManagerLabel");
            this._ManagerLabel.Name = "_ManagerLabel";
            // 
            // _PositionLabel
            // 
            resources.ApplyResources(this._PositionLabel, "_PositionLabel");
            this._PositionLabel.Name = "_PositionLabel";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this._DepartmentLabel);
            this.groupBox2.Controls.Add(this._ChooseDepartmentButton);
            this.groupBox2.Controls.Add(this._DepartmentTextBox);
            this.groupBox2.Controls.Add(this._CompanyTextBox);
            this.groupBox2.Controls.Add(this._CompanyLabel);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // _DepartmentLabel
            // 
            resources.ApplyResources(this._DepartmentLabel, "_DepartmentLabel");
            this._DepartmentLabel.Name = "_DepartmentLabel";
            this._DepartmentLabel.TabStop = true;
            this._DepartmentLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._DepartmentLabel_LinkClicked);
            // 
            // _ChooseDepartmentButton
            // 
            resources.ApplyResources(this._ChooseDepartmentButton, "_ChooseDepartmentButton");
            this._ChooseDepartmentButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageFileOpen;
            this._ChooseDepartmentButton.Name = "_ChooseDepartmentButton";
            this._ChooseDepartmentButton.UseVisualStyleBackColor = true;
            this._ChooseDepartmentButton.Click += new System.EventHandler(this._ChooseDepartmentButton_Click);
            // 
            // _DepartmentTextBox
            // 
            resources.ApplyResources(this._DepartmentTextBox, "_DepartmentTextBox");
            this._DepartmentTextBox.Name = "_DepartmentTextBox";
            this._DepartmentTextBox.ReadOnly = true;
            // 
            // _CompanyTextBox
            // 
            resources.ApplyResources(this._CompanyTextBox, "_CompanyTextBox");
            this._CompanyTextBox.Name = "_CompanyTextBox";
            this._CompanyTextBox.ReadOnly = true;
            // 
            // _CompanyLabel
            // 
            resources.ApplyResources(this._CompanyLabel, "_CompanyLabel");
            this._CompanyLabel.Name = "_CompanyLabel";
            // 
            // _LocalTelephoneNumberLabel
            // 
            resources.ApplyResources(this._LocalTelephoneNumberLabel, "_LocalTelephoneNumberLabel");
            this._LocalTelephoneNumberLabel.Name = "_LocalTelephoneNumberLabel";
            // 
            // _LocalTelephoneNumberTextBox
            // 
            resources.ApplyResources(this._LocalTelephoneNumberTextBox, "_LocalTelephoneNumberTextBox");
            this._LocalTelephoneNumberTextBox.Name = "_LocalTelephoneNumberTextBox";
            this._LocalTelephoneNumberTextBox.TextChanged += new System.EventHandler(this._LocalTelephoneNumberTextBox_TextChanged);
            // 
            // _OfficeTextBox
            // 
            resources.ApplyResources(this._OfficeTextBox, "_OfficeTextBox");
            this._OfficeTextBox.Name = "_OfficeTextBox";
            this._OfficeTextBox.TextChanged += new System.EventHandler(this._OfficeTextBox_TextChanged);
            // 
            // _OfficeLabel
            // 
            resources.ApplyResources(this._OfficeLabel, "_OfficeLabel");
            this._OfficeLabel.Name = "_OfficeLabel";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // _StateLabel
            // 
            resources.ApplyResources(this._StateLabel, "_StateLabel");
            this._StateLabel.Name = "_StateLabel";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this._GeoControl);
            this.groupBox3.Controls.Add(this._LabelGeoLocation);
            this.groupBox3.Controls.Add(this._StateComboBox);
            this.groupBox3.Controls.Add(this._LocalTelephoneNumberTextBox);
            this.groupBox3.Controls.Add(this._OfficeTextBox);
            this.groupBox3.Controls.Add(this._LocalTelephoneNumberLabel);
            this.groupBox3.Controls.Add(this._StateLabel);
            this.groupBox3.Controls.Add(this._OfficeLabel);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // _GeoControl
            // 
            resources.ApplyResources(this._GeoControl, "_GeoControl");
            this._GeoControl.Autocomplete = false;
            this._GeoControl.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_GeoControl.ButtonImageEdit")));
            this._GeoControl.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_GeoControl.ButtonImageOpen")));
            this._GeoControl.ContentsRestriction = null;
            this._GeoControl.DisableAutoselect = false;
            this._GeoControl.DisplayAttributeTag = null;
            this._GeoControl.FormManager = null;
            this._GeoControl.Name = "_GeoControl";
            this._GeoControl.ReadOnly = false;
            this._GeoControl.RecursiveDictionaryQuery = false;
            this._GeoControl.SelectButtonOnly = false;
            this._GeoControl.SelectIfContentMatched = false;
            // 
            // _LabelGeoLocation
            // 
            resources.ApplyResources(this._LabelGeoLocation, "_LabelGeoLocation");
            this._LabelGeoLocation.Name = "_LabelGeoLocation";
            // 
            // _StateComboBox
            // 
            resources.ApplyResources(this._StateComboBox, "_StateComboBox");
            this._StateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._StateComboBox.FormattingEnabled = true;
            this._StateComboBox.Name = "_StateComboBox";
            this._StateComboBox.DropDown += new System.EventHandler(this._StateComboBox_DropDown);
            this._StateComboBox.SelectedIndexChanged += new System.EventHandler(this._StateComboBox_SelectedIndexChanged);
            this._StateComboBox.DropDownClosed += new System.EventHandler(this._StateComboBox_DropDownClosed);
            // 
            // EmployeePropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MinimumSize = new System.Drawing.Size(330, 268);
            this.Name = "EmployeePropertiesControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        private GroupBox groupBox1;
        private Label _PositionLabel;
        private GroupBox groupBox2;
        private Label _CompanyLabel;
        private ErrorProvider _ErrorProvider;
        private GroupBox groupBox3;
        private Label _StateLabel;
        private ComboBox _PositionComboBox;
        private ComboBox _ManagerComboBox;
        private Label _ManagerLabel;
        private TextBox _CompanyTextBox;
        private Label _OfficeLabel;
        private Label _LocalTelephoneNumberLabel;
        private TextBox _LocalTelephoneNumberTextBox;
        private TextBox _OfficeTextBox;
        private ComboBox _StateComboBox;
        private TextBox _DepartmentTextBox;
        private Button _ChooseDepartmentButton;
        private ToolTip _ToolTip;
	    private TextBox _EmployeeNumberTextBox;
        private Label _EmployeeNumberLabel;
        private Label _LabelGeoLocation;
        private ObjectReferenceValueEditorControl _GeoControl;
        private LinkLabel _DepartmentLabel;
	}
}
