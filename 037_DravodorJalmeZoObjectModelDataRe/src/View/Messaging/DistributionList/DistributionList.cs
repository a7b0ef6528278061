/*
 * Provides the editor control for a distribution-list object. It shows the list's members in a
 * three-column grid, adds members picked in a modal address-book window, removes selected rows,
 * and writes the name and members back to the object holder on save. ActivateRoutine loads the
 * display name and the member addresses from DistributionListHelper into the grid and into
 * _AllAddress, then attaches the event handlers. Shutdown detaches them and clears that state.
 * _AllAddress is the member set that SaveRoutine persists. _Dirty records membership edits that
 * the base class's dirty tracking does not see.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging.DistributionList;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;
using Dravodor.TemplateLibrary;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using SortOrder = DS.SortOrder;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.DistributionList
{
	[System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
	public class DistributionList : BasePropertiesControl
	{
		#region Private fields

		/// <summary>
		/// Used as a set of current members; the values are always null. It blocks duplicate rows,
		/// so duplicate detection depends on AddressDescription2 equality. It is created in
		/// ActivateRoutine and is null before that.
		/// </summary>
		private Dictionary<AddressDescription2, object> _AllAddress;
		/// <summary>
		/// Built lazily by the DistributionListHelper property. Shutdown resets it to null, so the
		/// next activation builds a helper for the current ObjectHolder.
		/// </summary>
		private DistributionListHelper _DistributionListHelper;
		/// <summary>
		/// Set by _AddContacts and read by _AddressBookView_AcceptClick, which closes this window
		/// once members are accepted.
		/// </summary>
		private IWindowForm _WindowForm;
		/// <summary>
		/// Set by _AddContacts to the address-book view it configured. Its AcceptClick event is the
		/// one handled here.
		/// </summary>
		private IAddressBookView _AddressBookView;
		/// <summary>
		/// Set by membership edits and ORed into Dirty. SaveCompleted and Shutdown clear it.
		/// </summary>
		private bool _Dirty;
		/// <summary>
		/// Created once from the first distribution-list cell's font, reused for later rows, and
		/// disposed in Dispose.
		/// </summary>
		private System.Drawing.Font _BoldFont;

		#endregion

		#region Public constants

		public static readonly string UniqueName = typeof(DistributionList).FullName;

		/// <summary>
		/// Compared against incoming names in ActionPerform. The delete name is also used to find
		/// the action whose enabled state tracks the selection.
		/// </summary>
		public static string ActionAddMemberName = "Adding";
		public static string ActionDeleteMemberName = "Deleting";

		#endregion

		#region Constructors

		public DistributionList()
		{
			InitializeComponent();
			// Rows start sorted by name; the accept handler re-applies the current sort after
			// adding rows.
			_DataGridView.Sort(_NameColumn, System.ComponentModel.ListSortDirection.Ascending);
		}

		#endregion

		#region BasePropertiesControl implementation

		protected override string FormUniqueName
		{
			get { return UniqueName; }
		}

		protected override string CreationFormText
		{
			get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.DistributionList.Resource.CreationName; }
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			_AllAddress = new Dictionary<AddressDescription2, object>();

			// A placeholder name is shown when the object has none. CanSave rejects that
			// placeholder, so the user must rename the list before saving.
			if( ObjectHolder[PropertyTags.DisplayName].Exists )
			{
				_NameTextBox.Text = ObjectHolder[PropertyTags.DisplayName].StringValue;
			}
			else
			{
				_NameTextBox.Text = Resource.DistributionListDefaultName;
			}
			
			// Selecting the whole name lets the first keystroke replace it.
			_NameTextBox.SelectAll();

			// The control can be activated again after Shutdown, so old rows must be removed
			// before reloading.
			_DataGridView.Rows.Clear();

			AddressDescription2[] addrs = DistributionListHelper.Address;

			_AddressToGrid( addrs );

			// Handlers are attached only after the text and rows are filled. Otherwise setting the
			// name above would raise TextChanged and push unchanged values through
			// ProcessStringValueChanged.
			_AdviceEvents();
		}

		void _AdviceEvents()
		{
			_NameTextBox.TextChanged += new EventHandler( _NameTextBox_TextChanged );
			_DataGridView.SelectionChanged += new EventHandler( _DataGridView_SelectionChanged );
			_DataGridView.MouseDoubleClick += new MouseEventHandler( _DataGridView_MouseDoubleClick );
			_DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler( _DataGridView_CellFormatting );
			_DataGridView.KeyDown += new KeyEventHandler( _DataGridView_KeyDown );
		}

		/// <summary>
		/// Removal with new delegate instances works because delegate equality compares target and
		/// method.
		/// </summary>
		void _UnadviceEvents()
		{
			_NameTextBox.TextChanged -= new EventHandler( _NameTextBox_TextChanged );
			_DataGridView.SelectionChanged -= new EventHandler( _DataGridView_SelectionChanged );
			_DataGridView.MouseDoubleClick -= new MouseEventHandler( _DataGridView_MouseDoubleClick );
			_DataGridView.CellFormatting -= new DataGridViewCellFormattingEventHandler( _DataGridView_CellFormatting );
			_DataGridView.KeyDown -= new KeyEventHandler( _DataGridView_KeyDown );
		}

		void _DataGridView_KeyDown( object sender, KeyEventArgs e )
		{
			switch( e.KeyCode )
			{
				case Keys.Return:
					_OpenSelectedObjects();
					break;
				case Keys.Delete:
					_DeleteSelectedContacts();
					break;
			}
		}

		void _DataGridView_MouseDoubleClick( object sender, MouseEventArgs e )
		{
			// Double-clicks on headers or empty grid space are ignored; only a cell opens the
			// selection.
			if( _DataGridView.HitTest( e.X, e.Y ).Type != DataGridViewHitTestType.Cell )
				return;

			_OpenSelectedObjects();
		}

		void _DataGridView_CellFormatting( object sender, DataGridViewCellFormattingEventArgs e )
		{
			// Rows whose tag is a distribution list are drawn in bold.
			DataGridViewRow row = _DataGridView.Rows[ e.RowIndex ];
			if( IsDestributionList( row.Tag as AddressDescription2 ) )
			{
				if( _BoldFont == null )
				{
					_BoldFont = new System.Drawing.Font( e.CellStyle.Font, System.Drawing.FontStyle.Bold );
				}
				e.CellStyle.Font = _BoldFont;
			}
		}

		public bool IsDestributionList( AddressDescription2 addressDescription2 )
		{
			if( addressDescription2 == null )
			{
				return false;
			}
			// A null description is not a list. Otherwise the type is matched against "MAPIPDL"
			// without regard to case.
			return 0 == string.Compare( addressDescription2.Type, "MAPIPDL", System.StringComparison.OrdinalIgnoreCase );
		}

		void _DataGridView_SelectionChanged( object sender, EventArgs e )
		{
			 _UpdateDeleteButton();
		}

		/// <summary>
		/// Appends a row per address not already in _AllAddress and records it there. Because the
		/// set is updated inside the loop, a repeat within the same array is skipped too. For [A of
		/// type MAPIPDL, B that exists, C that does not], the icons are list, contact and deleted
		/// contact, and A's address cell is left blank.
		/// </summary>
		void _AddressToGrid( params AddressDescription2[] address )
		{
			if( address == null || address.Length == 0 )
			{
				return;
			}

			// Existence is queried in one batch; exists[i] answers for address[i].
			OID[] addrs = address.Select( item => item.ObjectOID ).ToArray();
			bool[] exists = ( ( ISessionHolder )ObjectHolder ).Session.ObjectDataManager.GetExistance(addrs);

			for( int i = 0; i < address.Length; ++i )
			{
				AddressDescription2 _a = address[ i ];
				if( !_AllAddress.ContainsKey( _a ) )
				{
					bool isDist = IsDestributionList( _a );

					DataGridViewImageCell dgvc_image = new DataGridViewImageCell();
					
					// The list type wins over existence; only non-list entries get the existing or
					// deleted contact icon.
					if( isDist )
					{
						dgvc_image.Value = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.DistributionList.Resource.destreputionList;
					} 
					else if( exists[ i ] )
					{
						dgvc_image.Value = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.DistributionList.Resource.new_contact;
					}
					else
					{
						dgvc_image.Value = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.DistributionList.Resource.new_contact_delete;
					}

					DataGridViewTextBoxCell dgvc_name = new DataGridViewTextBoxCell();
					dgvc_name.Value = _a.Name;

					DataGridViewTextBoxCell dgvc_addr = new DataGridViewTextBoxCell();
					dgvc_addr.Value = ( isDist) ? string.Empty : _a.Address;

					// Cells go in icon, name, address order to match the column order set in
					// InitializeComponent.
					DataGridViewRow dgvr = new DataGridViewRow();
					dgvr.Cells.Add( dgvc_image );
					dgvr.Cells.Add( dgvc_name );
					dgvr.Cells.Add( dgvc_addr );
					// The tag carries the AddressDescription2 that selection, deletion and
					// formatting read back.
					dgvr.Tag = _a;

					_DataGridView.Rows.Add( dgvr );

					_AllAddress[ _a ] = null;
				}
			}
		}

		public DistributionListHelper DistributionListHelper
		{
			get
			{
				if( _DistributionListHelper == null )
				{
					_DistributionListHelper = new DistributionListHelper( ObjectHolder );
				}
				return _DistributionListHelper;
			}
		}

		/// <summary>
		/// Opens the address-book container's window form and gives it the session's site. It then
		/// configures every address-book view found in it for multi-selection and adds the personal
		/// Contacts folder as an extra book labelled with the acting user's name. It hooks
		/// AcceptClick and shows the window modally. The finally block unhooks the handler whether
		/// ShowModal returns normally or throws.
		/// </summary>
		void _AddContacts()
		{
			using( new FUIS.SystemWaitCursor() )
			using( IObjectHolder parentOH = ( ( ISessionHolder )ObjectHolder ).Session.OpenObject( Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookContainer.OID ) )
			using( _WindowForm = ( IWindowForm ) parentOH.Category.FormInfoManager.OpenForm( Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Window, null ) )
			{
				if( _WindowForm == null )
					return;

				IPersistObject a_view = ( IPersistObject )_WindowForm;
				if( a_view == null )
					return;

				_WindowForm.SetSite( ( ( ISessionHolder )ObjectHolder ).Session.ViewSite );

				IObjectSite view_site;
				( ( ISessionHolder )ObjectHolder ).Session.ViewSite.GetObjectSite( a_view, parentOH, out view_site );
				
				a_view.LoadObject( parentOH, null, view_site );

				IDefaultWindowForm defWindowForm = _WindowForm as IDefaultWindowForm;

				try
				{
					if( defWindowForm != null )
					{
						IInplaceFormView[] ifvs = defWindowForm.InplaceFormCollectionContainer.FindFormView( AddressBooksView.AddressesBookView.UniqueName );

						if( ifvs != null )
						{
							for( int i = 0; i < ifvs.Length; i++ )
							{

								IInplaceFormView ifv = ifvs[ i ];

								_AddressBookView = ifv.InplaceForm as IAddressBookView;
								if( _AddressBookView != null )
								{
									OID ofid = ( ( ISessionHolder )ObjectHolder ).Session.GetSpecialMessagingFolder( SpecialMessagingFolder.Contacts );

									if( !ofid.IsEmptyOrUnspecified() )
									{
										var abContainerColelction = _AddressBookView
											.AdditionalAddressBooks;

										AddressBookContainerInfo abContainerInfo = new AddressBookContainerInfo();
										abContainerInfo.DisplayName = ( ( ISessionHolder )ObjectHolder ).Session.GetObjectsDisplayNames( new OID[] { ( ( ISessionHolder )ObjectHolder ).Session.ActAsUserOID } )[ 0 ];
										abContainerInfo.Object = ( ( ISessionHolder )ObjectHolder ).Session.OpenObject( ofid );
										abContainerInfo.ContainerTag = MessagesFolder.PR_CONTAINER_CONTENTS;

										abContainerColelction.Add( abContainerInfo );
									}

									// The Contacts folder becomes the default book only when the
									// view has no selection of its own.
									if( _AddressBookView.SelectedAddressBookOID.IsEmptyOrUnspecified() )
									{
										_AddressBookView.SelectedAddressBookOID = ofid;
									}

									_AddressBookView.IsModeSelection = false;
									_AddressBookView.OpenedFromDistributionList = true;
									_AddressBookView.MultiSelection = true;
									_AddressBookView.AcceptClick += new EventHandler( _AddressBookView_AcceptClick );
								}
							}
						}

						_WindowForm.ShowModal();
					}
				}
				finally
				{
					if( _AddressBookView != null )
					{
						_AddressBookView.AcceptClick -= new EventHandler( _AddressBookView_AcceptClick );
					}
				}
			}
		}

		/// <summary>
		/// Runs when the user accepts in the address book. It syncs the typed recipient text into
		/// items and adds each tagged address through _AddressToGrid. With 3 members, accepting 2
		/// addresses of which one is already present yields 4, so the grid is re-sorted and marked
		/// dirty. The early returns still reach the finally block, which closes the window unless
		/// the user cancels the save prompt.
		/// </summary>
		void _AddressBookView_AcceptClick( object sender, EventArgs e )
		{
			if( _WindowForm == null )
				return;

			try
			{
				if( _AddressBookView == null )
					return;

				if( _AddressBookView.DistributionActorsPanel == null )
					return;

				_AddressBookView.DistributionActorsPanel.RichTextBox.SyncTextToItems();

				if( _AddressBookView.DistributionActorsPanel.RichTextBox.Items == null || _AddressBookView.DistributionActorsPanel.RichTextBox.Items.Count < 1 )
					return;

				int cnt = _AllAddress.Count;

				foreach( RichEditItem rei in _AddressBookView.DistributionActorsPanel.RichTextBox.Items )
				{
					AddressDescription2 _ad = rei.Tag as AddressDescription2;
					if( _ad == null )
						continue;
					// The list's own object is skipped so a list cannot contain itself.
					if( _ad.ObjectOID.IsEquals( ObjectHolder.Id ) )
						continue;

					_AddressToGrid( _ad );
				}

				if( cnt != _AllAddress.Count )
				{
					if( _DataGridView.SortedColumn != null )
					{
						_DataGridView.Sort( _DataGridView.SortedColumn, _DataGridView.SortOrder == System.Windows.Forms.SortOrder.Ascending ? System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending );
					}

					_Dirty = true;

					RaiseDirtyChanged( EventArgs.Empty );
				}
			}
			finally
			{
				if( _WindowForm.QueryShutdown( ShutdownMode.QuerySaveChanges ) != ShutdownStatus.UserCancel )
				{
					_WindowForm.Shutdown();
				}

				_UpdateDeleteButton();
			}
		}

		/// <summary>
		/// Handlers are detached before state is cleared so no event runs against a cleared set.
		/// </summary>
		public override void Shutdown()
		{
			_Dirty = false;

			_UnadviceEvents();

			_DistributionListHelper = null;

			_AllAddress.Clear();

			base.Shutdown();
		}

		public override void SaveCompleted()
		{
			_Dirty = false;
			base.SaveCompleted();
		}

		void _NameTextBox_TextChanged( object sender, EventArgs e )
		{
			// Clears the error that CanSave set, so it disappears as soon as the user edits the
			// name.
			_ErrorProvider.Clear();

			// The trimmed name is written to five properties: the display name, the subject, the
			// normalized subject, and helper tags 2 and 3.
			ProcessStringValueChanged( _NameTextBox.Text.Trim(), "Display name" );
			ProcessStringValueChanged( _NameTextBox.Text.Trim(), Message.PR_SUBJECT );
			ProcessStringValueChanged( _NameTextBox.Text.Trim(), Message.PR_NORMALIZED_SUBJECT );
			ProcessStringValueChanged( _NameTextBox.Text.Trim(), DistributionListHelper.Tags[ 2 ] );
			ProcessStringValueChanged( _NameTextBox.Text.Trim(), DistributionListHelper.Tags[ 3 ] );

		}

		public override bool Dirty
		{
			get
			{
				// Membership edits change no property values, so they are tracked separately and
				// combined here.
				return base.Dirty || _Dirty;
			}
		}

		protected override void SaveRoutine()
		{
			// Members are written through the helper before the base save.
			DistributionListHelper.SaveAddress( _AllAddress.GetKeyArray() );

			// New objects also get an object type and the distribution-list message class before
			// the first save.
			if( IsNew )
			{
				ObjectHolder[ Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes.PR_OBJECT_TYPE.Tag ].Value = 5;
				ObjectHolder[ Message.PR_MESSAGE_CLASS ].StringValue = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.MessageClass;
			}	

			base.SaveRoutine();
		}

		/// <summary>
		/// Builds an address for an object by category. A distribution list gets type 8 and the
		/// MAPIPDL type with its display name. A user gets the JALMEZO type from login and display
		/// name, falling back to the login when the display name read returns an error. Any other
		/// object is loaded through mah and gives its first address; type becomes MailUser only
		/// when the object's parent is not the Contacts folder. In the user branch, type is left
		/// unchanged.
		/// </summary>
		AddressDescription GetAddressDescription( OID objectOID, OID objectCategoryOID, OID parentOID, MailAddressesHelper mah, ref byte type )
		{
			AddressDescription ad;

			if( objectCategoryOID.IsEquals( Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.CategoryOID ) )
			{
				type = 8; // MAPI_DISTLIST, beside ObjectType.MailUser in the same MAPI object type table
				ad = new AddressDescription( "Unknown", "MAPIPDL", ( ( ISessionHolder )ObjectHolder ).Session.GetObjectsDisplayNames( new OID[] { objectOID } )[ 0 ] );
			}
			else if( ( ( ISessionHolder )ObjectHolder ).Session.CategoriesManager.IsOrInheritedFrom( objectCategoryOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID ) )
			{
				var op = ( ( ISessionHolder )ObjectHolder ).Session.ObjectDataManager.GetProperties( objectOID, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin, PropertyTags.DisplayName } );

				string _login = string.Empty;
				string _displayName = string.Empty;

				if( op[ 0 ].Value.Discriminator != ptError.ConstVal )
				{
					_login = op[ 0 ].Value.GetstrVal();
				}

				if( op[ 1 ].Value.Discriminator != ptError.ConstVal )
				{
					_displayName = op[ 1 ].Value.GetstrVal();
				}
				else
				{
					_displayName = _login;
				}

				ad = new AddressDescription( _login, "JALMEZO", _displayName );
			}
			else
			{
				if( !parentOID.IsEquals( ( ( ISessionHolder )ObjectHolder ).Session.GetSpecialMessagingFolder( SpecialMessagingFolder.Contacts ) ) )
				{
					type = (byte)ObjectType.MailUser;
				}

				mah.Load( objectOID );

				ad = mah.GetFirstAddress( 0 );
			}
			return ad;
		}

		void _UpdateDeleteButton()
		{
			bool enabled = false;

			// The delete action is enabled only while at least one row is selected.
			if( _DataGridView.SelectedRows.Count != 0 )
			{
				enabled = true;
			}

			IAction action = _FindActionByName( ActionDeleteMemberName );
			if( action != null )
			{
				action.Enabled = enabled;
			}
		}

		IAction _FindActionByName( string name )
		{
			// Without an action manager there is no action to update, so null is returned and
			// callers skip it.
			if( _ActionManager == null )
			{
				return null;
			}
			return _ActionManager.FindAction( name );
		}

		void _ActionAddMember_Perform()
		{
			_AddContacts();
		}

		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();
			_UpdateDeleteButton();
		}

		/// <summary>
		/// Collects the object OIDs of the selected rows, skipping rows without an
		/// AddressDescription2 tag.
		/// </summary>
		List<OID> _GetSelectionObjectOIDs()
		{
			List<OID> oids = new List<OID>();

			DataGridViewSelectedRowCollection selectedRows = _DataGridView.SelectedRows;

			for( int i = 0; i < selectedRows.Count; i++ )
			{
				DataGridViewRow row = selectedRows[ i ];
				AddressDescription2 selectedItem = row.Tag as AddressDescription2;
				if( selectedItem != null )
				{
					oids.Add( selectedItem.ObjectOID );
				}
			}
			return oids;
		}

		void _ActionDeleteMember_Perform()
		{
			_DeleteSelectedContacts();
		}

		/// <summary>
		/// Removes each selected row from the grid and its address from _AllAddress, so the next
		/// save drops it. It then marks the control dirty and refreshes the delete action.
		/// </summary>
		void _DeleteSelectedContacts()
		{
			DataGridViewSelectedRowCollection selectedRows = _DataGridView.SelectedRows;

			if( selectedRows.Count == 0 )
				return;

			for( int i = 0; i < selectedRows.Count; i++ )
			{
				DataGridViewRow row = selectedRows[ i ];

				AddressDescription2 selectedItem = row.Tag as AddressDescription2;
				if( selectedItem != null )
				{
					_AllAddress.Remove( selectedItem );
				}

				_DataGridView.Rows.Remove( row );
			}

			_Dirty = true;

			RaiseDirtyChanged( EventArgs.Empty );

			_UpdateDeleteButton();
		}

		/// <summary>
		/// Opens only the first selected object, in a modal window sited like the address-book
		/// window.
		/// </summary>
		void _OpenSelectedObjects()
		{
			using( new FUIS.SystemWaitCursor() )
			{
				List<OID> oids = _GetSelectionObjectOIDs();
				if( oids != null && oids.Count > 0 )
					using( IObjectHolder oh = ( ( ISessionHolder )ObjectHolder ).Session.OpenObject( oids[ 0 ] ) )
					using( IWindowForm a = ( IWindowForm )oh.Category.FormInfoManager.OpenForm( Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Window, null ) )
					{
						if( a == null )
							return;

						IPersistObject a_view = ( IPersistObject )a;
						if( a_view == null )
							return;

						a.SetSite( ( ( ISessionHolder )ObjectHolder ).Session.ViewSite );

						IObjectSite view_site;
						( ( ISessionHolder )ObjectHolder ).Session.ViewSite.GetObjectSite( a_view, oh, out view_site );
						a_view.LoadObject( oh, null, view_site );
						a.ShowModal();
					}
			}
		}

		// ****************** Object state query methods ******************

		public override bool CanSave
		{
			// Each query that fails on an empty or placeholder name also shows the error icon
			// beside the name box.
			get
			{
				string basicStr = _NameTextBox.Text.Trim();

				if( String.IsNullOrEmpty( basicStr ) || basicStr == Resource.DistributionListDefaultName )
				{
					_ErrorProvider.SetIconPadding( _NameTextBox, -18 );
					_ErrorProvider.SetError( _NameTextBox, Resource.InvalidName );
					return false;
				}

				return base.CanSave;
			}
		}

		public override void ActionPerform( string actionUniqueName )
		{
			// The base class handles the action first; the two member actions are then matched by
			// name.
			base.ActionPerform( actionUniqueName );

			if( actionUniqueName == ActionAddMemberName )
			{
				_ActionAddMember_Perform();
				return;
			}
			else if( actionUniqueName == ActionDeleteMemberName )
			{
				_ActionDeleteMember_Perform();
				return;
			}
		}
		#endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox _NameTextBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ErrorProvider _ErrorProvider;
		private System.Windows.Forms.DataGridView _DataGridView;
		private System.Windows.Forms.DataGridViewImageColumn _IconColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _NameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _AddressColumn;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			// The lazily created bold font is not owned by components, so it is disposed here.
			if( disposing && _BoldFont != null )
			{
				_BoldFont.Dispose();
				_BoldFont = null;
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The grid is read-only, full-row select and without user-added rows, so rows change only
		/// through _AddressToGrid and _DeleteSelectedContacts.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DistributionList ) );
			this._NameTextBox = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider( this.components );
			this._DataGridView = new System.Windows.Forms.DataGridView();
			this._IconColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this._NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._AddressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.groupBox1.SuspendLayout();
			( ( System.ComponentModel.ISupportInitialize )( this._ErrorProvider ) ).BeginInit();
			( ( System.ComponentModel.ISupportInitialize )( this._DataGridView ) ).BeginInit();
			this.SuspendLayout();
			// 
			// _NameTextBox
			// 
			resources.ApplyResources( this._NameTextBox, "_NameTextBox" );
			this._NameTextBox.Name = "_NameTextBox";
			// 
			// groupBox1
			// 
			resources.ApplyResources( this.groupBox1, "groupBox1" );
			this.groupBox1.Controls.Add( this.label1 );
			this.groupBox1.Controls.Add( this._NameTextBox );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources( this.label1, "label1" );
			this.label1.Name = "label1";
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			// 
			// _DataGridView
			// 
			this._DataGridView.AllowUserToAddRows = false;
			this._DataGridView.AllowUserToDeleteRows = false;
			this._DataGridView.AllowUserToResizeColumns = false;
			this._DataGridView.AllowUserToResizeRows = false;
			resources.ApplyResources( this._DataGridView, "_DataGridView" );
			this._DataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
			this._DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._DataGridView.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
				this._IconColumn,
				this._NameColumn,
				this._AddressColumn } );
			this._DataGridView.GridColor = System.Drawing.SystemColors.Window;
			this._DataGridView.Name = "_DataGridView";
			this._DataGridView.ReadOnly = true;
			this._DataGridView.RowHeadersVisible = false;
			this._DataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this._DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			// 
			// _IconColumn
			// 
			this._IconColumn.FillWeight = 20F;
			this._IconColumn.Frozen = true;
			resources.ApplyResources( this._IconColumn, "_IconColumn" );
			this._IconColumn.Image = ( ( System.Drawing.Image )( resources.GetObject( "_IconColumn.Image" ) ) );
			this._IconColumn.Name = "_IconColumn";
			this._IconColumn.ReadOnly = true;
			// 
			// _NameColumn
			// 
			this._NameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources( this._NameColumn, "_NameColumn" );
			this._NameColumn.Name = "_NameColumn";
			this._NameColumn.ReadOnly = true;
			this._NameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// _AddressColumn
			// 
			this._AddressColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources( this._AddressColumn, "_AddressColumn" );
			this._AddressColumn.Name = "_AddressColumn";
			this._AddressColumn.ReadOnly = true;
			// 
			// DistributionList
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this._DataGridView );
			this.Controls.Add( this.groupBox1 );
			this.Name = "DistributionList";
			this.groupBox1.ResumeLayout( false );
			this.groupBox1.PerformLayout();
			( ( System.ComponentModel.ISupportInitialize )( this._ErrorProvider ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( this._DataGridView ) ).EndInit();
			this.ResumeLayout( false );
		}

		#endregion
	}
}
