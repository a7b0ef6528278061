/*
 * Edits one external module object in a WinForms properties page, loading its attributes into the
 * fields when the page is activated and reporting each edit to the base control through
 * ProcessStringValueChanged, ProcessValueChanged or ProcessOIDValueChanged. The connection string
 * is split into a module type, file path, URL and extra parameters, and it is rebuilt from those
 * parts whenever one of them changes. A guard flag keeps the parse and rebuild steps from feeding
 * each other. Start, stop and restart go through an ExternalModuleController created on
 * activation, and the command buttons are enabled from the cached status, the startup type and the
 * unsaved changes. Init subscribes to container events and Shutdown unsubscribes, so a
 * modification of this object's row refreshes the status display. Event handlers do nothing until
 * the base control reports Activated.
 */
#region Using
  using System;
  using System.Windows.Forms;
  using System.Text;
  using Dravodor.FUIS;
  using Dravodor.FUIS.ErrorUI;
  using Dravodor.JalmeZo.ApplicationServer.Converters;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
  using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
  using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
  using Dravodor.JalmeZo.ObjectModel.Data;
  using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
  using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
  using Dravodor.JalmeZo.ApplicationServer.Utilities.ExternalModules;
  using System.IO;
	using System.Collections.Generic;
  using DS;
  using OID = DS.OID;
using String = System.String;
#endregion
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules
{

  [System.ComponentModel.ToolboxItem(false)]
  [System.ComponentModel.Browsable(false)]
  internal class ModulePropertiesControl : BasePropertiesControl, IObjectContainerNotifier
  {
    #region Fields
    /// <summary>
    /// Returned by FormUniqueName.
    /// </summary>
    public const string UniqueName = "{232FD621-14FB-4904-824B-99624E4A0C3A}";

    private ExternalModuleController _Controller;

    /// <summary>
    /// Attribute names are used as keys when reading ObjectHolder and when recording values in
    /// DefaultProperties and ModifiedProperties.
    /// </summary>
    private const string _DisplayNameAttributeName = "Display name";
    private const string _UniqueNameAttributeName = "Unique name";
    private const string _DescriptionAttributeName = "Description";
    private const string _ConnectionStringAttributeName = "Connection string";
    private const string _UserAccountAttributeName = "User account";
    private const string _StartupTypeAttributeName = "Startup type";
    private const string _StatusAttributeName = "Status";
    private const string _UsersHierarchyAttributeName = "Users";

    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelInformation;
    private System.Windows.Forms.Panel _PanelInfoName;
    private System.Windows.Forms.Panel _PanelInfoTextBoxName;
    private System.Windows.Forms.Panel _PanelInfoDisplayName;
    private System.Windows.Forms.Panel _PanelInfoTextBoxDisplayName;
    private System.Windows.Forms.Panel _PanelInfoDescription;
    private System.Windows.Forms.Panel _PanelInfoTextBoxDescription;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelConnection;
    private System.Windows.Forms.Panel _PanelConnectionLeft;
    private System.Windows.Forms.Panel _PanelConnectionRight;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelLogOn;
    private System.Windows.Forms.Panel _PanelLogOn;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelManagment;
    private System.Windows.Forms.Panel _PanelManagmentLeft;
    private System.Windows.Forms.Panel _PanelManagmentRight;
    private System.Windows.Forms.OpenFileDialog _OpenFileDialog;
    private System.Windows.Forms.GroupBox _InformationGroupBox;
    private System.Windows.Forms.TextBox _FilePathTextBox;
    private System.Windows.Forms.Label _LabelFilePath;
    private System.Windows.Forms.TextBox _DisplayNameTextBox;
    private System.Windows.Forms.Label _LabelName;
    private System.Windows.Forms.Button _RestartButton;
    private System.Windows.Forms.Button _StopButton;
    private System.Windows.Forms.Button _StartButton;
    private System.Windows.Forms.Button _SelectAccountButton;
    private System.Windows.Forms.TextBox _AccountTextBox;
    private System.Windows.Forms.GroupBox _GroupBoxLogOn;
    private System.Windows.Forms.Button _BrowseButton;
    private System.Windows.Forms.ErrorProvider _ErrorProvider;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TextBox _DescriptionTextBox;
    private System.Windows.Forms.Label _DescriptionLabel;
    private System.Windows.Forms.Label _DisplayNameLabel;
    private System.Windows.Forms.TextBox _UniqueNameTextBox;
    private System.Windows.Forms.ComboBox _TypeComboBox;
    private System.Windows.Forms.Label _TypeLabel;
    private System.Windows.Forms.TextBox _AdditionalParametersTextBox;
    private System.Windows.Forms.Label _AdditionalParametersLabel;
    private System.Windows.Forms.TextBox _URLTextBox;
    private System.Windows.Forms.Label _URLLabel;
    private System.Windows.Forms.RadioButton _ThisAccountRadioButton;
    private System.Windows.Forms.RadioButton _SystemAccountRadioButton;
    private System.Windows.Forms.GroupBox _ConnectionGroupBox;
    private System.Windows.Forms.GroupBox _LogOnGroupBox;
    private System.Windows.Forms.TextBox _ConnectionStringTextBox;
    private System.Windows.Forms.Label _ConnectionStringLabel;
    private System.Windows.Forms.Label _StartupTypeLabel;
    private System.Windows.Forms.Label _StatusValueLabel;
    private System.Windows.Forms.Label _StatusLabel;
    private System.Windows.Forms.ComboBox _StartupTypeComboBox;

    /// <summary>
    /// Cached copies of the stored status and startup type. The button enable checks read these
    /// fields rather than the object holder.
    /// </summary>
    private ExternalModuleInformation.StatusEnum _Status;
    private ExternalModuleInformation.StartupTypeEnum _StartupType;

    /// <summary>
    /// Positions in _StartupTypeComboBox. The designer adds only three items, so index 3 exists
    /// only while the "undefined" item has been appended at runtime.
    /// </summary>
    private const int _StartupTypeAutoIndex = 0;
    private const int _StartupTypeManualIndex = 1;
    private const int _StartupTypeDisabledIndex = 2;
    private const int _StartupTypeUndefinedIndex = 3;

    /// <summary>
    /// Positions in _TypeComboBox. _TypeComboBox_SelectedIndexChanged and
    /// _TryAutoconfigureParameters cast between these indices and ModuleTypeEnum, so the item order
    /// must follow that enum. _FDUEMTypeIndex also means "no forced type" and "unrecognised
    /// prefix", the case where only the raw connection string is editable.
    /// </summary>
    private const int _FDEEMTypeIndex = 0;
    private const int _FDEIEMTypeIndex = 1;
    private const int _FDLEMTypeIndex = 2;
    private const int _FDREMTypeIndex = 3;
    private const int _FDUEMTypeIndex = 4;

    /// <summary>
    /// Set while the type handler is composing the connection string. It stops re-entry, and it
    /// stops _ConnectionStringTextBox_TextChanged from re-parsing the string it just wrote.
    /// </summary>
    private bool _TypeComboBox_SelectedIndexChanged_Processing;
    /// <summary>
    /// The type index before the current change. It is used to detect a switch away from the
    /// free-form type.
    /// </summary>
    private int _LastTypeComboBoxSelectedIndex;

    /// <summary>
    /// URL template read from autoconfig.xml. While the URL box is empty or still equals this
    /// value, a type change refills the URL from it.
    /// </summary>
    private string _ConnectionUrlMask = string.Empty;
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Designer layout with four group boxes. Every editable field is wired here to a handler
    /// below, and those handlers return early until the control is Activated.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModulePropertiesControl));
      this._InformationGroupBox = new System.Windows.Forms.GroupBox();
      this._TableLayoutPanelInformation = new System.Windows.Forms.TableLayoutPanel();
      this._PanelInfoName = new System.Windows.Forms.Panel();
      this._LabelName = new System.Windows.Forms.Label();
      this._PanelInfoTextBoxName = new System.Windows.Forms.Panel();
      this._UniqueNameTextBox = new System.Windows.Forms.TextBox();
      this._PanelInfoDisplayName = new System.Windows.Forms.Panel();
      this._DisplayNameLabel = new System.Windows.Forms.Label();
      this._PanelInfoTextBoxDisplayName = new System.Windows.Forms.Panel();
      this._DisplayNameTextBox = new System.Windows.Forms.TextBox();
      this._PanelInfoDescription = new System.Windows.Forms.Panel();
      this._DescriptionLabel = new System.Windows.Forms.Label();
      this._PanelInfoTextBoxDescription = new System.Windows.Forms.Panel();
      this._DescriptionTextBox = new System.Windows.Forms.TextBox();
      this._BrowseButton = new System.Windows.Forms.Button();
      this._FilePathTextBox = new System.Windows.Forms.TextBox();
      this._LabelFilePath = new System.Windows.Forms.Label();
      this._GroupBoxLogOn = new System.Windows.Forms.GroupBox();
      this._TableLayoutPanelManagment = new System.Windows.Forms.TableLayoutPanel();
      this._PanelManagmentLeft = new System.Windows.Forms.Panel();
      this._StartupTypeLabel = new System.Windows.Forms.Label();
      this._StatusLabel = new System.Windows.Forms.Label();
      this._PanelManagmentRight = new System.Windows.Forms.Panel();
      this._StartButton = new System.Windows.Forms.Button();
      this._StatusValueLabel = new System.Windows.Forms.Label();
      this._StopButton = new System.Windows.Forms.Button();
      this._StartupTypeComboBox = new System.Windows.Forms.ComboBox();
      this._RestartButton = new System.Windows.Forms.Button();
      this._TypeComboBox = new System.Windows.Forms.ComboBox();
      this._TypeLabel = new System.Windows.Forms.Label();
      this._SelectAccountButton = new System.Windows.Forms.Button();
      this._AccountTextBox = new System.Windows.Forms.TextBox();
      this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this._URLTextBox = new System.Windows.Forms.TextBox();
      this._ConnectionStringTextBox = new System.Windows.Forms.TextBox();
      this._URLLabel = new System.Windows.Forms.Label();
      this._AdditionalParametersLabel = new System.Windows.Forms.Label();
      this._AdditionalParametersTextBox = new System.Windows.Forms.TextBox();
      this._ConnectionGroupBox = new System.Windows.Forms.GroupBox();
      this._TableLayoutPanelConnection = new System.Windows.Forms.TableLayoutPanel();
      this._PanelConnectionLeft = new System.Windows.Forms.Panel();
      this._ConnectionStringLabel = new System.Windows.Forms.Label();
      this._PanelConnectionRight = new System.Windows.Forms.Panel();
      this._SystemAccountRadioButton = new System.Windows.Forms.RadioButton();
      this._ThisAccountRadioButton = new System.Windows.Forms.RadioButton();
      this._LogOnGroupBox = new System.Windows.Forms.GroupBox();
      this._TableLayoutPanelLogOn = new System.Windows.Forms.TableLayoutPanel();
      this._PanelLogOn = new System.Windows.Forms.Panel();
      this._InformationGroupBox.SuspendLayout();
      this._TableLayoutPanelInformation.SuspendLayout();
      this._PanelInfoName.SuspendLayout();
      this._PanelInfoTextBoxName.SuspendLayout();
      this._PanelInfoDisplayName.SuspendLayout();
      this._PanelInfoTextBoxDisplayName.SuspendLayout();
      this._PanelInfoDescription.SuspendLayout();
      this._PanelInfoTextBoxDescription.SuspendLayout();
      this._GroupBoxLogOn.SuspendLayout();
      this._TableLayoutPanelManagment.SuspendLayout();
      this._PanelManagmentLeft.SuspendLayout();
      this._PanelManagmentRight.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
      this._ConnectionGroupBox.SuspendLayout();
      this._TableLayoutPanelConnection.SuspendLayout();
      this._PanelConnectionLeft.SuspendLayout();
      this._PanelConnectionRight.SuspendLayout();
      this._LogOnGroupBox.SuspendLayout();
      this._TableLayoutPanelLogOn.SuspendLayout();
      this._PanelLogOn.SuspendLayout();
      this.SuspendLayout();
      // 
      // _InformationGroupBox
      // 
      resources.ApplyResources(this._InformationGroupBox, "_InformationGroupBox");
      this._InformationGroupBox.Controls.Add(this._TableLayoutPanelInformation);
      this._InformationGroupBox.Name = "_InformationGroupBox";
      this._InformationGroupBox.TabStop = false;
      // 
      // _TableLayoutPanelInformation
      // 
      resources.ApplyResources(this._TableLayoutPanelInformation, "_TableLayoutPanelInformation");
      this._TableLayoutPanelInformation.Controls.Add(this._PanelInfoName, 0, 0);
      this._TableLayoutPanelInformation.Controls.Add(this._PanelInfoTextBoxName, 1, 0);
      this._TableLayoutPanelInformation.Controls.Add(this._PanelInfoDisplayName, 0, 1);
      this._TableLayoutPanelInformation.Controls.Add(this._PanelInfoTextBoxDisplayName, 1, 1);
      this._TableLayoutPanelInformation.Controls.Add(this._PanelInfoDescription, 0, 2);
      this._TableLayoutPanelInformation.Controls.Add(this._PanelInfoTextBoxDescription, 1, 2);
      this._TableLayoutPanelInformation.Name = "_TableLayoutPanelInformation";
      // 
      // _PanelInfoName
      // 
      this._PanelInfoName.Controls.Add(this._LabelName);
      resources.ApplyResources(this._PanelInfoName, "_PanelInfoName");
      this._PanelInfoName.Name = "_PanelInfoName";
      // 
      // _LabelName
      // 
      resources.ApplyResources(this._LabelName, "_LabelName");
      this._LabelName.Name = "_LabelName";
      // 
      // _PanelInfoTextBoxName
      // 
      this._PanelInfoTextBoxName.Controls.Add(this._UniqueNameTextBox);
      resources.ApplyResources(this._PanelInfoTextBoxName, "_PanelInfoTextBoxName");
      this._PanelInfoTextBoxName.Name = "_PanelInfoTextBoxName";
      // 
      // _UniqueNameTextBox
      // 
      resources.ApplyResources(this._UniqueNameTextBox, "_UniqueNameTextBox");
      this._ErrorProvider.SetIconPadding(this._UniqueNameTextBox, ((int)(resources.GetObject("_UniqueNameTextBox.IconPadding"))));
      this._UniqueNameTextBox.Name = "_UniqueNameTextBox";
      this._UniqueNameTextBox.TextChanged += new System.EventHandler(this._UniqueNameTextBox_TextChanged);
      // 
      // _PanelInfoDisplayName
      // 
      this._PanelInfoDisplayName.Controls.Add(this._DisplayNameLabel);
      resources.ApplyResources(this._PanelInfoDisplayName, "_PanelInfoDisplayName");
      this._PanelInfoDisplayName.Name = "_PanelInfoDisplayName";
      // 
      // _DisplayNameLabel
      // 
      resources.ApplyResources(this._DisplayNameLabel, "_DisplayNameLabel");
      this._DisplayNameLabel.Name = "_DisplayNameLabel";
      // 
      // _PanelInfoTextBoxDisplayName
      // 
      this._PanelInfoTextBoxDisplayName.Controls.Add(this._DisplayNameTextBox);
      resources.ApplyResources(this._PanelInfoTextBoxDisplayName, "_PanelInfoTextBoxDisplayName");
      this._PanelInfoTextBoxDisplayName.Name = "_PanelInfoTextBoxDisplayName";
      // 
      // _DisplayNameTextBox
      // 
      resources.ApplyResources(this._DisplayNameTextBox, "_DisplayNameTextBox");
      this._ErrorProvider.SetIconPadding(this._DisplayNameTextBox, ((int)(resources.GetObject("_DisplayNameTextBox.IconPadding"))));
      this._DisplayNameTextBox.Name = "_DisplayNameTextBox";
      this._DisplayNameTextBox.TextChanged += new System.EventHandler(this._DisplayNameTextBox_TextChanged);
      // 
      // _PanelInfoDescription
      // 
      this._PanelInfoDescription.Controls.Add(this._DescriptionLabel);
      resources.ApplyResources(this._PanelInfoDescription, "_PanelInfoDescription");
      this._PanelInfoDescription.Name = "_PanelInfoDescription";
      // 
      // _DescriptionLabel
      // 
      resources.ApplyResources(this._DescriptionLabel, "_DescriptionLabel");
      this._DescriptionLabel.Name = "_DescriptionLabel";
      // 
      // _PanelInfoTextBoxDescription
      // 
      this._PanelInfoTextBoxDescription.Controls.Add(this._DescriptionTextBox);
      resources.ApplyResources(this._PanelInfoTextBoxDescription, "_PanelInfoTextBoxDescription");
      this._PanelInfoTextBoxDescription.Name = "_PanelInfoTextBoxDescription";
      // 
      // _DescriptionTextBox
      // 
      resources.ApplyResources(this._DescriptionTextBox, "_DescriptionTextBox");
      this._DescriptionTextBox.Name = "_DescriptionTextBox";
      this._DescriptionTextBox.TextChanged += new System.EventHandler(this._DescriptionTextBox_TextChanged);
      // 
      // _BrowseButton
      // 
      resources.ApplyResources(this._BrowseButton, "_BrowseButton");
      this._BrowseButton.Name = "_BrowseButton";
      this._BrowseButton.Click += new System.EventHandler(this._BrowseButton_Click);
      // 
      // _FilePathTextBox
      // 
      resources.ApplyResources(this._FilePathTextBox, "_FilePathTextBox");
      this._ErrorProvider.SetIconPadding(this._FilePathTextBox, ((int)(resources.GetObject("_FilePathTextBox.IconPadding"))));
      this._FilePathTextBox.Name = "_FilePathTextBox";
      this._FilePathTextBox.TextChanged += new System.EventHandler(this._FilePathTextBox_TextChanged);
      // 
      // _LabelFilePath
      // 
      resources.ApplyResources(this._LabelFilePath, "_LabelFilePath");
      this._LabelFilePath.Name = "_LabelFilePath";
      // 
      // _GroupBoxLogOn
      // 
      resources.ApplyResources(this._GroupBoxLogOn, "_GroupBoxLogOn");
      this._GroupBoxLogOn.Controls.Add(this._TableLayoutPanelManagment);
      this._GroupBoxLogOn.Name = "_GroupBoxLogOn";
      this._GroupBoxLogOn.TabStop = false;
      // 
      // _TableLayoutPanelManagment
      // 
      resources.ApplyResources(this._TableLayoutPanelManagment, "_TableLayoutPanelManagment");
      this._TableLayoutPanelManagment.Controls.Add(this._PanelManagmentLeft, 0, 0);
      this._TableLayoutPanelManagment.Controls.Add(this._PanelManagmentRight, 1, 0);
      this._TableLayoutPanelManagment.Name = "_TableLayoutPanelManagment";
      // 
      // _PanelManagmentLeft
      // 
      this._PanelManagmentLeft.Controls.Add(this._StartupTypeLabel);
      this._PanelManagmentLeft.Controls.Add(this._StatusLabel);
      resources.ApplyResources(this._PanelManagmentLeft, "_PanelManagmentLeft");
      this._PanelManagmentLeft.Name = "_PanelManagmentLeft";
      // 
      // _StartupTypeLabel
      // 
      resources.ApplyResources(this._StartupTypeLabel, "_StartupTypeLabel");
      this._StartupTypeLabel.Name = "_StartupTypeLabel";
      // 
      // _StatusLabel
      // 
      resources.ApplyResources(this._StatusLabel, "_StatusLabel");
      this._StatusLabel.Name = "_StatusLabel";
      // 
      // _PanelManagmentRight
      // 
      this._PanelManagmentRight.Controls.Add(this._StartButton);
      this._PanelManagmentRight.Controls.Add(this._StatusValueLabel);
      this._PanelManagmentRight.Controls.Add(this._StopButton);
      this._PanelManagmentRight.Controls.Add(this._StartupTypeComboBox);
      this._PanelManagmentRight.Controls.Add(this._RestartButton);
      resources.ApplyResources(this._PanelManagmentRight, "_PanelManagmentRight");
      this._PanelManagmentRight.Name = "_PanelManagmentRight";
      // 
      // _StartButton
      // 
      resources.ApplyResources(this._StartButton, "_StartButton");
      this._StartButton.Name = "_StartButton";
      this._StartButton.Click += new System.EventHandler(this._StartButton_Click);
      // 
      // _StatusValueLabel
      // 
      resources.ApplyResources(this._StatusValueLabel, "_StatusValueLabel");
      this._StatusValueLabel.Name = "_StatusValueLabel";
      // 
      // _StopButton
      // 
      resources.ApplyResources(this._StopButton, "_StopButton");
      this._StopButton.Name = "_StopButton";
      this._StopButton.Click += new System.EventHandler(this._StopButton_Click);
      // 
      // _StartupTypeComboBox
      // 
      resources.ApplyResources(this._StartupTypeComboBox, "_StartupTypeComboBox");
      this._StartupTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._StartupTypeComboBox.FormattingEnabled = true;
      this._StartupTypeComboBox.Items.AddRange(new object[] {
        resources.GetString("_StartupTypeComboBox.Items"),
        resources.GetString("_StartupTypeComboBox.Items1"),
        resources.GetString("_StartupTypeComboBox.Items2")});
      this._StartupTypeComboBox.Name = "_StartupTypeComboBox";
      this._StartupTypeComboBox.DropDown += new System.EventHandler(this._StartupTypeComboBox_DropDown);
      this._StartupTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._StartupTypeComboBox_SelectedIndexChanged);
      this._StartupTypeComboBox.DropDownClosed += new System.EventHandler(this._StartupTypeComboBox_DropDownClosed);
      // 
      // _RestartButton
      // 
      resources.ApplyResources(this._RestartButton, "_RestartButton");
      this._RestartButton.Name = "_RestartButton";
      this._RestartButton.UseVisualStyleBackColor = true;
      this._RestartButton.Click += new System.EventHandler(this._RestartButton_Click);
      // 
      // _TypeComboBox
      // 
      resources.ApplyResources(this._TypeComboBox, "_TypeComboBox");
      this._TypeComboBox.DisplayMember = "asdasd";
      this._TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._TypeComboBox.FormattingEnabled = true;
      this._TypeComboBox.Items.AddRange(new object[] {
        resources.GetString("_TypeComboBox.Items"),
        resources.GetString("_TypeComboBox.Items1"),
        resources.GetString("_TypeComboBox.Items2"),
        resources.GetString("_TypeComboBox.Items3"),
        resources.GetString("_TypeComboBox.Items4")});
      this._TypeComboBox.Name = "_TypeComboBox";
      this._TypeComboBox.SelectedIndexChanged += new System.EventHandler(this._TypeComboBox_SelectedIndexChanged);
      // 
      // _TypeLabel
      // 
      resources.ApplyResources(this._TypeLabel, "_TypeLabel");
      this._TypeLabel.Name = "_TypeLabel";
      // 
      // _SelectAccountButton
      // 
      resources.ApplyResources(this._SelectAccountButton, "_SelectAccountButton");
      this._SelectAccountButton.Name = "_SelectAccountButton";
      this._SelectAccountButton.Click += new System.EventHandler(this._SelectAccountButton_Click);
      // 
      // _AccountTextBox
      // 
      resources.ApplyResources(this._AccountTextBox, "_AccountTextBox");
      this._ErrorProvider.SetIconPadding(this._AccountTextBox, ((int)(resources.GetObject("_AccountTextBox.IconPadding"))));
      this._AccountTextBox.Name = "_AccountTextBox";
      this._AccountTextBox.ReadOnly = true;
      this._AccountTextBox.TextChanged += new System.EventHandler(this._AccountTextBox_TextChanged);
      // 
      // _ErrorProvider
      // 
      this._ErrorProvider.ContainerControl = this;
      // 
      // _URLTextBox
      // 
      resources.ApplyResources(this._URLTextBox, "_URLTextBox");
      this._ErrorProvider.SetIconPadding(this._URLTextBox, ((int)(resources.GetObject("_URLTextBox.IconPadding"))));
      this._URLTextBox.Name = "_URLTextBox";
      this._URLTextBox.TextChanged += new System.EventHandler(this._URLTextBox_TextChanged);
      // 
      // _ConnectionStringTextBox
      // 
      resources.ApplyResources(this._ConnectionStringTextBox, "_ConnectionStringTextBox");
      this._ErrorProvider.SetIconPadding(this._ConnectionStringTextBox, ((int)(resources.GetObject("_ConnectionStringTextBox.IconPadding"))));
      this._ConnectionStringTextBox.Name = "_ConnectionStringTextBox";
      this._ConnectionStringTextBox.ReadOnly = true;
      this._ConnectionStringTextBox.TextChanged += new System.EventHandler(this._ConnectionStringTextBox_TextChanged);
      // 
      // _URLLabel
      // 
      resources.ApplyResources(this._URLLabel, "_URLLabel");
      this._URLLabel.Name = "_URLLabel";
      // 
      // _AdditionalParametersLabel
      // 
      resources.ApplyResources(this._AdditionalParametersLabel, "_AdditionalParametersLabel");
      this._AdditionalParametersLabel.Name = "_AdditionalParametersLabel";
      // 
      // _AdditionalParametersTextBox
      // 
      resources.ApplyResources(this._AdditionalParametersTextBox, "_AdditionalParametersTextBox");
      this._AdditionalParametersTextBox.Name = "_AdditionalParametersTextBox";
      this._AdditionalParametersTextBox.TextChanged += new System.EventHandler(this._AdditionalParametersTextBox_TextChanged);
      // 
      // _ConnectionGroupBox
      // 
      resources.ApplyResources(this._ConnectionGroupBox, "_ConnectionGroupBox");
      this._ConnectionGroupBox.Controls.Add(this._TableLayoutPanelConnection);
      this._ConnectionGroupBox.Name = "_ConnectionGroupBox";
      this._ConnectionGroupBox.TabStop = false;
      // 
      // _TableLayoutPanelConnection
      // 
      resources.ApplyResources(this._TableLayoutPanelConnection, "_TableLayoutPanelConnection");
      this._TableLayoutPanelConnection.Controls.Add(this._PanelConnectionLeft, 0, 0);
      this._TableLayoutPanelConnection.Controls.Add(this._PanelConnectionRight, 1, 0);
      this._TableLayoutPanelConnection.Name = "_TableLayoutPanelConnection";
      // 
      // _PanelConnectionLeft
      // 
      this._PanelConnectionLeft.Controls.Add(this._TypeLabel);
      this._PanelConnectionLeft.Controls.Add(this._URLLabel);
      this._PanelConnectionLeft.Controls.Add(this._ConnectionStringLabel);
      this._PanelConnectionLeft.Controls.Add(this._LabelFilePath);
      this._PanelConnectionLeft.Controls.Add(this._AdditionalParametersLabel);
      resources.ApplyResources(this._PanelConnectionLeft, "_PanelConnectionLeft");
      this._PanelConnectionLeft.Name = "_PanelConnectionLeft";
      // 
      // _ConnectionStringLabel
      // 
      resources.ApplyResources(this._ConnectionStringLabel, "_ConnectionStringLabel");
      this._ConnectionStringLabel.Name = "_ConnectionStringLabel";
      // 
      // _PanelConnectionRight
      // 
      this._PanelConnectionRight.Controls.Add(this._TypeComboBox);
      this._PanelConnectionRight.Controls.Add(this._ConnectionStringTextBox);
      this._PanelConnectionRight.Controls.Add(this._BrowseButton);
      this._PanelConnectionRight.Controls.Add(this._AdditionalParametersTextBox);
      this._PanelConnectionRight.Controls.Add(this._FilePathTextBox);
      this._PanelConnectionRight.Controls.Add(this._URLTextBox);
      resources.ApplyResources(this._PanelConnectionRight, "_PanelConnectionRight");
      this._PanelConnectionRight.Name = "_PanelConnectionRight";
      // 
      // _SystemAccountRadioButton
      // 
      resources.ApplyResources(this._SystemAccountRadioButton, "_SystemAccountRadioButton");
      this._SystemAccountRadioButton.Name = "_SystemAccountRadioButton";
      this._SystemAccountRadioButton.CheckedChanged += new System.EventHandler(this._SystemAccountRadioButton_CheckedChanged);
      // 
      // _ThisAccountRadioButton
      // 
      resources.ApplyResources(this._ThisAccountRadioButton, "_ThisAccountRadioButton");
      this._ThisAccountRadioButton.Name = "_ThisAccountRadioButton";
      this._ThisAccountRadioButton.CheckedChanged += new System.EventHandler(this._ThisAccountRadioButton_CheckedChanged);
      // 
      // _LogOnGroupBox
      // 
      resources.ApplyResources(this._LogOnGroupBox, "_LogOnGroupBox");
      this._LogOnGroupBox.Controls.Add(this._TableLayoutPanelLogOn);
      this._LogOnGroupBox.Name = "_LogOnGroupBox";
      this._LogOnGroupBox.TabStop = false;
      // 
      // _TableLayoutPanelLogOn
      // 
      resources.ApplyResources(this._TableLayoutPanelLogOn, "_TableLayoutPanelLogOn");
      this._TableLayoutPanelLogOn.Controls.Add(this._PanelLogOn, 0, 0);
      this._TableLayoutPanelLogOn.Name = "_TableLayoutPanelLogOn";
      // 
      // _PanelLogOn
      // 
      this._PanelLogOn.Controls.Add(this._AccountTextBox);
      this._PanelLogOn.Controls.Add(this._SelectAccountButton);
      this._PanelLogOn.Controls.Add(this._SystemAccountRadioButton);
      this._PanelLogOn.Controls.Add(this._ThisAccountRadioButton);
      resources.ApplyResources(this._PanelLogOn, "_PanelLogOn");
      this._PanelLogOn.Name = "_PanelLogOn";
      // 
      // ModulePropertiesControl
      // 
      this.Controls.Add(this._LogOnGroupBox);
      this.Controls.Add(this._ConnectionGroupBox);
      this.Controls.Add(this._GroupBoxLogOn);
      this.Controls.Add(this._InformationGroupBox);
      this.MinimumSize = new System.Drawing.Size(546, 452);
      this.Name = "ModulePropertiesControl";
      resources.ApplyResources(this, "$this");
      this._InformationGroupBox.ResumeLayout(false);
      this._TableLayoutPanelInformation.ResumeLayout(false);
      this._PanelInfoName.ResumeLayout(false);
      this._PanelInfoName.PerformLayout();
      this._PanelInfoTextBoxName.ResumeLayout(false);
      this._PanelInfoTextBoxName.PerformLayout();
      this._PanelInfoDisplayName.ResumeLayout(false);
      this._PanelInfoDisplayName.PerformLayout();
      this._PanelInfoTextBoxDisplayName.ResumeLayout(false);
      this._PanelInfoTextBoxDisplayName.PerformLayout();
      this._PanelInfoDescription.ResumeLayout(false);
      this._PanelInfoDescription.PerformLayout();
      this._PanelInfoTextBoxDescription.ResumeLayout(false);
      this._PanelInfoTextBoxDescription.PerformLayout();
      this._GroupBoxLogOn.ResumeLayout(false);
      this._TableLayoutPanelManagment.ResumeLayout(false);
      this._PanelManagmentLeft.ResumeLayout(false);
      this._PanelManagmentLeft.PerformLayout();
      this._PanelManagmentRight.ResumeLayout(false);
      this._PanelManagmentRight.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
      this._ConnectionGroupBox.ResumeLayout(false);
      this._TableLayoutPanelConnection.ResumeLayout(false);
      this._PanelConnectionLeft.ResumeLayout(false);
      this._PanelConnectionLeft.PerformLayout();
      this._PanelConnectionRight.ResumeLayout(false);
      this._PanelConnectionRight.PerformLayout();
      this._LogOnGroupBox.ResumeLayout(false);
      this._TableLayoutPanelLogOn.ResumeLayout(false);
      this._PanelLogOn.ResumeLayout(false);
      this._PanelLogOn.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion

    #region Construction
    public ModulePropertiesControl()
    {
      InitializeComponent();
      // Runs after InitializeComponent, so the child controls already exist when the font is
      // applied.
      FontApplier.ApplyFont(this);
    }
    #endregion

    #region Operations overriden from BasePropertiesControl
    protected override void Init(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite objectSite, bool creation)
    {
      base.Init(objectHolder, objectSite, creation);
      // Shutdown removes this subscription. OnRowsModified depends on it.
      ObjectHolder.Session.EventManager.AdviseOnContainerEvents(this);
    }

    protected override void ActivateRoutine()
    {
      base.ActivateRoutine();
      // The derived fields are cleared first because _FillConnectionParameters writes only the
      // fields that match the detected type, so values left from an earlier activation would
      // otherwise stay visible.
      this._FilePathTextBox.Text = string.Empty;
      this._URLTextBox.Text = string.Empty;
      this._AdditionalParametersTextBox.Text = string.Empty;
      
      if (!IsNew)
      {
        this._UniqueNameTextBox.Text = GetStringValue(this.ObjectHolder[_UniqueNameAttributeName]);
        this._DisplayNameTextBox.Text = this.IsNew ? String.Empty: this.ObjectHolder.DisplayName;
        this._DescriptionTextBox.Text = GetStringValue(this.ObjectHolder[_DescriptionAttributeName]);
        this._ConnectionStringTextBox.Text = GetStringValue(this.ObjectHolder[_ConnectionStringAttributeName]);
      }
      else
      {        
        // Picks the first name of the form Module1, Module2, and so on, that no existing module
        // uses. Setting iter to -1 restarts the scan after each collision, so with Module1 and
        // Module2 taken the result is Module3. The comparison is ordinal and case-sensitive.
        int index = 1;
        string moduleName = "Module";
        string currentName = moduleName + index.ToString();
        ExternalModuleInformation[] allModules = ObjectHolder.Session.ExternalModuleManager.GetExternalModules();
        for (int iter = 0; iter < allModules.Length; iter++)
        {          
          if (allModules[iter].UniqueName == currentName)
          {
            currentName = moduleName + (++index).ToString();
            iter = -1;
          }
        }
        this._UniqueNameTextBox.Text = currentName;
        this._DisplayNameTextBox.Text = this._UniqueNameTextBox.Text;
        this._DescriptionTextBox.Text = string.Empty;
        this._ConnectionStringTextBox.Text = "fdeem://";

        // Seeds the base control's DefaultProperties with the generated name, the empty embedded
        // connection string and automatic startup.
        DefaultProperties[_UniqueNameAttributeName] = currentName;
        DefaultProperties[_DisplayNameAttributeName] = currentName;
        DefaultProperties[_ConnectionStringAttributeName] = "fdeem://";
        DefaultProperties[_StartupTypeAttributeName] = (int)ExternalModuleInformation.StartupTypeEnum.Automatic;                
      }
      
      // Parses the stored string exactly, with no fuzzy prefix search and no forced type. Setting
      // the type index here, while not yet activated, also initialises
      // _LastTypeComboBoxSelectedIndex.
      this._FillConnectionParameters(false);
      this._RefreshLogOnControls();
      this._RefreshLogOnControlsEnableStates();
      this._RefreshManagementControls();
      
      // A new controller is created on each activation. Its dialogs are parented to the window
      // form when the context form provides one, and to ParentForm otherwise.
      this._Controller = new ExternalModuleController(ObjectHolder.Session);

      Plugins.Forms.IWindowForm windowForm = this.ViewSite.ContextForm as Plugins.Forms.IWindowForm;
      if(windowForm != null)
        _Controller.ParentForm = windowForm.Form;
      else
        _Controller.ParentForm = this.ParentForm;

      _Controller.Invoker = this;
    }
    #endregion

    #region Management
    /// <summary>
    /// Also runs from OnRowsModified through Invoke. Missing or undefined values fall back to
    /// Stopped and Automatic for a new object, and to Unrecognized and Undefined for an existing
    /// one.
    /// </summary>
    void _RefreshManagementControls()
    {
      if (ObjectHolder == null)
        return;

      this._Status = this._GetEnumValue(_StatusAttributeName, this.IsNew ? ExternalModuleInformation.StatusEnum.Stopped : ExternalModuleInformation.StatusEnum.Unrecognized);
      this._StatusValueLabel.Text = GetStatusString(this._Status);

      this._StartupType = this._GetEnumValue(_StartupTypeAttributeName, this.IsNew ? ExternalModuleInformation.StartupTypeEnum.Automatic : ExternalModuleInformation.StartupTypeEnum.Undefined);
      switch (_StartupType)
      {
        case ExternalModuleInformation.StartupTypeEnum.Automatic:
          this._StartupTypeComboBox.SelectedIndex = _StartupTypeAutoIndex;
          break;
        case ExternalModuleInformation.StartupTypeEnum.Manual:
          this._StartupTypeComboBox.SelectedIndex = _StartupTypeManualIndex;
          break;
        case ExternalModuleInformation.StartupTypeEnum.Disabled:
          this._StartupTypeComboBox.SelectedIndex = _StartupTypeDisabledIndex;
          break;
        case ExternalModuleInformation.StartupTypeEnum.Undefined:
          // The "undefined" item is appended only when exactly three items exist, so repeated
          // refreshes do not duplicate it. _StartupTypeComboBox_DropDown removes it again.
          if (_StartupTypeComboBox.Items.Count == 3)
            _StartupTypeComboBox.Items.Add(Resources.StartupTypeUndefined);
          this._StartupTypeComboBox.SelectedIndex = _StartupTypeUndefinedIndex;
          break;
      }

      this._RefreshManagementButtonsEnableStates();
    }

    /// <summary>
    /// Any index other than 0, 1 or 2, including -1 and 3, maps to Undefined.
    /// </summary>
    private static ExternalModuleInformation.StartupTypeEnum _GetStartupType(int startupTypeIndex)
    {
      switch (startupTypeIndex)
      {
        case _StartupTypeAutoIndex:
          return ExternalModuleInformation.StartupTypeEnum.Automatic;
        case _StartupTypeManualIndex:
          return ExternalModuleInformation.StartupTypeEnum.Manual;
        case _StartupTypeDisabledIndex:
          return ExternalModuleInformation.StartupTypeEnum.Disabled;
        default:
          return ExternalModuleInformation.StartupTypeEnum.Undefined;
      }
    }

    void _RefreshManagementButtonsEnableStates()
    {
      // Commands act on ObjectHolder.Id. They stay disabled for a new object and while the
      // connection string, unique name or user account has an unsaved change, and SaveCompleted
      // re-runs this check.
      bool enableCommandButtons =
        !IsNew &&
        !ModifiedProperties.ContainsKey(_ConnectionStringAttributeName) &&
        !ModifiedProperties.ContainsKey(_UniqueNameAttributeName) &&
        !ModifiedProperties.ContainsKey(_UserAccountAttributeName);
      this._StartButton.Enabled = enableCommandButtons && CanStart(this._StartupType, this._Status);
      this._StopButton.Enabled = enableCommandButtons && CanStop(this._StartupType, this._Status);
      this._RestartButton.Enabled = enableCommandButtons && CanRestart(this._StartupType, this._Status);
    }

    /// <summary>
    /// Example: Unrecognized with Manual enables Start, Stop and Restart. Started with Disabled
    /// enables only Stop, because CanStop ignores the startup type.
    /// </summary>
    public static bool CanStart(ExternalModuleInformation.StartupTypeEnum startupType, ExternalModuleInformation.StatusEnum status)
    {
      return (status == ExternalModuleInformation.StatusEnum.Stopped || status == ExternalModuleInformation.StatusEnum.Unrecognized)
        && startupType != ExternalModuleInformation.StartupTypeEnum.Disabled;
    }

    public static bool CanStop(ExternalModuleInformation.StartupTypeEnum startupType, ExternalModuleInformation.StatusEnum status)
    {
      return status == ExternalModuleInformation.StatusEnum.Started || status == ExternalModuleInformation.StatusEnum.Unrecognized;
    }

    public static bool CanRestart(ExternalModuleInformation.StartupTypeEnum startupType, ExternalModuleInformation.StatusEnum status)
    {
      return (status == ExternalModuleInformation.StatusEnum.Started || status == ExternalModuleInformation.StatusEnum.Unrecognized) 
        && startupType != ExternalModuleInformation.StartupTypeEnum.Disabled;
    }

    void _StartupTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The old value is the stored attribute, or Undefined when it is missing or invalid. The new
      // value also updates the cached _StartupType used by the button checks.
      if (!this.Activated) return;
      this.ProcessValueChanged(_StartupTypeAttributeName,
        (int)this._GetEnumValue(_StartupTypeAttributeName, ExternalModuleInformation.StartupTypeEnum.Undefined), 
        (int)(_StartupType = _GetStartupType(_StartupTypeComboBox.SelectedIndex)));
    }
    #endregion

    #region Connection string parameters
    void _FillConnectionParameters(bool fuzzyParse)
    {
      // Passing _FDUEMTypeIndex means "keep the type detected from the string".
      this._FillConnectionParameters(fuzzyParse, _FDUEMTypeIndex);
    }

    void _FillConnectionParameters(bool fuzzyParse, int forcedTypeIndex)
    {
      const string _fdeemWord = "fdeem://";
      const string _fdeiemWord = "fdeiem://";
      const string _fdlemWord = "fdlem://";
      const string _tcpWord = "tcp://";
      const string _iiopWord = "iiop://";

      string connectionString = this._ConnectionStringTextBox.Text;

      if (fuzzyParse)
      {
        int fuzzyIndexOf = -1;
        if ((fuzzyIndexOf = connectionString.IndexOf(_fdeemWord)) == -1
          && (fuzzyIndexOf = connectionString.IndexOf(_fdeiemWord)) == -1
          && (fuzzyIndexOf = connectionString.IndexOf(_fdlemWord)) == -1
          && (fuzzyIndexOf = connectionString.IndexOf(_iiopWord)) == -1)
          fuzzyIndexOf = connectionString.IndexOf(_tcpWord);

        if (fuzzyIndexOf != -1)
          connectionString = connectionString.Substring(fuzzyIndexOf);
      }

      string[] splittedConnectionString = connectionString.Split('?');
      int index = 0;

      int typeIndex;
      if (splittedConnectionString.Length > 0)
      {
        if (splittedConnectionString[0].StartsWith(_fdeemWord))
        {
          typeIndex = _FDEEMTypeIndex;
          this._FilePathTextBox.Text = splittedConnectionString[0].Substring(index = _fdeemWord.Length);
        }
        else if (splittedConnectionString[0].StartsWith(_fdeiemWord))
        {
          typeIndex = _FDEIEMTypeIndex;
          this._FilePathTextBox.Text = splittedConnectionString[0].Substring(index = _fdeiemWord.Length);
        }
        else if (splittedConnectionString[0].StartsWith(_fdlemWord))
        {
          typeIndex = _FDLEMTypeIndex;
          this._FilePathTextBox.Text = splittedConnectionString[0].Substring(index = _fdlemWord.Length);
        }
        else if (splittedConnectionString[0].StartsWith(_iiopWord) || splittedConnectionString[0].StartsWith(_tcpWord))
        {
          // For iiop and tcp, the whole first segment becomes the URL and the file path is left
          // untouched.
          typeIndex = _FDREMTypeIndex;
          this._URLTextBox.Text = splittedConnectionString[0];
        }
        else
          typeIndex = _FDUEMTypeIndex;
      }
      else
        typeIndex = _FDUEMTypeIndex;
      
      // Segments other than url= are rejoined with '?' so they round-trip. A url= segment is
      // lifted into the URL box only for the FDEIEM and FDLEM types. For other types it stays
      // among the additional parameters.
      if (typeIndex != _FDUEMTypeIndex)
      {
        StringBuilder sb = new StringBuilder();
        for (int i = 1; i < splittedConnectionString.Length; i++)
				{
					if (splittedConnectionString[i].StartsWith("url="))
					{
						if (typeIndex == _FDEIEMTypeIndex || typeIndex == _FDLEMTypeIndex)
						{
							this._URLTextBox.Text = splittedConnectionString[i].Substring("url=".Length);
							continue;
						}
					}
					if (sb.Length != 0)
						sb.Append('?');
					sb.Append(splittedConnectionString[i]);
				}
        this._AdditionalParametersTextBox.Text = sb.ToString();
      }

      // A forced type overrides the detected one, but the fields were already filled according to
      // the detected prefix.
      if (forcedTypeIndex != _FDUEMTypeIndex)
        typeIndex = forcedTypeIndex;
      
      this._RefreshConnectionParameterControlsEnableStates(typeIndex);
      // Raises _TypeComboBox_SelectedIndexChanged when the index changes. That handler only
      // records the index before activation, and its guard skips it when the call came from that
      // handler.
      this._TypeComboBox.SelectedIndex = typeIndex;
    }

    /// <summary>
    /// The file path is editable for FDEEM, FDEIEM and FDLEM, and the URL for FDEIEM, FDLEM and
    /// FDREM. The raw connection string is editable only when the parts are not, which is the
    /// free-form or unknown case.
    /// </summary>
    void _RefreshConnectionParameterControlsEnableStates(int typeIndex)
    {
      switch (typeIndex)
      {
        case _FDEEMTypeIndex:
          _FilePathTextBox.ReadOnly = false;
          _BrowseButton.Enabled = true;
          _URLTextBox.ReadOnly = true;
          break;
        case _FDEIEMTypeIndex:
          _FilePathTextBox.ReadOnly = false;
          _BrowseButton.Enabled = true;
          _URLTextBox.ReadOnly = false;
          break;
        case _FDLEMTypeIndex:
          _FilePathTextBox.ReadOnly = false;
          _BrowseButton.Enabled = true;
          _URLTextBox.ReadOnly = false;
          break;
        case _FDREMTypeIndex:
          _FilePathTextBox.ReadOnly = true;
          _BrowseButton.Enabled = false;
          _URLTextBox.ReadOnly = false;
          break;
        default:
          _FilePathTextBox.ReadOnly = true;
          _BrowseButton.Enabled = false;
          _URLTextBox.ReadOnly = true;
          _AdditionalParametersTextBox.ReadOnly = true;
          _ConnectionStringTextBox.ReadOnly = false;
          return;
      }
      _AdditionalParametersTextBox.ReadOnly = false;
      _ConnectionStringTextBox.ReadOnly = true;
    }
    #endregion

    #region Log on management
    void _RefreshLogOnControls()
    {
      // When an account exists, the referenced user object is opened and disposed. Its display
      // name is shown and its Id is kept in Tag. Otherwise the system account is chosen and Tag
      // holds DefaultUserOID.
      IObjectPropertyHolder propertyHolder = this.ObjectHolder[_UserAccountAttributeName];

      if (propertyHolder != null && propertyHolder.Exists)
      {
        this._ThisAccountRadioButton.Checked = true;
        using (IObjectHolder userHolder = propertyHolder.OpenObject())
        {
          userHolder.ReSetFetchedAttributes(userHolder.Category.DisplayAttribute);
          this._AccountTextBox.Text = userHolder.DisplayName;
          this._AccountTextBox.Tag = userHolder.Id;
        }
      }
      else
      {
        this._AccountTextBox.Text = string.Empty;
        this._SystemAccountRadioButton.Checked = true;
        this._AccountTextBox.Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.DefaultUserOID;
      }
    }

    void _RefreshLogOnControlsEnableStates()
    {
      // An explicit account can be picked only while "this account" is checked.
      this._SelectAccountButton.Enabled = this._ThisAccountRadioButton.Checked;
    }
    #endregion

    #region Public properties

    public override bool Dirty
    {
      get
      {
        bool result = base.Dirty;
        return result;
      }
    }

    protected override string FormUniqueName
    {
      get { return UniqueName; }
    }

    /// <summary>
    /// Returns true unchecked before activation. Otherwise it reruns every validator so errors show
    /// even on untouched fields, and it throws rather than returning false when any field has an
    /// error.
    /// </summary>
    protected override bool SaveAllowed
    {
      get
      {
        if (!this.Activated) 
          return true;

        this._ValidateDisplayName();
        this._ValidateUniqueName();
        this._ValidateFilePath();
        this._ValidateURL();
        this._ValidateConnectionString();

        if (
          !string.IsNullOrEmpty(this._ErrorProvider.GetError(this._DisplayNameTextBox)) ||
          !string.IsNullOrEmpty(this._ErrorProvider.GetError(this._UniqueNameTextBox)) ||
          !string.IsNullOrEmpty(this._ErrorProvider.GetError(this._FilePathTextBox)) ||
          !string.IsNullOrEmpty(this._ErrorProvider.GetError(this._URLTextBox)) ||
          !string.IsNullOrEmpty(this._ErrorProvider.GetError(this._ConnectionStringTextBox))
        )
        {
          throw new InvalidOperationException(Resources.OneOrMoreFieldsInErrorState);
        }

        return true;
      }
    }

    protected override string FormText
    {
      get { return Resources.MODULE; }
    }

    protected override string MessageBoxCaption
    {
      get { return Resources.MODULE; }
    }

    public override bool IsDeleteUserInteractive
    {
      get { return true; }
    }

    protected override string CreationFormText
    {
      get { return Resources.MODULE; }
    }

    #endregion

    #region Commands implementation

    protected override void SaveRoutine()
    {
      base.SaveRoutine();
      this.RaiseDirtyChanged(true);
    }

    /// <summary>
    /// The command buttons depend on IsNew and ModifiedProperties, so they are re-evaluated once
    /// the base completion has run.
    /// </summary>
    public override void SaveCompleted()
    {
      base.SaveCompleted();
      this._RefreshManagementButtonsEnableStates();          
    }

    protected override ActionStatus DeleteRoutine()
    {
      // Deletes the object directly by Id and always reports Done.
      this.ObjectHolder.Session.ObjectDataManager.DeleteObjects(ObjectHolder.Id);
      return ActionStatus.Done;
    }
    
    #endregion

    #region Name
    void _UniqueNameTextBox_TextChanged(object sender, EventArgs e)
    {
      if (!this.Activated) return;
      ProcessStringValueChanged(this._UniqueNameTextBox, _UniqueNameAttributeName);
      // A changed unique name disables the command buttons until it is saved.
      _RefreshManagementButtonsEnableStates();
      _ValidateUniqueName();
    }

    /// <summary>
    /// Only an exactly empty text is an error, so whitespace passes. Returning an empty string
    /// makes SetError clear the icon.
    /// </summary>
    private string _GetEmptyErrorMessage(Control control)
    {
      if (control.Text == string.Empty)
      {
        return Resources.NeedToFillField;
      }
      return string.Empty;
    }
  
    private void _SetEmptyError(Control control)
    {
      this._ErrorProvider.SetError(control, this._GetEmptyErrorMessage(control));      
    }

    private void _ValidateDisplayName()
    {
      this._SetEmptyError(this._DisplayNameTextBox);
    }

    private void _ValidateUniqueName()
    {
      this._SetEmptyError(this._UniqueNameTextBox);
    }
    #endregion

    #region Connection
    private void _ValidateURL()
    {
      int typeIndex = this._TypeComboBox.SelectedIndex;
      // A URL is required only for FDEIEM, FDLEM and FDREM. For other types any earlier error is
      // cleared.
      if (typeIndex == _FDEIEMTypeIndex || typeIndex == _FDLEMTypeIndex || typeIndex == _FDREMTypeIndex)        
        this._SetEmptyError(this._URLTextBox);
      else
        this._ErrorProvider.SetError(this._URLTextBox, string.Empty);
    }

    private void _StartButton_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Acts on the saved module by Id. A failure is shown with its inner exception under the
        // shared caption, and Stop and Restart below follow the same pattern.
        this._Controller.StartModule(ObjectHolder.Id);
      }
      catch (Exception ex)
      {
        ExceptionForm.ShowException(ex.InnerException, Resources.CAPTION);
      }
    }

    private void _StopButton_Click(object sender, System.EventArgs e)
    {
      try
      {
        this._Controller.StopModule(ObjectHolder.Id);
      }
      catch (Exception ex)
      {
        ExceptionForm.ShowException(ex.InnerException, Resources.CAPTION);
      }
    }

    private void _RestartButton_Click(object sender, System.EventArgs e)
    {
      try
      {
        this._Controller.RestartModule(ObjectHolder.Id);
      }
      catch (Exception ex)
      {
        ExceptionForm.ShowException(ex.InnerException, Resources.CAPTION);
      }
    }
    #endregion

    #region Log on
    private void _SelectAccountButton_Click(object sender, System.EventArgs e)
    {
      using (new Dravodor.FUIS.SystemWaitCursor())
      {
        using (ChooseActorsForm chooseActorsForm = new ChooseActorsForm())
        {
					// The chooser lists users only, in single-select mode. Cancelling or selecting
					// nothing leaves the fields and properties unchanged.
					chooseActorsForm.ActorsListEx.SelectionProvider.SelectionMode = SelectionModeEnum.SingleSelect;
					chooseActorsForm.ActorsListEx.ActorsVisibility = ActorsListEx.ActorsVisibilityEnum.User;
          chooseActorsForm.ActorsListEx.Load(this.ObjectHolder.Session);
          if (chooseActorsForm.ShowDialog(this) != DialogResult.OK)
            return;

        	List<OID> selectedOIDs = SelectionProviderHelper.GetSelectedOIDs(chooseActorsForm.ActorsListEx.SelectionProvider);
          if (selectedOIDs.Count == 0)
            return;
          
          // retPV[0][0] is the display name of the first selected object. If it does not exist,
          // the box keeps its old text but Tag still receives the new OID.
          IPropertyValueHolder[][] retPV = ObjectHolder.Session.GetObjectsProperties(selectedOIDs.ToArray(), new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });
          if (retPV[0][0].Exists)
            this._AccountTextBox.Text = retPV[0][0].Property.GetstrVal();
          
          OID newOID = selectedOIDs[0];
          this._AccountTextBox.Tag = newOID;

          ProcessOIDValueChanged(newOID, _UserAccountAttributeName);
                    
          // An account change disables the command buttons until it is saved.
          this._RefreshManagementButtonsEnableStates();
        }
      }
    }

    public override void Shutdown()
    {
      // ObjectHolder is null when Init never ran, and then there is no subscription to remove.
      if (this.ObjectHolder != null)
      {
        this.ObjectHolder.Session.EventManager.UnadviseFromContainerEvents(this);
      }
      base.Shutdown();
    }
    #endregion

    #region Other handlers

    private void _BrowseButton_Click(object sender, EventArgs e)
    {
      int typeIndex = this._TypeComboBox.SelectedIndex;
      // The dialog is created on first use and reused. Its filter depends on the type: FDEEM and
      // FDEIEM use the embedded filter, and every other type uses the local one.
      if (this._OpenFileDialog == null)
      {
        this._OpenFileDialog = new OpenFileDialog();
      }
      this._OpenFileDialog.Filter = (typeIndex == _FDEEMTypeIndex || typeIndex == _FDEIEMTypeIndex) ?
           Resources.OpenFileDialogFilterForEmbeddedModule : Resources.OpenFileDialogFilterForLocalModule;
      if (this._OpenFileDialog.ShowDialog() == DialogResult.OK)
      {
        this._FilePathTextBox.Text = this._OpenFileDialog.FileName;
        _TryAutoconfigureParameters(this._OpenFileDialog.FileName);
      }
    }

    /// <summary>
    /// Reads autoconfig.xml from the chosen file's folder and overwrites the name, description,
    /// unique name, URL mask and file path, then the type when it is known. Any exception is
    /// swallowed, so fields assigned before the failure keep their new values.
    /// </summary>
    void _TryAutoconfigureParameters(string exePath)
    {
      try
      {
        string autoconfigPath = Path.Combine(Path.GetDirectoryName(exePath), "autoconfig.xml");
        ExternalModuleInformation autoconfig = Helper.ReadAutoconfig(ObjectHolder.Session.Session, autoconfigPath);
        this._DisplayNameTextBox.Text = autoconfig.DisplayName;
        this._DescriptionTextBox.Text = autoconfig.Description;
        this._UniqueNameTextBox.Text = autoconfig.UniqueName;
        this._ConnectionUrlMask = autoconfig.ConnectionUrlMask;
        this._FilePathTextBox.Text = autoconfig.RelativePath;
        if (autoconfig.ModuleType != ExternalModuleInformation.ModuleTypeEnum.Unknown)
        {
          int typeIndex = (int)autoconfig.ModuleType;
          if (this._TypeComboBox.SelectedIndex != typeIndex)
            this._TypeComboBox.SelectedIndex = typeIndex;
        }
      }
      catch { }      
    }

    void _DisplayNameTextBox_TextChanged(object sender, EventArgs e)
    {
      if (!this.Activated) return;
      ProcessStringValueChanged(this._DisplayNameTextBox, _DisplayNameAttributeName);
      this._ValidateDisplayName();
    }

    void _DescriptionTextBox_TextChanged(object sender, EventArgs e)
    {
      if (!this.Activated) return;
      ProcessStringValueChanged(this._DescriptionTextBox, _DescriptionAttributeName);
    }

    void _TypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
			// Before activation the handler only remembers the index, which later becomes the
			// baseline for detecting a switch away from the free-form type.
			if (!this.Activated)
			{
				this._LastTypeComboBoxSelectedIndex = this._TypeComboBox.SelectedIndex;
				return;
			}
      if (this._TypeComboBox_SelectedIndexChanged_Processing) return;

    	int typeComboBoxSelectedIndex = this._TypeComboBox.SelectedIndex;
    	
			this._TypeComboBox_SelectedIndexChanged_Processing = true;
      try
      {
				// Leaving the free-form type re-parses the raw string fuzzily, with the new type
				// forced, so the parts come from what the user typed. Any other change only
				// updates which fields are editable.
				if (this._LastTypeComboBoxSelectedIndex == _FDUEMTypeIndex && this._LastTypeComboBoxSelectedIndex != typeComboBoxSelectedIndex)
					this._FillConnectionParameters(true, typeComboBoxSelectedIndex);
				else
					this._RefreshConnectionParameterControlsEnableStates(typeComboBoxSelectedIndex);

        ExternalModuleInformation.ModuleTypeEnum type = (ExternalModuleInformation.ModuleTypeEnum)(typeComboBoxSelectedIndex);
        if (string.IsNullOrEmpty(this._URLTextBox.Text) || this._ConnectionUrlMask == this._URLTextBox.Text)
          this._URLTextBox.Text = Helper.FillUrlMask(type, this._ConnectionUrlMask);
        // Rebuilds the string from the parts, and an empty result keeps the old string. Writing
        // the box records the attribute, but the guard stops it from being re-parsed.
        string newConnectionString = Helper.ConstructConnectionString(type, this._FilePathTextBox.Text, this._URLTextBox.Text, this._AdditionalParametersTextBox.Text);
        if (!string.IsNullOrEmpty(newConnectionString))
          this._ConnectionStringTextBox.Text = newConnectionString;
      }
      finally
      {
        // Runs in finally, so an exception while composing does not leave the guard set or the
        // baseline stale.
        this._TypeComboBox_SelectedIndexChanged_Processing = false;
				_LastTypeComboBoxSelectedIndex = typeComboBoxSelectedIndex;
      }
    }

    private void _FilePathTextBox_TextChanged(object sender, EventArgs e)
    {
      if (!this.Activated) return;
      // Passing null for sender and event args reuses the type handler to rebuild the connection
      // string from the current type. The URL and additional-parameter handlers do the same.
      this._TypeComboBox_SelectedIndexChanged(null, null);
      this._ValidateFilePath();
    }

    private void _ValidateFilePath()
    {
      int typeIndex = this._TypeComboBox.SelectedIndex;
      if (typeIndex == _FDEEMTypeIndex || typeIndex == _FDEIEMTypeIndex || typeIndex == _FDLEMTypeIndex)
        this._SetEmptyError(this._FilePathTextBox);
      else
        this._ErrorProvider.SetError(this._FilePathTextBox, string.Empty);
    }

    private void _URLTextBox_TextChanged(object sender, EventArgs e)
    {
      if (!this.Activated) return;
      this._TypeComboBox_SelectedIndexChanged(null, null);
      this._ValidateURL();
    }

    private void _AdditionalParametersTextBox_TextChanged(object sender, EventArgs e)
    {
      if (!this.Activated) return;
      this._TypeComboBox_SelectedIndexChanged(null, null);
    }

    private void _ConnectionStringTextBox_TextChanged(object sender, EventArgs e)
    {
      if (!this.Activated) return;
      this.ProcessStringValueChanged(this._ConnectionStringTextBox, _ConnectionStringAttributeName);
      // For structured types the string is re-parsed into the parts unless the type handler wrote
      // it, and its error is cleared because it is generated. For the free-form type it must not
      // be empty.
      if (this._TypeComboBox.SelectedIndex != _FDUEMTypeIndex)
      {
        if (!this._TypeComboBox_SelectedIndexChanged_Processing)
          this._FillConnectionParameters(false);
        
        this._ErrorProvider.SetError(this._ConnectionStringTextBox, string.Empty);
      }
      else
      {        
        this._ValidateConnectionString();
      }
      _RefreshManagementButtonsEnableStates();
    }

    private void _ValidateConnectionString()
    {
      this._SetEmptyError(this._ConnectionStringTextBox);
    }

    void _AccountTextBox_TextChanged(object sender, EventArgs e)
    {
      
    }

    void _SystemAccountRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      // Neither radio handler tests Checked, so both run when the selection switches between the
      // two buttons.
      if (!this.Activated) return;
      this._RefreshLogOnControlsEnableStates();
      ProcessOIDValueChanged(UserPropertyTag.DefaultUserOID, _UserAccountAttributeName);
      _RefreshManagementButtonsEnableStates();
    }

    void _ThisAccountRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.Activated) return;
      this._RefreshLogOnControlsEnableStates();

      // "This account" records nothing until an account has been chosen and stored in Tag.
      if (this._AccountTextBox.Tag == null)
        return;

      ProcessOIDValueChanged(this._AccountTextBox, _UserAccountAttributeName);
      _RefreshManagementButtonsEnableStates();
    }
		#endregion

		/// <summary>
		/// A value that is not a defined member falls back. For example, 7 with no member 7 returns
		/// fallbackValue, as does any flag combination. Unboxing the boxed int as T succeeds when
		/// T's underlying type is int.
		/// </summary>
		private static T _GetEnumValue<T>(int b, T fallbackValue) where T : struct
    {
			if (Enum.IsDefined(typeof (T), b))
      {
				return (T)(object)b;
      }
      return fallbackValue;
    }

    private T _GetEnumValue<T>(string attributeName, T fallbackValue) where T : struct
    {
      return GetEnumValue(this.ObjectHolder[attributeName], fallbackValue);
    }

    /// <summary>
    /// A null or non-existent property also returns fallbackValue.
    /// </summary>
    public static T GetEnumValue<T>(IObjectPropertyHolder enumProperty, T fallbackValue) where T : struct
    {      
      if (enumProperty != null && enumProperty.Exists)
      {
        return _GetEnumValue(enumProperty.IntValue, fallbackValue);
      }
      return fallbackValue;
    }

    /// <summary>
    /// Removes the "undefined" item while the list is open, so the user cannot pick it.
    /// </summary>
    private void _StartupTypeComboBox_DropDown(object sender, EventArgs e)
    {
      if (this._StartupTypeComboBox.Items.Count == 4)
        this._StartupTypeComboBox.Items.RemoveAt(3);
    }

    private void _StartupTypeComboBox_DropDownClosed(object sender, EventArgs e)
    {
      // Removing the selected "undefined" item leaves no selection. If the list closes without a
      // pick, the item is restored and reselected.
      if (this._StartupTypeComboBox.SelectedIndex == -1)
      {
        this._StartupTypeComboBox.Items.Add(Resources.StartupTypeUndefined);
        this._StartupTypeComboBox.SelectedIndex = _StartupTypeUndefinedIndex;
      }
    }

    public static string GetStatusString(ExternalModuleInformation.StatusEnum status)
    {
      // Any status without its own case, including undefined values, shows the Unrecognized text.
      // GetStartupTypeString falls back to Undefined the same way.
      switch (status)
      {
        case ExternalModuleInformation.StatusEnum.Started:
          return Resources.StatusStarted;

        case ExternalModuleInformation.StatusEnum.Stopped:
          return Resources.StatusStopped;

        case ExternalModuleInformation.StatusEnum.Starting:
          return Resources.StatusStarting;

        case ExternalModuleInformation.StatusEnum.Stopping:
          return Resources.StatusStopping;

        default:
        case ExternalModuleInformation.StatusEnum.Unrecognized:
          return Resources.StatusUnrecognized;
      }
    }

    public static string GetStartupTypeString(ExternalModuleInformation.StartupTypeEnum startypType)
    {
      switch (startypType)
      {
        case ExternalModuleInformation.StartupTypeEnum.Automatic:
          return Resources.StartupTypeAutomatic;

        case ExternalModuleInformation.StartupTypeEnum.Manual:
          return Resources.StartupTypeManual;

        case ExternalModuleInformation.StartupTypeEnum.Disabled:
          return Resources.StartupTypeDisabled;

        default:
        case ExternalModuleInformation.StartupTypeEnum.Undefined:
          return Resources.StartupTypeUndefined;
      }
    }

    #region IObjectContainerNotifier implementation
    /// <summary>
    /// Only modifications matter here, so additions and deletions are ignored.
    /// </summary>
    public void OnRowsAdded(OID[] parentOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs)
    {
    }

    public void OnRowsDeleted(OID[] parentOIDs, TPropertyTag[] containerTags, OID[] objectOIDs)
    {
    }

    public void OnRowsModified(OID[] objectOIDs, TPropertyTag[][] modifiedTags)
    {
      if (this.ObjectHolder == null)
        return;

      OID currentOID = ObjectHolder.Id;
      for (int i = 0; i < objectOIDs.Length; i++)
      {
        // Control.Invoke runs the refresh on the control's thread and blocks until it finishes.
        // The loop stops at the first match, so a repeated OID triggers a single refresh.
        if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(objectOIDs[i], currentOID))
        {
          this.Invoke(new MethodInvoker(_RefreshManagementControls));
          break;
        }
      }
    }
    #endregion
  }
}
