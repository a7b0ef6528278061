/*
 * Provides a dialog for picking contacts: a tree on the left lists address books, and the pane on
 * the right shows the contents of the selected book for single or checkbox-based multiple
 * selection. The caller fills ExcludeAddressBooks and AdditionalAddressBooks, then calls
 * LoadAddressBooks, which attaches the tree handlers, builds the root list and installs the
 * checkbox value provider. Selecting a tree node shuts down the previous container view in
 * BeforeSelect and loads the book's mapped container property in AfterSelect. SelectedOIDs then
 * reads the checked rows or the ordinary selection, and the form's size is stored in and restored
 * from _Settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Configuration;


using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer
{
	/// <summary>
	/// Summary description for AddressesSelectForm.
	/// </summary>
	public class AddressesSelectForm : Form, IPersistComponentSettings, IAddressesSelectForm
	{
		private				bool								_SaveSettings					= false;
		
							DS.OID								_AddressBookOIDToSelect;

		private IContainer components;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl _ObjectsTreeViewControl;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerInplaceForm _ObjectContainerInplaceForm;
		private System.Windows.Forms.Button _OKButton;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox _CopyCheckBox;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Address book holders owned by this form, including the objects of
		/// AdditionalAddressBooks; _ClearAddrBooks disposes all of them on reload and on Dispose.
		/// </summary>
		private		List<IObjectHolder>					_AddrBooks	= new List<IObjectHolder>();

		/// <summary>
		/// Maps each loaded address book OID to the property tag whose container is shown when that
		/// book is selected. Books from the server get UserContainer, and additional books get
		/// their own ContainerTag.
		/// </summary>
		private		Dictionary<DS.OID, DS.TPropertyTag>	_AddressBookToContainerTag	= new Dictionary<DS.OID, DS.TPropertyTag>(OID.EqualityComparer.Instance);

		/// <summary>
		/// Must be filled before LoadAddressBooks, because _LoadAddressBooks reads it only while it
		/// builds the tree.
		/// </summary>
		private		HashSet<AddressBookContainerInfo>	_AdditionalAddressBooks		= new HashSet<AddressBookContainerInfo>();

		private		Settings							_Settings					= new Settings();

		/// <summary>
		/// Словарь, где ключ - OID адресной книги, по которому производится поиск в контейнере адресных книг;
		/// значение - тег [контейнера получателей|контейнера узлов фильтрации] адресной книги. По умолчанию - тег [контейнера получателей|контейнера узлов фильтрации]
		/// </summary>
		private		Dictionary<DS.OID, DS.TPropertyTag>	_AdressBookDictionaryOIDs	= new Dictionary<DS.OID, DS.TPropertyTag>(OID.EqualityComparer.Instance);

		/// <summary>
		/// Compared with OID.Equals against every queried address book, so entries must be added
		/// before LoadAddressBooks to take effect.
		/// </summary>
		private		List<DS.OID>						_ExludeAddressBooks			= new List<DS.OID>();

		#region Construction

		public AddressesSelectForm(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session, IObjectSite objectSite, IViewSite viewSite)
		{
			// Must run first, because the following lines use controls that it creates.
			InitializeComponent();
			FontApplier.ApplyFont(this);

			_ObjectContainerInplaceForm.VirtualityEnabled		= false;
			_ObjectContainerInplaceForm.ForceShowFormPreview	= false;
			// Sets the SelectionMode of the in-place form, since MultiSelect has no field of its
			// own, so multi-select is the default.
			this.MultiSelect									= true;
			this.CopyContactsCheckBox.Checked					= false;
			this.CopyContactsCheckBox.Visible					= false;

			this.Session		= session;
			this.ObjectSite		= objectSite;
			this.ViewSite		= viewSite;
			
			// Every BeforeContextMenuShown is cancelled, so the container pane never shows its
			// context menu in this dialog.
			_ObjectContainerInplaceForm.BeforeContextMenuShown += new CancelEventHandler(_ObjectContainerInplaceForm_BeforeContextMenuShown);
		}

		private void _ObjectContainerInplaceForm_BeforeContextMenuShown(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
		}

		#endregion Construction

		#region IAddressesSelectForm Members

		public IJalmeZoSession		Session		{get; private set;}
		public IObjectSite			ObjectSite	{get; private set;}
		public IViewSite			ViewSite	{get; private set;}
		
		public string FormCaptionText
		{
			get { return Text;}
			set { Text = value;}
		}

		public string FormText
		{
			get { return label2.Text;}
			set { label2.Text = value;}
		}

		public string FormCommentText
		{
			get { return label1.Text;}
			set { label1.Text = value;}
		}

		/// <summary>
		/// Returns an empty array instead of null while the pane or its view does not exist yet. In
		/// multi-select mode it reads the checked rows from the CheckBoxColumnValueProvider that
		/// LoadAddressBooks installs; before that call the cast yields null, and the result is
		/// empty.
		/// </summary>
		public DS.OID[] SelectedOIDs
		{
			get 
			{
				if (_ObjectContainerInplaceForm == null)
				{
					return new DS.OID[0];
				}

				if (_ObjectContainerInplaceForm.ObjectContainerView == null)
				{
					return new DS.OID[0];
				}

				if (MultiSelect)
				{
					CheckBoxColumnValueProvider	checkBoxProvider	= _ObjectContainerInplaceForm.ObjectContainerView.ColumnValueProvider as CheckBoxColumnValueProvider;
					if (checkBoxProvider == null)
					{
						return new DS.OID[0];
					}

					return SelectionProviderHelper.GetSelectedOIDs(checkBoxProvider).ToArray();
				}
				else
				{
					return SelectionProviderHelper.GetSelectedOIDs(_ObjectContainerInplaceForm.ObjectContainerView.Selection).ToArray();
				}
			}
		}

		public CheckBox	CopyContactsCheckBox
		{
			get { return _CopyCheckBox;}
		}

		/// <summary>
		/// Is read by AfterColumnsLoad only when columns load, so changing it afterwards does not
		/// show or hide an existing checkbox column.
		/// </summary>
		public bool MultiSelect
		{
			get {return _ObjectContainerInplaceForm.SelectionMode == SelectionModeEnum.MultiSelect;}
			set {_ObjectContainerInplaceForm.SelectionMode = value ? SelectionModeEnum.MultiSelect : SelectionModeEnum.SingleSelect;}
		}

		public Messaging.MailRecipientContainer.IRecipientListControl RecipientListControl
		{
			get;
			set;
		}

		public object Tag
		{
			get ; set ;
		}

		#endregion IAddressesSelectForm Members

		/// <summary>
		/// The tree select handlers are attached before the tree is filled. The checkbox provider
		/// is created last, wrapping whatever provider the view has at that moment.
		/// </summary>
		public void LoadAddressBooks()
		{
			_ObjectsTreeViewControl.BeforeSelect	+=new CancelEventHandler(_ObjectsTreeViewControl_BeforeSelect);
			_ObjectsTreeViewControl.AfterSelect		+=new EventHandler(_ObjectsTreeViewControl_AfterSelect);

			_LoadAddressBooks();					

			_ObjectContainerInplaceForm.AfterColumnsLoad		+= new EventHandler(_ObjectContainerInplaceForm_AfterColumnsLoad);
			_ObjectContainerInplaceForm.SelectedObjectsChoosed	+= new CancelEventHandler(_ObjectContainerInplaceForm_SelectedObjectsChoosed);

			_ObjectContainerInplaceForm.ObjectContainerView.ColumnValueProvider	= new CheckBoxColumnValueProvider(_ObjectContainerInplaceForm.ObjectContainerView, _ObjectContainerInplaceForm.ObjectContainerView.ColumnValueProvider);
		}

		/// <summary>
		/// In single-select mode, choosing objects closes the dialog with OK. In multi-select mode
		/// the user confirms with the OK button instead.
		/// </summary>
		private void _ObjectContainerInplaceForm_SelectedObjectsChoosed(object sender, CancelEventArgs e)
		{
			if (MultiSelect)
			{
				return;
			}

			base.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Each holder is disposed before the list is cleared, so a reload neither keeps old
		/// holders alive nor adds books twice.
		/// </summary>
		private void	_ClearAddrBooks()
		{
			if (_AddrBooks == null)
			{
				return;
			}

			for(int i=0;i<_AddrBooks.Count;i++)
			{
				_AddrBooks[i].Dispose();
			}

			_AddrBooks.Clear();
		}

		private				void		_LoadAddressBooks()
		{
			_ClearAddrBooks();

			// Only the container object is disposed here; the address book holders kept in
			// _AddrBooks outlive this block.
			using (var addressBookContainer = Session.OpenObject(AddressBookContainer.OID))
			{
				addressBookContainer.ReSetFetchedAttributes(AddressBookContainer.Attributes.AddressBooks.Tag);
				IObjectPropertyHolder	addressBookContainerProperty	= addressBookContainer[AddressBookContainer.Attributes.AddressBooks.Tag];
				if(addressBookContainerProperty != null && addressBookContainerProperty.Attribute != null)
				{
					using (var container = addressBookContainerProperty.OpenChildrenObjectsContainer())
					{
						// Turned off because the queried holders are kept after the container is
						// disposed. Kept holders are released by _ClearAddrBooks, and excluded
						// ones are disposed right away below.
						container.AutoDisposeQueryObjects	= false;
						var objects	= container.QueryObjects(0, true);
						if (objects != null)
						{
							int			excludeCount						= _ExludeAddressBooks.Count;
							foreach (var holder in objects)
							{
								bool	exclude	= false;
								for(int i=0; i < excludeCount; i++)
								{
									if (OID.Equals(_ExludeAddressBooks[i], holder.Id))
									{
										exclude	= true;
									}
								}

								if (!exclude)
								{
									_AddrBooks.Add(holder);
									_AddressBookToContainerTag[holder.Id]	= Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer;
								}
								else
								{
									// An excluded holder is not stored anywhere, so it is disposed
									// immediately.
									holder.Dispose();
								}
							}
						}

						// Additional books are appended after the server's books, so they come
						// last in the tree. A later book with the same Id overwrites the earlier
						// tag mapping.
						if (AdditionalAddressBooks.Count != 0)
						{
							foreach (var additionalAddressBook in AdditionalAddressBooks)
							{
								IObjectHolder	object2	= additionalAddressBook.Object;
								_AddrBooks.Add(object2);
								_AddressBookToContainerTag[object2.Id]= additionalAddressBook.ContainerTag;
							}
						}

						// Each kept book becomes a tree root whose visible children come from its
						// FoldersContainer property.
						for(int i=0;i<_AddrBooks.Count;i++)
						{
							_AddrBooks[i].SetRoot();
							_ObjectsTreeViewControl.AppendRootObject(_AddrBooks[i], null, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.FoldersContainer);
						}
					}
				}
			}
		}

		/// <summary>
		/// Does nothing if the object or the tag array is null, but an empty array is passed on. No
		/// tag is recorded in _AddressBookToContainerTag, so selecting this root falls back to
		/// UserContainer.
		/// </summary>
		public void AddRootObject(IObjectHolder rootObject, params DS.TPropertyTag[] visibleTags)
		{
			if(rootObject == null)
			{
				return;
			}

			if(visibleTags == null)
			{
				return;
			}

			rootObject.SetRoot();
			_ObjectsTreeViewControl.AppendRootObject(rootObject, null, visibleTags);
		}

		#region ObjectContainerInplaceForm events

		private void _ObjectContainerInplaceForm_AfterColumnsLoad(object sender, System.EventArgs e)
		{
			// Inserts a fixed 24-pixel checkbox column at index 0 each time columns load. In
			// single-select mode the column is hidden, and selection comes from ordinary row
			// selection.
			IFieldSettings	settings	= _ObjectContainerInplaceForm.ObjectContainerView.Columns.Insert(0, (IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));
			settings.Resizable						= false;
			settings.Width							= 24;
			if(!this.MultiSelect)
			{
				(_ObjectContainerInplaceForm.ObjectContainerView.Columns[0] as IFieldSettings).Visible	= false;
				return;
			}
		}

		/// <summary>
		/// Loads the selected book's container into the right pane and then reattaches
		/// SelectedObjectsChoosed. This pairs with BeforeSelect, which detaches the handler before
		/// the selection changes.
		/// </summary>
		private void _ObjectsTreeViewControl_AfterSelect(object sender, System.EventArgs e)
		{
			using (var cursor = new Dravodor.FUIS.SystemWaitCursor())
			{
				IObjectHolder	holder	= _ObjectsTreeViewControl.SelectedObject;
				if (holder == null)
				{
					return;
				}

				DS.TPropertyTag	treeTag;
				// For example, an additional book registered with tag X shows its X container,
				// while a root added through AddRootObject has no entry and uses UserContainer.
				if (!_AddressBookToContainerTag.TryGetValue(holder.Id, out treeTag))
				{
					treeTag	= Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer;
				}

				IObjectPropertyHolder	objectProperty		= holder[treeTag];
				// If the book has no such property or attribute, the pane stays empty after the
				// shutdown in BeforeSelect.
				if(objectProperty != null && objectProperty.Attribute != null)
				{
					_ObjectContainerInplaceForm.SetSite(this.ViewSite);
					_ObjectContainerInplaceForm.LoadObject(holder, objectProperty.Attribute, this.ObjectSite);
					_ObjectContainerInplaceForm.Activate();
					_ObjectContainerInplaceForm.LoadComponentSettings();

					_ObjectContainerInplaceForm.SearchPanelVisible						= true;
					_ObjectContainerInplaceForm.SearchCloseButton.Visible				= false;
		
					_ObjectContainerInplaceForm.ExtendedSearchControl.ToggleModeButton.Visible	= false;
					_ObjectContainerInplaceForm.ViewsFilterInfoControlVisible								= false;
				}

				_ObjectContainerInplaceForm.SelectedObjectsChoosed	+= new CancelEventHandler(_ObjectContainerInplaceForm_SelectedObjectsChoosed);
			}
		}

		/// <summary>
		/// Detaches the choose handler, then deactivates and shuts down the current container view,
		/// so each AfterSelect starts from a fresh load. Removing a newly created delegate works
		/// because delegates with the same target and method compare equal.
		/// </summary>
		private void _ObjectsTreeViewControl_BeforeSelect(object sender, CancelEventArgs e)
		{
			_ObjectContainerInplaceForm.SelectedObjectsChoosed	-= new CancelEventHandler(_ObjectContainerInplaceForm_SelectedObjectsChoosed);
			_ObjectContainerInplaceForm.Deactivate();
			_ObjectContainerInplaceForm.Shutdown();
		}


		#endregion ObjectContainerInplaceForm events

		/// <summary>
		/// Holders are released on every disposing call, even when components is null.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
				_ObjectsTreeViewControl.Clear();
			}

			if(disposing)
			{
				_ClearAddrBooks();
			}
			
			base.Dispose(disposing);
		}



		#region IPersistComponentSettings Members

		/// <summary>
		/// A zero height or width, as before the first save, keeps the designer size. For example,
		/// SizeH 400 with SizeW 0 leaves size empty, so nothing is applied.
		/// </summary>
		public void LoadComponentSettings()
		{
			int		height	= _Settings.SizeH;
			int		width	= _Settings.SizeW;

			System.Drawing.Size	size	= new System.Drawing.Size();
			if(height != 0 && width != 0)
			{
				size.Height		= height;
				size.Width		= width;
			}

			if(!size.IsEmpty)
			{
				this.Size		= size;
			}
		}

		public void ResetComponentSettings()
		{
			_Settings.Reset();
		}

		/// <summary>
		/// Stores the current outer Height and Width, which LoadComponentSettings later applies as
		/// Size.
		/// </summary>
		public void SaveComponentSettings()
		{
			_Settings.SizeH	= this.Height;
			_Settings.SizeW	= this.Width;
			_Settings.Save();
		}

		public bool SaveSettings 
		{
			get { return _SaveSettings;}
			set { _SaveSettings = value;}
		}

		public string SettingsKey 
		{
			get { return _Settings.SettingsKey;}
			set { _Settings.SettingsKey = value;}
		}

		#endregion

		#region IAddressesSelectForm Members


		/// <summary>
		/// The getter returns OID.Unspecified when no node is selected. The setter searches only
		/// root objects, and if no Id matches, the selection stays unchanged.
		/// </summary>
		public DS.OID SelectedAddressBookOID
		{
			get
			{
				IObjectHolder holder = _ObjectsTreeViewControl.SelectedObject;
				if (holder != null)
				{
					return holder.Id;
				}
				return OID.Unspecified;
			}
			set
			{
				foreach (IObjectHolder holder in _ObjectsTreeViewControl.RootObjects)
				{
					if (DS.OIDExtensions.IsEquals(holder.Id, value))
					{
						_ObjectsTreeViewControl.SelectedObject = holder;
						break;
					}
				}
				return;
			}
		}


		public DS.OID AddressBookOIDToSelect
		{
			get { return _AddressBookOIDToSelect; }
			set { _AddressBookOIDToSelect = value; }
		}

		public Dictionary<DS.OID, DS.TPropertyTag> AdressBookDictionaryOIDs
		{
			get { return _AdressBookDictionaryOIDs; }
		}

		public HashSet<AddressBookContainerInfo> AdditionalAddressBooks
		{
			get { return _AdditionalAddressBooks; }
		}

		public List<DS.OID>	ExcludeAddressBooks
		{
			get { return _ExludeAddressBooks; }
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressesSelectForm));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this._ObjectsTreeViewControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl();
			this._ObjectContainerInplaceForm = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerInplaceForm();
			this._OKButton = new System.Windows.Forms.Button();
			this._CancelButton = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._CopyCheckBox = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this._ObjectsTreeViewControl);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this._ObjectContainerInplaceForm);
			// 
			// _ObjectsTreeViewControl
			// 
			this._ObjectsTreeViewControl.AllowDrop = true;
			resources.ApplyResources(this._ObjectsTreeViewControl, "_ObjectsTreeViewControl");
			this._ObjectsTreeViewControl.DragNDropEnabled = false;
			this._ObjectsTreeViewControl.Name = "_ObjectsTreeViewControl";
			// 
			// _ObjectContainerInplaceForm
			// 
			this._ObjectContainerInplaceForm.ChangedMessageBoxCaption = "Objects management";
			this._ObjectContainerInplaceForm.ChangedSaveChangesQuestion = "Do you want to save changes made to \"{0}\"?";
			this._ObjectContainerInplaceForm.ContainerAttribute = null;
			this._ObjectContainerInplaceForm.ContentsRestriction = null;
			resources.ApplyResources(this._ObjectContainerInplaceForm, "_ObjectContainerInplaceForm");
			this._ObjectContainerInplaceForm.ForceShowFormPreview = null;
			this._ObjectContainerInplaceForm.FormManager = null;
			this._ObjectContainerInplaceForm.IgnoreFilterRestriction = false;
			this._ObjectContainerInplaceForm.Name = "_ObjectContainerInplaceForm";
			this._ObjectContainerInplaceForm.ParentForm = null;
			this._ObjectContainerInplaceForm.ReadOnly = false;
			this._ObjectContainerInplaceForm.SaveSettings = true;
			this._ObjectContainerInplaceForm.SearchPanelVisible = false;
			this._ObjectContainerInplaceForm.ViewsFilterInfoControlVisible = true;
			this._ObjectContainerInplaceForm.VirtualFolderStateVisualizationPanelVisible = true;
			this._ObjectContainerInplaceForm.VirtualityEnabled = true;
			// 
			// _OKButton
			// 
			resources.ApplyResources(this._OKButton, "_OKButton");
			this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			// 
			// _CancelButton
			// 
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _CopyCheckBox
			// 
			resources.ApplyResources(this._CopyCheckBox, "_CopyCheckBox");
			this._CopyCheckBox.Name = "_CopyCheckBox";
			this.toolTip1.SetToolTip(this._CopyCheckBox, resources.GetString("_CopyCheckBox.ToolTip"));
			this._CopyCheckBox.UseVisualStyleBackColor = true;
			// 
			// AddressesSelectForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._CopyCheckBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this.splitContainer1);
			this.Name = "AddressesSelectForm";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((global::System.Configuration.IPersistComponentSettings)(this._ObjectContainerInplaceForm)).LoadComponentSettings();
			((global::System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
