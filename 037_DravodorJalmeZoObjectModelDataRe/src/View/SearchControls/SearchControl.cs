/*
 * A Windows Forms search bar made of an attribute drop-down, one search line editor, search and
 * clear buttons and an embedded-objects checkbox, placed in a single row by its own layout engine.
 * A change in the search line restarts a one-shot timer whose tick raises
 * OnSearchRequestedByTimeout, while Return, the search button or toggling the checkbox raise
 * OnSearchRequested at once. The attribute list is filled lazily, on the first drop-down or
 * through ApplySearchSelectedAttribute, from SearchControlSite.Attributes, so the site must be set
 * before either happens. The remembered attribute name is reapplied to the combo each time its
 * items are rebuilt, and Restriction combines the search lines' restrictions under one AND node.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditorControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.TemplateLibrary;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls {
	using Settings = Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings;

	public partial class SearchControl : UserControl, ISearchControl, IPersistComponentSettings {
		/// <summary>
		/// Formats an attribute must have to be offered in the combo. Only membership is checked,
		/// through ContainsKey in _SearchAttribsLoad. Binary is not listed, so a binary attribute
		/// appears only when it is full-text indexed.
		/// </summary>
		private static readonly Dictionary<AttributeFormat, object> _AvailableAttrFormats =
			(Dictionary<AttributeFormat, object>)Sets.CreateDictionary(
				new AttributeFormat[] {
					AttributeFormat.ObjectReference,
					AttributeFormat.ObjectReferencesSingleLine,
					AttributeFormat.Int32,
					AttributeFormat.Boolean,
					AttributeFormat.Currency,
					AttributeFormat.ObjectReferences,
					AttributeFormat.Int16,
					AttributeFormat.DateTime,
					AttributeFormat.String,
					AttributeFormat.StringMultiLine,
					AttributeFormat.Text,
					AttributeFormat.Int64,
					AttributeFormat.Double,
					AttributeFormat.Date
				});

		#region ISearchControl

		/// <summary>
		/// Places the children left to right in one row, with Y used as the running horizontal
		/// offset. For example, with Width 600, buttons 75 and 75 and checkbox 100: xButton = 350,
		/// searchLineWidth = 257, attribWidth = 343/3 = 114. The combo takes 0..114, the search
		/// line starts at 116 with width 600-116-257 = 227, search starts at 345, clear at 422 and
		/// the checkbox at 499.
		/// </summary>
		class SearchControlLayoutEngineEx : LayoutEngine {
			private static SearchControlLayoutEngineEx _Instance;

			/// <summary>
			/// One engine instance is created on first use and shared by every SearchControl
			/// through the LayoutEngine override.
			/// </summary>
			public static SearchControlLayoutEngineEx Instance {
				get {
					if (_Instance == null) {
						_Instance = new SearchControlLayoutEngineEx();
					}
					return _Instance;
				}
			}

			public override bool Layout(object container, LayoutEventArgs layoutEventArgs) {
				var ctrl = container as SearchControl;
				// Nothing is placed for any other container or while the control is hidden.
				if (ctrl == null || !ctrl.Visible) {
					return false;
				}
				int Y = 0;
				int ySpace = 4;
				int xSpace = 2;
				int xButton = ctrl.Width - ctrl._SearchButton.Width - ctrl._ClearButton.Width - ctrl._SearchInEmbeddedObjects.Width;
				int searchLineWidth = ctrl.Width - xButton + 7;
				int attribWidth = (ctrl.Width - searchLineWidth) / 3;
				if (ctrl._AttributesComboBox != null) {
					ctrl._AttributesComboBox.SetBounds(ctrl.DisplayRectangle.X, ctrl.DisplayRectangle.Y + ySpace + 1, attribWidth, ctrl._AttributesComboBox.Height);
					Y += attribWidth + xSpace;
				}
				if (ctrl._SearchLineControl != null) {
					int width = ctrl.Width - Y - searchLineWidth;
					// The designer gives this control a minimum width of 411. Without this reset,
					// SetBounds would enlarge a narrower line so that it runs over the buttons.
					ctrl._SearchLineControl.MinimumSize = new Size(0, 0);
					ctrl._SearchLineControl.SetBounds(ctrl.DisplayRectangle.X + Y, 
						ctrl.DisplayRectangle.Y + ySpace + 1, width,
						ctrl.Height - 10);
					Y += width + xSpace;
				}
				if (ctrl._SearchButton != null) {
					ctrl._SearchButton.SetBounds(ctrl.DisplayRectangle.X + Y, ctrl.DisplayRectangle.Y + ySpace + 1, ctrl._SearchButton.Width, ctrl._SearchButton.Height);
					Y += ctrl._SearchButton.Width + xSpace;
				}
				if (ctrl._ClearButton != null) {
					ctrl._ClearButton.SetBounds(ctrl.DisplayRectangle.X + Y, ctrl.DisplayRectangle.Y + ySpace + 1, ctrl._ClearButton.Width, ctrl._ClearButton.Height);
					Y += ctrl._ClearButton.Width + xSpace;
				}
				if (ctrl._SearchInEmbeddedObjects != null) {
					ctrl._SearchInEmbeddedObjects.SetBounds(ctrl.DisplayRectangle.X + Y, ctrl.DisplayRectangle.Y + ySpace + 2, ctrl._SearchInEmbeddedObjects.Width, ctrl._SearchInEmbeddedObjects.Height);
				}
				return true;
			}
		}


		/// <summary>
		/// Holds only the designer's search line, added in _InitializeControl. SimpleSearch depends
		/// on there being exactly one entry.
		/// </summary>
		private List<ISearchLine> _SearchLines = new List<ISearchLine>();
		private bool _EnableObjectSelectButton = true;
		private Timer _Timer;
		/// <summary>
		/// Set during Clear so that value changes caused by clearing the lines do not restart the
		/// timer.
		/// </summary>
		private bool _Clearing = false;
		/// <summary>
		/// Set while the drop-down loads the attribute list, so that edits raised during the load
		/// do not restart the timer.
		/// </summary>
		private bool _DropDownInProgress = false;
		/// <summary>
		/// Makes _SearchAttribsLoad rebuild the list only once; _InitializeControl resets it.
		/// </summary>
		private bool _SearchAttribsLoaded = false;
		/// <summary>
		/// Lazily filled full-text tag cache, built on the first _IsFullTextIndexedAttribure call.
		/// </summary>
		private PropertyTagSet _FullDataSearchTags;
		private ISearchControlSite _SearchControlSite;
		private Control _SelectedContol;
		private string _SearchSelectedAttributeName;
		private bool _SaveSettings = false;
		private string _SettingsKey = "SearchControl";

		public SearchControl() {
			InitializeComponent();
			_InitializeControl();
		}

		/// <summary>
		/// Restarts the timeout timer on each edit, so the search fires one interval after the last
		/// change. When the server's StartSearchManually flag is true, the timer stays stopped and
		/// only an explicit request searches. StartSearchTimeOut is in seconds: a value of 3 gives
		/// an Interval of 3000 ms. Without a session, the current interval (1000 ms by default) is
		/// used.
		/// </summary>
		private void _SearchLineControl_OnValueChanged(object sender, EventArgs e) {
			if (!SimpleSearch || _Clearing || DisableSearchByTimeout) {
				return;
			}

			if (!_DropDownInProgress) {
				_Timer.Stop();

				bool startSearchManually = true;
				if (SearchControlSite.Session != null) {
					var props = SearchControlSite.Session.ObjectDataManager.GetProperties(Settings.ObjectID,
						new TPropertyTag[]{
							SearchSettings.Attributes.StartSearchManually.Tag, 
							SearchSettings.Attributes.StartSearchTimeOut.Tag});

					// The result is read by position, so each entry's tag is checked before its
					// value is used.
					if (props != null && props.Length == 2) {
						if (props[0].PropertyTag.IsEquals(SearchSettings.Attributes.StartSearchManually.Tag) && props[0].Value.GetbVal()) {
							startSearchManually = false;
						}
						if (props[1].PropertyTag.IsEquals(SearchSettings.Attributes.StartSearchTimeOut.Tag)) {
							int timeOut = props[1].Value.GetlVal();
							_Timer.Interval = timeOut * 1000;
						}
					}
				}
				if (startSearchManually) {
					_Timer.Start();
				}
			}
		}

		/// <summary>
		/// Suppressed at design time so that a designer-hosted instance never starts searches.
		/// </summary>
		protected void FireOnSearchRequestedByTimeout() {
			if (DesignMode) {
				return;
			}
			if (OnSearchRequestedByTimeout != null) {
				OnSearchRequestedByTimeout(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Called from the constructor. The count and null checks stop a repeated call from adding
		/// the line or creating the timer twice. Index 0 is always the "all fields" item with a
		/// null attribute, which SelectedAttribute returns as null.
		/// </summary>
		private void _InitializeControl() {
			_SearchAttribsLoaded = false;
			if (_SearchLines.Count == 0) {
				_SearchLines.Add(_SearchLineControl);
				_SearchLineControl.OnValueChanged += new EventHandler(_SearchLineControl_OnValueChanged);
			}
			if (_Timer == null) {
				_Timer = new Timer();
				_Timer.Interval = 1000;
				_Timer.Tick += new EventHandler(_Timer_Tick);
			}
			_Timer.Stop();
			_AttributesComboBox.Items.Clear();
			_AttributesComboBox.Items.Add(new AttributeComboBoxItem(Resources.AllFields, null));
			_RefreshSelectionItem();
			_AttributesComboBox.DropDown += new EventHandler(_AttributesComboBox_DropDown);
		}

		/// <summary>
		/// Stopping first makes the timer one-shot, so one pause in typing yields a single timeout
		/// search.
		/// </summary>
		private void _Timer_Tick(object sender, EventArgs e) {
			_Timer.Stop();
			FireOnSearchRequestedByTimeout();
		}



		/// <summary>
		/// Loads the list early when a name is remembered, so that _RefreshSelectionItem can find
		/// and select that attribute without waiting for a drop-down.
		/// </summary>
		public void ApplySearchSelectedAttribute() {
			if (string.IsNullOrWhiteSpace(SearchSelectedAttributeName) == false) {
				_SearchAttribsLoad();
			}
		}



		/// <summary>
		/// Rebuilds the combo as "all fields" followed by the filtered site attributes, in site
		/// order. BeginUpdate/EndUpdate avoid redrawing for each added item.
		/// </summary>
		private void _SearchAttribsLoad() {
			if (_SearchAttribsLoaded) {
				return;
			}
			_Timer.Stop();
			_AttributesComboBox.BeginUpdate();
			_AttributesComboBox.Items.Clear();
			_AttributesComboBox.Items.Add(new AttributeComboBoxItem(Resources.AllFields, null));
			IAttributeDescriptionHolder[] attrs = SearchControlSite.Attributes;
			AttributeDescription2[] metadata = null;

			if (SearchControlSite.Session != null) {
				metadata =  SearchControlSite.Session.CategoriesManager.GetAttributesDescription2(attrs);
			}

			List<AttributeComboBoxItem> itemsList = new List<AttributeComboBoxItem>();

			for (int i = 0; i < attrs.Length; i++) {
				// metadata[i] is taken to describe attrs[i]. An attribute stays unless its
				// metadata marks it Hidden, and it must be either a full-text-indexed binary or of
				// a listed format. With no session, metadata is null and only the format test
				// applies.
				if ((metadata == null || metadata[i] == null || !metadata[i].Hidden) && (_IsFullTextIndexedAttribure(attrs[i]) || _AvailableAttrFormats.ContainsKey(attrs[i].Format))) {
					itemsList.Add(new AttributeComboBoxItem(attrs[i].DisplayName, attrs[i]));
				}
			}

			_AttributesComboBox.Items.AddRange(itemsList.ToArray());

			// Reselects the remembered attribute among the new items, or falls back to index 0.
			_RefreshSelectionItem();
			_AttributesComboBox.EndUpdate();
			if (_SearchLines.Count == 1 && _SearchLines[0] != null) {
				_SearchLines[0].SimpleSearch = true;
			}
			_SearchAttribsLoaded = true;
		}

		/// <summary>
		/// The finally clears the flag even if loading throws, so later edits still restart the
		/// timer.
		/// </summary>
		private void _AttributesComboBox_DropDown(object sender, EventArgs e) {
			try {
				_DropDownInProgress = true;
				_SearchAttribsLoad();
			}
			finally {
				_DropDownInProgress = false;
			}
		}

		/// <summary>
		/// True only for binary attributes whose tag is in the server's full-text tag set. The set
		/// is read once and cached for the life of the control. Without a session the set stays
		/// empty.
		/// </summary>
		private bool _IsFullTextIndexedAttribure(IAttributeDescriptionHolder attributeDescriptionHolder) {
			if (_FullDataSearchTags == null) {
				_FullDataSearchTags = new PropertyTagSet();
				if (SearchControlSite.Session != null
					&& SearchControlSite.Session.ObjectDataManager.FullDataSearchTagsCollection != null
					&& SearchControlSite.Session.ObjectDataManager.FullDataSearchTagsCollection.Tags != null
					&& SearchControlSite.Session.ObjectDataManager.FullDataSearchTagsCollection.Tags.Length > 0) {
					_FullDataSearchTags.AddRange(SearchControlSite.Session.ObjectDataManager.FullDataSearchTagsCollection.Tags);
				}
			}
			return attributeDescriptionHolder.Format == AttributeFormat.Binary && _FullDataSearchTags.ContainsKey(attributeDescriptionHolder.Tag);
		}

		/// <summary>
		/// Return typed inside the search line cancels any pending timeout and searches at once.
		/// The key is still passed on to the base handling.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData) {
			if (keyData == Keys.Return && SimpleSearch && _SearchLineControl.ActiveControl != null) {
				_Timer.Stop();
				FireOnSearchRequested();
			}
			return base.ProcessDialogKey(keyData);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public bool DisableSearchByTimeout { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public ISearchControlSite SearchControlSite {
			get {
				return _SearchControlSite;
			}
			set {
				// The chained assignment gives the search line the same site as this control.
				_SearchControlSite = _SearchLineControl.SearchControlSite = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public IAttributeDescriptionHolder SelectedAttribute {
			get {
				AttributeComboBoxItem item = (AttributeComboBoxItem)_AttributesComboBox.SelectedItem;
				if (item == null) {
					return null;
				}
				return item.Attribute;
			}
			// Maps an attribute to a combo index by its position in SearchControlSite.Attributes
			// plus one for the "all fields" entry. For example, a name matching Attributes[2]
			// selects index 3. Null selects "all fields", and a name with no match leaves the
			// selection as it was.
			set {
				if (_AttributesComboBox.Items.Count == 0) {
					return;
				}
				if (value == null) {
					_AttributesComboBox.SelectedIndex = 0;
					return;
				}
				for (int i = 0; i < SearchControlSite.Attributes.Length; i++) {
					if (SearchControlSite.Attributes[i].Name == value.Name) {
						_AttributesComboBox.SelectedIndex = i + 1;
						return;
					}
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		Control ISearchControl.SearchControl {
			get { return this; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public ISearchLine SelectedSearchLine {
			get {
				if (!SimpleSearch) {
					throw new NotSupportedException("Разработчики панели поиска еще не сделали код для сложного поиска");
				}
				return _SearchLines[0];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public bool SimpleSearch {
			get {
				return _SearchLines.Count == 1;
			}
		}

		/// <summary>
		/// Returns early once Dispose has nulled the timer. _Clearing is reset in finally even if a
		/// line's Clear throws.
		/// </summary>
		public void Clear() {
			try {
				if (_Timer == null) {
					return;
				}
				_Clearing = true;
				_Timer.Stop();
				foreach (ISearchLine searchLine in _SearchLines) {
					searchLine.Clear();
				}
				FireOnClearRequested();
			}
			finally {
				_Clearing = false;
			}
		}

		private void FireOnClearRequested() {
			if (OnClearRequested != null) {
				OnClearRequested(this, EventArgs.Empty);
			}
		}

		public event EventHandler OnSearchRequested;
		public event EventHandler OnKeyDownPressed;
		public event EventHandler OnSearchRequestedByTimeout;

		/// <summary>
		/// Returns an AND node whose children are the non-null restrictions of the lines. For
		/// example, one line giving R yields AND{R}. Null means no line restricts anything.
		/// </summary>
		public TableRestriction? Restriction {
			get {
				TableRestriction restr = new TableRestriction(resAND.ConstVal, null);
				List<object> restr2 = new List<object>();
				bool retValue = false;

				foreach (ISearchLine searchLine in _SearchLines) {
					TableRestriction? restriction = searchLine.Restriction;
					if (restriction != null) {
						retValue = true;
						restr2.Add((TableRestriction)restriction);
					}
				}

				if (retValue) {
					restr.Restriction = restr2.ToArray();
					return restr;
				}
				else {
					return null;
				}
			}
		}

		/// <summary>
		/// Each read builds a new, empty panel that this control does not keep.
		/// </summary>
		public TableLayoutPanel Panel {
			get { return new TableLayoutPanel(); }
		}

		public event EventHandler OnClearRequested;

		public bool SearchInSubObjects {
			get { return _SearchInEmbeddedObjects.Checked; }
			set { _SearchInEmbeddedObjects.Checked = value; }
		}

		public Button SearchButton {
			get { return _SearchButton; }
		}

		public Button ClearButton {
			get { return _ClearButton; }
		}

		[DefaultValue(true)]
		public bool EnableObjectSelectButton {
			get { return _EnableObjectSelectButton; }
			set { _EnableObjectSelectButton = value; }
		}

		/// <summary>
		/// After Dispose the timer is null and the click does nothing. Otherwise a pending timeout
		/// search is cancelled, so the search runs only once.
		/// </summary>
		private void _SearchButton_Click(object sender, EventArgs e) {
			if (_Timer == null) {
				return;
			}
			_Timer.Stop();
			FireOnSearchRequested();
		}

		protected virtual void FireOnKeyDownPressed() {
			if (OnKeyDownPressed != null) {
				OnKeyDownPressed(this, EventArgs.Empty);
			}
		}

		protected virtual void FireOnSearchRequested() {
			if (OnSearchRequested != null) {
				OnSearchRequested(this, EventArgs.Empty);
			}
		}

		private void _ClearButton_Click(object sender, EventArgs e) {
			Clear();
		}



		/// <summary>
		/// Detaches the Down-arrow handler from the previous editor before the search line is given
		/// the new attribute. That call may replace the edit controls, and the new editor is
		/// attached at the end.
		/// </summary>
		private void _AttributesComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			_Timer.Stop();
			_UnadviceTextBoxKeyDownPress();
			AttributeComboBoxItem item = _AttributesComboBox.SelectedItem as AttributeComboBoxItem;
			// An empty name stands for "all fields".
			SearchSelectedAttributeName = item.Attribute != null ? item.Attribute.Name : string.Empty;
			_SearchLineControl.Attribute = item.Attribute;
			_ToolTip.ShowAlways = false;
			if (item.Attribute != null) {
				_ToolTip.SetToolTip(_AttributesComboBox, item.ToString());
			}
			else {
				_ToolTip.SetToolTip(_AttributesComboBox, Resources.SearchFields);
			}
			_ToolTip.ShowAlways = true;

			// we use IObjectReferenceValueEditControl because we don't want to hide SelectObject button for any other kind of editors
			var searchLine = _SearchLineControl;
			if (searchLine == null || searchLine.EditControls.Length == 0) {
				return;
			}

			// Only the first edit control is checked and remembered for the select button and for
			// Down-arrow forwarding.
			var objectPropertyValueEditControl = searchLine.EditControls[0];
			if (objectPropertyValueEditControl == null) {
				return;
			}

			var objectReferenceValueEditControl = objectPropertyValueEditControl.EditControl as IObjectReferenceValueEditControl;
			if (objectReferenceValueEditControl != null) {
				objectReferenceValueEditControl.EnableSelectButton = EnableObjectSelectButton;
			}
			_SelectedContol = objectPropertyValueEditControl.EditControl;

			// Подпись на перекрытие вызова объекта при нажатии стрелки вниз из поиска
			_AdviceTextBoxKeyDownPress();
		}


		/// <summary>
		/// Подписка на перехват KeyDown для TextBox
		/// </summary>
		/// <remarks>
		/// Добавлена поддержка навигации по листу нажимом стрелки вниз в режиме редактирования TextBox
		/// </remarks>
		private void _AdviceTextBoxKeyDownPress() {
			// Only a TextBox editor gets Down-arrow forwarding; other editors are remembered but
			// not attached.
			TextBox textBox = _SelectedContol as TextBox;
			if (textBox != null) {
				textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
			}
		}

		/// <summary>
		/// Нажатие стрелки вниз в TextBox'е
		/// </summary>
		/// <remarks>
		/// Здесь нужно перейти на список результатов
		/// </remarks>
		private void textBox_KeyDown(object sender, KeyEventArgs e) {
			// Only Down is forwarded; the key is not marked handled, so the TextBox still receives
			// it.
			if (e.KeyCode == Keys.Down) {
				FireOnKeyDownPressed();
			}
		}

		/// <summary>
		/// Отписка от перехвата KeyDown для TextBox
		/// </summary>
		/// <remarks>
		/// Добавлена поддержка навигации по листу нажимом стрелки вниз в режиме редактирования TextBox
		/// </remarks>
		private void _UnadviceTextBoxKeyDownPress() {
			// Detaches from the control attached last, so _SelectedContol must not change between
			// attaching and detaching.
			TextBox textBox = _SelectedContol as TextBox;
			if (textBox != null) {
				textBox.KeyDown -= textBox_KeyDown;
			}
		}

		
		#endregion

		#region Settings MRU

		/// <summary>
		/// Имя выбранного атрибута 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public string SearchSelectedAttributeName {
			get {
				return _SearchSelectedAttributeName;
			}
			// Setting the name immediately reselects the combo to match it.
			set {
				_SearchSelectedAttributeName = value;
				_RefreshSelectionItem();
			}
		}


		/// <summary>
		/// Selects the first item whose attribute name equals the remembered one, using an ordinal
		/// comparison. When there is no name or no match, index 0 is selected if any items exist.
		/// </summary>
		private void _RefreshSelectionItem() {
			bool searchSelectedAttributeNameFound = false;
			if (!string.IsNullOrEmpty(SearchSelectedAttributeName)) {
				for (int i = 0; i < _AttributesComboBox.Items.Count; i++) {
					AttributeComboBoxItem item = (AttributeComboBoxItem)_AttributesComboBox.Items[i];
					if (item.Attribute != null && string.Equals(item.Attribute.Name, this.SearchSelectedAttributeName)) {
						_AttributesComboBox.SelectedIndex = i;
						searchSelectedAttributeNameFound = true;
						break;
					}
				}
			}
			if (!searchSelectedAttributeNameFound) {
				if (_AttributesComboBox.Items.Count > 0)
					_AttributesComboBox.SelectedIndex = 0;
			}
		}
		#endregion



		#region IPersistComponentSettings Members

		/// <summary>
		/// The persistence methods do nothing; SaveSettings and SettingsKey only store their
		/// values.
		/// </summary>
		public void LoadComponentSettings() {
		}

		public void ResetComponentSettings() {
		}

		public void SaveComponentSettings() {
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public bool SaveSettings {
			get {
				return _SaveSettings;
			}
			set {
				_SaveSettings = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public string SettingsKey {
			get {
				return _SettingsKey;
			}
			set {
				_SettingsKey = value;
			}
		}

		#endregion

		/// <summary>
		/// The tooltip title is set only at run time, because Resources is not read in the
		/// designer.
		/// </summary>
		private void SearchControl_Load(object sender, EventArgs e) {
			if (DesignMode) {
				return;
			}
			_ToolTip.ToolTipTitle = Resources.SearchTollTipCaption;
		}

		/// <summary>
		/// Toggling the checkbox follows the search-button path: it cancels the timer and raises
		/// OnSearchRequested.
		/// </summary>
		private void _SearchInEmbeddedObjects_CheckedChanged(object sender, EventArgs e) {
			_SearchButton_Click(sender, e);
		}

		public CheckBox SearchInEmbeddedObjects {
			get {
				return _SearchInEmbeddedObjects;
			}
		}

		/// <summary>
		/// Nulling the timer makes Clear and the search-button path return early after disposal.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (_Timer != null) {
					_Timer.Tick -= new EventHandler(_Timer_Tick);
					_Timer.Dispose();
					_Timer = null;
				}
				if (_AttributesComboBox != null) {
					_AttributesComboBox.DropDown -= new EventHandler(_AttributesComboBox_DropDown);
				}
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Routes all layout through the shared single-row engine instead of the default one.
		/// </summary>
		public override LayoutEngine LayoutEngine {
			get { return SearchControlLayoutEngineEx.Instance; }
		}



	}
}
