/*
 * Edits a list of object references as semicolon-separated display names in a text box and
 * resolves each typed name to an OID. Setting Value with an OID array looks up each object's
 * display name, caches the pair in both maps and rewrites the text. Reading Value returns the OIDs
 * resolved last. Typing moves the state to NeedResolved, and Enter or either button then runs
 * ResolveNames. ResolveNames maps each name through the cache or a dictionary query and asks the
 * user to pick when a name matches several objects. ResolveState drives the button icons and
 * enabling, and a nested layout engine places the text box and the two buttons in one row.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.Layout;
	using System.Configuration;

	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using Dravodor.FUIS;
	using Sets=Dravodor.TemplateLibrary.Sets;

	public class ObjectReferenceMultiValueEditorControl : ObjectReferenceEditorBaseControl, IObjectReferenceMultiValueEditorControl
	{
		#region p/r

		/// <summary>
		/// Set when a name went through a lookup, so that the next _FillTextBox moves the caret to
		/// the end of the text once and then clears the flag.
		/// </summary>
		private bool _NeedSetCursorInEndLine;
		/// <summary>
		/// Backing field for ResolveState. Assign through the property so the buttons and
		/// OnResolveStateChanged stay in step.
		/// </summary>
		private ResolveState _ResolveState;

		/// <summary>
		/// For resolve names
		/// </summary>
		private Dictionary<string,DS.OID> _KnownObjects = new Dictionary<string,DS.OID>();
		/// <summary>
		/// The current resolved selection, whose keys form Value. It uses an OID equality comparer,
		/// so two names that resolve to equal OIDs leave a single entry.
		/// </summary>
		private Dictionary<DS.OID, string> _ReslovedOIDs = new Dictionary<DS.OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

		/// <summary>
		/// The dictionary OID plus, in recursive mode, its hierarchy children. It is rebuilt at the
		/// start of each _ResolveNames pass.
		/// </summary>
		private DS.OID[] _DictionaryContainerOIDs;

		#endregion p/r

		#region Constructor

		public ObjectReferenceMultiValueEditorControl()
		{
			InitializeComponent();
		}

		#endregion Constructor

		#region events

		public event EventHandler OnResolveStateChanged;
	
		#endregion events

		#region _GetComplexRestriction

		protected override DS.TableRestriction _GetComplexRestriction()
		{
			// No parts give an unrestricted TableRestriction, one part is returned as it is, and
			// several parts are combined with resAND.
			List<object> complexRestrictionObjectArray = new List<object>();

			if (this.ContentsRestriction != null)
			{
				complexRestrictionObjectArray.Add((object)this.ContentsRestriction.Value);
			}

			if (complexRestrictionObjectArray.Count == 0)
			{
				return new DS.TableRestriction();
			}

			if (complexRestrictionObjectArray.Count == 1)
			{
				return (DS.TableRestriction)complexRestrictionObjectArray[0];
			}

			return new DS.TableRestriction(DS.resAND.ConstVal, complexRestrictionObjectArray.ToArray());
		}

		#endregion _GetComplexRestriction

		#region Empty

		public bool Empty
		{
			get
			{
				// Judged from the raw text, so typed but unresolved names count as non-empty even
				// while Value holds nothing.
				return string.IsNullOrEmpty(this._TextBox.Text);
			}
		}

		#endregion Empty

		#region Value & Attribute

		#region Value

		[System.ComponentModel.DesignerSerializationVisibilityAttribute
			(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Browsable(false)]
		public override object Value
		{
			get
			{
				// Holds only the result of the last resolution. Text typed since then is not
				// included until ResolveNames runs.
				return Sets.GetKeyArray(this._ReslovedOIDs);
			}
			// A non-null array replaces the resolved selection; known names stay cached. Null
			// clears both maps.
			set
			{
				bool canceled;
				// Listeners can cancel before any state changes.
				this.FireOnValueChanging(value, out canceled);
				if (canceled)
				{
					return;
				}

				if (value is DS.OID[])
				{
					DS.OID[] selectedObjectOIDs = value as DS.OID[];
					this._ReslovedOIDs.Clear();
					for (int index = 0; index < selectedObjectOIDs.Length; index++)
					{
						ObjectDescriptor selectedObjectDescriptor =
							this._GetObjectDescriptorFromOID(selectedObjectOIDs[index]);
						// If two OIDs share a display name, _KnownObjects keeps the later one, so
						// typing that name later resolves to it without a query.
						this._KnownObjects[selectedObjectDescriptor.DisplayName] = selectedObjectOIDs[index];
						this._ReslovedOIDs[selectedObjectOIDs[index]] = selectedObjectDescriptor.DisplayName;
					}

					// Changing the text raises TextChanged, which sets NeedResolved. The
					// assignment on the next line must come after this call to restore Resolved.
					this._FillTextBox(Sets.GetValueArray(this._ReslovedOIDs));

					ResolveState = ResolveState.Resolved;
				}
				else if (value == null)
				{
					this._KnownObjects.Clear();
					this._ReslovedOIDs.Clear();
					this._TextBox.Text = string.Empty;

					ResolveState = ResolveState.Resolved;
				}
				else
				{
					// Any other type throws here, after FireOnValueChanging has already been
					// raised.
					throw new InvalidOperationException("Value of DS.OID[] type expected.");
				}

				this.FireOnValueChanged();
			}
		}

		private void _FillTextBox(string[] selectedObjects)
		{
			// For an empty array, the text is cleared here. The builder then also yields an empty
			// string, the texts compare equal, and FireOnValueChanged is raised directly.
			if (selectedObjects.Length < 1)
			{
				this._TextBox.Text = string.Empty;
			}

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < selectedObjects.Length; i++)
			{
				sb.Append(selectedObjects[i]);
				// Each name is followed by "; ", so {"A","B"} becomes "A; B; ". The trailing piece
				// is skipped when the text is split again.
				sb.Append("; ");
			}

			// Setting the same text would not raise TextChanged, so the change notification is
			// raised here instead. A different text raises it through _TextBox_TextChanged.
			if (string.Equals(this._TextBox.Text, sb.ToString()))
			{
				this.FireOnValueChanged();
			}
			else
			{
				this._TextBox.Text = sb.ToString();
			}

			if (this._NeedSetCursorInEndLine)
			{
				this._TextBox.SelectionStart = this._TextBox.Text.Length;
				this._NeedSetCursorInEndLine = false;
			}
		}

		#endregion Value

		#region Attribute

		[System.ComponentModel.DesignerSerializationVisibilityAttribute
			(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Browsable(false)]
		public override IAttributeDescriptionHolder Attribute
		{
			get
			{
				return base.Attribute;
			}
			set
			{
				// Only attributes whose tag type equals this fixed code are accepted, and the
				// check throws before the base attribute changes.
				if (value.Tag.Type != 7936)
				{
					throw new InvalidOperationException("Only mvOID(s) attribute format supported.");
				}

				base.Attribute = value;
			}
		}

		#endregion Attribute

		#endregion Value & Attribute

		#region Buttons

		private void _Button_Select_Click(object sender, EventArgs e)
		{
			//Auto resolve
			if (ResolveState == ResolveState.NeedResolved)
			{
				// Pending text is resolved first, and a failure stops here so the chooser never
				// opens over unresolved names.
				if (!this.ResolveNames())
				{
					return;
				}
			}

			// A failed earlier attempt blocks selection until an edit resets the state to
			// NeedResolved.
			if (ResolveState == ResolveState.ResolvedFaild)
			{
				return;
			}

			//select
			ChooseObject();
		}

		#endregion Buttons

		#region _SetSelectionObjects

		protected override void _SetSelectionObjects(ISelectionHelper selectionHelper)
		{
			// Preselects the currently resolved OIDs in the chooser.
			object currentValue = Value;
			if (currentValue != null && currentValue is DS.OID[])
			{
				selectionHelper.SelectedOIDs = (DS.OID[])currentValue;
			}
		}

		protected override void _SetSelectionObjects(DataRepresentation.ISelectionProvider2 selectionProvider2)
		{
			DS.OID[] oids = SelectionObjectOIDs;
			if ((oids == null) || (oids.Length == 0))
			{
				return;
			}

			selectionProvider2.SetSelection(oids);
		}

		protected override DS.OID[] SelectionObjectOIDs
		{
			get
			{
				object currentValue = Value;
				if (currentValue == null)
				{
					return null;
				}
				if (!(currentValue is DS.OID[]))
				{
					return null;
				}

				return (DS.OID[])currentValue;
			}
			set
			{
				// Goes through Value, so the same cancellation and text refresh apply.
				Value = value;
			}
		}

		protected override void _SetSelectionObjectToValue(ISelectionHelper selectionHelper)
		{
			// The chooser's result replaces the whole selection.
			Value = selectionHelper.SelectedOIDs;
		}

		protected override DataRepresentation.SelectionModeEnum SelectionMode
		{
			get
			{
				return DataRepresentation.SelectionModeEnum.MultiSelect;
			}
		}

		#endregion _SetSelectionObjects

		#region ResolveState & ResolveNames

		public ResolveState ResolveState
		{
			get
			{
				return this._ResolveState;
			}
			protected set
			{
				// Every assignment, even of the same state, reloads the buttons and raises the
				// event.
				this._ResolveState = value;
				this._ReoladButtonIconAndState();

				if (this.OnResolveStateChanged != null)
				{
					this.OnResolveStateChanged(this, EventArgs.Empty);
				}
			}
		}

		public bool ResolveNames()
		{
			// On success, _ResolveNames has already set Resolved, so the state is assigned twice
			// and the event is raised twice.
			bool resolved = this._ResolveNames();
			if (resolved)
			{
				this.ResolveState = DataRepresentation.View.ObjectPropertyValueEditControl.ResolveState.Resolved;
			}
			else
			{
				this.ResolveState = DataRepresentation.View.ObjectPropertyValueEditControl.ResolveState.ResolvedFaild;
			}

			this._ReoladButtonIconAndState();

			return resolved;
		}

		public bool _ResolveNames()
		{
			// Splits on ';' only. Each piece is trimmed, and empty pieces are skipped.
			string[] names = this._TextBox.Text.Split(new char[] { ';' });
			// The selection is rebuilt from the text, so OIDs whose names were removed drop out,
			// while _KnownObjects keeps them.
			this._ReslovedOIDs.Clear();

			// Refreshed on each pass so that a change in the dictionary hierarchy is picked up.
			this._ReloadDictionaryContainerOIDs();

			//Named objects
			HashSet<string> namedObjects = new HashSet<string>();

			// Once one name fails, later uncached names are kept as typed without any query or
			// dialog for the rest of the pass.
			bool resloveNameImpossibleLocal = false;

			//Resolve names
			for (int i = 0; i < names.Length; i++)
			{
				string name = names[i].Trim();

				if (string.IsNullOrEmpty(name))
				{
					continue;
				}

				DS.OID oid;
				// A cached name resolves without a query.
				if (this._KnownObjects.TryGetValue(name, out oid))
				{
					this._ReslovedOIDs[oid] = name;
					namedObjects.Add(name);
				}
				else if (resloveNameImpossibleLocal)
				{
					namedObjects.Add(name);
				}
				else
				{
					string resolvedName;

					bool resolved = this._ResloveName(name, out resolvedName, out oid);
					if (resolved)
					{
						// The text receives the object's display name, which can differ from what
						// was typed, for example a partial name replaced by the full one.
						namedObjects.Add(resolvedName);

						this._ReslovedOIDs[oid] = resolvedName;
						this._KnownObjects[resolvedName] = oid;
					}
					else
					{
						resloveNameImpossibleLocal = true;
						namedObjects.Add(name);
					}
				}
			}

			//Fill
			string[] selectedObjects = new string[namedObjects.Count];
			// The set removes duplicate names, and the rewritten text follows the set's
			// enumeration order rather than the typed order.
			namedObjects.CopyTo(selectedObjects, 0, namedObjects.Count);

			//Fill
			this._FillTextBox(selectedObjects);

			// Failed names stay in the text for correction. The caller sets the final state, while
			// _ReslovedOIDs keeps whatever did resolve.
			if (resloveNameImpossibleLocal)
			{
				return false;
			}

			this.ResolveState = ResolveState.Resolved;
			return true;
		}

		/// <summary>
		/// Ищет объект по имени объекта
		/// </summary>
		/// <param name="name"></param>
		/// <param name="resolvedName"></param>
		/// <param name="oid"></param>
		/// <returns></returns>
		private bool _ResloveName(string name, out string resolvedName, out DS.OID oid)
		{
			// Set before the lookup, even if it fails, so the next fill moves the caret to the
			// end.
			this._NeedSetCursorInEndLine = true;

			resolvedName = string.Empty;
			oid = new DS.OID();

			DS.OID[] objectOIDs = _GetObjectByName(name);

			if ((objectOIDs == null) || (objectOIDs.Length < 1))
			{
				return false;
			}

			// A single match is accepted without asking the user.
			if (objectOIDs.Length == 1)
			{
				ObjectDescriptor oDesc = _GetObjectDescriptorFromOID(objectOIDs[0]);

				resolvedName = oDesc.DisplayName;
				oid = objectOIDs[0];

				return true;
			}

			//Выбор из нескольких объектов

			if (this._DictionaryContainerOIDs == null)
			{
				this._ReloadDictionaryContainerOIDs();
			}

			// With several matches, a single-select dialog lists the contents of every dictionary
			// container, filtered by the typed name.
			using (IObjectContainer objectContainer = this.Attribute.Session.OpenMultiParentChildrenObjectsContainer
				(this._DictionaryContainerOIDs, new DS.TPropertyTag[] { DictionaryContainerContents }))
			{
				using (SelectObjectForm selectDictionaryItemRef = new SelectObjectForm())
				{
					// Shows the category OID and display name columns, with the display name
					// filling the remaining width.
					if (this.Attribute.ContainedCategory != null)
					{
						selectDictionaryItemRef.ObjectContainerControl.Columns.Clear();
						selectDictionaryItemRef.ObjectContainerControl.Columns.Add(this.Attribute.ContainedCategory[PropertyTags.ObjectCategoryOID]);
						selectDictionaryItemRef.ObjectContainerControl.Columns.Add(this.Attribute.ContainedCategory[PropertyTags.DisplayName]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
					}
          
					selectDictionaryItemRef.ObjectContainerControl.RestrictObjectContainer(this._GetComplexRestriction(false, name));
					selectDictionaryItemRef.ObjectContainerControl.ObjectContainer = objectContainer;
					selectDictionaryItemRef.ObjectContainerControl.DataGridView.MultiSelect = false;
          
					selectDictionaryItemRef.ItemText = name;
          
					selectDictionaryItemRef.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

					// Dialog settings are keyed by this control's type name, loaded before showing
					// and saved afterwards, including after a cancel.
					IPersistComponentSettings persistSettings = selectDictionaryItemRef;
					if (persistSettings != null)
					{
						persistSettings.SettingsKey = this.GetType().FullName;
						persistSettings.LoadComponentSettings();
					}
									
					DialogResult dr = selectDictionaryItemRef.ShowDialog();

					if (persistSettings != null)
					{
						persistSettings.SaveComponentSettings();
					}

					// A cancel or an empty selection counts as failure and leaves the default
					// outputs.
					if (dr != System.Windows.Forms.DialogResult.OK)
					{
						return false;
					}

					int currentItem = selectDictionaryItemRef.ObjectContainerControl.Selection.GetFirstSelectedIndex();
					if (currentItem == -1)
					{
						return false;
					}

					DS.OID selectedObjectOID = selectDictionaryItemRef.ObjectContainerControl.Selection.GetObjectOID(currentItem);
					ObjectDescriptor oDesc = this._GetObjectDescriptorFromOID(selectedObjectOID);

					resolvedName = oDesc.DisplayName;
					oid = selectedObjectOID;
				}
			}

			return true;
		}

		private void _ReloadDictionaryContainerOIDs()
		{
			List<DS.OID> listOfOIDs = new List<DS.OID>();
			listOfOIDs.Add(DictionaryOID);

			if (RecursiveDictionaryQuery)
			{
				// Recursive mode adds the containers reached through DictionaryContainerHierarchy
				// below the dictionary.
				DS.OID[] children = this.Attribute.Session.ObjectDataManager.GetChildren(new DS.OID[] { DictionaryOID }, new DS.TPropertyTag[] { DictionaryContainerHierarchy }, new DS.TableRestriction(), false, true);

				if ((children != null) && (children.Length > 0))
				{
					listOfOIDs.AddRange(children);
				}
			}

			this._DictionaryContainerOIDs = listOfOIDs.ToArray();
		}

		private DS.OID[] _GetObjectByName(string name)
		{
			if (this._DictionaryContainerOIDs == null)
			{
				this._ReloadDictionaryContainerOIDs();
			}

			// Searches the contents of all the dictionary containers with a restriction built for
			// the name. Zero, one or several results decide the path taken in _ResloveName.
			return this.Attribute.Session.ObjectDataManager.GetChildren
				(this._DictionaryContainerOIDs, new DS.TPropertyTag[] { DictionaryContainerContents },
				this._GetComplexRestriction(false, name), true, true);
		}

		#endregion ResolveState & ResolveNames

		#region _ReoladButtonIconAndState

		private void _ReoladButtonIconAndState()
		{
			// Read-only mode greys the control and disables both buttons, and the icon keeps its
			// last image.
			if (this.ReadOnly)
			{
				this.BackColor = SystemColors.Control;
				this._Button_Select.Enabled = false;
				this._Button_ResolveName.Enabled = false;

				return;
			}

			this.BackColor = SystemColors.Window;

			// The resolve button stays enabled in every state so the user can retry.
			this._Button_ResolveName.Enabled = true;

			switch (this.ResolveState)
			{
				case ResolveState.Resolved:
					this._Button_ResolveName.Image = Resources.image_Check;
					this._Button_Select.Enabled = true;

					break;
				case ResolveState.NeedResolved:
					this._Button_ResolveName.Image = Resources.image_Warning;
					this._Button_Select.Enabled = true;

					break;
				case ResolveState.ResolvedFaild:
					this._Button_ResolveName.Image = Resources.image_Stop;
					// After a failure, selection stays disabled until the text changes.
					this._Button_Select.Enabled = false;

					break;
			}
		}

		#endregion _ReoladButtonIconAndState

		#region _TextBox_TextChanged

		private void _TextBox_TextChanged(object sender, EventArgs e)
		{
			//NotReslovedState
			this.ResolveState = DataRepresentation.View.ObjectPropertyValueEditControl.ResolveState.NeedResolved;

			this.FireOnValueChanged();
		}

		#endregion _TextBox_TextChanged

		#region _AllButtonResolveNames_Click

		private void _Button_ResolveName_Click(object sender, EventArgs e)
		{
			//If empty text
			if (string.IsNullOrEmpty(this._TextBox.Text))
			{
				// With empty text, the resolve button opens the chooser instead.
				ChooseObject();
			}
			else
			{
				this.ResolveNames();
			}
		}

		#endregion _AllButtonResolveNames_Click

		#region _KeyPress

		private void _TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				this.ResolveNames();
			}
		}

		#endregion _KeyPress

		#region ReadOnly

		public override bool ReadOnly
		{
			get
			{
				return this._TextBox.ReadOnly;
			}
			set
			{
				//Is Change property
				if (_TextBox.ReadOnly == value)
				{
					return;
				}

				//Set property
				_TextBox.ReadOnly = value;

				//Reload icons and state
				this._ReoladButtonIconAndState();
			}
		}

		#endregion ReadOnly

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private TextBox _TextBox;
		private Button _Button_Select;
		private Button _Button_ResolveName;
		private ToolTip _ToolTip;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectReferenceMultiValueEditorControl));
			this._TextBox = new TextBox();
			this._Button_Select = new Button();
			this._Button_ResolveName = new Button();
			this._ToolTip = new ToolTip(this.components);
			this.SuspendLayout();
			//
			// _TextBox
			//
			resources.ApplyResources(this._TextBox, "_TextBox");
			this._TextBox.Name = "_TextBox";
			this._TextBox.TextChanged += new EventHandler(this._TextBox_TextChanged);
			this._TextBox.KeyDown += new KeyEventHandler(this._TextBox_KeyDown);
			//
			// _Button_Select
			//
			resources.ApplyResources(this._Button_Select, "_Button_Select");
			this._Button_Select.Name = "_Button_Select";
			this._Button_Select.UseVisualStyleBackColor = true;
			this._Button_Select.Click += new EventHandler(this._Button_Select_Click);
			//
			// _Button_ResolveName
			//
			resources.ApplyResources(this._Button_ResolveName, "_Button_ResolveName");
			this._Button_ResolveName.Name = "_Button_ResolveName";
			this._ToolTip.SetToolTip(this._Button_ResolveName, resources.GetString("_Button_ResolveName.ToolTip"));
			this._Button_ResolveName.UseVisualStyleBackColor = true;
			this._Button_ResolveName.Click += new EventHandler(this._Button_ResolveName_Click);
			//
			// ObjectReferenceMultiValueEditorControl
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._TextBox);
			this.Controls.Add(this._Button_ResolveName);
			this.Controls.Add(this._Button_Select);
			this.Name = "ObjectReferenceMultiValueEditorControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Component Designer generated code

		#region Layout

		/// <summary>
		/// Every instance of the control shares one layout engine.
		/// </summary>
		public override LayoutEngine LayoutEngine { get { return ObjectReferenceMultiValueEditorControlLayoutEngineEx.Instance; } }

		class ObjectReferenceMultiValueEditorControlLayoutEngineEx: LayoutEngine
		{
			#region Instance

			static ObjectReferenceMultiValueEditorControlLayoutEngineEx _Instance;
			public static ObjectReferenceMultiValueEditorControlLayoutEngineEx Instance
			{
				get
				{
					if (_Instance == null)
					{
						_Instance = new ObjectReferenceMultiValueEditorControlLayoutEngineEx();
					}

					return _Instance;
				}
			}

			#endregion Instance

			public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
			{
				ObjectReferenceMultiValueEditorControl parentControl = container as ObjectReferenceMultiValueEditorControl;

				if (parentControl == null)
				{
					return false;
				}

				// A hidden control is skipped, and false tells the container that its parent needs
				// no further layout.
				if (!parentControl.Visible)
				{
					return false;
				}

				// The text box takes the display width minus both button widths and one pixel. A
				// width of 300 with two 24-pixel buttons gives 251, the resolve button at 252 and
				// the select button at 277.
				const int ButtonPadding = 1;

				int currentWidthPosition = 0;

				int resolveButtonWidth = 0;
				if (parentControl._Button_ResolveName != null)
				{
					resolveButtonWidth = parentControl._Button_ResolveName.Width;
				}

				int selectButtonWidth = 0;
				if (parentControl._Button_ResolveName != null)
				{
					selectButtonWidth = parentControl._Button_Select.Width;
				}

				int factorWidthHaight = 0;
				using (Graphics g = parentControl.CreateGraphics())
				{
					// The horizontal DPI of the control's graphics decides a height adjustment for
					// the buttons.
					factorWidthHaight = (int)g.DpiX;
				}

				// The buttons start one pixel above the text box.
				int topPosition = -1;

				int heightButtonSizeDiff = 0;
				// At 96 DPI the buttons are 2 pixels taller than the display area, and at 120 DPI
				// they are 1 pixel shorter. Any other DPI leaves them the same height.
				if (factorWidthHaight == 96)
				{
					heightButtonSizeDiff = 2;
				}

				if (factorWidthHaight == 120)
				{
					heightButtonSizeDiff = -1;
				}

				if (parentControl._TextBox != null)
				{
					parentControl._TextBox.SetBounds(parentControl.DisplayRectangle.X,
						parentControl.DisplayRectangle.Y,
						parentControl.DisplayRectangle.Width - resolveButtonWidth - selectButtonWidth - ButtonPadding,
						parentControl.DisplayRectangle.Height);

					currentWidthPosition += parentControl._TextBox.Width + ButtonPadding;
				}

				if (parentControl._Button_ResolveName != null)
				{
					parentControl._Button_ResolveName.SetBounds(parentControl.DisplayRectangle.X + currentWidthPosition,
						parentControl.DisplayRectangle.Y + topPosition,
						resolveButtonWidth,
						parentControl.DisplayRectangle.Height + heightButtonSizeDiff);

					currentWidthPosition += resolveButtonWidth + ButtonPadding;
				}

				if (parentControl._Button_Select != null)
				{
					parentControl._Button_Select.SetBounds(parentControl.DisplayRectangle.X + currentWidthPosition,
						parentControl.DisplayRectangle.Y + topPosition,
						selectButtonWidth,
						parentControl.DisplayRectangle.Height + heightButtonSizeDiff);
				}

				return true;
			}
		}

		#endregion Layout
	}
}
