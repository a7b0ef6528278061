/*
 * Lets the user pick actors either from an inline reference editor or from a multi-select dialog,
 * and reports each pick through OnActorsSelected instead of keeping it. Initialize must be called
 * before use: it stores the session and the OIDs to exclude, and it configures the editor.
 * Choosing a value in the editor fires the event at once and clears the editor. The Add button
 * takes the editor's value if there is one, and otherwise opens ChooseActorsForm. A private layout
 * engine pins the button to the top right and stretches the editor beside it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Actors
{
	public class ActorsSelectionControl : UserControl
	{
		/// <summary>
		/// This is null until Initialize runs. The editor setup and the dialog both depend on it.
		/// </summary>
		IJalmeZoSession _JalmeZoSession;
		/// <summary>
		/// These OIDs are passed to the editor as skipped objects and are hidden in the dialog, so
		/// actors already chosen elsewhere are not offered again.
		/// </summary>
		DS.OID[] _ExcludeActorsOIDs = null;

		/// <summary>
		/// _components field
		/// </summary>
		private IContainer components = null;
		/// <summary>
		/// The _ObjectReferenceValueEditorControlUsers control
		/// </summary>
		private ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControlUsers;
		/// <summary>
		/// The _ButtonAdd control
		/// </summary>
		private Button _ButtonAdd;

		#region Constructors and destructor

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ActorsSelectionControl"/>.
		/// </summary>
		public ActorsSelectionControl()
		{
			InitializeComponent();
			_ButtonAdd.Click += _ButtonAdd_Click;
		}

		/// <summary>
		/// A call with no exclusions receives an empty array through params, while an explicit null
		/// stays null.
		/// </summary>
		public void Initialize( IJalmeZoSession jalmeZoSession, params OID[] excludeUsersOIDs )
		{
			_JalmeZoSession = jalmeZoSession;
			_ExcludeActorsOIDs = excludeUsersOIDs;
			_InitializeUsersComboBox();
		}

		#endregion //Constructors and destructor

		/// <summary>
		/// A single lazily created instance is shared by every ActorsSelectionControl. It holds no
		/// per-control state.
		/// </summary>
		private class LayoutEngineEx : LayoutEngine
		{
			private static LayoutEngineEx _LayoutEngine;

			public static LayoutEngineEx Instance
			{
				get
				{
					if (_LayoutEngine == null)
						_LayoutEngine = new LayoutEngineEx();
					return _LayoutEngine;
				}
			}

			const int offset = 3;
			public override bool Layout( object container, LayoutEventArgs layoutEventArgs )
			{
				ActorsSelectionControl container2 = container as ActorsSelectionControl;
				// For another container type or a hidden control it returns false and leaves the
				// bounds as they are.
				if ( container2 == null || !container2.Visible )
					return false;

				// With a width of 405 and a 27-wide button, x = 405 - 27 - 3 = 375 and y = 3,
				// which matches the designer layout.
				container2._ButtonAdd.SetBounds( container2.DisplayRectangle.Width - container2._ButtonAdd.Width - ActorsSelectionControl.LayoutEngineEx.offset, ActorsSelectionControl.LayoutEngineEx.offset, container2._ButtonAdd.Width, container2._ButtonAdd.Height );
				// The editor is centred on the button's height. With a button of 27 and an editor
				// of 21, y = 13 + 3 - 10 = 6 in integer maths. The width is 405 - 9 - 27 = 369,
				// which leaves 3 px on each side of the button.
				container2._ObjectReferenceValueEditorControlUsers.SetBounds( ActorsSelectionControl.LayoutEngineEx.offset, container2._ButtonAdd.Height / 2 + ActorsSelectionControl.LayoutEngineEx.offset - container2._ObjectReferenceValueEditorControlUsers.Height / 2, container2.Width - ActorsSelectionControl.LayoutEngineEx.offset * 3 - container2._ButtonAdd.Width, container2._ObjectReferenceValueEditorControlUsers.Height );
				return true;
			}
		}

		/// <summary>
		/// Overriding this sends all of the control's layout through LayoutEngineEx instead of
		/// anchoring.
		/// </summary>
		public override LayoutEngine LayoutEngine
		{
			get
			{
				return LayoutEngineEx.Instance;
			}
		}

		private void _InitializeUsersComboBox()
		{
			// Fetches the object category by its OID and takes the description of its owner-OID
			// attribute, so the editor offers the values of that reference. Index 0 expects the
			// lookup to return at least one category.
			IAttributeDescriptionHolder ownerAttribute = _JalmeZoSession.CategoriesManager.GetCategories( new OID[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryObjectOID } )[0][Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID];
			_ObjectReferenceValueEditorControlUsers.Attribute = ownerAttribute;
			// ShowBlockedUsers defaults to false, so the disabled-account filter applies unless it
			// is set.
			if ( !ShowBlockedUsers )
				_ObjectReferenceValueEditorControlUsers.ContentsRestriction = _GetRestrictionIgnoreBlockedUsers();
			_ObjectReferenceValueEditorControlUsers.DisableAutoselect = true;
			_ObjectReferenceValueEditorControlUsers.OnValueChanged += _ObjectReferenceValueEditorControlUsers_OnValueChanged;
			_UpdateComboBoxContents();
		}

		private void _ObjectReferenceValueEditorControlUsers_OnValueChanged( object sender, EventArgs e )
		{
			// Any change in the editor is treated as a selection: it is reported, and then the
			// exclusion list is pushed to the editor again.
			_AddUserFromComboBox();
			_UpdateComboBoxContents();
		}

		public bool ReadOnly
		{
			get
			{
				return _ObjectReferenceValueEditorControlUsers.ReadOnly;
			}
			set
			{
				_ObjectReferenceValueEditorControlUsers.ReadOnly = value;
				// The Add button follows the editor's state, so read-only mode blocks both ways of
				// adding.
				_ButtonAdd.Enabled = !value;
			}
		}

		public OID[] ExcludeActorsOIDs
		{
			get
			{
				return _ExcludeActorsOIDs;
			}
			set
			{
				_ExcludeActorsOIDs = value;
				// Setting the exclusions reloads the editor at once so newly excluded actors
				// disappear from it.
				_UpdateComboBoxContents();
			}
		}

		private void _UpdateComboBoxContents()
		{
			// In read-only mode the new exclusions are not sent to the editor and nothing is
			// reloaded.
			if ( ReadOnly )
				return;

			_ObjectReferenceValueEditorControlUsers.SkipedObjectOIDs = ExcludeActorsOIDs;
			_ObjectReferenceValueEditorControlUsers.ReloadContents();
		}

		private bool _AddUserFromComboBox()
		{
			// This is false for null or any non-OID value, so an empty editor returns false and
			// fires nothing.
			if ( _ObjectReferenceValueEditorControlUsers.Value is OID )
			{
				_FireOnActorsSelected( new OID[] { (OID)_ObjectReferenceValueEditorControlUsers.Value } );
				_ObjectReferenceValueEditorControlUsers.Value = null;
				return true;
			}
			return false;
		}

		public event ActorsSelectionEventHandler OnActorsSelected;

		private void _FireOnActorsSelected( OID[] actorsOIDs )
		{
			// With no subscribers the selection is dropped silently.
			if ( OnActorsSelected != null )
				OnActorsSelected( this, new ActorsSelectionEventArgs( actorsOIDs ) );
		}

		private void _ButtonAdd_Click( object sender, EventArgs e )
		{
			using ( new SystemWaitCursor() )
			{
				// A value already in the editor takes priority. The dialog opens only when the
				// editor holds no OID.
				if ( !_AddUserFromComboBox() )
				{
					using ( ChooseActorsForm chooseActorsForm = new ChooseActorsForm() )
					{
						// The dialog hides the excluded actors, keeps the administrators group
						// visible and allows several actors to be chosen.
						chooseActorsForm.ActorsListEx.HideActors( ExcludeActorsOIDs );
						chooseActorsForm.ActorsListEx.HideAdministratorsGroup = false;
						chooseActorsForm.ActorsListEx.SelectionProvider.SelectionMode = SelectionModeEnum.MultiSelect;
						chooseActorsForm.ActorsListEx.Load( _JalmeZoSession );
						// Cancelling, or an empty selection below, returns early, which skips the
						// refresh at the end.
						if ( chooseActorsForm.ShowDialog( this ) != DialogResult.OK )
							return;

						List<OID> selectedOIDs = SelectionProviderHelper.GetSelectedOIDs( chooseActorsForm.ActorsListEx.SelectionProvider );
						if ( selectedOIDs.Count == 0 )
							return;

						_FireOnActorsSelected( selectedOIDs.ToArray() );
					}
				}
				// The refresh runs after an editor pick or a dialog pick so the editor reloads
				// with the current exclusions.
				_UpdateComboBoxContents();
			}
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager( typeof( ActorsSelectionControl ) );
			this._ObjectReferenceValueEditorControlUsers = new ObjectReferenceValueEditorControl();
			this._ButtonAdd = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _ObjectReferenceValueEditorControlUsers
			// 
			this._ObjectReferenceValueEditorControlUsers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._ObjectReferenceValueEditorControlUsers.ButtonImageEdit = (System.Drawing.Image)resources.GetObject( "_ObjectReferenceValueEditorControlUsers.ButtonImageEdit" );
			this._ObjectReferenceValueEditorControlUsers.ButtonImageOpen = (System.Drawing.Image)resources.GetObject( "_ObjectReferenceValueEditorControlUsers.ButtonImageOpen" );
			this._ObjectReferenceValueEditorControlUsers.ContentsRestriction = null;
			this._ObjectReferenceValueEditorControlUsers.DisableAutoselect = false;
			this._ObjectReferenceValueEditorControlUsers.DisplayAttributeTag = null;
			this._ObjectReferenceValueEditorControlUsers.EnableSelectButton = false;
			this._ObjectReferenceValueEditorControlUsers.FormManager = null;
			this._ObjectReferenceValueEditorControlUsers.Location = new System.Drawing.Point( 3, 6 );
			this._ObjectReferenceValueEditorControlUsers.Margin = new System.Windows.Forms.Padding( 0 );
			this._ObjectReferenceValueEditorControlUsers.MinimumSize = new System.Drawing.Size( 0, 21 );
			this._ObjectReferenceValueEditorControlUsers.Name = "_ObjectReferenceValueEditorControlUsers";
			this._ObjectReferenceValueEditorControlUsers.ReadOnly = false;
			this._ObjectReferenceValueEditorControlUsers.RecursiveDictionaryQuery = false;
			this._ObjectReferenceValueEditorControlUsers.SelectButtonOnly = false;
			this._ObjectReferenceValueEditorControlUsers.SelectIfContentMatched = false;
			this._ObjectReferenceValueEditorControlUsers.Size = new System.Drawing.Size( 369, 21 );
			this._ObjectReferenceValueEditorControlUsers.TabIndex = 3;
			// 
			// _ButtonAdd
			// 
			this._ButtonAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._ButtonAdd.Image = (System.Drawing.Image)resources.GetObject( "_ButtonAdd.Image" );
			this._ButtonAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._ButtonAdd.Location = new System.Drawing.Point( 375, 3 );
			this._ButtonAdd.Name = "_ButtonAdd";
			this._ButtonAdd.Size = new System.Drawing.Size( 27, 27 );
			this._ButtonAdd.TabIndex = 4;
			this._ButtonAdd.UseVisualStyleBackColor = true;
			// 
			// ActorsSelectionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this._ObjectReferenceValueEditorControlUsers );
			this.Controls.Add( this._ButtonAdd );
			this.Name = "ActorsSelectionControl";
			this.Size = new System.Drawing.Size( 405, 33 );
			this.ResumeLayout( false );
		}

		/// <summary>
		/// Wraps a bit-mask test of AccountOptions against the AcfDisabled bit in a NOT
		/// restriction. The editor therefore leaves out the accounts that the bit-mask test
		/// matches.
		/// </summary>
		private TableRestriction _GetRestrictionIgnoreBlockedUsers()
		{
			const int AcfDisabled = 0x00000008;

			BitMaskRestrictionHelper bmRestr =
				new BitMaskRestrictionHelper( Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.AccountOptions, 0, AcfDisabled );
			TableRestrictionHelper tblRestr =
				new TableRestrictionHelper( DS.resNOT.ConstVal, bmRestr );
			return tblRestr.GetTableRestriction();
		}
		/// <summary>
		/// Gets or sets a value indicating whether [show locked users].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [show locked users]; otherwise, <c>false</c>.
		/// </value>
		private bool ShowBlockedUsers { get; set; }
	}
}
