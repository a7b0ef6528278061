/*
 * Edits the settings object for moving documents into subfolders, inside a host properties panel.
 * ActivateRoutine copies the stored source folder, transfer mode, tree format and month-folder
 * flag into the controls and keeps each as an initial value. Only after that does it hook the
 * change handlers, and each handler passes its attribute tag, the initial value and the current
 * value to ProcessValueChanged. CanSave checks the required fields and rejects a source folder
 * that another settings object already uses. SaveRoutine sets the display name from the chosen
 * folder, SaveCompleted makes the saved values the new baseline, and Shutdown unhooks the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.MoveDocumentsToSubfolders
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public class MoveDocumentsToSubfoldersInplaceForm : BasePropertiesControl
    {
        /// <summary>
        /// Returned by FormUniqueName as this control's unique form name.
        /// </summary>
        public static string UniqName = typeof(MoveDocumentsToSubfoldersInplaceForm).FullName;
        public static string FormName = Resources.MoveDocumentsToSubfoldersFormName;
        public static string Description = Resources.MoveDocumentsToSubfoldersDescription;

        /// <summary>
        /// Owned by this control rather than by components, so Dispose frees it on its own.
        /// </summary>
        private ErrorProvider _ErrorProvider = new ErrorProvider();
        /// <summary>
        /// Display name as last loaded or saved; SaveRoutine compares it with the folder's name.
        /// </summary>
        private string _CurrentName;

        /// <summary>
        /// The _Initial fields are the old values passed to ProcessValueChanged. They are loaded in
        /// ActivateRoutine and replaced in SaveCompleted.
        /// </summary>
        private DS.OID _InitialSourceFolderOID;

        private bool _InitialCopyLink;
        private bool _InitialPublishing;

        private int _InitialFormat;
        private bool _InitialCreateFolderMonth;

        /// <summary>
        /// Maps each combo box caption to the integer stored in the Format attribute.
        /// </summary>
        private Dictionary<string, int> _FormatTypesDict = new Dictionary<string, int>() 
        { 
            {Resources.YearDocumentTypeMonthText, 1},
            {Resources.YearMonthDocumentTypeText, 2} 
        };

        #region MyDesigner
        private System.Windows.Forms.Label _SourceFolderLabel;
        private ObjectReferenceValueEditorControl _SourceFolder;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _LabelDescr;
        private GroupBox _DocumentsTransferModeGroupBox;
        private RadioButton _PublishingRadioButton;
        private RadioButton _CopyLinkRadioButton;
        private System.ComponentModel.IContainer components;
        private Label _TreeFormatLabel;
        private ComboBox _TreeFormatComboBox;
        private CheckBox _CreateFolderMonthCheckBox;
        #endregion MyDesigner

        public MoveDocumentsToSubfoldersInplaceForm()
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);
        }

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Reset first, so an object without a display name ends up with an empty string.
            _CurrentName = string.Empty;

            IObjectPropertyHolder currentNameProp = this.ObjectHolder[PropertyTags.DisplayName];
            if (currentNameProp != null && currentNameProp.Exists)
            {
                _CurrentName = currentNameProp.StringValue;
            }

            // Default mode. It stays checked unless the stored CopyLink or PublishToFolder values
            // below change it.
            _CopyLinkRadioButton.Checked = true;

            // Sets the editor's attribute only when the category describes the source-folder
            // attribute.
            IAttributeDescriptionHolder sourceFolderAttrInfo = this.ObjectHolder.Category[MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.SourceFolder.Tag];
            if (sourceFolderAttrInfo != null)
            {
                _SourceFolder.Attribute = sourceFolderAttrInfo;
            }

            {
                // Each braced block keeps its property variable local to one attribute.
                IObjectPropertyHolder sourceFolderProp = this.ObjectHolder[MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.SourceFolder.Tag];

                if (sourceFolderProp != null && sourceFolderProp.Exists)
                {
                    // Sets the editor and the baseline from the same stored OID.
                    _SourceFolder.Value = _InitialSourceFolderOID = sourceFolderProp.OID;
                }
            }

            {
                IObjectPropertyHolder copyLinkProp = this.ObjectHolder[MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.CopyLink.Tag];
                if (copyLinkProp != null && copyLinkProp.Exists)
                {
                    _CopyLinkRadioButton.Checked = _InitialCopyLink = copyLinkProp.BoolValue;
                }
            }
            {
                IObjectPropertyHolder publishingProp = this.ObjectHolder[MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.PublishToFolder.Tag];
                if (publishingProp != null && publishingProp.Exists)
                {
                    _PublishingRadioButton.Checked = _InitialPublishing = publishingProp.BoolValue;
                }
            }
            {
                IObjectPropertyHolder formatProp = this.ObjectHolder[MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.Format.Tag];
                if (formatProp != null && formatProp.Exists)
                {
                    // Only kept here; the combo box is filled and its selection set after all
                    // properties are read.
                    _InitialFormat = formatProp.IntValue;
                }
            }
            {
                IObjectPropertyHolder createFolderMonthProp = this.ObjectHolder[MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.CreateFolderWithMonth.Tag];
                if (createFolderMonthProp != null && createFolderMonthProp.Exists)
                {
                    _CreateFolderMonthCheckBox.Checked = _InitialCreateFolderMonth = createFolderMonthProp.BoolValue;
                }
            }
            // Adds one item per map entry and notes the index of the entry whose value equals the
            // stored format. For example, a stored format of 2 selects the item for value 2. A
            // missing or unmatched format leaves -1, so nothing is selected and CanSave fails
            // until the user picks a format.
            int inInitialIndex = -1;
            foreach (KeyValuePair<string, int> item in _FormatTypesDict)
            {
                FormatTypeItem treeFormatItem = new FormatTypeItem(item.Key, item.Value);
                int index = _TreeFormatComboBox.Items.Add(treeFormatItem);
                if (item.Value == _InitialFormat)
                {
                    inInitialIndex = index;
                }
            }
            if (inInitialIndex != -1)
            {
                _TreeFormatComboBox.SelectedIndex = inInitialIndex;
            }

            // For a new object, records CopyLink as changed from false to true, so the default
            // mode counts as an edit.
            if (this.IsNew)
            {
                this.ProcessValueChanged(MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.CopyLink.Tag,
                    false, true);
            }

            // Hooked last, so setting the controls above fires none of these handlers.
            _AdviseOnEvents();
        }

        private void _AdviseOnEvents()
        {
            _CreateFolderMonthCheckBox.CheckedChanged += new EventHandler(_CreateFolderMonthCheckBox_CheckedChanged);
            _TreeFormatComboBox.SelectedIndexChanged += new EventHandler(_TreeFormatComboBox_SelectedIndexChanged);
            _PublishingRadioButton.CheckedChanged += new EventHandler(_PublishingRadioButton_CheckedChanged);
            _CopyLinkRadioButton.CheckedChanged += new EventHandler(_CopyLinkRadioButton_CheckedChanged);
            _SourceFolder.OnValueChanged += new EventHandler(_SourceFolder_OnValueChanged);
        }

        /// <summary>
        /// Clears any required-field error. A null value reports no change.
        /// </summary>
        private void _SourceFolder_OnValueChanged(object sender, EventArgs e)
        {
            _ErrorProvider.SetError(_SourceFolder, string.Empty);

            if (_SourceFolder.Value != null)
            {
                this.ProcessValueChanged(
                    MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.SourceFolder.Tag,
                    _InitialSourceFolderOID,
                    (DS.OID)_SourceFolder.Value);
            }
        }

        /// <summary>
        /// Switching modes fires CheckedChanged on both radio buttons, so each reports its own
        /// attribute.
        /// </summary>
        private void _CopyLinkRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged(
                MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.CopyLink.Tag,
                _InitialCopyLink,
                _CopyLinkRadioButton.Checked);
        }

        private void _PublishingRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged(
                MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.PublishToFolder.Tag,
                _InitialPublishing,
                _PublishingRadioButton.Checked);
        }

        /// <summary>
        /// SelectedItem is null when nothing is selected, and then no change is reported.
        /// </summary>
        private void _TreeFormatComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _ErrorProvider.SetError(_TreeFormatComboBox, string.Empty);

            FormatTypeItem formatTypeItem = (FormatTypeItem)_TreeFormatComboBox.SelectedItem;
            if (formatTypeItem != null)
            {
                int format = formatTypeItem.Value;
                this.ProcessValueChanged(
                    MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.Format.Tag,
                    _InitialFormat,
                    format);
            }
        }

        private void _CreateFolderMonthCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged(
                MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.CreateFolderWithMonth.Tag,
                _InitialCreateFolderMonth,
                _CreateFolderMonthCheckBox.Checked);
        }

        /// <summary>
        /// Sets the display name to the chosen folder's display name whenever the current name is
        /// empty or differs. For example, a current name "Inbox" with folder "Archive" becomes
        /// "Archive". A name that already matches is left untouched.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();

            DS.OID destFolderOID = (DS.OID)_SourceFolder.Value;
            string destFolderName = this.ObjectHolder.Session.GetObjectDisplayName(destFolderOID);
            if (String.IsNullOrEmpty(_CurrentName))
            {
                this.ObjectHolder[PropertyTags.DisplayName].StringValue = destFolderName;
            }
            else
            {
                if (_CurrentName.CompareTo(destFolderName) != 0)
                {
                    this.ObjectHolder[PropertyTags.DisplayName].StringValue = destFolderName;
                }
            }
        }

        /// <summary>
        /// Makes the saved control values the new baseline, so later edits are compared with what
        /// was saved rather than with what was first loaded.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            _InitialSourceFolderOID = (DS.OID)_SourceFolder.Value;
            _InitialCopyLink = _CopyLinkRadioButton.Checked;
            _InitialPublishing = _PublishingRadioButton.Checked;
            _InitialCreateFolderMonth = _CreateFolderMonthCheckBox.Checked;

            // Keeps the old format baseline when no item is selected.
            FormatTypeItem formatTypeItem = (FormatTypeItem)_TreeFormatComboBox.SelectedItem;
            if (formatTypeItem != null)
            {
                _InitialFormat = formatTypeItem.Value;
            }

            IObjectPropertyHolder currentNameProp = this.ObjectHolder[PropertyTags.DisplayName];
            if (currentNameProp != null && currentNameProp.Exists)
            {
                _CurrentName = currentNameProp.StringValue;
            }
        }

        /// <summary>
        /// Every read has side effects: it can set error icons or show an error window, and it
        /// queries the session.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                // Checks run in order and stop at the first failure. The negative padding places
                // the error icon over the control's right edge instead of beyond it.
                if (_SourceFolder.Value == null)
                {
                    _ErrorProvider.SetError(_SourceFolder, Resources.RequiredField);
                    _ErrorProvider.SetIconPadding(_SourceFolder, -60);
                    return false;
                }
                if (_TreeFormatComboBox.SelectedIndex == -1)
                {
                    _ErrorProvider.SetError(_TreeFormatComboBox, Resources.RequiredField);
                    _ErrorProvider.SetIconPadding(_TreeFormatComboBox, -40);
                    return false;
                }

                // The restriction matches settings whose SourceFolder equals the chosen folder. It
                // is wrapped in an AND table restriction and queried through the Documents
                // attribute of the settings dictionary object.
                DS.OID sourceFolder = (DS.OID)_SourceFolder.Value;

                // поиск должен быть не рекурсивным
                PropertyRestrictionHelper testFoldersCollision = new PropertyRestrictionHelper(
                    MovingDocumentsToSubfolders.CategorySourceFolderSettings.Attributes.SourceFolder.Tag,
                    sourceFolder,
                    DS.relopEQ.ConstVal);

                TableRestrictionHelper descendantsResHelper = new TableRestrictionHelper(DS.resAND.ConstVal,
                    testFoldersCollision);

                DS.OID[] isKnownSourceFolders = this.ObjectHolder.Session.ObjectDataManager.GetChildren(
                    new DS.OID[] { MovingDocumentsToSubfolders.Objects.MoveDocumentsToSubfoldersDictionaryOID },
                    new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag },
                    descendantsResHelper);


                // Results are acceptable only when there are none or exactly one that is this
                // object. Otherwise the first match is named in the error. For example, if another
                // object already uses the folder, its name is shown and saving is refused.
                if (isKnownSourceFolders != null && isKnownSourceFolders.Length != 0)
                {
                    if (isKnownSourceFolders.Length == 1 && DS.OIDExtensions.IsEquals(isKnownSourceFolders[0], this.ObjectHolder.Id))
                    {
                        return base.CanSave;
                    }

                    string errorString = String.Format(Resources.SaveErrorText,
                        this.ObjectHolder.Session.GetObjectDisplayName(isKnownSourceFolders[0]));
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(
                        new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(errorString),
                        Resources.SaveCaption);

                    return false;
                }

                return base.CanSave;
            }
        }

        /// <summary>
        /// Removal works because a new delegate with the same target and method equals the one
        /// added in _AdviseOnEvents.
        /// </summary>
        private void _UnAdviseOnEvents()
        {
            _CreateFolderMonthCheckBox.CheckedChanged -= new EventHandler(_CreateFolderMonthCheckBox_CheckedChanged);
            _TreeFormatComboBox.SelectedIndexChanged -= new EventHandler(_TreeFormatComboBox_SelectedIndexChanged);
            _PublishingRadioButton.CheckedChanged -= new EventHandler(_PublishingRadioButton_CheckedChanged);
            _CopyLinkRadioButton.CheckedChanged -= new EventHandler(_CopyLinkRadioButton_CheckedChanged);
            _SourceFolder.OnValueChanged -= new EventHandler(_SourceFolder_OnValueChanged);
        }

        /// <summary>
        /// Unhooks the handlers before the base shutdown runs.
        /// </summary>
        public override void Shutdown()
        {
            this._UnAdviseOnEvents();

            base.Shutdown();
        }

        /// <summary>
        /// Выполняет действие с уникальным именем, указанным в параметре actionUniqueName
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            // Adds no actions of its own and leaves all handling to the base.
            base.ActionPerform(actionUniqueName);
        }
        
        #region MyDesigner
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The ErrorProvider is not in components, so it is disposed here separately.
            if (disposing)
            {
                _ErrorProvider.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveDocumentsToSubfoldersInplaceForm));
            this._SourceFolderLabel = new System.Windows.Forms.Label();
            this._SourceFolder = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._DocumentsTransferModeGroupBox = new System.Windows.Forms.GroupBox();
            this._PublishingRadioButton = new System.Windows.Forms.RadioButton();
            this._CopyLinkRadioButton = new System.Windows.Forms.RadioButton();
            this._TreeFormatLabel = new System.Windows.Forms.Label();
            this._TreeFormatComboBox = new System.Windows.Forms.ComboBox();
            this._CreateFolderMonthCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._DocumentsTransferModeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SourceFolderLabel
            // 
            resources.ApplyResources(this._SourceFolderLabel, "_SourceFolderLabel");
            this._SourceFolderLabel.Name = "_SourceFolderLabel";
            // 
            // _SourceFolder
            // 
            resources.ApplyResources(this._SourceFolder, "_SourceFolder");
            this._SourceFolder.Autocomplete = false;
            this._SourceFolder.DisableAutoselect = false;
            this._SourceFolder.DisplayAttributeTag = null;
            this._SourceFolder.FormManager = null;
            this._SourceFolder.Name = "_SourceFolder";
            this._SourceFolder.ObjectDescriptorsGetter = null;
            this._SourceFolder.ReadOnly = false;
            this._SourceFolder.RecursiveDictionaryQuery = false;
            this._SourceFolder.SelectButtonOnly = false;
            this._SourceFolder.SelectIfContentMatched = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _DocumentsTransferModeGroupBox
            // 
            resources.ApplyResources(this._DocumentsTransferModeGroupBox, "_DocumentsTransferModeGroupBox");
            this._DocumentsTransferModeGroupBox.Controls.Add(this._PublishingRadioButton);
            this._DocumentsTransferModeGroupBox.Controls.Add(this._CopyLinkRadioButton);
            this._DocumentsTransferModeGroupBox.Name = "_DocumentsTransferModeGroupBox";
            this._DocumentsTransferModeGroupBox.TabStop = false;
            // 
            // _PublishingRadioButton
            // 
            resources.ApplyResources(this._PublishingRadioButton, "_PublishingRadioButton");
            this._PublishingRadioButton.Name = "_PublishingRadioButton";
            this._PublishingRadioButton.TabStop = true;
            this._PublishingRadioButton.UseVisualStyleBackColor = true;
            // 
            // _CopyLinkRadioButton
            // 
            resources.ApplyResources(this._CopyLinkRadioButton, "_CopyLinkRadioButton");
            this._CopyLinkRadioButton.Name = "_CopyLinkRadioButton";
            this._CopyLinkRadioButton.TabStop = true;
            this._CopyLinkRadioButton.UseVisualStyleBackColor = true;
            // 
            // _TreeFormatLabel
            // 
            resources.ApplyResources(this._TreeFormatLabel, "_TreeFormatLabel");
            this._TreeFormatLabel.Name = "_TreeFormatLabel";
            // 
            // _TreeFormatComboBox
            // 
            resources.ApplyResources(this._TreeFormatComboBox, "_TreeFormatComboBox");
            this._TreeFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._TreeFormatComboBox.FormattingEnabled = true;
            this._TreeFormatComboBox.Name = "_TreeFormatComboBox";
            // 
            // _CreateFolderMonthCheckBox
            // 
            resources.ApplyResources(this._CreateFolderMonthCheckBox, "_CreateFolderMonthCheckBox");
            this._CreateFolderMonthCheckBox.Name = "_CreateFolderMonthCheckBox";
            this._CreateFolderMonthCheckBox.UseVisualStyleBackColor = true;
            // 
            // MoveDocumentsToSubfoldersInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CreateFolderMonthCheckBox);
            this.Controls.Add(this._TreeFormatComboBox);
            this.Controls.Add(this._TreeFormatLabel);
            this.Controls.Add(this._DocumentsTransferModeGroupBox);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._SourceFolder);
            this.Controls.Add(this._SourceFolderLabel);
            this.Name = "MoveDocumentsToSubfoldersInplaceForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._DocumentsTransferModeGroupBox.ResumeLayout(false);
            this._DocumentsTransferModeGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }   
        #endregion MyDesigner
    }
}
