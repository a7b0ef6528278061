/*
 * Wraps an inner simple SearchControl and an AdvancedSearchPanelControl that is created on first
 * use, switching between them through IsInAdvancedMode. Most search members forward to whichever
 * control is active. In advanced mode several simple-only members return null or false. Events
 * from both inner controls are raised again with this control as sender. The control is the inner
 * control's site and passes its queries to the site assigned here, filtering hidden attributes.
 * Object load, save and delete go to the advanced panel once it exists; the last loaded object is
 * cached so a panel created later still receives it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls
{
	public partial class ExtendedSearchControl : UserControl, ISearchControl, IPersistComponentSettings, IPersistObject, IExtendedSearchControl, ISearchControlSite
	{
		#region IExtendedSearchControlStuff

		public ExtendedSearchControl()
		{
			// Must run before the site assignment below, because SimpleSearchControl is created
			// inside InitializeComponent.
			InitializeComponent();
			// The inner control routes its site queries through this control.
			SimpleSearchControl.SearchControlSite = this;
		}

		private ISearchControlSite _SearchControlSite;
		private bool _IsInAdvancedMode;
		/// <summary>
		/// Height the outer control adds above the advanced panel, in practice label1's height. Set
		/// when the panel is created and used to follow the panel's size changes.
		/// </summary>
		private int _AdvancedSearchPanelControlHeightDelta;
		/// <summary>
		/// Height last used in advanced mode, saved when switching back to simple mode. Zero means
		/// advanced mode has never been left, so the setter falls back to 250.
		/// </summary>
		private int _HeightForAdvancedSearchPanelControl;
		private AdvancedSearchPanelControl _AdvancedSearchPanelControl;
		/// <summary>
		/// These three hold the last LoadObject arguments so a panel created after loading can be
		/// given the same object.
		/// </summary>
		private IObjectHolder _LoadedObject;
		private IAttributeDescriptionHolder _ContextContainerAttribute;
		private IObjectSite _ObjectSite;
		/// <summary>
		/// Kept here so a panel created later starts with the same setting.
		/// </summary>
		private bool _VirtualityEnabled = true;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Windows.Forms.Control SearchControl
		{
			get { return this; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ISearchLine SelectedSearchLine
		{
			get
			{
				// There is no single search line in advanced mode, so callers must handle null.
				return (this.IsInAdvancedMode) ? null : this.SimpleSearchControl.SelectedSearchLine;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool SimpleSearch
		{
			get
			{
				return (this.IsInAdvancedMode) ? false : this.SimpleSearchControl.SimpleSearch;
			}
		}
		public void Clear()
		{
			if (this.IsInAdvancedMode)
			{
				this._AdvancedSearchPanelControl.SearchBuilder.Clear();
			}
			else
			{
				this.SimpleSearchControl.Clear();
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TableRestriction? Restriction
		{
			get
			{
				// In advanced mode the restriction comes from the panel's TableRestriction instead
				// of the simple control.
				return (this.IsInAdvancedMode) ? this._AdvancedSearchPanelControl.TableRestriction : this.SimpleSearchControl.Restriction;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool? SearchInSubObjects
		{
			get
			{
				return (this.IsInAdvancedMode) ? this._AdvancedSearchPanelControl.SearchInSubObjects : this.SimpleSearchControl.SearchInSubObjects;
			}
			// Whenever IsInAdvancedMode is true the panel exists, since the mode setter creates it
			// on the first switch. In simple mode value.Value is read, so a null value throws
			// InvalidOperationException.
			set
			{
				if (this.IsInAdvancedMode)
				{
					this._AdvancedSearchPanelControl.SearchInSubObjects = value;
				}
				else
				{
					this.SimpleSearchControl.SearchInSubObjects = value.Value;
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IAttributeDescriptionHolder SelectedAttribute
		{
			get
			{
				return (this.IsInAdvancedMode) ? null : this.SimpleSearchControl.SelectedAttribute;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Windows.Forms.Button SearchButton
		{
			get
			{
				return (this.IsInAdvancedMode) ? null : this.SimpleSearchControl.SearchButton;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Windows.Forms.Button ClearButton
		{
			get
			{
				return (this.IsInAdvancedMode) ? null : this.SimpleSearchControl.ClearButton;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CheckBox SearchInEmbeddedObjects
		{
			get
			{
				return (this.IsInAdvancedMode) ? null : this.SimpleSearchControl.SearchInEmbeddedObjects;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TableLayoutPanel Panel
		{
			get
			{
				return (this.IsInAdvancedMode) ? null : this.SimpleSearchControl.Panel;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ISearchControlSite SearchControlSite
		{
			get
			{
				return this._SearchControlSite;
			}
			set
			{
				// The inner simple control keeps this control as its site, so its queries pass
				// through this control to the assigned site.
				this._SearchControlSite = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool EnableObjectSelectButton
		{
			get
			{
				return this.SimpleSearchControl.EnableObjectSelectButton;
			}
			set
			{
				this.SimpleSearchControl.EnableObjectSelectButton = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool DisableSearchByTimeout
		{
			get
			{
				return this.SimpleSearchControl.DisableSearchByTimeout;
			}
			set
			{
				this.SimpleSearchControl.DisableSearchByTimeout = value;
			}
		}

		/// <summary>
		/// These events are raised again from the inner controls' events, with this control as
		/// sender instead of the inner control.
		/// </summary>
		public event EventHandler OnSearchRequested;
		public event EventHandler OnSearchRequestedByTimeout;
		public event EventHandler OnClearRequested;
		public event EventHandler OnKeyDownPressed;

		/// <summary>
		/// Raises nothing when no handler is attached. The other three raise helpers below follow
		/// the same pattern.
		/// </summary>
		private void _FireOnSearchRequested()
		{
			if (this.OnSearchRequested != null)
			{
				this.OnSearchRequested(this, EventArgs.Empty);
			}
		}
		private void _FireOnSearchRequestedByTimeout()
		{
			if (this.OnSearchRequestedByTimeout != null)
			{
				this.OnSearchRequestedByTimeout(this, EventArgs.Empty);
			}
		}
		private void _FireOnClearRequested()
		{
			if (this.OnClearRequested != null)
			{
				this.OnClearRequested(this, EventArgs.Empty);
			}
		}
		private void _FireOnKeyDownPressed()
		{
			if (this.OnKeyDownPressed != null)
			{
				this.OnKeyDownPressed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Settings persistence covers only the simple control; the advanced panel keeps no
		/// settings through these calls.
		/// </summary>
		public void LoadComponentSettings()
		{
			this.SimpleSearchControl.LoadComponentSettings();
		}
		public void ResetComponentSettings()
		{
			this.SimpleSearchControl.ResetComponentSettings();
		}
		public void SaveComponentSettings()
		{
			this.SimpleSearchControl.SaveComponentSettings();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool SaveSettings
		{
			get
			{
				return this.SimpleSearchControl.SaveSettings;
			}
			set
			{
				this.SimpleSearchControl.SaveSettings = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string SettingsKey
		{
			get
			{
				return this.SimpleSearchControl.SettingsKey;
			}
			set
			{
				this.SimpleSearchControl.SettingsKey = value;
			}
		}

		/// <summary>
		/// These four handlers forward the simple control's events unchanged except for the sender.
		/// </summary>
		private void SimpleSearchControl_OnKeyDownPressed(object sender, EventArgs e)
		{
			this._FireOnKeyDownPressed();
		}

		private void SimpleSearchControl_OnClearRequested(object sender, EventArgs e)
		{
			this._FireOnClearRequested();
		}

		private void SimpleSearchControl_OnSearchRequested(object sender, EventArgs e)
		{
			this._FireOnSearchRequested();
		}

		private void SimpleSearchControl_OnSearchRequestedByTimeout(object sender, EventArgs e)
		{
			this._FireOnSearchRequestedByTimeout();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IServiceProvider ServiceProvider { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool VirtualityEnabled
		{
			get { return _VirtualityEnabled; }
			// The value is stored for a panel not yet created and pushed straight to one that
			// already exists.
			set
			{
				_VirtualityEnabled = value;
				if (AdvancedSearchPanelControl != null)
				{
					AdvancedSearchPanelControl.VirtualityEnabled = value;
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool IsInAdvancedMode
		{
			get
			{
				return this._IsInAdvancedMode;
			}
			// Setting the current value again does nothing. The parent suspends layout for all
			// steps, so intermediate sizes are not laid out, and resumes in the finally block even
			// if a step throws.
			set
			{
				if(value==this._IsInAdvancedMode){ return;	}
				
				// When this control sits inside a Panel, the Panel's parent is suspended instead.
				// With no parent, the control suspends itself.
				Control visibleParent = this.Parent;
				if (visibleParent is Panel) { visibleParent = visibleParent.Parent; } 
				if(visibleParent==null){ visibleParent = this; } 

				visibleParent.SuspendLayout();

				try
				{

					// When leaving advanced mode, virtuality is collapsed and the panel hidden
					// before anything else.
					if (!value && this._AdvancedSearchPanelControl!= null)
					{
						this._AdvancedSearchPanelControl.IsVirtualityExpanded = false;
						this._AdvancedSearchPanelControl.Hide();
					}

					// Clear runs before the flag changes, so it clears the mode being left: the
					// builder when leaving advanced mode, the simple control when entering it.
					this.Clear();
					this._IsInAdvancedMode = value;
					this._UpdateToggleModeButton();

					if (this._IsInAdvancedMode)
					{
						label1.Show();
						// On the first switch the 250 is replaced by the creation branch below. On
						// later switches the saved height is restored, for example 300 if the user
						// left advanced mode at that height.
						if(this._HeightForAdvancedSearchPanelControl == 0)
						{ this.Height = 250;}
						else
						{ this.Height = this._HeightForAdvancedSearchPanelControl; }

						this.SimpleSearchControl.Hide();
						this.BackColor = Color.FromArgb(0xf7, 0xbe, 0x57);

						if (this._AdvancedSearchPanelControl == null)
						{
							this._AdvancedSearchPanelControl = new AdvancedSearchPanelControl();
							this._AdvancedSearchPanelControl.VirtualityEnabled = this.VirtualityEnabled;
							this._AdvancedSearchPanelControl.ServiceProvider = this.ServiceProvider;
							// Requires SearchControlSite to be assigned before the first switch to
							// advanced mode. The builder gets the site's attributes directly, not
							// the filtered list from this control's Attributes property.
							this._AdvancedSearchPanelControl.SearchBuilder.Session = this.SearchControlSite.Session;
							this._AdvancedSearchPanelControl.SearchBuilder.Attributes = this.SearchControlSite.Attributes;
							this._AdvancedSearchPanelControl.SearchRequested += new EventHandler(_AdvancedSearchPanelControl_SearchRequested);
							this._AdvancedSearchPanelControl.SearchBuilder.Cleared += new EventHandler(SearchBuilder_Cleared);
							this.Controls.Add(this._AdvancedSearchPanelControl);
							// For example, a panel 220 high and a label 18 high give a height of
							// 238 and a delta of 18.
							this.Height = this._AdvancedSearchPanelControl.Height + this.label1.Height;
							this._AdvancedSearchPanelControlHeightDelta = this.Height - this._AdvancedSearchPanelControl.Height;
							this._AdvancedSearchPanelControl.SizeChanged += new EventHandler(_AdvancedSearchPanelControl_SizeChanged);
							this._AdvancedSearchPanelControl.DirtyChanged += new EventHandler(_AdvancedSearchPanelControl_DirtyChanged);
							// Replays an object loaded while the panel did not yet exist.
							if (this._LoadedObject != null)
							{
								this._AdvancedSearchPanelControl.LoadObject(this._LoadedObject, this._ContextContainerAttribute, this._ObjectSite);
							}
						}
						else
						{
							this._AdvancedSearchPanelControl.Show();
						}
					}
					else
					{
						// Saves the advanced height before shrinking to the simple height of 30.
						this._HeightForAdvancedSearchPanelControl = this.Height;
						label1.Hide();
						this.BackColor = SystemColors.Control;
						this.SimpleSearchControl.Show();
						this.Height = 30;
					}

				}
				finally
				{
					visibleParent.ResumeLayout();
				}
			}
		}

		private void _AdvancedSearchPanelControl_DirtyChanged(object sender, EventArgs e)
		{
			this.OnDirtyChanged();
		}

		/// <summary>
		/// Ignored in simple mode so a hidden panel cannot resize the control. Otherwise, with a
		/// delta of 18, a panel growing to 260 makes the control 278 high.
		/// </summary>
		private void _AdvancedSearchPanelControl_SizeChanged(object sender, EventArgs e)
		{
			if (!this.IsInAdvancedMode)
			{
				return;
			}
			this.Height = this._AdvancedSearchPanelControl.Height + this._AdvancedSearchPanelControlHeightDelta;
		}

		/// <summary>
		/// Clearing the builder is reported the same way as the simple control's clear request.
		/// </summary>
		private void SearchBuilder_Cleared(object sender, EventArgs e)
		{
			this._FireOnClearRequested();
		}

		private void _AdvancedSearchPanelControl_SearchRequested(object sender, EventArgs e)
		{
			this._FireOnSearchRequested();
		}

		private void _ToggleModeButton_Click(object sender, EventArgs e)
		{
			this.IsInAdvancedMode = !this.IsInAdvancedMode;
		}

		public AdvancedSearchPanelControl AdvancedSearchPanelControl
		{
			get { return this._AdvancedSearchPanelControl; }
		}

		/// <summary>
		/// The image and tip describe the mode the button switches to, not the current one.
		/// </summary>
		private void _UpdateToggleModeButton()
		{
		
			Image img;
			String tip;

			if (!this._IsInAdvancedMode)
			{
				img = Dravodor.JalmeZo.ObjectModel.Properties.Resources.navigate_down18x18;
				tip = Resources.ToggleToAdvancedSearchMode;
			}
			else
			{
				img = Dravodor.JalmeZo.ObjectModel.Properties.Resources.navigate_up18x18;
				tip = Resources.ToggleToSimpleSearchMode;
			}

			this._ToggleModeButton.Image = img;

			// Hides any tooltip already shown for the button so the old text does not stay visible
			// after the change.
			this._ToolTip.Hide(this._ToggleModeButton);
			this._ToolTip.SetToolTip(this._ToggleModeButton, tip);
		}

		private void ExtendedSearchControl_Load(object sender, EventArgs e)
		{
			// Skipped in the designer, where resource strings and the tooltip title are not
			// applied.
			if (this.DesignMode)
			{
				return;
			}

			this._ToolTip.ToolTipTitle = Resources.SearchTollTipCaption;
			this._UpdateToggleModeButton();
		}

		#region ISearchControl

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string SearchSelectedAttributeName
		{
			get { return SimpleSearchControl.SearchSelectedAttributeName; }
			set { SimpleSearchControl.SearchSelectedAttributeName = value; }
		}

		public void ApplySearchSelectedAttribute()
		{
			SimpleSearchControl.ApplySearchSelectedAttribute();
		}

		#endregion

		ISearchControl IExtendedSearchControl.SearchControl
		{
			get { return this; }
		}

		public System.Windows.Forms.Button ToggleModeButton
		{
			get { return this._ToggleModeButton; }
		}

		#endregion

		#region IOpenObject Members

		/// <summary>
		/// False until the advanced panel has been created; the same null check guards the members
		/// below.
		/// </summary>
		public bool IsNewObject
		{
			get { return this._AdvancedSearchPanelControl != null && this._AdvancedSearchPanelControl.IsNewObject; }
		}

		public bool Dirty
		{
			get
			{
				return this._AdvancedSearchPanelControl != null && this._AdvancedSearchPanelControl.Dirty;
			}
		}

		public void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
		}

		public void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			this._LoadedObject = loadedObject;
			this._ContextContainerAttribute = contextContainerAttribute;
			this._ObjectSite = objectSite;
			if (this._AdvancedSearchPanelControl != null)
			{
				this._AdvancedSearchPanelControl.LoadObject(loadedObject, contextContainerAttribute, objectSite);
			}
		}

		/// <summary>
		/// With no panel there is nothing to block, so saving counts as allowed and Save reports
		/// Ignored.
		/// </summary>
		public bool CanSave
		{
			get { return this._AdvancedSearchPanelControl == null || this._AdvancedSearchPanelControl.CanSave; }
		}

		public ActionStatus Save()
		{
			if (this._AdvancedSearchPanelControl != null)
			{
				return this._AdvancedSearchPanelControl.Save();
			}
			return ActionStatus.Ignored;
		}

		public void SaveCompleted()
		{
			if (this._AdvancedSearchPanelControl != null)
			{
				this._AdvancedSearchPanelControl.SaveCompleted();
			}
		}

		public bool DeleteAllowed
		{
			get { return this._AdvancedSearchPanelControl == null || this._AdvancedSearchPanelControl.DeleteAllowed; }
		}

		/// <summary>
		/// Reports Ignored whether or not the panel exists.
		/// </summary>
		public ActionStatus Delete()
		{
			if (this._AdvancedSearchPanelControl != null)
			{
				this._AdvancedSearchPanelControl.Delete();
			}
			return ActionStatus.Ignored;
		}

		public void DeleteCompleted()
		{
			if (this._AdvancedSearchPanelControl != null)
			{
				this._AdvancedSearchPanelControl.DeleteCompleted();
			}
		}

		public event EventHandler DirtyChanged;

		private void OnDirtyChanged()
		{
			if (this.DirtyChanged != null)
			{
				this.DirtyChanged(this, EventArgs.Empty);
			}
		}

		#endregion

		#region ISearchControlSite

		/// <summary>
		/// Filters only while no panel exists or the builder does not show hidden attributes. The
		/// descriptions must be index-aligned with the input: with three attributes where the
		/// second is hidden, the result is the first and third. An empty or null description list
		/// returns the input unchanged.
		/// </summary>
		private IAttributeDescriptionHolder[] _HideHiddenAttributes(IJalmeZoSession session, IAttributeDescriptionHolder[] attributes)
		{
			if (attributes == null)
			{
				return null;
			}
			if (this._AdvancedSearchPanelControl == null || (this._AdvancedSearchPanelControl != null && !this._AdvancedSearchPanelControl.SearchBuilder.ShowHiddenAttributes))
			{
				AttributeDescription2[] attributesDescription = this.Session.CategoriesManager.GetAttributesDescription2(attributes);
				if (attributesDescription != null && 0 < attributesDescription.Length)
				{
					List<IAttributeDescriptionHolder> displayAttributes = new List<IAttributeDescriptionHolder>();
					for (int i = 0; i < attributesDescription.Length; i++)
					{
						if (!attributesDescription[i].Hidden)
						{
							displayAttributes.Add(attributes[i]);
						}
					}
					return displayAttributes.ToArray();
				}
			}
			return attributes;
		}

		public TableRestriction? BuildSearchAllFieldsRestrict(string[] values)
		{
			return this.SearchControlSite.BuildSearchAllFieldsRestrict(values);
		}

		/// <summary>
		/// The simple control, whose site is this control, receives this filtered list rather than
		/// the site's full list.
		/// </summary>
		public IAttributeDescriptionHolder[] Attributes
		{
			get
			{
				IAttributeDescriptionHolder[] attributes = this.SearchControlSite.Attributes;
				return this._HideHiddenAttributes(this.SearchControlSite.Session, attributes);
			}
		}

		public IJalmeZoSession Session
		{
			get { return this.SearchControlSite.Session; }
		}

		/// <summary>
		/// No per-attribute restrictions are offered through this site; callers always receive
		/// null.
		/// </summary>
		public Dictionary<TPropertyTag, TableRestriction> AttributesRestricts
		{
			get { return null; }
		}

		#endregion

		#region Layout engine ExtendedSearchControlLayoutEngine

		/// <summary>
		/// All instances of this control share one layout engine, which holds no per-control state.
		/// </summary>
		public override LayoutEngine LayoutEngine
		{
			get { return ExtendedSearchControlLayoutEngine.Instance; }
		}

		private class ExtendedSearchControlLayoutEngine : LayoutEngine
		{
			private static ExtendedSearchControlLayoutEngine _Instance;
			public static ExtendedSearchControlLayoutEngine Instance
			{
				get
				{
					if (_Instance == null)
					{
						_Instance = new ExtendedSearchControlLayoutEngine();
					}
					return _Instance;
				}
			}

			/// <summary>
			/// Returns false for other containers or a hidden control. Otherwise the return value
			/// tells the parent to lay out again. The toggle button sits at the right edge with
			/// label1 left of it, both at y 4. The simple control spans from 0 to the button's left
			/// edge. With width 600, button 24 and label 80: the simple control is 576 wide, the
			/// label is at x 496 and the button at x 576.
			/// </summary>
			public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
			{
				ExtendedSearchControl control = container as ExtendedSearchControl;
				if (control == null || !control.Visible)
				{
					return false;
				}
				int yPos = 4;
				int expandButtonXPos = control.Width - control._ToggleModeButton.Width;
				control.SimpleSearchControl.SetBounds(0, 0, expandButtonXPos, control.SimpleSearchControl.Height);
				int labelXPos = control.Width - control._ToggleModeButton.Width - control.label1.Width;
				control.label1.SetBounds(labelXPos, yPos, control.label1.Width, control.label1.Height);
				int toggleButtonXPos = control.Width - control._ToggleModeButton.Width;
				control._ToggleModeButton.SetBounds(toggleButtonXPos, yPos, control._ToggleModeButton.Width, control._ToggleModeButton.Height);
				// The advanced panel goes below the label, uses the full width and keeps its own
				// height, which drives the outer height through SizeChanged.
				if (control._AdvancedSearchPanelControl != null && control.IsInAdvancedMode)
				{
				    int ypos = control.label1.Height;
					control._AdvancedSearchPanelControl.SetBounds(0, ypos, control.Width, control._AdvancedSearchPanelControl.Height);
				}
				return true;
			}
		}

		#endregion
	}
}
