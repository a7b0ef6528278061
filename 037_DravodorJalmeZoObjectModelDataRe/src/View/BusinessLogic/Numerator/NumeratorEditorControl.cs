namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI;
    using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using NumeratorForDocumentsTypes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes;
    using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

    /// <summary>
    /// Editor of a numerator hosted by NumeratorEditorInplaceForm: name, unique name, current
    /// number, number format (a pattern whose &lt;FIELD&gt; keywords are inserted from a menu of the
    /// document types' fields, see NumeratorFields), the switches "turned on" and "used for
    /// automatic registration", the formatting script and, for a numerator for document types,
    /// the document types. It records which values the user changed (DirtyFlags); the form writes
    /// those onto the numerator. Built in code (label beside each field).
    /// </summary>
    [ToolboxItem(false)]
    public class NumeratorEditorControl : UserControl
    {
        public delegate void DirtyChanged();

        /// <summary>
        /// Raised when the user changes a value.
        /// </summary>
        public event DirtyChanged OnDirtyChanged;

        private readonly TextBox _NameTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _UniqueNameTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _NumberTextBox = new TextBox { Width = 120 };
        private readonly TextBox _NumberFormatTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly ToolStripTreeDropDownButton _FieldsButton = new ToolStripTreeDropDownButton();
        private readonly CheckBox _TurnedOnCheckBox = new CheckBox { AutoSize = true };
        private readonly CheckBox _AutoRegistrationCheckBox = new CheckBox { AutoSize = true };
        private readonly ObjectReferenceValueEditorControl _ScriptEditor = new ObjectReferenceValueEditorControl { Dock = DockStyle.Fill };
        private readonly ObjectReferenceMultiValueEditorControl _DocumentTypesEditor = new ObjectReferenceMultiValueEditorControl { Dock = DockStyle.Fill };
        private readonly Label _ScriptLabel;
        private readonly Label _DocumentTypesLabel;
        private readonly ErrorProvider _ErrorProvider = new ErrorProvider();
        private ContextMenuStrip _FieldsMenu;
        private NumeratorControlDirtyFlags _DirtyFlags;
        private bool _Loading;

        public NumeratorEditorControl()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoScroll = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            var formatPanel = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2, Margin = Padding.Empty };
            formatPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            formatPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            var fieldsStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = true };
            _FieldsButton.Text = Resources.NumeratorInsertFieldText;
            fieldsStrip.Items.Add(_FieldsButton);
            formatPanel.Controls.Add(_NumberFormatTextBox, 0, 0);
            formatPanel.Controls.Add(fieldsStrip, 1, 0);
            new ToolTip().SetToolTip(_NumberFormatTextBox, Resources.NUMERATOR_FORMAT_CTRL_TOOLTIP);

            _TurnedOnCheckBox.Text = Resources.NumeratorTurnedOnText;
            _AutoRegistrationCheckBox.Text = Resources.NumeratorAutoRegistrationText;

            _AddRow(table, Resources.NumeratorNameText, _NameTextBox);
            _AddRow(table, Resources.NumeratorUniqueNameText, _UniqueNameTextBox);
            _AddRow(table, Resources.NumeratorNumberText, _NumberTextBox);
            _AddRow(table, Resources.NumeratorNumberFormatText, formatPanel);
            _AddRow(table, string.Empty, _TurnedOnCheckBox);
            _AddRow(table, string.Empty, _AutoRegistrationCheckBox);
            _ScriptLabel = _AddRow(table, Resources.SelectScriptNumeratorText, _ScriptEditor);
            _DocumentTypesLabel = _AddRow(table, Resources.NumeratorDocumentTypesText, _DocumentTypesEditor);
            Controls.Add(table);

            _NameTextBox.TextChanged += delegate { _SetDirty(NumeratorControlDirtyFlags.Name); };
            _UniqueNameTextBox.TextChanged += delegate { _SetDirty(NumeratorControlDirtyFlags.UniqueName); };
            _NumberTextBox.TextChanged += delegate { _SetDirty(NumeratorControlDirtyFlags.Number); };
            _NumberFormatTextBox.TextChanged += delegate { _SetDirty(NumeratorControlDirtyFlags.NumberFormat); };
            _TurnedOnCheckBox.CheckedChanged += delegate { _SetDirty(NumeratorControlDirtyFlags.Active); };
            _AutoRegistrationCheckBox.CheckedChanged += delegate { _SetDirty(NumeratorControlDirtyFlags.UseForAutomatickRegistration); };
            _ScriptEditor.OnValueChanged += delegate { _SetDirty(NumeratorControlDirtyFlags.UseScript); };
            _DocumentTypesEditor.OnValueChanged += delegate { _SetDirty(NumeratorControlDirtyFlags.DocumentType); };
        }

        #region Values

        public string NumeratorName
        {
            get { return _NameTextBox.Text.Trim(); }
            set { _NameTextBox.Text = value; }
        }

        public string NumeratorUniqueName
        {
            get { return _UniqueNameTextBox.Text.Trim(); }
        }

        public string Number
        {
            get { return _NumberTextBox.Text.Trim(); }
            set { _NumberTextBox.Text = value; }
        }

        public string NumberFormat
        {
            get { return _NumberFormatTextBox.Text; }
            set { _NumberFormatTextBox.Text = value; }
        }

        public bool TurnedOn
        {
            get { return _TurnedOnCheckBox.Checked; }
            set { _TurnedOnCheckBox.Checked = value; }
        }

        public bool UsedForAutomaticRegistration
        {
            get { return _AutoRegistrationCheckBox.Checked; }
            set { _AutoRegistrationCheckBox.Checked = value; }
        }

        /// <summary>
        /// The chosen formatting script; OIDConverter.Unspecified when none is chosen.
        /// </summary>
        public DS.OID ScriptOID
        {
            get { return _ScriptEditor.Value is DS.OID ? (DS.OID)_ScriptEditor.Value : OIDConverter.Unspecified; }
        }

        /// <summary>
        /// The document types (their categories) the numerator numbers.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DS.OID[] CategoriesOIDs
        {
            get { return (_DocumentTypesEditor.Value as DS.OID[]) ?? new DS.OID[0]; }
            set
            {
                // The editor merges an array into its selection; null clears it first.
                _DocumentTypesEditor.Value = null;
                _DocumentTypesEditor.Value = value;
            }
        }

        #endregion Values

        #region State

        public NumeratorControlDirtyFlags DirtyFlags
        {
            get { return _DirtyFlags; }
        }

        public bool Dirty
        {
            get { return _DirtyFlags != NumeratorControlDirtyFlags.None; }
        }

        /// <summary>
        /// Name and number are required, the number must be an integer, and a numerator for
        /// document types needs at least one document type; a missing value is marked beside its
        /// field.
        /// </summary>
        public bool CanSave
        {
            get
            {
                _ErrorProvider.Clear();
                bool result = true;
                int number;
                if (NumeratorName.Length == 0)
                    result = _SetError(_NameTextBox, Resources.MSG_ENTER_NUMERATOR_NAME);
                if (Number.Length == 0)
                    result = _SetError(_NumberTextBox, Resources.MSG_ENTER_NUMERATOR_NUMBER);
                else if (!int.TryParse(Number, out number))
                    result = _SetError(_NumberTextBox, Resources.MSG_ENTER_VALID_NUMERATOR_NUMBER);
                if (_DocumentTypesEditor.Visible && CategoriesOIDs.Length == 0)
                    result = _SetError(_DocumentTypesEditor, Resources.MSG_SELECTDOC_TYPE);
                return result;
            }
        }

        /// <summary>
        /// The saved values become the unchanged state.
        /// </summary>
        public void SaveCompleted()
        {
            _DirtyFlags = NumeratorControlDirtyFlags.None;
        }

        #endregion State

        /// <summary>
        /// Loads the numerator's values. The script and document-type editors are shown only when
        /// the numerator's category has those attributes; the number-format menu lists the fields
        /// of the numerator's document types.
        /// </summary>
        public void Initialize(string displayName, string number, string pattern, bool turnedOn, bool creation,
            IObjectHolder numeratorHolder, bool autoRegistration, IObjectSite objectSite, string uniqueName)
        {
            _Loading = true;
            try
            {
                NumeratorName = displayName;
                Number = number;
                NumberFormat = pattern;
                TurnedOn = turnedOn;
                UsedForAutomaticRegistration = autoRegistration;
                _UniqueNameTextBox.Text = uniqueName;

                IObjectPropertyHolder script = numeratorHolder["Script"];
                bool hasScript = script != null && script.Attribute != null;
                _ScriptLabel.Visible = _ScriptEditor.Visible = hasScript;
                if (hasScript)
                {
                    _ScriptEditor.Attribute = script.Attribute;
                    _ScriptEditor.Value = script.Exists ? (object)script.OID : null;
                }

                IObjectPropertyHolder documentTypes = numeratorHolder[NumeratorForDocumentsTypes.Attributes.DocumentsTypes.Tag];
                bool hasDocumentTypes = documentTypes != null && documentTypes.Attribute != null;
                _DocumentTypesLabel.Visible = _DocumentTypesEditor.Visible = hasDocumentTypes;
                if (hasDocumentTypes)
                {
                    // Chosen from the document type dictionary, as the signature type form does.
                    ICategoryDescriptionHolder[] dictionaryCategory = numeratorHolder.Session.CategoriesManager.GetCategories(
                        new[] { BusinessLogicSchema.DocumentTypeDictionary.Category.OID });
                    _DocumentTypesEditor.Attribute = dictionaryCategory[0][BusinessLogicSchema.DocumentTypeDictionary.Attributes.DocumentTypes.Tag];
                    _DocumentTypesEditor.DictionaryContainerContents = BusinessLogicSchema.Folder.Attributes.Folders.Tag;
                    _DocumentTypesEditor.DictionaryContainerHierarchy = BusinessLogicSchema.Folder.Attributes.Documents.Tag;
                    _DocumentTypesEditor.DictionaryOID = BusinessLogicSchema.DocumentTypeDictionary.Object.OID;
                    _DocumentTypesEditor.DisplayAttributeTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName;
                    CategoriesOIDs = documentTypes.Exists ? documentTypes.OIDs : new DS.OID[0];
                }

                if (_FieldsMenu != null)
                    _FieldsMenu.Dispose();
                _FieldsMenu = new ContextMenuStrip();
                _FieldsMenu.ItemClicked += _FieldsMenu_ItemClicked;
                new NumeratorFields(numeratorHolder, _NumberFormatTextBox, _FieldsButton, _FieldsMenu).Initialize();

                _ErrorProvider.Clear();
                _DirtyFlags = NumeratorControlDirtyFlags.None;
            }
            finally
            {
                _Loading = false;
            }
        }

        /// <summary>
        /// A first-level menu item (the number value or a plain document field) inserts its
        /// keyword at the caret, e.g. "&lt;NUMBER_VALUE&gt;"; nested items are inserted by
        /// NumeratorFields.
        /// </summary>
        private void _FieldsMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var keyword = e.ClickedItem.Tag as string;
            if (keyword == null || e.ClickedItem is ToolStripMenuItem && ((ToolStripMenuItem)e.ClickedItem).HasDropDownItems)
                return;

            string text = "<" + keyword + ">";
            int index = _NumberFormatTextBox.SelectionStart;
            _NumberFormatTextBox.Text = _NumberFormatTextBox.Text.Insert(index, text);
            _NumberFormatTextBox.SelectionStart = index + text.Length;
        }

        private void _SetDirty(NumeratorControlDirtyFlags flag)
        {
            if (_Loading)
                return;
            _DirtyFlags |= flag;
            if (OnDirtyChanged != null)
                OnDirtyChanged();
        }

        private bool _SetError(Control control, string message)
        {
            _ErrorProvider.SetError(control, message);
            return false;
        }

        private static Label _AddRow(TableLayoutPanel table, string caption, Control field)
        {
            int row = table.RowCount++;
            var label = new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 6, 8, 3) };
            table.Controls.Add(label, 0, row);
            table.Controls.Add(field, 1, row);
            return label;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_FieldsMenu != null)
                    _FieldsMenu.Dispose();
                _ErrorProvider.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
