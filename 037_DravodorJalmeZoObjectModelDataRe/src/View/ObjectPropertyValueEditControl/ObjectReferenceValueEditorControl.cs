/*
 * Edits a single object reference in WinForms: a combo box lists display names of objects from a
 * dictionary, and a button opens a chooser or, when read-only, the form of the referenced object.
 * The chosen OID lives in _SelectedObject, and every change goes through the Value setter. That
 * setter raises a cancellable changing event, updates the combo box and then raises the changed
 * event. List contents are rebuilt lazily by _ReloadComboBoxIfNeed, either from
 * ObjectDescriptorsGetter for the employee and actors dictionaries or from the session's object
 * data manager. The list is then filtered by hidden and skipped OIDs and extended with additional
 * items. The control also acts as a DataGridView editing control, and a private layout engine
 * places its two children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Runtime.InteropServices;
using DS;

using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration;
using Dravodor.FUIS;
using Dravodor.FUIS.Controls;
using Dravodor.TemplateLibrary;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using SortOrder = DS.SortOrder;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl
{

  [ToolboxItem(true)]
  [ToolboxBitmap(typeof(ObjectReferenceValueEditorControl), "ObjectReferenceValueEditorControl.bmp")]
  public class ObjectReferenceValueEditorControl : ObjectReferenceEditorBaseControl, IObjectReferenceValueEditControl, IObjectReferenceEdittorBaseControl, IDataGridViewEditingControl
  {
    #region Fields

    /// <summary>
    /// WM_SETCURSOR message id. It is sent to the control's own handle when the list drops down, or
    /// on a key press in an editable combo box, so the cursor gets refreshed.
    /// </summary>
    private const uint WM_SETCURSOR = 0x20;
    /// <summary>
    /// ANSI SendMessage from user32. Here it only sends WM_SETCURSOR with zero parameters.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SendMessageA")]
    private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
    private Button _SelectButton;
    /// <summary>
    /// OID of the chosen object. Null means nothing is resolved, even when the combo box shows
    /// text. Value, ObjectPropertyValue and SelectionObjectOIDs all read it.
    /// </summary>
    private Nullable< OID> _SelectedObject;
    private ReadOnlyComboBox _ComboBox_DisplayName;
    /// <summary>
    /// Set by the HiddenContentsItemOIDs setter and cleared by _ReloadComboBoxIfNeed, which forces
    /// exactly one reload so the new hidden set takes effect.
    /// </summary>
    private bool _HiddenContentsItemOIDsChanged;
    private OID[] _AdditionalContentsItemOIDs;
    /// <summary>
    /// True while typed or assigned text has not yet been matched to a list item. _SelectItem
    /// returns at once while it is false.
    /// </summary>
    private bool _NeedFindValue;
    /// <summary>
    /// Makes the first key press in DropDownList style load the list once.
    /// </summary>
    private bool _DropDownListWasLoaded;
    private Image _ButtonImageOpen;
    private Image _ButtonImageCreate;
    private Image _ButtonImageEdit;
    /// <summary>
    /// Text used for the last list load. _ReloadComboBoxIfNeed compares it with the current text to
    /// decide whether the query must run again.
    /// </summary>
    private string _LastSearchInComboBox = string.Empty;
    private bool _Autocomplete;
    private DataGridView _DataGridView;
    /// <summary>
    /// Backs EditingControlValueChanged. It is set whenever the Value setter accepts a change.
    /// </summary>
    private bool _ValueChanged;
    private bool _ReadOnly;
    private bool _SelectButtonOnly;
    private bool _EnableSelectButton = true;
    private ContextMenuStrip _ContextMenuStrip;
    private ToolStripItem _ToolStripItemOpen;
    private ToolStripItem _ToolStripItemCreate;
    private ToolStripItem _ToolStripItemEdit;
    private ToolStripItem _ToolStripItemDelete;
    private ToolStripSeparator _ToolStripSeparator;
    private ToolStripItem _ToolStripItemCopy;
    /// <summary>
    /// Additional items keyed by OID through the OID equality comparer, so lookups in
    /// _SetObjectInComboBox compare OIDs by content. Assigning the same OID twice keeps the last
    /// descriptor.
    /// </summary>
    private readonly Dictionary< OID, ObjectDescriptor> _DicAdditionalItems = new Dictionary< OID, ObjectDescriptor>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
    /// <summary>
    /// Used as a set: only keys matter and values are null. Skipped OIDs are left out of the
    /// database, employee and additional-item sources.
    /// </summary>
    private readonly Dictionary<OID, object> _SkipedObjectOIDs = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
    /// <summary>
    /// Also used as a set. Hidden OIDs are filtered out of database results, employee results and
    /// additional items.
    /// </summary>
    private readonly Dictionary< OID, object> _HiddenContentsItemOIDs = new Dictionary< OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
    #endregion

    #region [.ctor().]

    /// <summary>
    /// Creates the children and the placeholder context menu, picks the button image for the
    /// current ReadOnly state and wires the combo box events.
    /// </summary>
    public ObjectReferenceValueEditorControl()
    {
      InitializeComponent();

      _CreateContextMenuStrip();

      _RefreshSelectButtonState();

      // The button stays out of the tab order, so Tab moves from the combo box straight to the
      // next control.
      _SelectButton.TabStop = false;

      // Обработка события запускает ChooseObject. При быстром нажатии на Tab возникала ошибка:
      // ChooseObject в качестве родительской формы
      // использует UserRegionControl. При этом не была включена обработка сообщений,
      // так как MessageEnabled возвращает true только тогда, когда DesignMode=false.
      // DesignMode не равнялось true. Происходило это потому, что для обработки
      // этих событий обработчики явно не добавлялись, а назначались при обработке
      // OnIsAccessibleChanged. После назначение свойства False, произошла отписка от этих событий.
      _SelectButton.Click += new EventHandler(_SelectButton_Click);

      _ComboBox_DisplayName.KeyDown += new KeyEventHandler(_ComboBox_DisplayName_KeyDown);
      _ComboBox_DisplayName.SelectionChangeCommitted += new EventHandler(_ComboBox_DisplayName_SelectionChangeCommitted);
      _ComboBox_DisplayName.Leave += new EventHandler(_ComboBox_DisplayName_Leave);
      _ComboBox_DisplayName.TextUpdate += new EventHandler(_ComboBox_DisplayName_TextUpdate);
      _ComboBox_DisplayName.DropDown += new EventHandler(_ComboBox_DisplayName_DropDown);
      _ComboBox_DisplayName.DropDownClosed += new EventHandler(_ComboBox_DisplayName_DropDownClosed);
      _ComboBox_DisplayName.GotFocus += new EventHandler(_ComboBox_DisplayName_GotFocus);
    }

    #endregion

    /// <summary>
    /// Forwards focus on the inner combo box to the base class's got-focus notification, so
    /// listeners see focus on the whole control.
    /// </summary>
    void _ComboBox_DisplayName_GotFocus(object sender, EventArgs e)
    {
      _FireOnGotFocus(sender);
    }

    #region Чтение / запись ObjectPropertyValue, Value, FormattedValue.
    #region Does not make serialization to XML form.

    /// <summary>
    /// Для данного контрола равняется самому себе.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public override Control EditControl
    {
      get { return this; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public override string FormattedValue
    {
      // Only the visible text. It can differ from the selected object's name while the user is
      // typing.
      get { return _ComboBox_DisplayName.Text; }
      set
      {
        // Writing text marks the value as unresolved and then tries to match the text against the
        // list, which may be reloaded first.
        _ComboBox_DisplayName.Text = value;
        _NeedFindValue = true;
        _SelectItem(value);
      }
    }

    /// <summary>
    /// Selects the first ObjectDescriptor item whose text equals value, ignoring case. With
    /// Autocomplete on, the match also becomes Value and fires the changing and changed events;
    /// otherwise only the combo box selection moves. When nothing matches, _NeedFindValue stays
    /// true, and _ComboBox_DisplayName_Leave relies on that to report a change.
    /// </summary>
    private void _SelectItem(string value)
    {
      if (!_NeedFindValue)
        return;

      // The list may be stale for the current text, so it is refreshed before the search.
      _ReloadComboBoxIfNeed();

      foreach (object curObject in _ComboBox_DisplayName.Items)
      {
        if (string.Compare(curObject.ToString(), value, true) == 0)
        {
          ObjectDescriptor descr = curObject as ObjectDescriptor;
          if (descr == null)
            continue;
          _ComboBox_DisplayName.SelectedItem = descr;
          _NeedFindValue = false;

          if (Autocomplete)
          {
            Value = descr.OID;
          }

          break;
        }
      }
    }


    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public OID[] HiddenContentsItemOIDs
    {
      // Returns a new array of the stored keys.
      get { return Sets.GetKeyArray(_HiddenContentsItemOIDs); }
      set
      {
        // Null empties the hidden set. The change flag is raised in both cases, so the next list
        // load filters again.
        _HiddenContentsItemOIDs.Clear();
        if (value != null)
          Sets.FillDictionary(_HiddenContentsItemOIDs, value);

        _HiddenContentsItemOIDsChanged = true;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public OID[] AdditionalContentsItemOIDs
    {
      // Extra OIDs that _ReloadComboBoxList_FromDb puts before the query results, before hidden
      // filtering. The employee source does not use them.
      get { return _AdditionalContentsItemOIDs; }
      set { _AdditionalContentsItemOIDs = value; }
    }

    /// <summary>
    /// Получить значение свойства объекта.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public override ObjectProperty ObjectPropertyValue
    {
      get
      {
        // Reading fails when no object is selected, so callers should check Value first.
        if (!_SelectedObject.HasValue)
          throw new InvalidOperationException("No object was selected.");
        // Builds a property for the attribute's tag that holds the selected OID.
        return ObjectPropertyBuilder.Create(_SelectedObject.Value, Attribute.Tag);
      }
      set
      {
        throw new Exception( "The method or operation is not implemented." );
      }
    }

    #endregion

    #region Does not make serialization to text file.

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public override object Value
    {
      get
      {
        // Returns a boxed OID or null, so callers test it with "is OID".
        if (_SelectedObject.HasValue)
          return _SelectedObject.Value;
        else
          return null;
      }
      set
      {
        // Accepts an OID, a formatted OID string or null; any other type throws. Each accepted
        // change passes through FireOnValueChanging, and if a listener cancels, _RevertValue puts
        // the combo box back to the previous value.
        if (value is OID)
        {
          OID objectIDValue = (OID)value;
          // Without an attribute there is no dictionary to look names up in. When AdditionalItems
          // returns null this throws; otherwise the assignment is ignored and Value stays as it
          // was.
          if (Attribute == null)
          {
            if (AdditionalItems == null)
              throw new InvalidOperationException("Attribute property not assigned.");
            else
              return;
          }

          // Assigning the current OID again does nothing, so no events fire for an unchanged
          // value.
          if (Value is OID &&
            Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals((OID)Value, objectIDValue))
          {
            return;
          }

          bool cancel;
          FireOnValueChanging(value, out cancel);
          if (cancel)
          {
            _RevertValue();
            return;
          }

          _ValueChanged = true;

          // The field is set before the combo box update, so handlers of the changed event raised
          // inside _SetObjectInComboBox already see the new Value.
          _SelectedObject = objectIDValue;

          _SetObjectInComboBox(objectIDValue, true);
          return;
        }
        else if (value is string)
        {
          // Strings are parsed as formatted OIDs and assigned again through this setter. If
          // parsing fails, null or empty text clears the value and any other text throws.
          try
          {
            OID newOid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString((string) value);
            Value = newOid;
            return;
          }
          catch
          {
            if (string.IsNullOrEmpty((string) value))
            {
              Value = null;
              return;
            }
            throw new InvalidOperationException("Value of DS.OID type expected.");
          }
        }
        else if (value == null)
        {
          // Clearing follows the same cancellable pattern. Clear also empties the items, so the
          // next drop-down reloads them.
          bool cancel;
          FireOnValueChanging(value, out cancel);
          if (cancel)
          {
            _RevertValue();
            return;
          }

          _ValueChanged = true;

          _SelectedObject = null;
          Clear();
          FireOnValueChanged();
          return;
        }
        
        throw new InvalidOperationException("Value of DS.OID type expected.");
      }
    }

    /// <summary>
    /// Brings the combo box back in line with the current Value after a cancelled change, without
    /// raising the changed event. For a null value it empties the text, the items and the search
    /// cache.
    /// </summary>
    private void _RevertValue()
    {
      if (Value is OID)
      {
        _SetObjectInComboBox((OID) Value, false);
      }
      if (Value == null)
      {
        _ComboBox_DisplayName.Text = string.Empty;
        _ComboBox_DisplayName.Items.Clear();
        _LastSearchInComboBox = string.Empty;
        _NeedFindValue = false;
      }
    }

    /// <summary>
    /// Shows valueOID in the combo box. An additional item is used directly: in DropDownList style
    /// its descriptor is selected (and added if missing), in other styles only its name is written
    /// as text. Any other OID gets a descriptor built by _GetObjectDescriptorFromOID. The changed
    /// event fires last, and only when requested: the Value setter asks for it, _RevertValue does
    /// not.
    /// </summary>
    private void _SetObjectInComboBox(OID valueOID, bool fireValueChanged)
    {
      if (_DicAdditionalItems.ContainsKey(valueOID))
      {
        if (_ComboBox_DisplayName.DropDownStyle == ComboBoxStyle.DropDownList)
        {
          _UpdateComboBoxSelectedValue(_DicAdditionalItems[valueOID]);
        }
        else
        {
          _ComboBox_DisplayName.Text = _DicAdditionalItems[valueOID].DisplayName;
        }
      }
      else
      {
        ObjectDescriptor objectDescriptor = _GetObjectDescriptorFromOID(valueOID);
        _UpdateComboBoxSelectedValue(objectDescriptor);
      }
      if (fireValueChanged)
      {
        FireOnValueChanged();
      }
    }

    /// <summary>
    /// In DropDown style only the text is set and the value counts as found. Otherwise the
    /// descriptor is selected, and it is appended when the list is empty or the selection did not
    /// end on that descriptor.
    /// </summary>
    private void _UpdateComboBoxSelectedValue(ObjectDescriptor objectDescriptor)
    {
      if (DropDownStyle == ComboBoxStyle.DropDown)
      {
        _ComboBox_DisplayName.Text = objectDescriptor.DisplayName;
        _NeedFindValue = false;
        return;
      }

      bool needAdd;

      if (_ComboBox_DisplayName.Items.Count == 0)
      {
        needAdd = true;
      }
      else
      {
        // Selecting by item depends on the list finding an equal ObjectDescriptor. If none is
        // found, SelectedItem is null and the descriptor gets added below.
        _ComboBox_DisplayName.SelectedItem = objectDescriptor;
        if (_ComboBox_DisplayName.SelectedItem == null)
        {
          needAdd = true;
        }
        else
        {
          needAdd = ((ObjectDescriptor) _ComboBox_DisplayName.SelectedItem) != objectDescriptor;
        }
      }

      if (needAdd)
      {
        _ComboBox_DisplayName.Items.Add(objectDescriptor);
        _ComboBox_DisplayName.SelectedItem = objectDescriptor;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public override IAttributeDescriptionHolder Attribute
    {
      get
      {
        return base.Attribute;
      }
      set
      {
        // Only the listed attribute formats are accepted. Null is allowed and simply clears the
        // base attribute; any other format throws before base.Attribute changes.
        const uint OTT_SIGNETS = 1002u;
        const uint ATTRFMT_OBJECT_REFERENCE = 1211;
        const uint ATTRFMT_OBJ_REFS_NOT_MODIFIED = 1212;
        const uint ATTRFMT_OBJECT_REFERENCE_FROM_TREE_VIEW_IN_LIST_EDIT = 1210;
        const uint ATTRFMT_OBJ_REFS_RESOLVE_NAME_BY_INDEX = 1234;
        const uint ATTRFMT_OBJ_REFS_RESOLVE_NAME_BY_TICKET = 1235;
        const uint ATTRFMT_OBJ_REFS_SIGNET = 1221;
        const uint ATTRFMT_OBJECT_REFERENCE_IN_TREE_VIEW = 1022;
        if (value != null && 
          ((uint)value.Format != OTT_SIGNETS
          && (uint)value.Format != ATTRFMT_OBJ_REFS_NOT_MODIFIED
          && (uint)value.Format != ATTRFMT_OBJECT_REFERENCE
          && (uint)value.Format != ATTRFMT_OBJECT_REFERENCE_FROM_TREE_VIEW_IN_LIST_EDIT
          && (uint)value.Format != ATTRFMT_OBJ_REFS_RESOLVE_NAME_BY_INDEX
          && (uint)value.Format != ATTRFMT_OBJ_REFS_RESOLVE_NAME_BY_TICKET
          && (uint)value.Format != ATTRFMT_OBJ_REFS_SIGNET
          && (uint)value.Format != ATTRFMT_OBJECT_REFERENCE_IN_TREE_VIEW
          ))
        {
          throw new InvalidOperationException("Only ObjectReference(s) attribute format supported.");
        }
        base.Attribute = value;
      }
    }

    #endregion
    #endregion

    #region Work with items.
    /// <summary>
    /// Removes the list items but keeps the text and the selected OID.
    /// </summary>
    public void ClearItems()
    {
      _ComboBox_DisplayName.Items.Clear();
    }

    /// <summary>
    /// Resets the selection, the text and the list without raising events; the null branch of the
    /// Value setter raises them around this call.
    /// </summary>
    public override void Clear()
    {
      _SelectedObject = null;
      _ComboBox_DisplayName.Text = string.Empty;
      _NeedFindValue = false;
      ClearItems();
    }


    /// <summary>
    /// When entered values must come from the list, nothing is reported while no object is
    /// resolved, so partial text never reaches listeners. Otherwise the hosting grid, if any, is
    /// told the cell is dirty before the base event fires.
    /// </summary>
    protected override void FireOnValueChanged()
    {
      if (EnteredValueMustContainsInContentsList && !_SelectedObject.HasValue)
      {
        return;
      }
      if (_DataGridView != null)
      {
        _DataGridView.NotifyCurrentCellDirty(true);
      }
      base.FireOnValueChanged();
    }

    #endregion

    #region Component Designer generated code
    private void InitializeComponent()
    {
      this._SelectButton = new System.Windows.Forms.Button();
      this._ComboBox_DisplayName = new Dravodor.FUIS.Controls.ReadOnlyComboBox();
      this.SuspendLayout();
      // 
      // SelectButton
      // 
      this._SelectButton.Anchor = System.Windows.Forms.AnchorStyles.None;
      this._SelectButton.Location = new System.Drawing.Point(205, 1);
      this._SelectButton.Margin = new System.Windows.Forms.Padding(0);
      this._SelectButton.Name = "_SelectButton";
      this._SelectButton.Size = new System.Drawing.Size(25, 22);
      this._SelectButton.TabIndex = 1;
      this._SelectButton.Text = "...";
      this._SelectButton.UseVisualStyleBackColor = true;
      // 
      // _ComboBox_DisplayName
      // 
      this._ComboBox_DisplayName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      this._ComboBox_DisplayName.FormattingEnabled = true;
      this._ComboBox_DisplayName.Location = new System.Drawing.Point(0, 1);
      this._ComboBox_DisplayName.Margin = new System.Windows.Forms.Padding(0);
      this._ComboBox_DisplayName.Name = "_ComboBox_DisplayName";
      this._ComboBox_DisplayName.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
      this._ComboBox_DisplayName.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
      this._ComboBox_DisplayName.Size = new System.Drawing.Size(188, 21);
      this._ComboBox_DisplayName.TabIndex = 0;
      // 
      // ObjectReferenceValueEditorControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Controls.Add(this._ComboBox_DisplayName);
      this.Controls.Add(this._SelectButton);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.MinimumSize = new System.Drawing.Size(0, 21);
      this.Name = "ObjectReferenceValueEditorControl";
      this.Size = new System.Drawing.Size(230, 23);
      this.ResumeLayout(false);

    }

    #endregion

    #region Интерфейс Office 2007.

    /// <summary>
    /// While the list is open, Down is left to the combo box so it moves through the items instead
    /// of being handled as a command key.
    /// </summary>
    protected override bool ProcessCmdKey(
                                                  ref Message msg, Keys keyData)
    {
      if(_ComboBox_DisplayName.DroppedDown && keyData == Keys.Down)
      {
        return false;
      }
      return base.ProcessCmdKey(
                                            ref msg, keyData);
    }

    /// <summary>
    /// Enter with nothing resolved starts a search. If that still resolves nothing, the key is
    /// swallowed so the form or grid does not commit the unresolved text.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keyData)
    {
      if (keyData == Keys.Enter && !_SelectedObject.HasValue)
      {
        _ValidateSearchRequest();
        if (!_SelectedObject.HasValue)
        {
          return true;
        }
      }
      return base.ProcessDialogKey(keyData);
    }

    /// <summary>
    /// When true, ResolveValue does not auto-pick a list that holds exactly one item.
    /// </summary>
    public bool DisableAutoselect { get; set; }

    /// <summary>
    /// Tries to turn the current text into a selected object and reports whether one is selected.
    /// An existing selection returns true at once. Otherwise the list is refreshed, then with
    /// SelectIfContentMatched an item whose display name equals the text ignoring case is chosen,
    /// and failing that a one-item list selects its item unless DisableAutoselect. Example: text
    /// "ivan" with items "Ivan" and "Ivanov" picks "Ivan" only when SelectIfContentMatched is on;
    /// without it, two items give false.
    /// </summary>
    public bool ResolveValue()
    {
      if (_SelectedObject.HasValue)
      {
        return true;
      }
      _ReloadComboBoxIfNeed();
      
      if (SelectIfContentMatched)
      {
        foreach (object curObject in _ComboBox_DisplayName.Items)
        {
          ObjectDescriptor descr = curObject as ObjectDescriptor;
          if (descr == null)
            continue;

          if (String.Compare(_ComboBox_DisplayName.Text, descr.DisplayName, true) == 0)
          {
            _ComboBox_DisplayName.SelectedItem = descr;
            _ValidateSelectedValue();
            return true;
          }
        }
      }

      if (_ComboBox_DisplayName.Items.Count == 1 && !DisableAutoselect)
      {
        _ComboBox_DisplayName.SelectedItem = _ComboBox_DisplayName.Items[0];
        _ValidateSelectedValue();
        return true;
      }
      return false;
    }

    public bool SelectIfContentMatched { get; set; }

    /// <summary>
    /// When the text cannot be resolved and the list is empty, UnresolvedTextInputted is raised and
    /// its handler may cancel. If it does not cancel, or the list has items, the list drops down
    /// for the user to pick from.
    /// </summary>
    private void _ValidateSearchRequest()
    {
      if (!ResolveValue())
      {
        if (_ComboBox_DisplayName.Items.Count == 0)
        {
          CancelEventArgs cea = new CancelEventArgs();
          OnUnresolvedTextInputted(cea);
          if (cea.Cancel)
          {
            return;
          }
        }
        _ComboBox_DisplayName.DroppedDown = true;
      }
    }

    #endregion

    #region OnClick events.

    /// <summary>
    /// In read-only mode the button opens the referenced object; otherwise it starts the chooser
    /// through ChooseObject.
    /// </summary>
    private void _SelectButton_Click(object sender, EventArgs e)
    {
      if (ReadOnly)
      {
        OpenFormCurrentObject();
      }
      else
      {
        ChooseObject();
      }
    }

    /// <summary>
    /// Preselects the current object in the chooser; nothing is preselected when the value is
    /// empty.
    /// </summary>
    protected override void _SetSelectionObjects(ISelectionHelper selectionHelper)
    {
      if (_SelectedObject.HasValue)
      {
        selectionHelper.SelectedOIDs = new OID[]{_SelectedObject.Value};
      }
    }

    /// <summary>
    /// Takes only the first chosen OID, since this control holds a single reference.
    /// </summary>
    protected override void _SetSelectionObjectToValue(ISelectionHelper selectionHelper)
    {
      Value = selectionHelper.SelectedOIDs[0];
    }

    protected override OID[] SelectionObjectOIDs
    {
      get
      {
        if (_SelectedObject.HasValue)
          return new OID[] { _SelectedObject.Value };
        else
          return null;
      }
      // Null clears the value, an empty array leaves it unchanged, and for longer arrays only the
      // first element is used.
      set 
      {
        if (value == null)
          Value = null;
        else if (value.Length == 0)
          return;
        else
          Value = value[0];
      }
    }

    [DefaultValue(true)]
    public bool EnableSelectButton
    {
      get { return _EnableSelectButton; }
      set
      {
        // Hiding the button also changes the layout: the layout engine gives the combo box the
        // full width when the button is invisible.
        _SelectButton.Visible = value;
        _EnableSelectButton = value; 
        _RefreshSelectButtonState();
      }
    }

    /// <summary>
    /// Recomputes the button from ReadOnly. Read-only shows the open image and is disabled when no
    /// OID is selected; editable shows the edit image. The text is cleared because an image is
    /// shown instead.
    /// </summary>
    private void _RefreshSelectButtonState()
    {
      _SelectButton.Enabled = _EnableSelectButton;
      _SelectButton.Text = string.Empty;
      if (ReadOnly)
      {
        _SelectButton.Image = ButtonImageOpen;
        _SelectButton.Tag = "1";
        // Without an OID there is nothing to open.
        if (!(Value is OID))
          _SelectButton.Enabled = false;
      }
      else
      {
        _SelectButton.Image = ButtonImageEdit;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public Image ButtonImageOpen
    {
      get
      {
        // A null field means the default resource image, so assigning null restores the default.
        if (_ButtonImageOpen == null)
        {
          return Resources.image_Open;
        }
        else
        {
          return _ButtonImageOpen;
        }
      }
      set
      {
        _ButtonImageOpen = value;
        _RefreshSelectButtonState();
        _RefreshMenuButton();
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public Image ButtonImageCreate
    {
      get
      {
        if (_ButtonImageCreate == null)
        {
          return Resources.image_CreateNew;
        }
        else
        {
          return _ButtonImageCreate;
        }
      }
      set 
      {
        _ButtonImageCreate = value;
        _RefreshSelectButtonState();
        _RefreshMenuButton();
      }
    }

    /// <summary>
    /// Menu items exist only after the menu first opens; until then only the image fields are
    /// stored and _InitializeMenu applies them later. This refreshes the open and edit items.
    /// </summary>
    private void _RefreshMenuButton()
    {
      if (_ToolStripItemOpen == null)
      {
        return;
      }
      _ToolStripItemOpen.Image = ButtonImageOpen;
      _ToolStripItemEdit.Image = ButtonImageEdit;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public Image ButtonImageEdit
    {
      get
      {
        if (_ButtonImageEdit == null)
        {
          return Resources.image_Edit;
        }
        else
        {
          return _ButtonImageEdit;
        }
      }
      set
      {
        _ButtonImageEdit = value;
        _RefreshSelectButtonState();
        _RefreshMenuButton();
      }
    }

    #endregion
    /// <summary>
    /// Only clears the items. The next drop-down or search repopulates them through
    /// _ReloadComboBoxIfNeed.
    /// </summary>
    public void ReloadContents()
    {
      _ComboBox_DisplayName.Items.Clear();
    }
    #region Override properties of the ComboBox

   

    /// <summary>
    /// Событие, возникающее, если введеное и подтвержденное значение не разрешается.
    /// </summary>
    public event CancelEventHandler UnresolvedTextInputted;

    /// <summary>
    /// Raises the event if anyone subscribed. Handlers may set Cancel to keep the list from
    /// dropping down in _ValidateSearchRequest.
    /// </summary>
    protected virtual void OnUnresolvedTextInputted(CancelEventArgs e)
    {
      if (UnresolvedTextInputted != null)
      {
        UnresolvedTextInputted(this, e);
      }
    }


    /// <summary>
    /// Ввод с клавиатуры должен быть равен одному из возможных значений.
    /// </summary>
    [DefaultValue(false)]
    public bool EnteredValueMustContainsInContentsList { get; set; }

    /// <summary>
    /// Simple is rejected and throws. DropDown and DropDownList are passed to the inner combo box.
    /// </summary>
    [DefaultValue(ComboBoxStyle.DropDown)]
    public ComboBoxStyle DropDownStyle
    {
      get
      {
        return _ComboBox_DisplayName.DropDownStyle;
      }
      set
      {
        if (value == ComboBoxStyle.Simple)
        {
          throw new ArgumentException("Can not set DropDownStyle to ComboBoxStyle.Simple.");
        }
        _ComboBox_DisplayName.DropDownStyle = value;
      }
    }

    /// <summary>
    /// Loads the list if needed and assigns the first item's OID through Value, which fires the
    /// events. It does nothing on an empty list. The item is cast directly, so the first item must
    /// be an ObjectDescriptor.
    /// </summary>
    public void SetSelectionOnFirstItem()
    {
      _ReloadComboBoxIfNeed();
      if (_ComboBox_DisplayName.Items.Count != 0)
      {
        ObjectDescriptor od = (ObjectDescriptor) _ComboBox_DisplayName.Items[0];
        Value = od.OID;
      }
    }

    /// <summary>
    /// Sets up the combo box's suggestion list and also makes _SelectItem commit a text match to
    /// Value.
    /// </summary>
    public bool Autocomplete
    {
      get
      {
        return _Autocomplete;
      }
      set
      {
        _Autocomplete = value;
        _ComboBox_DisplayName.AutoCompleteSource = _Autocomplete ? AutoCompleteSource.ListItems : AutoCompleteSource.None;
        _ComboBox_DisplayName.AutoCompleteMode = _Autocomplete ? AutoCompleteMode.Suggest : AutoCompleteMode.None;
      }
    }

    /// <summary>
    /// Every edit counts as a pending change. Listeners may cancel it, which restores the old
    /// value; otherwise the selection is dropped and marked as needing a match. The changed event
    /// fires right away only when the text becomes blank; non-blank text is reported later on leave
    /// or resolve. Nothing happens while InSelectionMode is true.
    /// </summary>
    void _ComboBox_DisplayName_TextUpdate(object sender, EventArgs e)
    {
      if (InSelectionMode)
      {
        return;
      }

      bool cancel;
      FireOnValueChanging(_ComboBox_DisplayName.Text, out cancel);
      if (cancel)
      {
        _RevertValue();
        return;
      }

      _SelectedObject = null;
      _NeedFindValue = true;
      _FireOnTextChanged();
      if (string.IsNullOrWhiteSpace(_ComboBox_DisplayName.Text))
      {
        FireOnValueChanged();
      }
    }

    public event EventHandler OnTextChanged;

    private void _FireOnTextChanged()
    {
      if (OnTextChanged != null)
      {
        OnTextChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Commits the combo box's selected descriptor as Value unless it already is the value, then
    /// ends the grid edit so the cell takes it.
    /// </summary>
    private void _ValidateSelectedValue()
    {
      if (_ComboBox_DisplayName.SelectedIndex != -1)
      {
        ObjectDescriptor od = _ComboBox_DisplayName.SelectedItem as ObjectDescriptor;
        if (od != null)
        {
          if (Value != null && Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals((OID)Value, od.OID))
            return;

          Value = od.OID;
          if (_DataGridView != null)
          {
            _DataGridView.EndEdit();
          }
        }
      }
    }

    /// <summary>
    /// Reading the count may reload the list first.
    /// </summary>
    public int ItemsCount
    {
      get
      {
        _RefreshComboBox();
        return _ComboBox_DisplayName.Items.Count;
      }
    }

    /// <summary>
    /// Remembers the text this load used, so the same text does not trigger another query.
    /// </summary>
    private void _RefreshComboBox()
    {
      _ReloadComboBoxIfNeed();
      _LastSearchInComboBox = _ComboBox_DisplayName.Text;
    }

    /// <summary>
    /// Refreshes the list just before it opens, so its contents match the current text filter.
    /// </summary>
    private void _ComboBox_DisplayName_DropDown(object sender, EventArgs e)
    {
      SendMessage(Handle, WM_SETCURSOR, IntPtr.Zero, IntPtr.Zero);
      _RefreshComboBox();
    }

    /// <summary>
    /// Decides, under a wait cursor, whether to rebuild the list. A reload happens when an object
    /// is selected, the text changed since the last load, text and list are both empty, additional
    /// items exist, or the hidden set changed. Example: typing "Pe" after a load for "P" reloads;
    /// opening again with "Pe" and no additional items does not. An ArgumentOutOfRangeException
    /// while reading Text also counts as needing a reload.
    /// </summary>
    private void _ReloadComboBoxIfNeed()
    {
      using (new SystemWaitCursor())
      {
        // Comparing a nullable with null tests HasValue, so any selection forces a reload.
        bool reload = _SelectedObject != null;
        if (!reload)
        {
          try
          {
            if (_LastSearchInComboBox != _ComboBox_DisplayName.Text ||
              (string.IsNullOrEmpty(_ComboBox_DisplayName.Text) && _ComboBox_DisplayName.Items.Count == 0))
            {
              reload = true;
            }
            else if (AdditionalItems != null && AdditionalItems.Length > 0)
            {
              reload = true;
            }
          }
          catch (ArgumentOutOfRangeException)
          {
            reload = true;
          }
        }
        if (_HiddenContentsItemOIDsChanged)
        {
          reload = true;
          _HiddenContentsItemOIDsChanged = false;
        }
        if (reload)
        {
          _ReloadComboBoxList();
        }
      }
    }

    protected override TableRestriction _GetComplexRestriction()
    {
      return _GetComplexRestriction(false);
    }

    /// <summary>
    /// Builds the query filter from the combo box text, but with a selected object the text is not
    /// used as a search term. excludeSearchText goes to the base overload;
    /// _ReloadComboBoxList_FromDb passes true for its fallback query.
    /// </summary>
    private TableRestriction _GetComplexRestriction(bool excludeSearchText)
    {
      string searchText = string.Empty;
      try
      {
        searchText = _ComboBox_DisplayName.Text;
      }
      catch (ArgumentOutOfRangeException)
      {
      }
      if (_SelectedObject.HasValue)
      {
        searchText = string.Empty;
      }
      return _GetComplexRestriction(excludeSearchText, searchText);
    }

    /// <summary>
    /// Rebuilds the items. It remembers the selected item, clears the list, fills it from the
    /// employee getter or the database, appends additional items, and reselects the old item when
    /// the main source returned data. Without an attribute only additional items are shown.
    /// </summary>
    private void _ReloadComboBoxList()
    {
      object oldSelectedItem = null;
      if (_ComboBox_DisplayName.Items.Count > 0 && _ComboBox_DisplayName.SelectedIndex != -1)
      {
        oldSelectedItem = _ComboBox_DisplayName.SelectedItem;
      }
      _ComboBox_DisplayName.Items.Clear();

      if (Attribute is null)
      {
        _FillComboBoxAdditionalItems();
        return;
      }

      bool hasData;

      // The employee and actors dictionaries are loaded through ObjectDescriptorsGetter when one
      // is set; every other dictionary queries the data manager.
      if( ObjectDescriptorsGetter != null &&
        ( OIDExtensions.IsEquals( DictionaryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeDictionary.ID ) || 
          OIDExtensions.IsEquals( DictionaryOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID ) ) )
      {
        hasData = _ReloadComboBoxList_From_Employees();
      }
      else
      {
        hasData = _ReloadComboBoxList_FromDb();
      }

      _FillComboBoxAdditionalItems();

      if(hasData && oldSelectedItem != null)
      {
        _ComboBox_DisplayName.SelectedItem = oldSelectedItem;
      }
    }

    /// <summary>
    /// Adds the descriptors for UserGroup that are neither hidden nor skipped, and returns true
    /// only when at least one was added. The search text does not filter this source.
    /// </summary>
    private bool _ReloadComboBoxList_From_Employees()
    {
      if( ObjectDescriptorsGetter is null )
        throw new ApplicationException( "ObjectDescriptorsGetter == null" );

      ObjectDescriptor[] descriptors = ObjectDescriptorsGetter.GetObjects( UserGroup );

      if( descriptors is null || descriptors.Length == 0 )
        return false;

      bool hasData = false;
      foreach( ObjectDescriptor desc in descriptors )
      {
        if( !_HiddenContentsItemOIDs.ContainsKey( desc.OID ) && !_SkipedObjectOIDs.ContainsKey( desc.OID ) )
        {
          _ComboBox_DisplayName.Items.Add( desc );
          hasData = true;
        }
      }

      return hasData;
    }

    /// <summary>
    /// Queries the dictionary contents and resolves their names. With RecursiveDictionaryQuery the
    /// start set is every container under the dictionary plus the dictionary itself. Contents come
    /// back sorted by display name and filtered by the search text; if that gives nothing, the
    /// query runs again with excludeSearchText true. Returns true when any OIDs remain after hidden
    /// filtering, even if none of them gets a name.
    /// </summary>
    private bool _ReloadComboBoxList_FromDb()
    {
      OID dictionaryOid = DictionaryOID;
      IJalmeZoSession session = Attribute.Session;
      Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager m = session.ObjectDataManager;
      OID[] startOids;
      if (RecursiveDictionaryQuery)
      {
        OID[] oids = m.GetChildren(
          new OID[] { dictionaryOid }, new TPropertyTag[] { DictionaryContainerHierarchy },
          default(TableRestriction), false, true);
        // A null child list means there are no sub-containers, so only the dictionary is searched.
        if (oids == null)
        {
          startOids = new OID[] { dictionaryOid };
        }
        else
        {
          // Example: sub-containers A and B give the start set [A, B, dictionary].
          startOids = new OID[oids.Length + 1];
          oids.CopyTo(startOids, 0);
          startOids[startOids.Length - 1] = dictionaryOid;
        }
      }
      else
      {
        startOids = new OID[] { dictionaryOid };
      }
      SortOrderSet sort = default(SortOrderSet);
      // A single sort order on the display name.
      sort.SortOrders = new SortOrder[1];
      sort.SortOrders[0].Order = 0;
      sort.SortOrders[0].SortProperty.SetPropertyTag(PropertyTags.DisplayName);
      TableRestriction restrictionInitial = _GetComplexRestriction();
      OID[] oids2 = m.GetChildren(
        startOids, new TPropertyTag[] { DictionaryContainerContents },
        restrictionInitial, sort, true);
      // Fallback so that a filter matching nothing still shows the dictionary's contents.
      if (oids2.Length == 0)
      {
        TableRestriction restriction = _GetComplexRestriction(true);
        oids2 = m.GetChildren(
          startOids, new TPropertyTag[] { DictionaryContainerContents },
          restriction, sort, true);
      }
      // The result is the additional OIDs followed by the query results; for example additional
      // [X] and results [A, B] give [X, A, B]. Duplicates are kept.
      if (_AdditionalContentsItemOIDs != null)
      {
        OID[] newOids = new OID[oids2.Length + _AdditionalContentsItemOIDs.Length];
        Array.Copy(_AdditionalContentsItemOIDs, newOids, _AdditionalContentsItemOIDs.Length);
        Array.Copy(oids2, 0, newOids, _AdditionalContentsItemOIDs.Length, oids2.Length);
        Array.Resize<OID>(ref oids2, newOids.Length);
        Array.Copy(newOids, oids2, newOids.Length);
      }
      // Removes hidden OIDs and keeps the order of the rest.
      if (_HiddenContentsItemOIDs.Count > 0)
      {
        var oidList = new List<OID>();
        foreach (OID oid in oids2)
        {
          if (!_HiddenContentsItemOIDs.ContainsKey(oid))
          {
            oidList.Add(oid);
          }
        }
        oids2 = oidList.ToArray();
      }

      bool hasData = false;
      if (oids2.Length > 0)
      {
        hasData = true;
        if (DisplayAttributeTag != null)
        {
          // Only a display attribute of type 30 is read here. With any other type, every OID goes
          // to the DisplayName lookup below.
          if (DisplayAttributeTag.Value.Type == 30)
          {
            TPropertyTag tag = DisplayAttributeTag.Value;
            // Results are indexed in parallel with oids2.
            IPropertyValueHolder[][] opp = session.GetObjectsProperties(oids2, new TPropertyTag[] { tag });
            List<OID> oidToDelete = new List<OID>();
            if (opp != null && opp.Length > 0)
            {
              // Objects with a non-empty display attribute value are added now. Objects without it
              // go to oidToDelete, which then replaces oids2 so the next step names them by
              // DisplayName. Skipped objects that have a value are left out of both.
              for (int i = 0; i < oids2.Length; i++)
              {
                if (opp[i] == null || opp[i].Length == 0 || !opp[i][0].Exists)
                {
                  oidToDelete.Add(oids2[i]);
                }
                else
                {
                  if (!_SkipedObjectOIDs.ContainsKey(oids2[i]))
                  {
                    string name = opp[i][0].Property.GetstrVal();
                    if (string.IsNullOrEmpty(name))
                    {
                      // Нет описательного атрибута, добавим DisplayName
                      oidToDelete.Add(oids2[i]);
                    }
                    else
                    {
                      _ComboBox_DisplayName.Items.Add(new ObjectDescriptor(oids2[i], name));
                    }
                  }
                }
              }
              // When opp is null or empty this replacement is skipped, and all OIDs go on to the
              // DisplayName step.
              oids2 = oidToDelete.ToArray();
            }
          }
        }

        if (oids2.Length > 0)
        {
          // Second pass: display names for the remaining OIDs. A null or empty result array
          // throws.
          IPropertyValueHolder[][] objectProperties = session.GetObjectsProperties(oids2, new TPropertyTag[] { PropertyTags.DisplayName });
          if (objectProperties == null)
          {
            throw new NullReferenceException("objectProperties == null");
          }
          if (objectProperties.Length == 0)
          {
            throw new ApplicationException("objectProperties.Length == 0");
          }
          for (int i = 0; i < oids2.Length; i++)
          {
            // Objects whose DisplayName does not exist, or that are skipped, are left out.
            if (objectProperties[i] != null && objectProperties[i][0].Exists)
            {
              if (!_SkipedObjectOIDs.ContainsKey(oids2[i]))
              {
                _ComboBox_DisplayName.Items.Add(new ObjectDescriptor(oids2[i], objectProperties[i][0].Property.GetstrVal()));
              }
            }
          }
        }
      }

      return hasData;
    }

    /// <summary>
    /// Appends additional items that are neither skipped nor hidden after the main source, so they
    /// appear at the end of the list.
    /// </summary>
    private void _FillComboBoxAdditionalItems()
    {
      if (AdditionalItems != null)
      {
        foreach (ObjectDescriptor oiddesc in AdditionalItems)
        {
          if (!_SkipedObjectOIDs.ContainsKey(oiddesc.OID) && !_HiddenContentsItemOIDs.ContainsKey(oiddesc.OID))
            _ComboBox_DisplayName.Items.Add(oiddesc);
        }
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public ObjectDescriptor[] AdditionalItems
    {
      // Returns a new array of the stored descriptors.
      get { return Sets.GetValueArray( _DicAdditionalItems ); }
      set
      {
        // Setting replaces the whole set, and null leaves it empty. A duplicate OID keeps its last
        // descriptor.
        _DicAdditionalItems.Clear();
        if (value == null) return;
        foreach (ObjectDescriptor desc in value)
          _DicAdditionalItems[desc.OID] = desc;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable( false )]
    public OID[] SkipedObjectOIDs
    {
      // Returns a new array of the skipped OIDs.
      get { return Sets.GetKeyArray( _SkipedObjectOIDs ); }
      set
      {
        _SkipedObjectOIDs.Clear();
        if( value is null )
          return;

        foreach( OID oid in value )
          _SkipedObjectOIDs[oid] = null;
      }
    }

    #endregion

    #region IDataGridViewEditingControl Members

    /// <summary>
    /// The grid's cell style is not applied; the control keeps its own look.
    /// </summary>
    public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
    {
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public DataGridView EditingControlDataGridView
    {
      get
      {
        return _DataGridView;
      }
      set
      {
        _DataGridView = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public object EditingControlFormattedValue
    {
      // Returns a descriptor that pairs the current OID, or the unspecified-object OID when empty,
      // with the visible text.
      get
      {
        OID currentOid = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        if (Value != null)
        {
          currentOid = ((OID) Value);
        }
        return new ObjectDescriptor(currentOid, FormattedValue);
      }
      set
      {
        // Only descriptors are taken. Other values, null included, are ignored.
        ObjectDescriptor objectDescriptor = value as ObjectDescriptor;
        if (objectDescriptor != null)
        {
          Value = objectDescriptor.OID;
        }
      }
    }

    private int _EditingControlRowIndex = -1;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public int EditingControlRowIndex
    {
      get
      {
        return _EditingControlRowIndex;
      }
      set
      {
        _EditingControlRowIndex = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public bool EditingControlValueChanged
    {
      get
      {
        return _ValueChanged;
      }
      set
      {
        _ValueChanged = value;
      }
    }

    /// <summary>
    /// Keeps Return and the keys from End through Down, which in the Keys enumeration are End,
    /// Home, Left, Up, Right and Down, so the combo box handles navigation inside the cell. Every
    /// other key goes to the grid.
    /// </summary>
    public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
    {
      Keys key = (keyData & Keys.KeyCode);
      if ((key == Keys.Return) || (key >= Keys.End && key <= Keys.Down))
      {
        return true;
      }
      return false;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public Cursor EditingPanelCursor
    {
      get
      {
        return this.Cursor;
      }
    }

    public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
    {
      return EditingControlFormattedValue;
    }

    public void PrepareEditingControlForEdit(bool selectAll)
    {
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public bool RepositionEditingControlOnValueChange
    {
      // The editing control keeps its position when the value changes.
      get { return false; }
    }

    #endregion

    /// <summary>
    /// Detaches the handlers attached in the constructor and during menu setup. It also disposes
    /// the menu items, which exist only if the menu was opened at least once.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        _ContextMenuStrip.Opening -= new System.ComponentModel.CancelEventHandler(_ContextMenuStrip_Opening);
        _ContextMenuStrip.Opened -= new EventHandler(_ContextMenuStrip_Opened);
        // _ToolStripItemCopy is created last in _InitializeMenu, so once it is set the other items
        // exist too.
        if (_ToolStripItemCopy != null)
        {
          _ToolStripItemCopy.Click -= new EventHandler(_ToolStripItemCopy_Click);
          _ToolStripItemDelete.Click -= new EventHandler(_ToolStripItemDelete_Click);
          _ToolStripItemEdit.Click -= new EventHandler(_ToolStripItemEdit_Click);
          _ToolStripItemOpen.Click -= new EventHandler(_ToolStripItemOpen_Click);
          _ToolStripItemCreate.Click -= new EventHandler(_ToolStripItemCreate_Click);
          _ToolStripItemCreate.Dispose();
          _ToolStripItemCopy.Dispose();
          _ToolStripItemDelete.Dispose();
          _ToolStripItemEdit.Dispose();
          _ToolStripItemOpen.Dispose();
        }
        _ContextMenuStrip.Dispose();
        this._SelectButton.Click -= new EventHandler(_SelectButton_Click);
        _ComboBox_DisplayName.SelectionChangeCommitted -= new EventHandler(_ComboBox_DisplayName_SelectionChangeCommitted);
        _ComboBox_DisplayName.Leave -= new EventHandler(_ComboBox_DisplayName_Leave);
        _ComboBox_DisplayName.TextUpdate -= new EventHandler(_ComboBox_DisplayName_TextUpdate);
        _ComboBox_DisplayName.DropDown -= new EventHandler(_ComboBox_DisplayName_DropDown);
        _ComboBox_DisplayName.DropDownClosed -= new EventHandler(_ComboBox_DisplayName_DropDownClosed);
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Closing the list tries to resolve the text, so an exact match or a single item becomes the
    /// value.
    /// </summary>
    void _ComboBox_DisplayName_DropDownClosed(object sender, EventArgs e)
    {
      ResolveValue();
    }

    /// <summary>
    /// If the text still matches nothing when focus leaves, _NeedFindValue stays true and the
    /// changed event is raised so listeners see the unresolved text. With
    /// EnteredValueMustContainsInContentsList, FireOnValueChanged suppresses it.
    /// </summary>
    private void _ComboBox_DisplayName_Leave(object sender, EventArgs e)
    {
      _SelectItem(_ComboBox_DisplayName.Text);
      if (_NeedFindValue)
      {
        FireOnValueChanged();
      }
    }

    /// <summary>
    /// Validation check. In editable mode, text without a resolved Value puts an error icon on the
    /// combo box and returns false; otherwise the error is cleared and it returns true. Reading the
    /// property changes the error provider either way.
    /// </summary>
    public bool CanResolveName
    {
      get
      {
        if (!ReadOnly && !string.IsNullOrEmpty(_ComboBox_DisplayName.Text) && Value == null)
        {
          ErrorProvider.SetError(_ComboBox_DisplayName, Resources.NotSelectValue);
          // Negative padding moves the icon 39 pixels toward the combo box instead of beside it.
          ErrorProvider.SetIconPadding(_ComboBox_DisplayName, -39);
          return false;
        }
        else
        {
          ErrorProvider.SetError(_ComboBox_DisplayName, string.Empty);
          return true;
        }
      }
    }

    /// <summary>
    /// Changing ReadOnly updates the combo box's editability as well as the button's mode and
    /// image.
    /// </summary>
    public override bool ReadOnly
    {
      get { return _ReadOnly; }
      set
      {
        _ReadOnly = value;
        _RefreshComboBoxState();
        _RefreshSelectButtonState();
      }
    }

    public bool SelectButtonOnly
    {
      get { return _SelectButtonOnly; }
      set
      {
        _SelectButtonOnly = value; 
        _RefreshComboBoxState();
      }
    }

    /// <summary>
    /// The combo box is read-only when the control is, or when only the button may choose a value.
    /// </summary>
    private void _RefreshComboBoxState()
    {
      _ComboBox_DisplayName.ReadOnly = this.ReadOnly || SelectButtonOnly;
    }

    /// <summary>
    /// Цвет фона поля ввода.
    /// </summary>
    public override Color BackColor
    {
      get
      {

        return base.BackColor;
      }
      set
      {
        // Keeps the inner combo box the same color as the control.
        _ComboBox_DisplayName.BackColor = value;
        base.BackColor = value;
      }
    }

    /// <summary>
    /// The strip starts with one placeholder item so it has something to open; the real items are
    /// built on the first Opening by _InitializeMenu.
    /// </summary>
    private void _CreateContextMenuStrip()
    {
      _ContextMenuStrip = new ContextMenuStrip();
      _ContextMenuStrip.Items.Add("dummy");
      _ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(_ContextMenuStrip_Opening);
      _ContextMenuStrip.Opened += new EventHandler(_ContextMenuStrip_Opened);
      _ComboBox_DisplayName.ContextMenuStrip = _ContextMenuStrip;
    }

    /// <summary>
    /// Sets item state each time the menu opens. Create ends up hidden for dictionaries in
    /// _FirbiddenCreationDictionaries, and is enabled only while no OID is selected, the button is
    /// enabled, text is present and the control is editable. Open needs a selected OID and an
    /// enabled button. Delete needs an editable control, text and, in DropDownList style, a visible
    /// button.
    /// </summary>
    private void _ContextMenuStrip_Opened(object sender, EventArgs e)
    {
      _ToolStripItemOpen.Visible = EnableSelectButton;
      _ToolStripItemEdit.Visible = EnableSelectButton;
      _ToolStripItemCreate.Visible = EnableSelectButton;
      _ToolStripItemCreate.Visible = !_FirbiddenCreationDictionaries.ContainsKey(DictionaryOID);
      _ToolStripItemCreate.Enabled = !(Value is OID) && _SelectButton.Enabled && !string.IsNullOrEmpty(_ComboBox_DisplayName.Text) && !ReadOnly;
      _ToolStripItemOpen.Enabled = Value is OID && _SelectButton.Enabled;
      _ToolStripItemEdit.Enabled = !ReadOnly;
      _ToolStripItemDelete.Enabled = !ReadOnly && !string.IsNullOrEmpty(_ComboBox_DisplayName.Text)
        && (DropDownStyle != ComboBoxStyle.DropDownList || EnableSelectButton);
      _ToolStripItemCopy.Enabled = !string.IsNullOrEmpty(_ComboBox_DisplayName.Text);
    }

    /// <summary>
    /// Builds the items once; later calls return early because _ToolStripItemOpen is set.
    /// </summary>
    private void _InitializeMenu()
    {
      if (_ToolStripItemOpen != null)
      {
        return;
      }
      // Removes the placeholder item.
      _ContextMenuStrip.Items.Clear();
      _ToolStripItemCreate = new ToolStripMenuItem();
      _ToolStripItemCreate.Text = Resources.CreateNew;
      _ToolStripItemCreate.Image = ButtonImageCreate;
      _ToolStripItemCreate.Click += new EventHandler(_ToolStripItemCreate_Click);
      _ContextMenuStrip.Items.Add(_ToolStripItemCreate);
      _ToolStripItemOpen = new ToolStripMenuItem();
      _ToolStripItemOpen.Text = Resources.Open;
      _ToolStripItemOpen.Image = ButtonImageOpen;
      _ToolStripItemOpen.Click += new EventHandler(_ToolStripItemOpen_Click);
      _ContextMenuStrip.Items.Add(_ToolStripItemOpen);
      _ToolStripItemEdit = new ToolStripMenuItem();
      _ToolStripItemEdit.Text = Resources.Edit;
      _ToolStripItemEdit.Image = ButtonImageEdit;
      _ToolStripItemEdit.Click += new EventHandler(_ToolStripItemEdit_Click);
      _ContextMenuStrip.Items.Add(_ToolStripItemEdit);
      _ToolStripItemDelete = new ToolStripMenuItem();
      _ToolStripItemDelete.Text = Resources.Delete;
      _ToolStripItemDelete.Image = Resources.image_Delete;
      _ToolStripItemDelete.Click += new EventHandler(_ToolStripItemDelete_Click);
      _ContextMenuStrip.Items.Add(_ToolStripItemDelete);
      _ToolStripSeparator = new ToolStripSeparator();
      _ContextMenuStrip.Items.Add(_ToolStripSeparator);
      _ToolStripItemCopy = new ToolStripMenuItem();
      _ToolStripItemCopy.Text = Resources.Copy;
      _ToolStripItemCopy.Image = Resources.image_Copy;
      _ToolStripItemCopy.Click += new EventHandler(_ToolStripItemCopy_Click);
      _ContextMenuStrip.Items.Add(_ToolStripItemCopy);
      _RefreshMenuButton();
    }

    private void _ContextMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      _InitializeMenu();
    }

    public IFormManager FormManager { get; set; }

    private void _ToolStripItemOpen_Click(object sender, System.EventArgs e)
    {
      OpenFormCurrentObject();
    }

    public event CancelEventHandler OnOpenButtonClick;

    /// <summary>
    /// Handlers of OnOpenButtonClick may cancel. Otherwise it opens the selected object's form
    /// through FormManager, or through a manager created by the session's view site. It needs both
    /// an OID and an attribute.
    /// </summary>
    public void OpenFormCurrentObject()
    {
      if (OnOpenButtonClick != null)
      {
        CancelEventArgs args = new CancelEventArgs();
        OnOpenButtonClick(this, args);
        if (args.Cancel)
        {
          return;
        }
      }
      if (Value is OID && Attribute != null)
      {
        IFormManager formManager = FormManager;
        if (null == formManager)
          formManager = Attribute.Session.ViewSite.CreateFormManager();
        formManager.OpenForm(Attribute.Session, null, (OID) Value, null, true);
      }
    }

    /// <summary>
    /// Shows a modal form that creates a new object in the dictionary, with the typed text as the
    /// initial name of its inplace forms. AfterSave on the new object's holder later sets Value to
    /// that object's id.
    /// </summary>
    private void _ToolStripItemCreate_Click(object sender, System.EventArgs e)
    {
      IObjectHolder newObjectOutgoingForm;
      IFormManager formManager = FormManager;
      if (null == formManager)
        formManager = Attribute.Session.ViewSite.CreateFormManager();
      using (IObjectHolder dictHolder = Attribute.Session.OpenObject(DictionaryOID))
      using (IWindowForm wf = formManager.CreateNewForm(dictHolder, dictHolder.Category[Folder.Attributes.Documents.Tag], Attribute.ContainedCategory,
        null, false, out newObjectOutgoingForm))
      {
        if (wf == null)
        {
          throw new InvalidOperationException("Opened form not supports IWindowForm interface.");
        }

        // The handler removes this subscription itself after a successful server save.
        newObjectOutgoingForm.AfterSave += _ObjectHolderNewOutgoingForm_AfterSave;
        IDefaultWindowForm newOutgoingForm = wf as IDefaultWindowForm;
        if (newOutgoingForm != null)
        {
          // Обновить название
          foreach (object cont in newOutgoingForm.InplaceFormCollectionContainer)
          {
            IInplaceFormView inplaceForm = cont as IInplaceFormView;
            if (inplaceForm != null)
            {
              IFormInitialProperties formInitProperties = inplaceForm.InplaceForm as IFormInitialProperties;
              if (formInitProperties != null)
              {
                formInitProperties.InitialName = _ComboBox_DisplayName.Text;
              }
            }
          }
        }

        wf.OnBeforeShutdown += WindowForm_OnBeforeShutdown;
        wf.ShowModal();
      }
    }
    /// <summary>
    /// Before the form closes, refreshes the text with the session's display name for the selected
    /// object.
    /// </summary>
    void WindowForm_OnBeforeShutdown(object sender, CancelEventArgs e)
    {
      if (_SelectedObject != null)
        _ComboBox_DisplayName.Text = Attribute.Session.GetObjectDisplayName(_SelectedObject.Value);
    }

    private void _ObjectHolderNewOutgoingForm_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
    {
      IObjectHolder oh = sender as IObjectHolder;
      // Only a successful save to the server commits. The handler unsubscribes first, so later
      // saves of the same holder do not assign again.
      if (e.SavingToServer && e.Succeeded)
      {
        oh.AfterSave -= _ObjectHolderNewOutgoingForm_AfterSave;
        Value = oh.Id;
      }
    }

    private void _ToolStripItemEdit_Click(object sender, EventArgs e)
    {
      ChooseObject();
    }

    /// <summary>
    /// Clearing goes through the Value setter, so listeners can cancel it.
    /// </summary>
    private void _ToolStripItemDelete_Click(object sender, EventArgs e)
    {
      Value = null;
    }

    private void _ToolStripItemCopy_Click(object sender, EventArgs e)
    {
      Clipboard.SetText(_ComboBox_DisplayName.Text);
    }

    /// <summary>
    /// A mouse or keyboard selection commits the chosen item as Value.
    /// </summary>
    private void _ComboBox_DisplayName_SelectionChangeCommitted(object sender, EventArgs e)
    {
      _ValidateSelectedValue();
    }

    /// <summary>
    /// In DropDownList style the first key press loads the list, and Delete with the list closed
    /// clears the value. In editable styles each key press refreshes the cursor.
    /// </summary>
    private void _ComboBox_DisplayName_KeyDown(object sender, KeyEventArgs e)
    {
      if (_ComboBox_DisplayName.DropDownStyle == ComboBoxStyle.DropDownList)
      {
        if (!_DropDownListWasLoaded)
        {
          _DropDownListWasLoaded = true;
          _ReloadComboBoxIfNeed();
        }
        if (!_ComboBox_DisplayName.DroppedDown && e.KeyData == Keys.Delete)
        {
          Value = null;
          return;
        }
      }
      else
      {
        SendMessage(Handle, WM_SETCURSOR, IntPtr.Zero, IntPtr.Zero);
      }
    }

    /// <summary>
    /// Returns the shared engine that places the combo box and the button.
    /// </summary>
    public override LayoutEngine LayoutEngine
    {
      get
      {
        return ObjectReferenceValueEditorControlEngineLayoutEx.Instance;
      }
    }

    private class ObjectReferenceValueEditorControlEngineLayoutEx : LayoutEngine
    {
      private static ObjectReferenceValueEditorControlEngineLayoutEx _Instance;

      /// <summary>
      /// Lazy singleton, created on first access without locking.
      /// </summary>
      public static ObjectReferenceValueEditorControlEngineLayoutEx Instance
      {
        get
        {
          if (_Instance == null)
            _Instance = new ObjectReferenceValueEditorControlEngineLayoutEx();

          return _Instance;
        }
      }

      private const int ButtonPadding = 1;

      /// <summary>
      /// Sizes the combo box to the display rectangle minus the width of a visible button, and puts
      /// the button one pixel to its right and one pixel up. At 96, 120 and 144 DPI it also shrinks
      /// the control's height and adjusts child heights. Example: display rectangle at x 0, width
      /// 230, visible button 25 wide gives a combo box 205 wide and the button at x 206.
      /// </summary>
      public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
      {
        ObjectReferenceValueEditorControl orvec = container as ObjectReferenceValueEditorControl;

        if (orvec == null)
          return false;

        if (!orvec.Visible)
          return false;

        int dpiX = 0;
        using (System.Drawing.Graphics graphics = orvec.CreateGraphics())
        {
          dpiX = (int)graphics.DpiX;
        }
        int adjustComboBoxY = -1;
        int adjustHeight = 0;
        int adjustComboBoxHeight = 0;
        // At 96 DPI the combo box height also depends on the configured text size, capped at 12:
        // size 10 gives -2, 11 gives -3, 12 gives -4, and any other size gives no change.
        if (dpiX == 96)
        {
          orvec.Height -= 2;
          adjustHeight = 2;

          if (orvec._ComboBox_DisplayName != null)
          {
            orvec._ComboBox_DisplayName.Height -= 1;
          }

          int size = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;
          if (size > 12)
            size = 12;
          switch (size)
          {
            case 10:
              adjustComboBoxHeight = -2;
              break;
            case 11:
              adjustComboBoxHeight = -3;
              break;
            case 12:
              adjustComboBoxHeight = -4;
              break;
          }
        }

        if (dpiX == 120)
        {
          adjustComboBoxHeight = -2;
          adjustHeight = 0;

          orvec.Height -= 2;
        }

        if (dpiX == 144)
        {
          adjustComboBoxHeight = -4;
          adjustHeight = 2;

          orvec.Height -= 4;
        }

        int comboBoxLeft = 0, selectButtonWidth = 0;

        if (orvec._SelectButton != null && orvec._SelectButton.Visible)
          selectButtonWidth = orvec._SelectButton.Width;

        if (orvec._ComboBox_DisplayName != null)
        {
          orvec._ComboBox_DisplayName.SetBounds(
            orvec.DisplayRectangle.X, 
            orvec.DisplayRectangle.Y,
            orvec.DisplayRectangle.Width - selectButtonWidth,
            orvec.DisplayRectangle.Height + adjustComboBoxHeight
          );

          comboBoxLeft = orvec._ComboBox_DisplayName.Width + ButtonPadding;
        }

        if (orvec._SelectButton != null && orvec._SelectButton.Visible)
        {
          orvec._SelectButton.SetBounds(
            orvec.DisplayRectangle.X + comboBoxLeft,
            orvec.DisplayRectangle.Y + adjustComboBoxY,
            orvec._SelectButton.Width,
            orvec._ComboBox_DisplayName.Height + adjustHeight
          );
        }

        return true;
      }
    }

    /// <summary>
    /// Dictionaries for which the context menu hides the Create item.
    /// </summary>
    private static Dictionary<OID, object> _FirbiddenCreationDictionaries = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance)
    {
      {Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID, null},
      {Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, null},
      {Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources.UserDictionary.OID, null}
    };

    /// <summary>
    /// Returns the item at index as a descriptor, or null if it is another type. An index out of
    /// range throws from the items collection.
    /// </summary>
    public ObjectDescriptor this[int index]
    {
      get
      {
        return _ComboBox_DisplayName.Items[index] as ObjectDescriptor;
      }
    }
  }
}
