using System;

#region Action

/// Action - Defines operation - like Open, Save, etc - to be used with command targets (e.g. toolbar,
/// main menu item, toolbar button)

namespace Dravodor.FUIS
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections.Generic;

	public class Action : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components;

		private Color _ImageTransparentColor;
		private Image _Image;
		bool _IsChecked;
		bool _IsSeparator;
		string _Name;
		string _Text;
		string _Description;
		object _Tag;
		Shortcut _Shortcut;
		System.Collections.Hashtable _Actors;
		System.EventHandler _ClickEventHandler;
		System.Windows.Forms.ToolBarButtonClickEventHandler _ToolBarButtonClickEventHandler;
		bool _Enabled;
		bool _Visible;
		/// <summary>
		/// -1 is passed straight to attached items as MergeIndex or MergeOrder.
		/// </summary>
		int _MergeIndex = -1;
		int _MenuMergeIndex = -1;
		ToolStripItemDisplayStyle _ToolStripItemDisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

		public Action(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			container.Add(this);
			InitializeComponent();
			Initialize();
		}
		public Action()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
			Initialize();
		}


		void Initialize()
		{
			_Actors = new System.Collections.Hashtable();
			// Set through the property before _Enabled and _Visible. The Shortcut setter returns
			// early on None because that already equals the default _Shortcut, so no actor is
			// touched.
			VisibleInToolbar = true;
			_Enabled = _Visible = true;
			Shortcut = Shortcut.None;
			// Delegates are created once and kept, so -= in Detach and _DisposeItem matches the
			// exact instance that += added.
			_ClickEventHandler = new EventHandler(Click);
			_ToolBarButtonClickEventHandler = new ToolBarButtonClickEventHandler(ToolBarButton_Click);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_Actors != null)
				{
					foreach (System.Collections.DictionaryEntry de in _Actors)
					{
						// Runs while iterating _Actors. _DisposeItem must not attach or detach, or
						// the Hashtable enumerator throws InvalidOperationException.
						_DisposeItem(de.Key);
					}
					_Actors.Clear();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Dispose stuff
		/// </summary>
		void _DisposeItem(object item)
		{
			// This is not an else-chain. A ToolStripSplitButton also matches ToolStripItem below,
			// so both its ButtonClick and Click handlers are removed before it is disposed.
			if (item is ToolStripSplitButton)
			{

				ToolStripSplitButton toolStripSplitButton =
					(ToolStripSplitButton)item;
				toolStripSplitButton.ButtonClick -= _ClickEventHandler;
			}

			if (item is ToolStripItem)
			{
				ToolStripItem toolStripItem =
					(ToolStripItem)item;
				toolStripItem.Click -= _ClickEventHandler;
				toolStripItem.Dispose();
			}

			if (item is System.Windows.Forms.Button)
			{

				Button button =
					(Button)item;
				button.Click -= _ClickEventHandler;
				button.Dispose();
			}

			if (item is System.Windows.Forms.MenuItem)
			{

				MenuItem menuItem =
					(MenuItem)item;
				menuItem.Click -= _ClickEventHandler;
				menuItem.Dispose();
			}

			if (item is ToolBarButton)
			{
				ToolBarButton toolBarButton =
					(ToolBarButton)item;
				// The same parent-ToolBar subscription that Attach(ToolBarButton) made. A button
				// with no Parent throws NullReferenceException here too.
				toolBarButton.Parent.ButtonClick -= _ToolBarButtonClickEventHandler;
				toolBarButton.Dispose();
			}

			if (item is Control)
			{
				Control control =
					(Control)item;
				control.Click -= _ClickEventHandler;
				control.Dispose();
			}
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Just sets the MergeIndex - does not report change.
		/// </summary>
		[
		System.ComponentModel.Browsable(true),
		DefaultValue(false),
		]
		public int MergeIndex
		{
			get
			{
				return _MergeIndex;
			}
			set
			{
				_MergeIndex = value;
			}
		}
		/// <summary>
		/// Just sets the MenuMergeIndex - does not report change.
		/// </summary>
		[
		System.ComponentModel.Browsable(true),
		DefaultValue(false),
		]
		public int MenuMergeIndex
		{
			get
			{
				return _MenuMergeIndex;
			}
			set
			{
				_MenuMergeIndex = value;
			}
		}

		/// <summary>
		/// Set/clear Menu item 'checked' state, and toolbar button state.
		/// </summary>
		[
		System.ComponentModel.Browsable(true),
		DefaultValue(false),
		]
		public bool Checked
		{
			get
			{
				return _IsChecked;
			}
			set
			{
				_IsChecked = value;
				if (_Actors == null) return;
				// Only menu items and ToolStripButtons show a checked state. Other attached items
				// ignore Checked, and Attach never copies it onto a new item.
				foreach (Object obj in _Actors.Keys)
				{
					ToolStripMenuItem toolStripMenuItem
						= obj as ToolStripMenuItem;
					if (toolStripMenuItem != null)
					{
						toolStripMenuItem.Checked = value;
						continue;
					}

					ToolStripButton toolStripButton = obj as ToolStripButton;
					if (toolStripButton != null)
					{
						toolStripButton.Checked = value;
						continue;
					}

					MenuItem menuItem = obj as MenuItem;
					if (menuItem != null)
						menuItem.Checked = value;
				}
			}
		}
		[
		System.ComponentModel.Browsable(true),
		DefaultValue(false),
		]
		public bool IsSeparator
		{
			set
			{
				if (value)
				{
					// The generated name is unique per instance only as far as GetHashCode is. It
					// is set through Name, so it also renames every item already attached.
					Name = "Separator" + this.GetHashCode().ToString();
				}
				_IsSeparator = value;
			}
			get
			{
				return _IsSeparator;
			}
		}

		[
		System.ComponentModel.Browsable(true),
		DefaultValue(ToolStripItemDisplayStyle.ImageAndText),
		]
		public ToolStripItemDisplayStyle DisplayStyle
		{
			get
			{
				return _ToolStripItemDisplayStyle;
			}
			set
			{
				_ToolStripItemDisplayStyle = value;
				// Unlike most setters there is no null guard on _Actors, which Initialize always
				// creates, so this relies on the constructor having run.
				foreach (Object obj in _Actors.Keys)
				{
					ToolStripItem toolStripItem = obj as ToolStripItem;
					if (toolStripItem != null)
					{
						toolStripItem.DisplayStyle = value;
					}
				}
			}
		}

		/// <summary>
		/// Sets or clears the image on toolstrip items that are attached.
		/// </summary>
		[
		System.ComponentModel.Browsable(true),
		DefaultValue(null),
		]
		public Image Image
		{

			get
			{
				return _Image;
			}
			set
			{
				_Image = value;
				if (_Actors == null) return;
				foreach (Object obj in _Actors.Keys)
				{
					ToolStripItem toolStripItem = obj as ToolStripItem;
					if (toolStripItem != null)
					{
						toolStripItem.Image = _Image;
						continue;
					}
				}
			}
		}

		/// <summary>
		/// Transparency key: toolstrip items' images.
		/// </summary>
		[
		System.ComponentModel.Browsable(true),
		DefaultValue(null),
		]
		public Color ImageTransparentColor
		{
			get
			{
				return _ImageTransparentColor;
			}
			set
			{
				_ImageTransparentColor = value;
			}
		}

		/// <summary>
		/// Sets or clears the name on controls that are attached - all come from attachment, none
		/// created from attaching.
		/// </summary>
		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
				if (_Actors == null) return;
				foreach (Object obj in _Actors.Keys)
				{
					ToolStripItem toolStripItem = obj as ToolStripItem;
					if (toolStripItem != null)
					{
						toolStripItem.Name = value;
						continue;
					}

					MenuItem menuItem = obj as MenuItem;
					if (menuItem != null)
					{
						menuItem.Name = value;
						continue;
					}

					ToolBarButton toolBarButton = obj as ToolBarButton;
					if (toolBarButton != null)
					{
						toolBarButton.Name = value;
						continue;
					}

					Control ctrl = obj as Control;
					if (ctrl != null)
					{
						ctrl.Name = value;
						continue;
					}

				}
			}
		}

		/// <summary>
		/// Sets or clears the text on controls that are attached - all come from attachment, none
		/// created from attaching.
		/// </summary>
		[
		System.ComponentModel.Localizable(true)
		]
		public string Text
		{
			get
			{
				return _Text;
			}
			set
			{
				_Text = value;
				if (_Actors == null) return;
				foreach (Object obj in _Actors.Keys)
				{
					ToolStripItem toolStripItem = obj as ToolStripItem;
					if (toolStripItem != null)
					{
						toolStripItem.Text = _Text;
						continue;
					}

					MenuItem menuItem = obj as MenuItem;
					if (menuItem != null)
					{
						menuItem.Text = _Text;
						continue;
					}

					ToolBarButton toolBarButton = obj as ToolBarButton;
					if (toolBarButton != null)
					{
						toolBarButton.Text = _Text;
						continue;
					}

					Control ctrl = obj as Control;
					if (ctrl != null)
					{
						ctrl.Text = _Text;
						continue;
					}
				}
			}
		}

		/// <summary>
		/// Sets or clears the tooltip-text on controls that are attached - toolbuttons, ToolStrip items
		/// (including split buttons) only.
		/// </summary>
		[
		System.ComponentModel.DefaultValue(null),
		System.ComponentModel.Localizable(true)
		]
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
				if (_Actors == null) return;
				foreach (Object obj in _Actors.Keys)
				{
					ToolStripItem toolStripItem = obj as ToolStripItem;
					if (toolStripItem != null)
					{
						toolStripItem.ToolTipText = value;
						continue;
					}

					ToolBarButton toolBarButton = obj as ToolBarButton;
					if (toolBarButton != null)
					{
						toolBarButton.ToolTipText = _Description;
						continue;
					}


				}
			}
		}

		/// <summary>
		/// Sets or clears the "tag" on controls that are attached - all come from attachment, none
		/// created from attaching.
		/// </summary>
		[DefaultValue(null)]
		public object Tag
		{
			get
			{
				return _Tag;
			}
			set
			{
				_Tag = value;
				foreach (Object obj in _Actors.Keys)
				{
					ToolStripItem toolStripItem = obj as ToolStripItem;
					if (toolStripItem != null)
					{
						toolStripItem.Tag = value;
						continue;
					}

					ToolBarButton toolBarButton = obj as ToolBarButton;
					if (toolBarButton != null)
					{
						toolBarButton.Tag = value;
						continue;
					}
				}
			}
		}

		/// <summary>
		/// Sets or clears the shortcust on menu items that are attached - all come from attachment, none
		/// created from attaching.
		/// </summary>
		[DefaultValue(Shortcut.None)
		]
		public Shortcut Shortcut
		{
			set
			{
				// An equal value returns without touching actors, so re-setting a shortcut cannot
				// repair an attached item whose shortcut was changed directly.
				if (_Shortcut == value)
					return;
				_Shortcut = value;
				if (_Actors == null) return;
				foreach (Object obj in _Actors.Keys)
				{
					MenuItem menuItem = obj as MenuItem;
					if (menuItem != null)
					{
						menuItem.Shortcut = value;
						continue;
					}

					ToolStripMenuItem toolMenuItem = obj as ToolStripMenuItem;
					if (toolMenuItem != null)
					{
						// Shortcut values are cast straight to Keys, which relies on the two enums
						// sharing modifier|key bit values, e.g. Shortcut.CtrlS == Keys.Control |
						// Keys.S.
						toolMenuItem.ShortcutKeys = (Keys)value;
						continue;
					}
				}
			}
			get
			{
				return _Shortcut;
			}
		}

		/// <summary>
		/// The event that gets fired when the action 'happens'.
		/// </summary>
		public event EventHandler Perform;

		/// <summary>
		/// Fires the Perform event.
		/// </summary>
		protected void OnPerform(EventArgs e)
		{
			if (Perform != null)
				Perform(this, e);
		}

		/// <summary>
		/// Ensures that attachment object is of valid type, and not already attached.  Throws appropriate exception
		/// if not.
		/// </summary>
		/// <param name="mustContain">Require the attach object to already have been attached?  Or cannot be attached already?</param>
		void ValidateAttachment(Object attachment, bool mustContain)
		{
			if (attachment == null)
			{
				throw new ArgumentNullException();
			}
			if (_Actors != null)
			{
				// One check serves both directions. Attach passes false (the item must not be
				// attached yet) and Detach passes true (it must be). The message text fits only
				// the first case.
				if (_Actors.ContainsKey(attachment)
				    != mustContain)
				{
					throw new ArgumentException("Object already attached.");
				}
			}
		}

		void InternalAttach(Object attachment)
		{
			if (_Actors == null) return;
			// The item is its own key and value. Hashtable.Add throws ArgumentException on a
			// duplicate key, which ValidateAttachment normally rules out first.
			_Actors.Add(attachment, attachment);
		}

		void InternalDetach(Object attachment)
		{
			_Actors.Remove(attachment);
		}

		/// <summary>
		/// Attach a toolstrip button.
		/// </summary>
		public void Attach(ToolStripItem toolStripItem)
		{
			ValidateAttachment(toolStripItem, false);
			// A null Image leaves the item's existing image in place rather than clearing it.
			if (Image != null)
				toolStripItem.Image = Image;
			toolStripItem.MergeIndex = MergeIndex;
			toolStripItem.DisplayStyle = DisplayStyle;
			toolStripItem.Enabled = Enabled;
			toolStripItem.Visible = Visible;
			toolStripItem.Text = Text;
			toolStripItem.ToolTipText = _Description;
			toolStripItem.ImageTransparentColor
				= _ImageTransparentColor;
			toolStripItem.Tag = Tag;
			// A split button performs on its button half only (ButtonClick). Its arrow half opens
			// the drop-down without performing. It also gets no Click handler, so ChildActions
			// does not affect it.
			if (toolStripItem is ToolStripSplitButton)
			{
				((ToolStripSplitButton)toolStripItem).ButtonClick
					+= _ClickEventHandler;
			}
			else
			{
				// An item with child actions gets no Click handler, so clicking it only opens its
				// children and never performs this action. ChildActions must therefore be set
				// before attaching, because setting it later does not rewire items already
				// attached.
				if (ChildActions == null)
					toolStripItem.Click += _ClickEventHandler;
			}
			if (_Name != null)
				toolStripItem.Name = _Name;
			if (toolStripItem is ToolStripMenuItem)
			{
				((ToolStripMenuItem)toolStripItem).ShortcutKeys = (Keys)_Shortcut;
			}
			InternalAttach(toolStripItem);
		}
		
		public void Attach(ToolStripSeparator toolStripSeparator)
		{
			ValidateAttachment(toolStripSeparator, false);
			toolStripSeparator.MergeIndex = MergeIndex;
			toolStripSeparator.Enabled = Enabled;
			toolStripSeparator.Visible = Visible;
			toolStripSeparator.Tag = Tag;
			if (_Name != null)
				toolStripSeparator.Name = _Name;
			InternalAttach(toolStripSeparator);
		}

		/// <summary>
		/// Attach a button.  Ensures image, event is all set-up correctly.
		/// </summary>
		public void Attach(System.Windows.Forms.Button button)
		{
			ValidateAttachment(button, false);
			button.Enabled = Enabled;
			button.Visible = Visible;
			button.Text = Text;
			button.Click += _ClickEventHandler;
			if (Image != null)
				button.Image = Image;
			if (_Name != null)
				button.Name = _Name;
			button.Tag = Tag;
			InternalAttach(button);
		}

		/// <summary>
		///  Detach - remove attachment.
		/// </summary>
		public void Detach(System.Windows.Forms.Button button)
		{
			ValidateAttachment(button, true);
			button.Click -= _ClickEventHandler;
			InternalDetach(button);
		}

		/// <summary>
		///  Create ToolStipButton.
		/// </summary>
		public ToolStripButton CreateToolStripButton()
		{
			if (IsSeparator)
				throw new InvalidOperationException();
			ToolStripButton result = new ToolStripButton();
			Attach(result);
			return result;
		}

		/// <summary>
		///  Create ToolStripDropDownButton.
		/// </summary>
		public ToolStripDropDownButton CreateToolStripDropDownButton()
		{
			if (IsSeparator)
				throw new InvalidOperationException();
			ToolStripDropDownButton result = new ToolStripDropDownButton();
			Attach(result);
			return result;
		}


		/// <summary>
		///  Create ToolStripSplitButton.
		/// </summary>
		public ToolStripSplitButton CreateToolStripSplitButton()
		{
			if (IsSeparator)
				throw new InvalidOperationException();
			ToolStripSplitButton result = new ToolStripSplitButton();
			Attach(result);
			return result;
		}


		/// <summary>
		///  Create ToolStipMenuItem
		/// </summary>
		public ToolStripMenuItem CreateToolStripMenuItem()
		{
			if (IsSeparator)
				throw new InvalidOperationException();
			ToolStripMenuItem result = new ToolStripMenuItem();
			Attach(result);
			// Overrides the DisplayStyle that Attach copied, so menu items always start as
			// ImageAndText. A later DisplayStyle set still reaches them.
			result.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			return result;
		}

		/// <summary>
		///  Create ToolStipSeparator.
		/// </summary>
		public ToolStripSeparator CreateToolStripSeparator()
		{
			ToolStripSeparator result = new ToolStripSeparator();
			Attach(result);
			return result;
		}

		/// <summary>
		///  Detach - remove attachment.
		/// </summary>
		public void Detach(ToolStripItem toolStripItem)
		{
			ValidateAttachment(toolStripItem, true);
			// A split button attached through Attach(ToolStripItem) has its ButtonClick handler
			// removed as well as Click.
			if (toolStripItem is ToolStripSplitButton)
				((ToolStripSplitButton)toolStripItem).ButtonClick -= _ClickEventHandler;
			toolStripItem.Click -= _ClickEventHandler;
			InternalDetach(toolStripItem);
		}

		/// <summary>
		/// Attach a Menu item.
		/// </summary>
		public void Attach(MenuItem menuItem)
		{
			ValidateAttachment(menuItem, false);
			menuItem.MergeOrder = MergeIndex;
			menuItem.Enabled = Enabled;
			menuItem.Visible = Visible;
			menuItem.Text = Text;
			if (_Name != null)
				menuItem.Name = _Name;
			menuItem.Shortcut = Shortcut;
			menuItem.Tag = Tag;
			if (ChildActions == null)
				menuItem.Click += _ClickEventHandler;
			InternalAttach(menuItem);
		}

		/// <summary>
		///  Detach - remove attachment.
		/// </summary>
		public void Detach(MenuItem MenuItem)
		{
			ValidateAttachment(MenuItem, true);
			MenuItem.Click -= _ClickEventHandler;
			InternalDetach(MenuItem);
		}

		/// <summary>
		/// Attach a ToolBar button.
		/// </summary>
		/// <param name="attachText">Attach Text to ToolBar, or leave as is?</param>
		public void Attach(ToolBarButton toolBarButton,
			bool attachText, bool attachToolTipText)
		{
			ValidateAttachment(toolBarButton, false);
			toolBarButton.Enabled = Enabled;
			toolBarButton.Visible = Visible;
			if (attachText)
				toolBarButton.Text = Text;
			if (attachToolTipText)
				toolBarButton.ToolTipText =
					_Description != null && _Description.Length > 0 ? _Description : Text;
			if (_Name != null)
				toolBarButton.Name = _Name;
			// The handler goes on the parent ToolBar's ButtonClick, not on the button, so the
			// button must already sit on a ToolBar. A null Parent throws NullReferenceException.
			// All buttons on that toolbar raise the handler, and ToolBarButton_Click filters by
			// membership.
			toolBarButton.Parent.ButtonClick -= _ToolBarButtonClickEventHandler;
			toolBarButton.Parent.ButtonClick += _ToolBarButtonClickEventHandler;
			toolBarButton.Tag = Tag;
			InternalAttach(toolBarButton);
		}

		/// <summary>
		///  Detach - remove attachment.
		/// </summary>
		public void Detach(ToolBarButton toolBarButton)
		{
			ValidateAttachment(toolBarButton, true);
			// If the same action has several buttons on one ToolBar, the handler was added once
			// for that ToolBar. It is removed only when no other attached button remains on it.
			InternalDetach(toolBarButton);
			if (!_HasToolBarButtonOn(toolBarButton.Parent))
				toolBarButton.Parent.ButtonClick -= _ToolBarButtonClickEventHandler;
		}

		private bool _HasToolBarButtonOn(ToolBar toolBar)
		{
			foreach (Object obj in _Actors.Keys)
			{
				ToolBarButton other = obj as ToolBarButton;
				if (other != null && other.Parent == toolBar)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Child (sub)actions
		/// </summary>
		public Action[] ChildActions
		{
			get;
			set;
		}

		/// <summary>
		/// Menu path
		/// </summary>
		public ActionMenuPath MenuPath
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the state of the action as it pertains to the enabled state of attached
		/// components - ie: ToolbarButtons, ToolStripButtons, MenuItems, and plain old Buttons.
		/// </summary>
		[DefaultValue(true)]
		public bool Enabled
		{
			get
			{
				return _Enabled;
			}
			set
			{
				if (_Enabled == value)
					return;
				_Enabled = value;
				if (_Actors == null) return;
				foreach (Object obj in _Actors.Keys)
				{
					ToolStripItem toolStripItem = obj as ToolStripItem;
					if (toolStripItem != null)
					{
						toolStripItem.Enabled = value;
						continue;
					}

					MenuItem menuItem = obj as MenuItem;
					if (menuItem != null)
					{
						menuItem.Enabled = value;
						continue;
					}

					ToolBarButton toolBarButton = obj as ToolBarButton;
					if (toolBarButton != null)
					{
						toolBarButton.Enabled = value;
						continue;
					}

					Control ctrl = obj as Control;
					if (ctrl != null)
					{
						ctrl.Enabled = value;
						continue;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the state of the action as it pertains to visiblity of attached
		/// components - ie: ToolbarButtons, ToolStripButtons, MenuItems, and plain old Buttons.
		/// </summary>
		[DefaultValue(true)]
		public bool Visible
		{
			get
			{
				return _Visible;
			}
			set
			{
				// This check runs before the equality test, so a Visible set on an Action whose
				// actor table was never created is dropped and _Visible keeps its old value.
				// Enabled instead stores the value first and only then stops.
				if (_Actors == null) return;

				if (_Visible == value)
					return;
				_Visible = value;

				if (_Actors == null) return;
				foreach (Object obj in _Actors.Keys)
				{
					ToolStripItem toolStripItem = obj as ToolStripItem;
					if (toolStripItem != null)
					{
						toolStripItem.Visible = value;
						continue;
					}

					MenuItem menuItem = obj as MenuItem;
					if (menuItem != null)
					{
						menuItem.Visible = value;
						continue;
					}

					ToolBarButton toolBarButton = obj as ToolBarButton;
					if (toolBarButton != null)
					{
						toolBarButton.Visible = value;
						continue;
					}

					Control ctrl = obj as Control;
					if (ctrl != null)
					{
						ctrl.Visible = value;
						continue;
					}
				}
			}
		}

		/// <summary>
		/// Do the action alone.
		/// </summary>
		public void Do()
		{
			// A disabled action ignores clicks and direct calls alike, so handlers on Perform need
			// no enabled check of their own.
			if (Enabled)
				OnPerform(EventArgs.Empty);
		}
		/// <summary>
		/// Create a new Menu with attach to this.
		/// </summary>
		public MenuItem CreateAttachedMenuItem()
		{
			MenuItem menuItem = new MenuItem(Text);
			Attach(menuItem);
			return menuItem;
		}

		/// <summary>
		/// Create a new Menu with attach to this.  And ensure the menu item's text is as given.
		/// </summary>
		/// <remarks>
		/// This method would be useful where you, for instance, have several form-specific actions that
		/// you do not want as actions per se - since for purposes of size, safety, extensibility,
		/// testability - they should 'really' only be one action in this case.  However, there is no way
		/// to, let's say, change the menu item's menu path, or maybe you have a 'fancy' dynamic menu that you would
		/// like to establish for a bunch of forms, without each one having to have its own action.
		/// Otherwise unless you have two otherwise separate really sharable pieces, there would be no reason for
		/// this functionality - which in fact is very different from 'reusing' an action's attachments to create
		/// a new attachment (which is not allowed).
		/// </remarks>
		public MenuItem CreateAttachedMenuItem(string newMenuItemText)
		{
			// The item is built and attached with the action's Text, and only then is the text
			// replaced. The action keeps its own Text, and a later Text set overwrites the custom
			// text.
			MenuItem menuItem = new MenuItem(Text);
			Attach(menuItem);
			menuItem.Text = newMenuItemText;
			return menuItem;
		}

		/// <summary>
		/// Event handler that knows how to 'perform' what is needed.
		/// </summary>
		void ToolBarButton_Click(object sender, ToolBarButtonClickEventArgs e)
		{
			// The ToolBar event fires for every button on it, including ones attached to other
			// Actions or to none. Only buttons in this Action's table may perform it.
			if (_Actors.ContainsKey(e.Button))
			{
				Do();
				return;
			}
		}
		/// <summary>
		/// Event handler that knows how to 'perform' what is needed.
		/// </summary>
		void Click(object sender, EventArgs e)
		{
			Do();
		}
		/// <summary>
		/// Create a new separator.
		/// </summary>
		/// <returns></returns>
		static public Action CreateSeparator()
		{
			Action separator = new Action();
			separator.IsSeparator = true;
			return separator;
		}

		/// <summary>
		/// Visible in toolbar?
		/// </summary>
		public bool VisibleInToolbar {get; set;}
	}
}
#endregion

#region ActionMenuPath
namespace Dravodor.FUIS
{
	public class ActionMenuPath
	{
		/// <summary>
		/// Name of menu.
		/// </summary>
		public string Name;

		/// <summary>
		/// Display name of menu.
		/// </summary>
		public string DisplayName;

		/// <summary>
		/// When creating a MenuItem for this action path, it's MergeIndex.
		/// </summary>
		public int MergeIndex;

		/// <summary>
		/// Child path - none if null.
		/// </summary>
		public ActionMenuPath Child;

		public ActionMenuPath()
		{
		}

		public ActionMenuPath(string name, string displayName, ActionMenuPath child)
		{
			Name = name;
			DisplayName = displayName;
			Child = child;
		}

		public ActionMenuPath(string name, string displayName,
			int mergeIndex, ActionMenuPath child)
		{
			Name = name;
			DisplayName = displayName;
			Child = child;
			MergeIndex = mergeIndex;
		}
	}
}
#endregion

#region Input Spy
namespace Dravodor.FUIS
{
	using System.Windows.Forms;

	public class InputSpyMouseEventArgs : MouseEventArgs
	{
		readonly IntPtr _windowHandle;

		public InputSpyMouseEventArgs(IntPtr windowHandle,
			System.Windows.Forms.MouseButtons button,
			int clicks, int x, int y, int delta)
			: base (button, clicks, x, y, delta)
		{
			_windowHandle = windowHandle;
		}

		public IntPtr WindowHandle
		{
			get
			{
				return _windowHandle;
			}
		}

		/// <summary>
		/// Set by a handler to ask the code that raises the event to suppress the mouse input. This
		/// type only stores the flag.
		/// </summary>
		private bool _eatMouse = false;
		public bool EatMouse
		{
			get
			{
				return _eatMouse;
			}
			set
			{
				_eatMouse = value;
			}
		}
	};

	public class InputSpyKeyEventArgs : KeyEventArgs
	{
		readonly IntPtr _wParam;
		readonly IntPtr _lParam;

		/// <summary>
		/// Key code comes from wParam; the modifier keys held at construction time are OR'd in, so
		/// KeyEventArgs sees e.g. Control+S rather than S alone. wParam.ToInt32 throws
		/// OverflowException on a 64-bit process when the value does not fit in 32 bits.
		/// </summary>
		public InputSpyKeyEventArgs(IntPtr wParam, IntPtr lParam)
			: base((Keys)(wParam.ToInt32() | (int)System.Windows.Forms.Control.ModifierKeys))
		{
			_wParam = wParam;
			_lParam = lParam;
		}

		public IntPtr WParam
		{
			get
			{
				return _wParam;
			}
		}

		public IntPtr LParam
		{
			get
			{
				return _lParam;
			}
		}

		/// <summary>
		/// Set by a handler to ask the code that raises the event to suppress the key. This type
		/// only stores the flag.
		/// </summary>
		private bool _eatKey = false;
		public bool EatKey
		{
			get
			{
				return _eatKey;
			}
			set
			{
				_eatKey = value;
			}
		}
	};
}
#endregion
