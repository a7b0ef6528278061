/*
 * A modal dialog that shows an object tree in a panel and lets the user pick an item, with OK,
 * Cancel and an optional create button. Selection changes in the tree re-evaluate whether the
 * create button is enabled. The window's state and size are stored per dialog type in user-scoped
 * settings: they are loaded in the constructor and saved on `Dispose` while `SaveSettings` is
 * true. OK and create clicks go to the virtual hooks `ChooseObject` and `CreateNewItem`, and the
 * form is also exposed through the window-form and dialog-form members.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser
{
	///<summary>
	/// Диалог выбора обьекта.
	/// </summary>
	public partial class ChooseObjectDialog : Form, IChooseObjectDialog, System.Configuration.IPersistComponentSettings
	{
		/// <summary>
		/// Created in the constructor and never replaced. Its selection events are what keep the
		/// create button's state current.
		/// </summary>
		IObjectsTree _ObjectTree;

		public ChooseObjectDialog ()
		{
			InitializeComponent();
			_ObjectTree = new ObjectsTreeViewControl();
			// Dock fill takes effect when the control is added to `_ObjectTreeViewPanel` below, so
			// the tree fills that panel.
			_ObjectTree.Control.Dock = DockStyle.Fill;
			_ObjectTree.BeforeSelect += _ObjectTree_BeforeSelect;
			_ObjectTree.AfterSelect += ObjectTree_AfterSelect;
			_Settings = new Settings();
			// The key is the runtime type's full name, so each derived dialog class keeps its own
			// stored size and state. It has to be set before `_LoadSettings` reads them.
			_Settings.SettingsKey = GetType ().FullName;
			// This runs after `InitializeComponent`, so stored values replace the designer size.
			// On first use the defaults are Normal and 300 by 350.
			_LoadSettings ();
			_ObjectTreeViewPanel.Controls.Add(_ObjectTree.Control);
			// No node is selected yet, so the create button starts disabled.
			UpdateButtonsState ();
            // Hidden by default; callers can show it through `ButtonCreateNew`.
            ButtonCreateNew.Visible = false;
            FontApplier.ApplyFont(this);
		}

		protected virtual void ObjectTree_AfterSelect (object sender, EventArgs e)
		{
			UpdateButtonsState ();
		}

		void _ObjectTree_BeforeSelect (object sender, CancelEventArgs e)
		{
		    UpdateButtonsState ();
		}
	
		/// <summary>
		/// True only when the tree exists and has a selected node; a null tree or no selection
		/// gives false.
		/// </summary>
		protected virtual bool _IsButtonCreateEnabled
		{
			get
			{
				bool result = false;
				if (_ObjectTree == null)
				{
					result = false;

				}
				else if (_ObjectTree.SelectedNode != null)
				{
					result = true;
				}
				else
				{
					result = false;
				}
				return result;
			}
		}

		protected virtual void UpdateButtonsState ()
		{
			_ButtonCreate.Enabled = _IsButtonCreateEnabled;
		}

		protected virtual void CreateNewItem ()
		{
			throw new NotImplementedException("ChooseObjectDialog.CreateNewItem");
		}

		protected virtual void ChooseObject()
		{
			throw new NotImplementedException("ChooseObjectDialog.ChooseObjectDialog");
		}

		#region IChooseObjectDialog Members
		public string Label
		{
			get
			{
				return _ChooseObjectLabel.Text;
			}
			set
			{
				_ChooseObjectLabel.Text = value;
			}
		}
		public IObjectsTree ObjectTree
		{
			get
			{
				return _ObjectTree;
			}
		}
		/// <summary>
		/// The result is OK from the OK button or Enter (accept button), and Cancel from the cancel
		/// button or Escape.
		/// </summary>
		public System.Windows.Forms.DialogResult ShowModal ()
		{
			return ShowDialog();
		}
		public System.Windows.Forms.DialogResult ShowModal (System.Windows.Forms.IWin32Window parent)
		{
			return ShowDialog(parent);
		}
		#endregion

		#region IWindowForm Members

		public System.Windows.Forms.Form Form
		{
			get
			{
				return this;
			}
		}
		public System.Drawing.Icon FormIcon
		{
			get
			{
				return this.Icon;
			}
			set
			{
				this.Icon = value;
			}
		}
		public void SetSite (IViewSite formSite)
		{
		}
		/// <summary>
		/// Always reports Done, so this dialog never holds up a shutdown.
		/// </summary>
		public ShutdownStatus QueryShutdown (ShutdownMode shutdownMode)
		{
			return ShutdownStatus.Done;
		}
		public void Shutdown ()
		{
			this.Close();
		}
		/// <summary>
		/// Handlers are discarded on add, so subscribers to either shutdown event are never called.
		/// </summary>
		public event CancelEventHandler OnBeforeShutdown
		{
			add { }
			remove { }
		}
		public event EventHandler OnAfterShutdown
		{
			add { }
			remove { }
		}

		#endregion

		#region IDialogForm Members

		public System.Windows.Forms.Button ButtonOK
		{
			get
			{
				return _OKButton;
			}
		}
		public System.Windows.Forms.Button ButtonCancel
		{
			get
			{
				return _CancelButton;
			}
		}

		#endregion

		#region IWindowForm Members

		/// <summary>
		/// These explicit implementations forward to the Form methods of the same name.
		/// </summary>
		void IWindowForm.Show ()
		{
			this.Show();
		}
		void IWindowForm.Show (System.Windows.Forms.IWin32Window parent)
		{
			this.Show(parent);
		}
		void IWindowForm.Activate ()
		{
			this.Activate();
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// This hides Form.Dispose, saves settings and then runs the base disposal. A call
		/// through a Form or Component reference runs the base disposal instead and skips this
		/// save.
		/// </summary>
		public new void Dispose ()
		{
			if (SaveSettings)
			{
				SaveComponentSettings ();
			}
			base.Dispose ();
		}

		#endregion

		#region IPersistComponentSettings members

		/// <summary>
		/// A separate instance per dialog rather than `Settings.Default`, so the key set in the
		/// constructor applies only to this dialog.
		/// </summary>
		Settings _Settings;
		void _LoadSettings ()
		{
			WindowState = _Settings.FormState;
			Size = _Settings.FormSize;
		}
		public void LoadComponentSettings ()
		{
			_Settings.Reload();
			_LoadSettings ();
		}
		public void ResetComponentSettings ()
		{
			_Settings.Reset();
			_LoadSettings ();
		}
		public void SaveComponentSettings ()
		{
			// A minimized state is not stored, so the previously stored state stays and the dialog
			// never reopens minimized.
			if (WindowState != FormWindowState.Minimized)
			{
				_Settings.FormState = WindowState;
			}
			// Size is stored only in Normal state. For example, closing while maximized keeps the
			// last normal size and stores Maximized.
			if (WindowState == FormWindowState.Normal)
			{
				_Settings.FormSize = Size;
			}
			_Settings.Save();
		}

		/// <summary>
		/// Defaults to true, so `Dispose` saves unless a caller turns this off.
		/// </summary>
		bool _SaveSettings = true;
		public bool SaveSettings
		{
			get
			{
				return _SaveSettings;
			}
			set
			{
				_SaveSettings = value;
			}
		}

		/// <summary>
		/// The form applies stored values only in `_LoadSettings`. After changing the key, call
		/// `LoadComponentSettings` to apply the values under the new key.
		/// </summary>
		public string SettingsKey
		{
			get
			{
				return _Settings.SettingsKey;
			}
			set
			{
				_Settings.SettingsKey = value;
			}
		}

		#endregion

		public Button ButtonCreateNew
		{
			get
			{
				return _ButtonCreate;
			}
		}

		private void _ButtonCreate_Click (object sender, EventArgs e)
		{
			CreateNewItem();
		}

		private void _OKButton_Click (object sender, EventArgs e)
		{
			ChooseObject();
		}
	}

	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.Configuration.SettingsProviderAttribute(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		
		/// <summary>
		/// Wrapped by `Synchronized` for shared use; the dialog does not use this default instance.
		/// </summary>
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		
		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Normal")]
		public global::System.Windows.Forms.FormWindowState FormState
		{
			get
			{
				// The indexer key has to match the property name, and the stored value is cast
				// back to the property's type.
				return ((global::System.Windows.Forms.FormWindowState)(this["FormState"]));
			}
			set
			{
				this["FormState"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("300, 350")]
		public global::System.Drawing.Size FormSize
		{
			get
			{
				return ((global::System.Drawing.Size)(this["FormSize"]));
			}
			set
			{
				this["FormSize"] = value;
			}
		}
	}
}
