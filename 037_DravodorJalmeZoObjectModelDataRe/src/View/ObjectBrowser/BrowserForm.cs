/*
 * Hosts a form that shows an object tree on one side of a splitter and in-place editor forms
 * beside it, and exposes itself as the view site, selection context, tool strip provider and
 * object site for the rest of the view layer. The constructor builds the layout, wires tree events
 * and creates the commands, forms and form-manager helpers. Tree selection changes drive
 * _UpdateButtonsState, which enables and hides actions from the selected node, its category and a
 * bit-flag property on the selected object. Closing and QueryShutdown both run through
 * _InternalShutdown, and window geometry is kept in BrowserSettings, read on Load and written on
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Dravodor.FUIS;
using ServerConverters = Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using MainResource = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser.Resource;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Settings;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser
{
	/// <summary>
	/// This is a borwser which shows the JalmeZo context as a tree. Additionally a object can be viewed and edited.
	/// </summary>
	public partial class BrowserForm : Form,
		IObjectSite3,
		IObjectChooser,

		IWindowForm,

		ISelectionContext2,
		System.Configuration.IPersistComponentSettings,
		ICommandsExtSupport,

		IToolStripProvider2,

		IBrowserForm,
		IViewSite4
	{
		#region  Fields 
	
		/// <summary>
		/// Last known window state, size and location while not minimized; OnClientSizeChanged
		/// keeps them current so SaveComponentSettings can persist real geometry even when the form
		/// is minimized.
		/// </summary>
		private FormWindowState _WindowLastState;
		private Size _WindowLastSize;
		private Point _WindowLastLocation;

		/// <summary>
		/// Persisted form state, size, location, tree width and tool strip locations; read by
		/// _InternalLoadSettings and written by SaveComponentSettings.
		/// </summary>
		private readonly BrowserSettings _Settings;

		/// <summary>
		/// Handles plugin command extensions and installs their commands into context menus;
		/// disposed and cleared in Dispose.
		/// </summary>
		private CommandsExtSupport _CommandsSupport;
		private FormsSupport _FormsSupport;

		/// <summary>
		/// Assigned once in the constructor, either adopted from the caller or created new, and
		/// shut down in _InternalShutdown.
		/// </summary>
		private readonly FormManager _FormManager;

		/// <summary>
		/// Created in code rather than by the designer; it hosts the status strip at the bottom,
		/// the menu and tool strips at the top, and the tree, splitter and in-place form in its
		/// content panel.
		/// </summary>
		private ToolStripContainer _ToolStripContainer; 

		/// <summary>
		/// These two actions are built in _InitializeToolStripItems instead of the designer, and
		/// the category-icons one stays hidden until ShowAdditionalOptions is set.
		/// </summary>
		private FUIS.Action _ActionShowCategoryIconsOnCategories;
		private FUIS.Action _ActionSettings;

		/// <summary>
		/// Created lazily by the BusinessLogic property on first access.
		/// </summary>
		private View.BusinessLogic.ViewSite _BusinessLogicViewSite;

		/// <summary>
		/// Holds the actions appended in _InitializeToolStripItems and is handed out through
		/// ActionManager; disposed and set to null in Dispose.
		/// </summary>
		private Plugins.Commands.ActionManager _ActionManager = new Plugins.Commands.ActionManager ();
		#endregion

		/// <summary>
		/// Runs once, the first time the type is used, so the mouse-wheel message filter is
		/// registered for the whole application rather than once per form.
		/// </summary>
		static BrowserForm ()
		{
			Application.AddMessageFilter ( new FUIS.WindowsFormsPatches.MouseWheelMessageFilter () );
		}

		/// <summary>
		/// Exposes the helper that owns the current in-place form and its save and delete
		/// operations.
		/// </summary>
		public IFormsSupport FormsSupport
		{
			get { return _FormsSupport; }
		}

		/// <summary>
		/// Passes null so the main constructor creates a FormManager of its own.
		/// </summary>
		public BrowserForm() : this(null)
		{
		}


	
		/// <summary>
		/// Initializes a new instance of BrowserForm.
		/// </summary>
		/// <param name="formManager">Form manager to use. If it is null or not a FormManager, a new one is created.</param>
		public BrowserForm (IFormManager formManager)

		{
			// Designer controls must exist first, because every following step reads or rewires
			// them.
			InitializeComponent ();

			// Seeds the last-known geometry with the designer values so a save before any resize
			// still has usable numbers.
			_WindowLastState = WindowState;
			_WindowLastSize = Size;
			_WindowLastLocation = Location;

			// Renames menus to the standard names and binds the actions before any selection event
			// can call _UpdateButtonsState.
			_InitializeToolStripItems ();

			// The tree gets this form as its site and re-raises its chooser and selection events
			// through this form's own events.
			_ObjectsTreeViewControl.SetSite ( this );
			_ObjectsTreeViewControl.DragNDropEnabled = true;
			// The casts assume the tree control implements IObjectChooser and ISelectionContext;
			// the handlers forward its events to subscribers of this form.
			var objectsTreeViewChooser = _ObjectsTreeViewControl as IObjectChooser;
			objectsTreeViewChooser.OnObjectChoosed += objectsTreeViewChooser_OnObjectChoosed;
			var objectsTreeViewSelection = _ObjectsTreeViewControl as ISelectionContext;
			objectsTreeViewSelection.BeforeSelect += _ObjectsTreeViewControl_BeforeSelect;
			objectsTreeViewSelection.AfterSelect += ObjectsTreeView_AfterSelect;
			objectsTreeViewSelection.ContextChanged += _ObjectsTreeViewControl_ContextChanged;

			// Created after the tree wiring but before the form is loaded, since BrowserForm_Load
			// reads it through _InternalLoadSettings.
			_Settings = new BrowserSettings ();

			// Needs this form in several roles at once (site, selection context, tool strip
			// provider) and is tied to the object browser view context.
			_CommandsSupport = new CommandsExtSupport ( this, this, ViewContext.ObjectBrowser, this );
			// The forms helper watches the tree for selection and owns the in-place form container
			// whose control fills the content area.
			_FormsSupport = new FormsSupport ( _ObjectsTreeViewControl, this,this, null);
			_FormsSupport.CurrentInplaceForm.Control.Dock = DockStyle.Fill;


			// Layout is suspended on the container and each of its panels while controls are moved
			// in, and resumed in the same order below.
			_ToolStripContainer = new ToolStripContainer ();
			_ToolStripContainer.BottomToolStripPanel.SuspendLayout ();
			_ToolStripContainer.ContentPanel.SuspendLayout ();
			_ToolStripContainer.TopToolStripPanel.SuspendLayout ();
			_ToolStripContainer.SuspendLayout ();

			// Moving the designer status strip into the container's bottom panel detaches it from
			// the form itself.
			_ToolStripContainer.BottomToolStripPanel.Controls.Add ( this._StatusStrip );
			_ToolStripContainer.Dock = DockStyle.Fill;

			this._HelpLinkStatusLabel.Click += _HelpLinkStatusLabel_Click;

			// Добавляем холст с расположенными на нем контролами.
			
			_ToolStripContainer.ContentPanel.Controls.Add ( _FormsSupport.CurrentInplaceForm.Control );
			// WinForms docks children from the last added to the first, so the tree and splitter
			// added after the in-place form are laid out before it, and the fill-docked in-place
			// form takes the space they leave.
			_ToolStripContainer.ContentPanel.Controls.Add ( _Splitter );
			_ToolStripContainer.ContentPanel.Controls.Add ( _ObjectsTreeViewControl );

			
			_ToolStripContainer.Name = "_ToolStripContainer";
			// The menu strip is added before the main tool strip, so they sit at indices 0 and 1
			// of the top panel; any control at index 2 is what the advanced tool strip settings
			// refer to.
			_ToolStripContainer.TopToolStripPanel.Controls.Add ( this._MainMenuStrip );
			_ToolStripContainer.TopToolStripPanel.Controls.Add ( this._MainToolStrip );
			this.Controls.Add ( _ToolStripContainer );
		
			// Each panel is resumed before the container, mirroring the suspend order above.
			_ToolStripContainer.BottomToolStripPanel.ResumeLayout ( false );
			_ToolStripContainer.BottomToolStripPanel.PerformLayout ();
			_ToolStripContainer.ContentPanel.ResumeLayout ( false );
			_ToolStripContainer.ContentPanel.PerformLayout ();
			_ToolStripContainer.TopToolStripPanel.ResumeLayout ( false );
			_ToolStripContainer.TopToolStripPanel.PerformLayout ();
			_ToolStripContainer.ResumeLayout ( false );
			_ToolStripContainer.PerformLayout ();

			// Fonts are applied after all controls have been moved into the container so the moved
			// strips and panels pick up the same font.
			FontApplier.ApplyFont ( this );

			if ( this.MainStatusStrip != null )
			{
				FontApplier.ApplyFontToolStrip ( this.MainStatusStrip );
			}

			if ( this.MainToolStrip != null )
			{
				FontApplier.ApplyFontToolStrip ( this.MainToolStrip );
			}

		    if ( this.ToolStripContainer != null )
		        FontApplier.ApplyFont ( this.ToolStripContainer );

			if ( this.MainMenu != null )
			{
			    FontApplier.ApplyFontToolStrip(this.MainMenu);
			}


			// A null manager or one that is not a FormManager leads to a new manager bound to this
			// form; an existing FormManager is re-pointed at this form as its view site instead.
			if ( formManager == null )
			{
				_FormManager = new FormManager ( this );
                _FormManager.ServerCultureInfo = ServerCultureInfo;
			}
			else
			{
				_FormManager = formManager as FormManager;
				if ( _FormManager == null )
				{
					_FormManager = new FormManager ( this );
                    _FormManager.ServerCultureInfo = ServerCultureInfo;
				}
				else
				{
					_FormManager.ResetViewSite ( this );
				}
			}

			// The caption uses the product-name pattern when product information returns a
			// non-blank name and the server-management pattern otherwise.
			String productName = Dravodor.JalmeZo.ApplicationServer.ProductName.GetProductInfo ( null, Dravodor.JalmeZo.ApplicationServer.ProductInfoFields.ProductName );
			String caption = String.IsNullOrWhiteSpace ( productName ) ? String.Format ( MainResource.ServersManagement, Dravodor.JalmeZo.ApplicationServer.ProductName.Name ) : String.Format ( MainResource.ProductNamePattern, productName, Dravodor.JalmeZo.ApplicationServer.ProductName.Name );
			this.Text = caption;
		}

		/// <summary>
		/// When true and ForceClose has not been called, closing the window only hides it (see
		/// OnClosing).
		/// </summary>
		public bool HideOnClose { get; set; }
		 
		/// <summary>
		/// Gives the menus and actions standard names so plugins can find and merge with them, then
		/// binds each action to its menu items and handlers.
		/// </summary>
		private void _InitializeToolStripItems ()
		{
			// Standard names overwrite the designer names, so lookups by name must use
			// StandardMenuNames and StandardActionNames.
			this._MainToolStrip.Name = StandardMenuNames.MenuStripMain;
			this._FileToolStripMenuItem.Name = StandardMenuNames.MenuItemFile;
			this._EditToolStripMenuItem.Name = StandardMenuNames.MenuItemEdit;
			this._ViewToolStripMenuItem.Name = StandardMenuNames.MenuItemView;
			this._ToolsToolStripMenuItem.Name = StandardMenuNames.MenuItemTools;
			this._HelpToolStripMenuItem.Name = StandardMenuNames.MenuItemHelp;

			this._ExitToolStripMenuItem.Name = StandardActionNames.ActionAppExit;
			this._ExitToolStripMenuItem.Image = MainResource.image_Exit;

			// One separator action drives both the context menu separator and the File menu
			// separator, so they appear and disappear together.
			this._ActionSeparatorAfterCreateRemoveObject.Name = StandardSeparatorNames.SeparatorAfterCreateRemoveObject;
			_ActionManager.AppendAction ( this._ActionSeparatorAfterCreateRemoveObject );
			this._ActionSeparatorAfterCreateRemoveObject.Attach ( this._ContextMenuSeparatorAfterCreateRemoveObject );
			this._ActionSeparatorAfterCreateRemoveObject.Attach ( _MenuSeparatorCreateRemoveObject );


			
			// Each action follows the same pattern: attach the menu item, subscribe Perform, then
			// register with the action manager so it can be found later.
			this._ActionCreateDocument.Attach(this._CreateDocumentToolStripMenuItem);
			_ActionCreateDocument.Perform += _ActionCreateDocument_Perform;
			this._ActionManager.AppendAction(this._ActionCreateDocument);

			

			this._ActionCreateNewObject.Attach(this._CreateObjectToolStripContextMenuItem);
			_ActionCreateNewObject.Perform +=_ActionCreateNewObject_Perform;
			this._ActionManager.AppendAction(this._ActionCreateNewObject);

			this._ActionRemoveObjectReference.Attach(this._RemoveObjectReferenceToolStripContextMenuItem);
			_ActionRemoveObjectReference.Perform += _ActionRemoveObjectReference_Perform;
			this._ActionManager.AppendAction(this._ActionRemoveObjectReference);

			this._ActionCleaningObjects.Attach(this._CleanObjectsToolStripContextMenuItem);
			_ActionCleaningObjects.Perform += _ActionCleaningObjects_Perform;
			this._ActionManager.AppendAction(this._ActionCleaningObjects);

			// A single refresh action drives the tool strip button, the context menu item and the
			// File menu item, all reachable through F5; the two menu items are switched back to
			// image and text after attaching.
			this._ActionRefreshData.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this._ActionRefreshData.Shortcut = Shortcut.F5;
			_ActionRefreshData.Attach(this._RefreshDataToolStripButton);
			_ActionRefreshData.Attach(this._RefreshDataToolStripContextMenuItem);
			_ActionRefreshData.Attach(this._RefreshDataToolStripMenuItem);
			this._RefreshDataToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			this._RefreshDataToolStripContextMenuItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			_ActionRefreshData.Perform += _ActionRefreshData_Perform;
			this._ActionManager.AppendAction(this._ActionRefreshData);


			// The Options item stays hidden; settings are reached through the Settings item bound
			// below.
			this._OptionsToolStripMenuItem.Visible = false;


			// Its initial check state mirrors the stored view setting, and both the action and its
			// menu item start hidden until ShowAdditionalOptions turns them on.
			this._ActionShowCategoryIconsOnCategories = new FUIS.Action ();
			this._ActionShowCategoryIconsOnCategories.Name = "ActionShowCategoryIconsOnCategories";
			this._ActionShowCategoryIconsOnCategories.Text = MainResource.ActionShowCategoryIconsOnCategoriesText;
			this._ActionShowCategoryIconsOnCategories.Image = MainResource.colors;
			this._ActionShowCategoryIconsOnCategories.Checked = ViewSettings.Default.ShowCategoryIconsOnCategories;
			this._ActionShowCategoryIconsOnCategories.Perform += _ActionShowCategoryIconsOnCategories_Perform;
			this._ActionShowCategoryIconsOnCategories.Attach ( _ShowCategoryIconsOnCategoriesToolStripMenuItem );
			this._ActionShowCategoryIconsOnCategories.Visible = false;
			this._ShowCategoryIconsOnCategoriesToolStripMenuItem.Visible = false;


			// This action is attached to the Tools menu item only and is not registered with the
			// action manager.
			this._ActionSettings = new FUIS.Action ();
			this._ActionSettings.Name = "Settings";
			this._ActionSettings.Text = MainResource.Settings;
		    this._ActionSettings.Perform += _ActionSettings_Perform;
			this._ActionSettings.Image = MainResource.gear;
		    this._ActionSettings.Attach(_SettingsToolStripMenuItem);
		}

		/// <summary>
		/// Creates a document by finding the first activated in-place view that shows the folder's
		/// documents container and asking its container form to create an object; if no view
		/// qualifies nothing happens.
		/// </summary>
		private void _ActionCreateDocument_Perform ( object sender, EventArgs e )
		{
			foreach ( IInplaceFormView view in this._FormsSupport.CurrentInplaceForm )
			{
				if ( view != null && view.FormInfo != null && view.InplaceForm != null )
				{
					if ( view.WasActivated && ( view.FormInfo.Context & FormContext.InplaceContainer ) != 0 )
					{
						// The container tag stays empty unless a form info supplies one, and an
						// empty tag skips the view.
						DS.TPropertyTag containerTag = ServerConverters.PropertyTag.Empty;
						// When the form info implements IFormInfoContainerTag its tag is used even
						// if empty, and IInplaceContainerInfo is consulted only when that
						// interface is absent.
						var customInfo = view.FormInfo as IFormInfoContainerTag;
						if ( customInfo != null )
						{
							if ( ServerConverters.PropertyTag.IsEmpty ( customInfo.ContainerTag ) == false )
							{
								containerTag = customInfo.ContainerTag;
							}
						}
						else
						{
							var inplaceInfo = view.FormInfo as IInplaceContainerInfo;
							if ( inplaceInfo != null && inplaceInfo.ContainerAttribute != null )
							{
								containerTag = inplaceInfo.ContainerAttribute.Tag;
							}
						}

						// Only views for the Documents attribute of a folder category, or a
						// category inheriting from it, while that folder is selected in the tree
						// qualify.
						if ( ServerConverters.PropertyTag.IsEmpty ( containerTag ) == false )
						{
							if ( DS.TPropertyTagExtensions.IsEquals ( containerTag, Folder.Attributes.Documents.Tag ) )
							{
								IObjectHolder container = this._ObjectsTreeViewControl.SelectedObject;
								if ( container != null && container.Category != null )
								{
									if ( container.Category.IsOrInheritedFrom ( Folder.Category.OID ) )
									{
										View.ObjectContainer.ObjectContainerInplaceForm form = view.InplaceForm as View.ObjectContainer.ObjectContainerInplaceForm;
										if ( form != null )
										{
											// The form's own CreateObject action must be visible
											// and enabled, so the form's rules for creation also
											// govern this command.
											IAction action = form.ActionManager.FindAction ( View.ObjectContainer.InplaceForm.Actions.CreateObject );
											if ( action != null )
											{
												if ( action.Visible && action.Enabled )
												{
													// Returns after the first view that creates an
													// object, so at most one document is created per
													// invocation.
													form.CreateObject ();
													return;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes every child in the selected messages folder's contents container, in batches
		/// with a cancellable progress form; the root node, non-object nodes and a declined
		/// confirmation all leave the folder untouched.
		/// </summary>
		private void _ActionCleaningObjects_Perform ( object sender, EventArgs e )
		{
			View.Tree.BasicTreeNode selectedNode = this._ObjectsTreeViewControl.SelectedNode as View.Tree.BasicTreeNode;
			if ( selectedNode == null )
				return;
			// Root nodes are never cleaned.
			if ( ( selectedNode is View.Tree.RootObjectTreeNode ) == false )
			{
				View.Tree.ObjectTreeNode objectNode = selectedNode as View.Tree.ObjectTreeNode;
				if ( objectNode == null || objectNode.Object == null )
					return;
				DialogResult dialogResult = MessageBox.Show( MainResource.DoYouWhantToRemoveObjects,
					MainResource.CleanUpFolderCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation );
				if ( dialogResult == DialogResult.No )
					return;

				// The child list is read once, before the progress form opens, so children added
				// during cleaning are not removed.
				using ( new SystemWaitCursor () )
				{
					DS.OID folderOID = objectNode.Object.Id;
					// An empty or null child list ends the operation after confirmation without
					// showing progress.
					DS.OID[] messagesOIDs = objectNode.Object.Session.ObjectDataManager.GetChildren ( folderOID,
						ApplicationServer.Messaging.Schema.MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag );
					if ( messagesOIDs == null || messagesOIDs.Length == 0 )
						return;
					Exception error = null;

					// Progress is set by hand from the batch loop, and the stop button lets the
					// user interrupt between batches.
					View.ProgressExecutor executor = new View.ProgressExecutor ();
					executor.ManualProgress = true;
					executor.Progress = 0;
					executor.Text = MainResource.CleanUpFolderCaption;
					executor.ProgressString = MainResource.CleanUpFolderCaption;
					executor.ShowStopButton = true;
					FontApplier.ApplyFont ( executor.ProgressForm.Form );
					// Any exception inside the delegate is stored rather than thrown, then
					// rethrown after ExecuteWithProgressForm returns.
					executor.ExecuteWithProgressForm ( null, () =>
					{
						// For example, 40 children give 2.5 percent per child, batches start at 0,
						// 17 and 34 with sizes 17, 17 and 6, and progress reaches 42.5, 85, then
						// 127.5, which is clamped to 100.
						double onePercent = 100.0 / messagesOIDs.Length;
						double progress = 0;
						try
						{
							int messageCount = messagesOIDs.Length;
							int removeFileBatchSize = 17;

							for ( int i = 0; i < messageCount; i += removeFileBatchSize )
							{
								// The stop flag is checked only before each batch, so batches
								// already sent stay removed after the user stops.
								if ( executor.StopProgress == true )
									break;
								executor.ProgressString = String.Format ( "{0} {1}/{2}", MainResource.CleanUpFolderCaption, i, messageCount );
								// The last batch is shortened to the children left, so the copy
								// never reads past the end of the array.
								int oidCount = System.Math.Min ( removeFileBatchSize, messageCount - i );
								DS.OID[] oids = new DS.OID[oidCount];
								for ( int j = 0; j < oidCount; j++ )
								{
									oids[j] = messagesOIDs[j + i];
								}

								objectNode.Object.Session.ObjectDataManager.RemoveChildren ( folderOID,
									ApplicationServer.Messaging.Schema.MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag, oids );
								// Progress always grows by a full batch, even for a shorter last
								// batch, which is why the value is clamped to 100.
								progress += ( onePercent * removeFileBatchSize );
								executor.Progress = System.Math.Min ( (int) progress, 100 );
							}
						}

						catch ( Exception ex )
						{
							// Remembering only the first exception ends the loop, because the
							// catch lies outside it.
							error = ex;
						}
					} );

					// Rethrowing here, outside the progress delegate, lets the exception leave
					// this handler.
					if ( error != null )
						throw error;
				}
			}
		}

		/// <summary>
		/// The settings dialog needs a server session, taken from the tree's selected object; with
		/// nothing selected a warning is shown instead.
		/// </summary>
		private void _ActionSettings_Perform ( object sender, EventArgs e )
		{
		    IJalmeZoSession session = _ObjectsTreeViewControl.SelectedObject != null? _ObjectsTreeViewControl.SelectedObject.Session : null;

		    if (session == null)
		    {
                MessageBox.Show(MainResource.NoConnetionToJalmeZoServer, ApplicationServer.ProductName.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ApplicationSettings.ApplicationSettingsFormHelper.ShowDialog(session);
		    
        }

		private Boolean _ShowAdditionalOptions;
		/// <summary>
		/// Показывать дополнительные опции меню («Иконки на папках»).
		/// </summary>
		public Boolean ShowAdditionalOptions	
		{
			// The setter also shows or hides the category-icons action and its menu item, which
			// _InitializeToolStripItems creates hidden.
			get { return _ShowAdditionalOptions; }
			set
			{ 
				_ShowAdditionalOptions = value;
				_ActionShowCategoryIconsOnCategories.Visible = value;
				this._ShowCategoryIconsOnCategoriesToolStripMenuItem.Visible = value;
			}
		}


		/// <summary>
		/// Both lines negate the current Checked value, so the stored setting and the check mark
		/// end up with the same new value.
		/// </summary>
		private void _ActionShowCategoryIconsOnCategories_Perform ( object sender, EventArgs e )
		{
			ViewSettings.Default.ShowCategoryIconsOnCategories = !_ActionShowCategoryIconsOnCategories.Checked;
			_ActionShowCategoryIconsOnCategories.Checked = !_ActionShowCategoryIconsOnCategories.Checked;
		}

		/// <summary>
		/// Refreshes only the current tree selection, under a wait cursor.
		/// </summary>
		private void _ActionRefreshData_Perform ( object sender, EventArgs e )
		{
			using ( new SystemWaitCursor() )
			{
				_ObjectsTreeViewControl.RefreshSelection ();
			}
		}

		/// <summary>
		/// Removes the selected object's reference from its parent after trying the special cases
		/// in order: documents libraries, dictionaries inside a library, the folder deletion check,
		/// user confirmation, then users and groups; only when none of them handles the object is
		/// RemoveChild called.
		/// </summary>
		private void _ActionRemoveObjectReference_Perform ( object sender, EventArgs e )
		{
			View.Tree.BasicTreeNode selectedNode = this._ObjectsTreeViewControl.SelectedNode as View.Tree.BasicTreeNode;
			if ( selectedNode == null )
				return;
			if ( ( selectedNode is View.Tree.RootObjectTreeNode ) == false )
			{
				View.Tree.ObjectTreeNode objectNode = selectedNode as View.Tree.ObjectTreeNode;
				if ( objectNode == null || objectNode.Object == null )
					return;
				// The specific AccessDenied exceptions are caught before the general Exception, so
				// each gets its own dialog instead of the generic exception form.
				try
				{
					// A top-level node, or one whose parent node carries no object, is checked
					// against the library storage; otherwise the access-control parent is compared
					// with the parent node's object.
					if ( objectNode.Parent == null )
					{
						if ( _RemoveLibrary ( objectNode.Object ) == true )
							return;
					}
					else
					{
						View.Tree.ObjectTreeNode parentNode = objectNode.Parent as View.Tree.ObjectTreeNode;
						if ( parentNode == null || parentNode.Object == null )
						{
							if ( _RemoveLibrary ( objectNode.Object ) == true )
								return;
						}
						else
						{
							if ( _RemoveLibrary2 ( parentNode.Object, objectNode.Object ) == true )
								return;
						}
					}

					// _RemoveDictionary returns false to stop; true means either the object is not
					// a dictionary in a library or RemoveDictionaries returned true, and in both
					// cases removal continues below.
					if ( this._RemoveDictionary ( objectNode.Object ) == false )
						return;

					// The folder check runs before the confirmation, so a prohibited deletion
					// never asks the user.
					if ( Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Folder.CanDeleteFolderHelper.CanDeleteFolder ( objectNode.Object ) == false )
					{
						MessageBox.Show ( MainResource.DeletionProhibitedText, MainResource.MessageBoxCaption,
							MessageBoxButtons.OK, MessageBoxIcon.Error );
						return;
					}

					DialogResult result = MessageBox.Show ( String.Format ( MainResource.ConfirmObjectReferenceRemoving, objectNode.Text ),
						MainResource.ObjectRemoving, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation );
					if ( result != DialogResult.Yes )
						return;

					// Users and groups under access-control containers are deleted or ungrouped
					// through the user and group managers; a true result means the generic removal
					// below must not run.
					if ( this._RemoveUserOrGroup ( objectNode.Object ) == true )
						return;
					// Generic removal detaches the object from its parent's container attribute by
					// the parent's Id and the attribute tag.
					objectNode.Object.Session.ObjectDataManager.RemoveChild ( objectNode.Object.Parent.Id, objectNode.Object.ParentContainerAttribute.Tag, objectNode.Object.Id );
				}
				catch ( DS.AccessDenied ex )
				{
					FUIS.ErrorUI.ExceptionForm.ShowException ( View.ObjectContainer.Resource.AccessDenied, ex.StackTrace, this.Text );
				}
				catch ( ApplicationServer.AccessControl.AccessDenied ex )
				{
						View.AccessControl.AccessDenied.AccessDeniedForm.ShowForm ( this, objectNode.Object.Session, ex );
				}
				catch ( Exception ex )
				{
						FUIS.ErrorUI.ExceptionForm.ShowException ( ex, this.Text );
				}
			}
		}
		/// <summary>
		/// Returns true when the rule does not apply (the parent is not a documents library or the
		/// object is not a dictionary), otherwise the result of LibraryHelper.RemoveDictionaries;
		/// objectHolder.Parent must not be null here.
		/// </summary>
		private Boolean _RemoveDictionary ( IObjectHolder objectHolder )
		{
			if ( ( objectHolder.Parent.Category.IsOrInheritedFrom ( DocumentsLibrary.Category.OID ) == false ) )
				return true;

			if ( ( objectHolder.Category.IsOrInheritedFrom ( Dictionary.Category.OID ) == false ) )
				return true;

			return View.BusinessLogic.Library.LibraryHelper.RemoveDictionaries ( objectHolder.Parent, new DS.OID[] { objectHolder.Id } );
		}

		/// <summary>
		/// Returns true only after removing a documents library whose parent is the library storage
		/// object; any other object returns false and is left for the later steps.
		/// </summary>
		private Boolean _RemoveLibrary ( IObjectHolder objectHolder )
		{
			if ( DS.OIDExtensions.IsEquals ( objectHolder.Parent.Id, DocumentsLibraryStorage.Objects.OID ) == false )
				return false;

			if ( ( objectHolder.Category.IsOrInheritedFrom ( DocumentsLibrary.Category.OID ) == false ) )
				return false;

			View.BusinessLogic.Library.LibraryHelper.RemoveLibraries ( objectHolder.Session, new DS.OID[] { objectHolder.Id } );
			return true;
		}
		/// <summary>
		/// Like _RemoveLibrary, but the library must have the parent node's object as its
		/// access-control parent instead of the storage object.
		/// </summary>
		private Boolean _RemoveLibrary2 ( IObjectHolder parentHolder, IObjectHolder objectHolder )
		{
			if ( DS.OIDExtensions.IsEquals ( objectHolder.Session.ObjectDataManager.AccessControlManager.GetParent ( objectHolder.Id ), parentHolder.Id ) == false )
				return false;

			if ( ( objectHolder.Category.IsOrInheritedFrom ( DocumentsLibrary.Category.OID ) == false ) )
				return false;

			View.BusinessLogic.Library.LibraryHelper.RemoveLibraries ( objectHolder.Session, new DS.OID[] { objectHolder.Id } );
			return true;
		}

		/// <summary>
		/// Handles objects held in an access-control user or group container, deleting or
		/// ungrouping them through the session's access-control manager; returns false whenever the
		/// generic RemoveChild path should be used.
		/// </summary>
		private Boolean _RemoveUserOrGroup ( IObjectHolder objectHolder )
		{
			IObjectHolder parent = objectHolder.Parent;
			DS.TPropertyTag atag = objectHolder.ParentContainerAttribute.Tag;
			Boolean isGroup = false;
			Boolean isServer = false;
			// isGroup is evaluated only when the parent is not an actors dictionary, so at most
			// one of isParentGroup and isGroup is true.
			Boolean isParentGroup = parent.Category.IsOrInheritedFrom ( ApplicationServer.AccessControl.Schema.Categories.CategoryActorsDictionaryOID );
			if ( isParentGroup == false )
				isGroup = parent.Category.IsOrInheritedFrom ( ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID );
			// The object must sit in the UserContainer or GroupContainer attribute of its parent
			// for any case to apply.
			Boolean isContainer = ( DS.TPropertyTagExtensions.IsEquals ( atag, ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer ) || DS.TPropertyTagExtensions.IsEquals ( atag, ApplicationServer.AccessControl.Schema.PropertyTags.GroupContainer ) );
			// isServer is evaluated only for non-users and is true when the object's category is
			// or inherits from the group category.
			Boolean isUser = objectHolder.Category.IsOrInheritedFrom ( ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID );
			if ( isUser == false )
				isServer = objectHolder.Category.IsOrInheritedFrom ( ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID );

			// These three guards return false for objects outside an actors dictionary or group,
			// outside a user or group container, or that are neither user nor group.
			if ( ( isParentGroup == false ) && ( isGroup == false ) )
				return false;
			if ( isContainer == false )
				return false;
			if ( ( isUser == false ) && ( isServer == false ) )
				return false;

			// A user directly in the actors dictionary is deleted outright.
			if ( isUser == true && isParentGroup == true )
			{
				objectHolder.Session.AccessControlManager.UserManagment.Delete ( objectHolder.Id );
				return true;
			}
			// A user listed under a group is only removed from that one group and remains in the
			// system.
			if ( isUser == true && isGroup == true )
			{
				objectHolder.Session.AccessControlManager.UserManagment.RemoveFromGroups ( objectHolder.Id, new DS.OID[] { parent.Id } );
				return true;
			}
			// A group in the actors dictionary is deleted; a group nested under another group
			// falls through to false and is removed by the generic path.
			if ( isServer == true && isParentGroup == true )
			{
				objectHolder.Session.AccessControlManager.GroupManagment.Delete ( objectHolder.Id );
				return true;
			}
			// Reached for a group object inside another group.
			return false;
		}

		/// <summary>
		/// Opens a new-object form for the container chosen in the tree: a container node gives its
		/// own attribute and parent object, and an object node must have exactly one shown
		/// multi-container attribute.
		/// </summary>
		private void _ActionCreateNewObject_Perform ( object sender, EventArgs e )
		{
			using ( new SystemWaitCursor() )
			{
				IAttributeDescriptionHolder currentAttribute = null;

				View.Tree.BasicTreeNode selectedNode = this._ObjectsTreeViewControl.SelectedNode as View.Tree.BasicTreeNode;
				View.Tree.ObjectTreeNode parentObjectNode = selectedNode as View.Tree.ObjectTreeNode;
				// Nodes that are neither object nodes nor container nodes leave parentObjectNode
				// null and end in the ApplicationException below.
				if ( parentObjectNode == null )
				{
					View.Tree.ObjectsContainerTreeNode containerNode = selectedNode as View.Tree.ObjectsContainerTreeNode;
					if ( containerNode != null )
					{
						currentAttribute = containerNode.ContainerAttribute;
						parentObjectNode = containerNode.Parent as View.Tree.ObjectTreeNode;
					}
				}
				else
				{
					// With zero or several candidate attributes the container is ambiguous, so the
					// user is asked through the exception to select a container node.
					IAttributeDescriptionHolder[] attributes = parentObjectNode.Object.Category.GetMultiContainerAttributes ( AttributesQueryContext.Hierarchy,
						parentObjectNode.CategoryAttributesToShow );
					if ( attributes.Length != 1 )
						throw new Exception ( MainResource.SelectObjectContainer );
					currentAttribute = attributes[0];
				}

				// Also reached when a container node's parent is not an object node.
				if ( parentObjectNode == null )
					throw new ApplicationException ( MainResource.ErrorObjectCreation );

				IObjectHolder newObject;
				// The created object is returned through newObject but not used here; the form
				// manager opens the editor form with this form as the site.
				_FormManager.CreateNewForm ( parentObjectNode.Object, currentAttribute, null, this, out newObject );
			}
		}

		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
		public IFormManager FormManager
		{
			get
			{
				return _FormManager;
			}
		}

		/// <summary>
		/// Re-raises the context change only when the sender is a selection context reporting
		/// itself active.
		/// </summary>
		private void currentInplaceFormChooser_ContextChanged ( object sender, ContextEventArgs e )
		{
			if ( sender is ISelectionContext && ( (ISelectionContext) sender ).IsContextActive == true )
				RaiseContextChanged ( e );
		}

		/// <summary>
		/// Tree context changes pass through the same active-context filter.
		/// </summary>
		private void _ObjectsTreeViewControl_ContextChanged ( object sender, ContextEventArgs e )
		{
			currentInplaceFormChooser_ContextChanged ( sender, e );
		}

		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
		public IInplaceFormCollectionContainer CurrentViewForm
		{
			get
			{
				return this._FormsSupport.CurrentInplaceForm;
			}
		}

		/// <summary>
		/// Set by ForceClose so OnClosing skips hide-on-close and ignores cancellations.
		/// </summary>
		private Boolean _ForceClose;
		public void ForceClose ()
		{
			_ForceClose = true;
			this.Close ();
		}

		/// <summary>
		/// Without a forced close, HideOnClose turns a close into hiding. Otherwise shutdown and
		/// the base Closing handlers may cancel, but a forced close clears each cancellation and
		/// always ends by raising OnAfterShutdown.
		/// </summary>
		protected override void OnClosing ( System.ComponentModel.CancelEventArgs e )
		{
			if ( _ForceClose == false && this.HideOnClose == true )
			{
				e.Cancel = true;
				this.Visible = false;
				return;
			}
			// QuerySaveChanges lets open in-place and managed forms ask about unsaved changes
			// before the window goes.
			_InternalShutdown ( e, ShutdownMode.QuerySaveChanges );
			if ( _ForceClose == false && e.Cancel == true )
				return;
			e.Cancel = false;

			// base.OnClosing raises the Closing event, so subscribers may cancel only after this
			// form's own shutdown steps have run.
			base.OnClosing ( e );
			if ( _ForceClose == false && e.Cancel == true )
				return;
			e.Cancel = false;

			// Raised only once the close can no longer be cancelled.
			RaiseOnAfterShutdown ( EventArgs.Empty );
		}

		/// <summary>
		/// Raised on the UI thread from OnClosing after all cancellation checks have passed.
		/// </summary>
		private void RaiseOnAfterShutdown ( EventArgs eventArgs )
		{
			if ( OnAfterShutdown != null )
			{
				OnAfterShutdown ( this, eventArgs );
			}
		}

		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
		public IObjectsTree ObjectsTree
		{
			get { return _ObjectsTreeViewControl; }
		}

		[System.ComponentModel.Browsable ( false )]
		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public ISelectionContext ActiveSelectionContext
		{
			get
			{
				return this._ObjectsTreeViewControl;
			}
		}

		[System.ComponentModel.Browsable ( false )]
		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public ISelectionProvider ActiveSelectionProvider
		{
			// The selection provider comes from the in-place form container, not from the tree.
			get
			{
				if ( this.CurrentViewForm != null )
				{
					return this.CurrentViewForm.ActiveSelectionProvider;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Settings load on Load rather than in the constructor, so sizes and locations apply after
		/// the designer layout; button states follow so the actions match the initial tree
		/// selection.
		/// </summary>
		private void BrowserForm_Load ( object sender, EventArgs e )
		{
			if ( this.DesignMode == true )
				return;
			this._InternalLoadSettings ();

			this._UpdateButtonsState ();
		}

		/// <summary>
		/// Re-raises the tree's object-chosen event with this form as sender.
		/// </summary>
		private void objectsTreeViewChooser_OnObjectChoosed ( object sender, EventArgs e )
		{
			RaiseOnObjectChoosed ( e );
		}

		/// <summary>
		/// Passes the tree's cancel arguments through unchanged, so a subscriber that sets Cancel
		/// cancels the tree selection.
		/// </summary>
		void _ObjectsTreeViewControl_BeforeSelect ( object sender, System.ComponentModel.CancelEventArgs e )
		{
			RaiseBeforeSelect ( e );
		}

		#region IDisposable Members

		/// <summary>
		/// Settings are saved first because SaveComponentSettings reads the tree width and tool
		/// strip locations from controls still alive; the helpers are disposed and set to null
		/// afterwards, after which the event accessors that need _FormsSupport throw
		/// InvalidOperationException.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			if ( disposing )
			{
				if ( SaveSettings )
				{
					this.SaveComponentSettings ();
				}
				
				this._ObjectsTreeViewControl.Dispose ();

			    if (_ActionManager != null)
			    {
			        _ActionManager.Dispose();
			        _ActionManager = null;
			    }

				if ( this._FormsSupport != null )
				{
					this._FormsSupport.Dispose ();
					this._FormsSupport = null;
				}

				if ( _CommandsSupport != null )
				{
					_CommandsSupport.Dispose ();
					_CommandsSupport = null;
				}

				if ( components != null )
				{
					components.Dispose ();
					components = null;
				}
			}
			base.Dispose ( disposing );
		}

		#endregion

		/// <summary>
		/// Actions are updated before subscribers hear about the selection, so they see current
		/// action states.
		/// </summary>
		private void ObjectsTreeView_AfterSelect ( object sender, EventArgs e )
		{
			this._UpdateButtonsState ();

			RaiseAfterSelect ( e );
		}

		/// <summary>
		/// Recomputes enabled and visible states for every browser action from the current
		/// selection. The empty catch swallows any failure, so an exception in one step leaves the
		/// later actions in their previous state.
		/// </summary>
		private void _UpdateButtonsState ()
		{
			try
			{
				_UpdateActionRemoveObjectReference ();

				// Refresh is enabled whenever any node is selected, even one without an object.
				this._ActionRefreshData.Enabled = ( this._ObjectsTreeViewControl.SelectedNode != null );

				// See CreateNewObjectEnabled for how the enabled value is derived.
				this._ActionCreateNewObject.Enabled = this.CreateNewObjectEnabled;
				this._ActionCreateNewObject.Visible = true;

				// The folder command property is ignored for members of the
				// AccessToBlockedCommandsGroupOID group; otherwise bit value 8 of the property
				// hides the create-object action.
				IObjectHolder selectedObject = this._ObjectsTreeViewControl.SelectedObject;
				if ( selectedObject != null && selectedObject.Session.IsUserInGroups ( new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Objects.AccessToBlockedCommandsGroupOID } )[0] == false )
				{
					IObjectPropertyHolder accessForbiddenProp = selectedObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Attributes.SettingAccessToFolderCommands.Tag];
					if ( accessForbiddenProp != null && accessForbiddenProp.Exists == true && ( accessForbiddenProp.IntValue & 8 ) != 0 )
					{
						this._ActionCreateNewObject.Visible = false;
					}
				}

				// Cleaning and create-document run last, after the cheaper state updates.
				this._UpdateActionCleaningObject ();
				this._UpdateActionCreateDocument ();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Shows the create-document action only for a selected folder whose category has a
		/// Documents attribute, when bit value 4 of the command property is not set for a user
		/// outside the exempt group, and when at least one category can be created in that
		/// attribute.
		/// </summary>
		private void _UpdateActionCreateDocument ()
		{
			Boolean visible = false;


			IObjectHolder container = this._ObjectsTreeViewControl.SelectedObject;
			if ( container != null && container.Category != null )
			{
				// Non-folder selections leave visible false, hiding the action.
				if ( container.Category.IsOrInheritedFrom ( Folder.Category.OID ) == true )
				{
					var _attribute = container.Category[Folder.Attributes.Documents.Tag];
					if ( _attribute != null )
					{
						// A set bit returns early, hiding the action without evaluating the
						// creatable categories.
						if ( container.Session.IsUserInGroups ( new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Objects.AccessToBlockedCommandsGroupOID } )[0] == false )
						{
							IObjectPropertyHolder accessForbiddenProp = container[Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Attributes.SettingAccessToFolderCommands.Tag];
							if ( accessForbiddenProp != null && accessForbiddenProp.Exists == true && ( accessForbiddenProp.IntValue & 4 ) != 0 )
							{
								_ActionCreateDocument.Visible = false;
								return;
							}
						}

						// The attribute's dictionary object, opened only when the description
						// names one, is used to list creatable categories and is disposed in the
						// finally block.
						IObjectHolder attrDict = null;
						try
						{
							if ( _attribute.AttributeDescription != null )
							{
								if ( DS.OIDExtensions.IsEmptyOrUnspecified ( _attribute.AttributeDescription.DictionaryOID ) == false )
								{
									attrDict = container.Session.OpenObject ( _attribute.AttributeDescription.DictionaryOID );
								}
							}
							DS.OID[] categoryOids = ObjectContainerHelper.GetAvailableCategoriesForCreate ( container, attrDict, _attribute );

							visible = ( categoryOids != null && categoryOids.Length > 0 );
							// For a virtual Documents container the action is also hidden when it
							// allows more than one category, is not multi-valued, or uses
							// checkboxes.
							if ( visible == true &&
								ObjectContainerHelper.IsVirtualContainer ( container, Folder.Attributes.Documents.Tag,
								out var multiValued, out var checkboxes, out var categories ) )
							{
								if ( categories != null && categories.Length > 1 )
								{
									visible = false;
								}
								if ( multiValued == false || checkboxes == true )
								{
									visible = false;
								}
							}
						}
						finally
						{
							if ( attrDict != null )
							{
								Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear ( ref attrDict );
							}
						}
					}
				}
			}
			// Reached for every path except the early return, so the result always overwrites the
			// previous visibility.
			_ActionCreateDocument.Visible = visible;

		}

		/// <summary>
		/// Enabled whenever an object is selected; hidden when _IsHideDeleteCommand reports the
		/// delete bit.
		/// </summary>
		private void _UpdateActionRemoveObjectReference ()
		{
			this._ActionRemoveObjectReference.Enabled = ( this._ObjectsTreeViewControl.SelectedObject != null );

			this._ActionRemoveObjectReference.Visible = !_IsHideDeleteCommand ();
		}

		/// <summary>
		/// Returns true when bit value 2 of the selected object's command property is set and the
		/// user is not in the exempt group; with no selection, or a missing property, it returns
		/// false.
		/// </summary>
		private Boolean _IsHideDeleteCommand ()
		{
			Boolean isShowCommand = false;

			IObjectHolder selectedObject = this._ObjectsTreeViewControl.SelectedObject;
			if ( selectedObject != null && selectedObject.Session.IsUserInGroups ( new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Objects.AccessToBlockedCommandsGroupOID } )[0] == false )
			{
				IObjectPropertyHolder accessForbiddenProp = selectedObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Attributes.SettingAccessToFolderCommands.Tag];
				if ( accessForbiddenProp != null && accessForbiddenProp.Exists == true && ( accessForbiddenProp.IntValue & 2 ) != 0 )
				{
					isShowCommand = true;
				}
			}
			return isShowCommand;
		}

		/// <summary>
		/// Shows the cleaning action only for a non-root object node whose category is or inherits
		/// from the messages folder category, enables it only when that folder has children, and
		/// lets the delete bit hide it in the end.
		/// </summary>
		private void _UpdateActionCleaningObject ()
		{
			this._ActionCleaningObjects.Visible = true;
			if ( this._ObjectsTreeViewControl.SelectedObject == null )
			{
				this._ActionCleaningObjects.Visible = false;
				return;
			}
			View.Tree.BasicTreeNode selectedNode = this._ObjectsTreeViewControl.SelectedNode as View.Tree.BasicTreeNode;
			if ( selectedNode == null )
			{
				this._ActionCleaningObjects.Visible = false;
				return;
			}
			if ( ( selectedNode is View.Tree.RootObjectTreeNode ) == false )
			{
				View.Tree.ObjectTreeNode objectNode = selectedNode as View.Tree.ObjectTreeNode;
				if ( objectNode == null || objectNode.Object == null )
				{
					this._ActionCleaningObjects.Visible = false;
					return;
				}
				// Non-messages folders hide the action before any server call is made.
				if ( objectNode.Object.Category.IsOrInheritedFrom ( ApplicationServer.Messaging.Schema.MessagesFolder.CategoryOID ) == false )
				{
					this._ActionCleaningObjects.Visible = false;
					return;
				}

				// The child list is fetched on every selection of a messages folder just to decide
				// the enabled state.
				DS.OID folderOID = objectNode.Object.Id;
				DS.OID[] messagesOIDs = objectNode.Object.Session.ObjectDataManager.GetChildren ( folderOID,
					ApplicationServer.Messaging.Schema.MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag );
				this._ActionCleaningObjects.Enabled = true;
				if ( messagesOIDs == null || messagesOIDs.Length == 0 )
				{
					this._ActionCleaningObjects.Enabled = false;
				}
			}
			else
			{
				this._ActionCleaningObjects.Visible = false;
				return;
			}
			// Only a visible, qualifying folder reaches here, so the delete bit is the final word
			// on visibility.
			this._ActionCleaningObjects.Visible = !_IsHideDeleteCommand ();
		}

		/// <summary>
		/// Null until the setter is used; afterwards the stored value replaces the category checks
		/// for every container attribute, since the setter cannot restore null.
		/// </summary>
		private Boolean? _CreateNewObjectEnabled;

		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
		public Boolean CreateNewObjectEnabled
		{
			// An attribute that is missing or not an object container returns false before the
			// override is considered, so the setter can never enable creation there.
			get
			{
				IAttributeDescriptionHolder attribute = this._ObjectsTreeViewControl.SelectedObjectContainerAttribute;
				if ( attribute == null || attribute.Format != ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectContainer )
					return false;
				if ( _CreateNewObjectEnabled != null )
					return _CreateNewObjectEnabled.Value;
				// Without an override, creation is disabled when no contained category is known or
				// when the contained category is the generic object category or the document
				// category; for example a container of plain objects returns false, and one
				// holding a specific business category returns true.
				if ( attribute.Format != ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectContainer ||
					attribute.ContainedCategory == null ||
					ServerConverters.OID.Equals ( attribute.ContainedCategory.Id, ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryObjectOID ) == true ||
					ServerConverters.OID.Equals ( attribute.ContainedCategory.Id, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID ) == true )
					return false;
				return true;
			}
			set
			{
				_CreateNewObjectEnabled = value;
			}
		}

		private void _ExitToolStripMenuItem_Click ( object sender, EventArgs e )
		{
			this.Close ();
		}

		/// <summary>
		/// After deleting through the forms helper the actions are updated, and a virtual container
		/// parent is reloaded so the deleted entry disappears from the tree.
		/// </summary>
		public ActionStatus DeleteObject ()
		{
			using ( new SystemWaitCursor() )
			{
				ActionStatus result = this._FormsSupport.DeleteObject ();

				this._UpdateButtonsState ();

				_ReloadTreeIfVirtualContainer ();

				return result;
			}
		}

		/// <summary>
		/// When the selected node's parent is a container node, or an object node with a container
		/// attribute, and that parent and attribute form a virtual container on the server,
		/// selection moves to that parent and it is refreshed; in any other case nothing changes.
		/// </summary>
		private void _ReloadTreeIfVirtualContainer ()
		{
			IBasicTreeNode currentNode = this.ObjectsTree.SelectedNode;
			if ( currentNode == null || this.ObjectsTree.SelectedObject == null )
				return;

			DS.OID parent;
			DS.TPropertyTag container;

			// The parent's object Id and container tag are what the server needs to answer whether
			// the container is virtual.
			View.Tree.ObjectsContainerTreeNode objectsContainerTreeNode = currentNode.TreeNode.Parent as View.Tree.ObjectsContainerTreeNode;
			if ( objectsContainerTreeNode != null )
			{
				parent = objectsContainerTreeNode.ParentObject.Id;
				container = objectsContainerTreeNode.ContainerAttribute.Tag;
				currentNode = objectsContainerTreeNode;
			}
			else
			{
				View.Tree.ObjectTreeNode objectTreeNode = currentNode.TreeNode.Parent as View.Tree.ObjectTreeNode;
				if ( objectTreeNode == null || objectTreeNode.ContainerAttribute == null )
					return;
				parent = objectTreeNode.Object.Id;
				container = objectTreeNode.ContainerAttribute.Tag;
				currentNode = objectTreeNode;
			}
			if ( this.ObjectsTree.SelectedObject.Session.ObjectDataManager.VirtualContainersManager.IsVirtualContainer ( parent, container ) == false )
				return;

			// Selecting the parent before refreshing keeps the selection on a node that still
			// exists after the reload.
			this.ObjectsTree.SelectedNode = currentNode;
			currentNode.Refresh ();
		}

		/// <summary>
		/// Returns Ignored when saving throws; access-denied errors get the access dialog, and any
		/// other error the generic exception form.
		/// </summary>
		public ActionStatus SaveObject ()
		{
			ActionStatus actionStatus = ActionStatus.Ignored;
			try
			{
				using ( new SystemWaitCursor() )
				{
					actionStatus = this._FormsSupport.SaveObject ();

					this._UpdateButtonsState ();
				}
			}
			catch ( ApplicationServer.AccessControl.AccessDenied ex )
			{
					// Uses the session of the object being edited, so the access dialog refers to
					// that object's server.
					View.AccessControl.AccessDenied.AccessDeniedForm.ShowForm ( _FormsSupport.CurrentObject.Session, ex );
			}
			catch ( Exception ex )
			{
					FUIS.ErrorUI.ExceptionForm.ShowException ( Exceptions.ExceptionHelper.GetExceptionMessage ( ex, null ),
						ex.ToString (), View.ObjectContainer.Resource.SavingExceptionCaption );
			}
			return actionStatus;
		}

		/// <summary>
		/// The save event accessors forward to the forms helper and throw InvalidOperationException
		/// once Dispose has cleared it.
		/// </summary>
		public event EventHandler BeforeSave
		{
			add
			{
				if ( null == _FormsSupport )
					throw new InvalidOperationException ();

				_FormsSupport.BeforeSave += value;
			}
			remove
			{
				if ( null == _FormsSupport )
					throw new InvalidOperationException ();

				_FormsSupport.BeforeSave -= value;
			}
		}

		/// <summary>
		/// Происходит после сохранения объекта в хранилище. Обработчик события будет вызван до окончательной обработки сохранения объекта в редакторой форме.
		/// </summary>
		public event EventHandler AfterSave
		{
			add
			{
				if ( null == _FormsSupport )
					throw new InvalidOperationException ();

				_FormsSupport.AfterSave += value;
			}
			remove
			{
				if ( null == _FormsSupport )
					throw new InvalidOperationException ();

				_FormsSupport.AfterSave -= value;
			}
		}

		/// <summary>
		/// Происходит при завершении сохранения объекта.
		/// </summary>
		public event EventHandler AfterSaveCompleted
		{
			add
			{
				if ( null == _FormsSupport )
					throw new InvalidOperationException ();

				_FormsSupport.AfterSaveCompleted += value;
			}
			remove
			{
				if ( null == _FormsSupport )
					throw new InvalidOperationException ();

				_FormsSupport.AfterSaveCompleted -= value;
			}
		}

		/// <summary>
		/// Does nothing; this form acts as its own site.
		/// </summary>
		public void SetSite ( IViewSite formSite )
		{
		}


		public DialogResult ShowModal ()
		{
			return base.ShowDialog ();
		}

		public DialogResult ShowModal ( IWin32Window parent )
		{
			return base.ShowDialog ( parent );
		}

		/// <summary>
		/// Shutdown always forces the close, bypassing HideOnClose and any cancellation.
		/// </summary>
		public void Shutdown ()
		{
			this.ForceClose ();
		}

		/// <summary>
		/// Runs the same checks as closing but leaves the window open, reporting UserCancel if any
		/// step cancelled.
		/// </summary>
		public ShutdownStatus QueryShutdown ( ShutdownMode shutdownMode )
		{
			System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs ();
			this._InternalShutdown ( e, shutdownMode );
			return ( e.Cancel == false ) ? ShutdownStatus.Done : ShutdownStatus.UserCancel;
		}

		/// <summary>
		/// Runs the shutdown steps in order: in-place forms may cancel, then managed forms may
		/// cancel, then OnBeforeShutdown subscribers may cancel; only if none cancels are forms
		/// deactivated, the form manager shut down and this form detached from every session that
		/// uses it as context form.
		/// </summary>
		private void _InternalShutdown ( System.ComponentModel.CancelEventArgs e, ShutdownMode shutdownMode )
		{
			try
			{
				// An exception while querying is traced and treated as consent, so a failing form
				// cannot block shutdown.
				if ( _FormsSupport.CurrentInplaceForm != null )
				{
					if ( _FormsSupport.CurrentInplaceForm.QueryShutdown ( shutdownMode ) == ShutdownStatus.UserCancel )
					{
						e.Cancel = true;
						return;
					}
				}
			}
			catch ( Exception ex )
			{
				Trace.WriteLine ( ex.ToString () );
			}

			try
			{
				// The form manager is asked only after the in-place forms have agreed.
				if ( _FormManager.QueryShutdown ( shutdownMode ) == ShutdownStatus.UserCancel )
				{
					e.Cancel = true;
					return;
				}
			}
			catch ( Exception ex )
			{
				Trace.WriteLine ( ex.ToString () );
			}

			// Subscribers see the same arguments and may still cancel before anything is torn
			// down.
			this.RaiseOnBeforeShutdown ( e );
			if ( e.Cancel == true )
				return;
		
			_FormsSupport.DeactivateCurrentInplaceForm ();
			this._FormManager.Shutdown ();
			// Each session whose view site supports IViewSiteChanger and points at this form has
			// its context form cleared; sessions pointing at other forms are untouched.
			foreach ( var session in ObjectsTree.JalmeZoSessions )
			{
				IViewSiteChanger viewSiteChanger = session.ViewSite as IViewSiteChanger;
				if ( viewSiteChanger != null )
				{
					if ( session.ViewSite.ContextForm == this )
					{
						viewSiteChanger.ContextForm = null;
					}
				}
			}
		}

		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
		public System.Windows.Forms.Form Form
		{
			get
			{
				return this;
			}
		}

		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
		public Icon FormIcon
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

		public event System.ComponentModel.CancelEventHandler OnBeforeShutdown;
		/// <summary>
		/// Shares the caller's CancelEventArgs, so setting Cancel in a handler stops
		/// _InternalShutdown.
		/// </summary>
		protected virtual void RaiseOnBeforeShutdown ( System.ComponentModel.CancelEventArgs e )
		{
			if ( OnBeforeShutdown != null )
			{
				OnBeforeShutdown ( this, e );
			}
		}
		public event EventHandler OnAfterShutdown;


		public event EventHandler OnObjectChoosed;
		protected virtual void RaiseOnObjectChoosed ( EventArgs e )
		{
			if ( OnObjectChoosed != null )
				OnObjectChoosed ( this, e );
		}

		/// <summary>
		/// The selection members below delegate to ActiveSelectionContext, which returns the tree
		/// control field that this code never sets to null.
		/// </summary>
		public void Reload ()
		{
			ISelectionContext selection = ActiveSelectionContext;
			if ( selection != null )
			{
				selection.Reload ();
			}
		}

		/// <summary>
		/// Возвращает true если <see cref="ActiveSelectionContext"/> не равно null.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]		
		public Boolean IsContextActive
		{
			// True whenever the tree field is set.
			get
			{
				if ( ActiveSelectionContext != null )
					return true;
				else
					return false;
			}
		}

		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]		
		public Int32 Count
		{
			// Returns 0 only if no selection context is available.
			get
			{
				ISelectionContext selection = ActiveSelectionContext;
				if ( selection != null )
				{
					return selection.Count;
				}

				return 0;
			}
		}

		/// <summary>
		/// Порядок элементов в контексте (Context) для Applications, Applets и View зависит от того, как Package структурирует свои результирующие элементы.
		/// </summary>
		public ISelectedItem this [ Int32 index ]
		{
			get
			{
				ISelectionContext selection = ActiveSelectionContext;
				if ( selection != null )
				{
					return selection[index];
				}
				else
				{
					throw new InvalidOperationException ();
				}
			}
		}


		/// <summary>
		/// SelectItems and SelectAll throw InvalidOperationException when no selection context
		/// exists instead of ignoring the call.
		/// </summary>
		public void SelectItems ( params ISelectedItem[] items )
		{
			ISelectionContext selection = ActiveSelectionContext;
			if ( selection == null )
				throw new InvalidOperationException ();
			selection.SelectItems ( items );
		}

		public void SelectAll ()
		{
			ISelectionContext selection = ActiveSelectionContext;
			if ( selection == null )
				throw new InvalidOperationException ();
			selection.SelectAll ();
		}

		/// <summary>
		/// Происходит после выбора объекта в JalmeZo.
		/// </summary>
		public event EventHandler AfterSelect;
		protected virtual void RaiseAfterSelect ( EventArgs e )
		{
			if ( AfterSelect != null )
				AfterSelect ( this, e );
		}

		/// <summary>
		/// Происходит перед выбором объекта в JalmeZo.
		/// </summary>
		public event System.ComponentModel.CancelEventHandler BeforeSelect;
		protected virtual void RaiseBeforeSelect ( System.ComponentModel.CancelEventArgs e )
		{
			if ( BeforeSelect != null )
				BeforeSelect ( this, e );
		}

		[System.ComponentModel.Browsable ( true ), System.ComponentModel.Category ( "ViewForm" )]
		public event ContextEventHandler ContextChanged;
		/// <summary>
		/// Raised only through the active-context filter in
		/// currentInplaceFormChooser_ContextChanged.
		/// </summary>
		protected virtual void RaiseContextChanged ( ContextEventArgs e )
		{
			if ( this.ContextChanged != null )
				this.ContextChanged ( this, e );
		}

		#region IComponentSettings Members
		/// <summary>
		/// Controls whether Dispose saves settings; defaults to true.
		/// </summary>
		private Boolean _SaveSettings = true;

		/// <summary>
		/// Applies stored geometry: a maximized state wins over size and location, a size is used
		/// only if both sides are positive, and a location only if its X is above zero. Then the
		/// tree width is widened for larger interface text and the tool strips are positioned.
		/// </summary>
		private void _InternalLoadSettings ()
		{
			if ( _Settings.BrowserFormState == FormWindowState.Maximized )
				this.WindowState = FormWindowState.Maximized;
			else
			{
				Size v = _Settings.BrowserFormClientSize;
				if ( ( v.Width > 0 ) && ( v.Height > 0 ) )
					this.Size = v;
				if ( _Settings.BrowserFormLocation.X > 0 )
					this.Location = _Settings.BrowserFormLocation;
			}

			// The stored splitter distance becomes the tree control's width, since the tree sits
			// beside the splitter.
			Int32 splitterDistance = _Settings.BrowserFormSplitterDistance;

			// Text sizes above 12 count as 12; for example a stored width of 200 with text size 14
			// becomes 200 plus 100, or 300.
			Int32 textSize = ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;
			if ( textSize > 12 )
				textSize = 12;
			// Only stored widths below 246 are widened, so a width the user has already enlarged
			// is kept; text sizes outside the listed cases add nothing.
			if ( ( textSize > 0 ) && ( splitterDistance < 246 ) )
			{
				switch ( textSize )
				{
					case 12:
						splitterDistance += 100;
						break;
					case 11:
						splitterDistance += 80;
						break;
					case 10:
						splitterDistance += 60;
						break;
					case 19:
						splitterDistance += 40;
						break;
				}
			}
			this._ObjectsTreeViewControl.Width = splitterDistance;

			// The menu strip is pinned to the top-left corner, while the main tool strip goes back
			// to its stored location.
			this._MainToolStrip.Location = _Settings.MainToolStripLocation;

			this._MainMenuStrip.Location = new Point ( 0, 0 );

			// A third strip in the top panel, if present, is placed at the stored advanced
			// location when its X is above zero.
			var advLocation = _Settings.AdvancedToolStripLocation;
			if ( advLocation.X > 0 )
			{
				if ( _ToolStripContainer.TopToolStripPanel.Controls.Count > 2 )
					_ToolStripContainer.TopToolStripPanel.Controls[2].Location = advLocation;
			}
		}

		/// <summary>
		/// Reload rereads the stored values before applying them, unlike Load, which uses those
		/// already in memory.
		/// </summary>
		public void LoadComponentSettings ()
		{
			_Settings.Reload ();

			_InternalLoadSettings ();
		}

		/// <summary>
		/// Сбрасывает значения настроек по умолчанию.
		/// </summary>
		public void ResetComponentSettings ()
		{
			_Settings.Reset ();

			_InternalLoadSettings ();
		}

		protected override void OnClientSizeChanged ( EventArgs e )
		{
			// @workaround: Form does not preserve the maximized mode if the window was invisible.
			if ( this.WindowState == FormWindowState.Minimized )
				return;

			// The whole form size and location are recorded, not only the client area, matching
			// what SaveComponentSettings stores.
			_WindowLastSize = this.Size;
			_WindowLastState = this.WindowState;
			_WindowLastLocation = this.Location;
			base.OnClientSizeChanged ( e );
		}

		/// <summary>
		/// Сохраняет значения настроек.
		/// </summary>
		public void SaveComponentSettings ()
		{
			// Maximized saves only the state, so the previous normal size and location stay
			// stored. Minimized uses the last non-minimized values, for example a window minimized
			// from normal at 800 by 600 saves Normal with 800 by 600 and its last location.
			if ( this.WindowState == FormWindowState.Maximized )
			{
				_Settings.BrowserFormState = FormWindowState.Maximized;
			}
			else if ( this.WindowState != FormWindowState.Minimized )
			{
				_Settings.BrowserFormState = this.WindowState;
				_Settings.BrowserFormClientSize = this.Size;
				_Settings.BrowserFormLocation = this.Location;
			}
			else // this.WindowState == FormWindowState.Minimized)
			{
				if ( _WindowLastState == FormWindowState.Maximized )
				{
					_Settings.BrowserFormState = FormWindowState.Maximized;
				}
				else
				{
					_Settings.BrowserFormState = _WindowLastState;
					_Settings.BrowserFormLocation = _WindowLastLocation;
					_Settings.BrowserFormClientSize = _WindowLastSize;
				}
			}

			// Tree width and tool strip locations are saved in every window state.
			_Settings.BrowserFormSplitterDistance = _ObjectsTreeViewControl.Width;

			_Settings.MainToolStripLocation = _MainToolStrip.Location;

			// Only the third top-panel strip, if any, is saved as the advanced location, matching
			// _InternalLoadSettings.
			if ( _ToolStripContainer.TopToolStripPanel.Controls.Count > 2 )
				_Settings.AdvancedToolStripLocation = _ToolStripContainer.TopToolStripPanel.Controls[2].Location;
			_Settings.Save ();
		}

		/// <summary>
		/// Read by Dispose; set it to false to keep the stored settings unchanged when the form
		/// closes.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
		public Boolean SaveSettings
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

		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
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

		/// <summary>
		/// Command extension management is delegated to the commands helper created in the
		/// constructor.
		/// </summary>
		public void Append ( ICommandsExtension commandsExtension )
		{
			_CommandsSupport.Append ( commandsExtension );
		}

		public void Remove ( ICommandsExtension commandsExtension )
		{
			_CommandsSupport.Remove ( commandsExtension );
		}

		/// <summary>
		/// Called on every context menu opening, after removal of the previous install, so commands
		/// are never listed twice.
		/// </summary>
		public void InstallCommandsToContextMenu ( ContextMenuStrip contextMenuStrip )
		{
			_CommandsSupport.InstallCommandsToContextMenu ( contextMenuStrip );
		}

		public void UnInstallCommandsFromContextMenu ( ContextMenuStrip contextMenuStrip )
		{
			_CommandsSupport.UnInstallCommandsFromContextMenu ( contextMenuStrip );
		}

		#region IToolStripProvider Members

		/// <summary>
		/// Предок <see cref="IToolStripProvider"/> управляет его жизнью, устанавливает значения его свойств, связывает его с другими StandardToolStripProvider и так далее.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
		public virtual MenuStrip MainMenu
		{
			get { return _MainMenuStrip; }
		}

		/// <summary>
		/// Предок <see cref="IToolStripProvider"/> управляет его жизнью, устанавливает значения его свойств, связывает его с другими StandardToolStripProvider и так далее.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
		public virtual ToolStrip MainToolStrip
		{
			get { return _MainToolStrip; }
		}

		/// <summary>
		/// Предок <see cref="IToolStripProvider"/> управляет его жизнью, устанавливает значения его свойств, связывает его с другими StandardToolStripProvider и так далее.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
		public StatusStrip MainStatusStrip
		{
			get { return _StatusStrip; }
		}

		/// <summary>
		/// Предок <see cref="IToolStripProvider"/> управляет его жизнью, устанавливает значения его свойств, связывает его с другими StandardToolStripProvider и так далее.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
		public virtual ToolStripContainer ToolStripContainer
		{
			get
			{
				return _ToolStripContainer;
			}
		}

		#endregion

		#region IAcionProvider Members

		/// <summary>
		/// Предок <see cref="IActionProvider"/> управляет его жизнью, устанавливает значения его свойств, связывает его с другими StandardActionProvider и так далее.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility ( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable ( false )]
		public IActionManager ActionManager
		{
			get { return this._ActionManager; }
		}
		#endregion

		/// <summary>
		/// Created on first access and kept for the form's lifetime.
		/// </summary>
		public IBusinessLogicViewSite BusinessLogic
		{
			get
			{
				if ( _BusinessLogicViewSite == null )
					_BusinessLogicViewSite = new View.BusinessLogic.ViewSite ();

				return _BusinessLogicViewSite;
			}
		}

		public IForm ContextForm
		{
			get { return this; }
		}

		/// <summary>
		/// The new browser gets no form manager from this one, so it creates its own bound to
		/// itself.
		/// </summary>
		public IBrowserForm CreateBrowserForm ()
		{
			return new BrowserForm () { ServerCultureInfo = ServerCultureInfo};
		}

		public View.AccessControl.ISetupObjectACLForm CreateSetupObjectACLForm ()
		{
			return new View.AccessControl.Simple.SimpleACLForm ();
		}

		public View.AccessControl.ISetupObjectACLForm CreateSetupObjectACLFormExtended()
		{
			return new View.AccessControl.SetupObjectACLForm();
		}

		public IInplaceFormCollectionContainer CreateInplaceFormCollectionContainer ( ViewContext viewContext )
		{
			return new InplaceFormCollectionContainerControl ( viewContext );
		}

		/// <summary>
		/// Unlike the constructor, this manager is bound to this form and takes the form's current
		/// ServerCultureInfo.
		/// </summary>
		public IFormManager CreateFormManager ()
		{
			return new FormManager ( this ) { ServerCultureInfo = ServerCultureInfo};
		}

		public IObjectsTree CreateObjectsTreeControl ()
		{
			return new View.Tree.ObjectsTreeViewControl ();
		}

		public View.HierarchicalObjectChooser.IChooseObjectDialog CreateHierarchicalChooseObjectDialog ()
		{
			return new View.HierarchicalObjectChooser.ChooseObjectDialog();
		}

		/// <summary>
		/// Both site requests forward to the view site of the object's session, throwing
		/// ArgumentNullException when the object they need is null.
		/// </summary>
		public void GetObjectSite ( IPersistObject persistObject, IObjectHolder actualObject, out IObjectSite newObjectSite )
		{
			if ( actualObject == null )
				throw new ArgumentNullException ( "actualObject" );
			actualObject.Session.ViewSite.GetObjectSite ( persistObject, actualObject, out newObjectSite );
		}

		public void GetNewObjectSite ( IPersistObject persistObject, IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, out IObjectHolder newObject, out IObjectSite newObjectSite )
		{
			if ( parentObject == null )
				throw new ArgumentNullException ( "parentObject" );
			parentObject.Session.ViewSite.GetNewObjectSite ( persistObject, parentObject, containerAttribute, out newObject, out newObjectSite );
		}

		public IDeleterForm CreateDeleterForm ()
		{
			return new View.DeleteForm.DeleterForm ();
		}

		/// <summary>
		/// Applies the shared font before handing out the progress form.
		/// </summary>
		public IProgressForm CreateProgressForm ()
		{
			ProgressForm prof = new ProgressForm ();
			FontApplier.ApplyFont ( prof );

			return prof;
		}
		public IProgressExecutor CreateProgressExecutor ()
		{
			return new ProgressExecutor ();
		}

		/// <summary>
		/// Commands are removed and reinstalled on each opening so the menu reflects the current
		/// extensions and selection.
		/// </summary>
		private void _ContextMenuStripObjectsTreeView_Opening ( object sender, System.ComponentModel.CancelEventArgs e )
		{

			ContextMenuStrip stripe = sender as ContextMenuStrip;
			if ( stripe != null )
			{
				UnInstallCommandsFromContextMenu ( stripe );
				InstallCommandsToContextMenu ( stripe );
			}

		}

		/// <summary>
		/// Removes the commands again after the menu closes so they don't linger in the strip
		/// between openings.
		/// </summary>
		private void _ContextMenuStripObjectsTreeView_Closed ( object sender, ToolStripDropDownClosedEventArgs e )
		{

			ContextMenuStrip stripe = sender as ContextMenuStrip;
			if ( stripe != null )
			{
				UnInstallCommandsFromContextMenu ( stripe );
			}

		}

		/// <summary>
		/// Rejects a null site with ArgumentNullException before creating the control.
		/// </summary>
		public View.SearchControls.ISearchControl CreateSearchControl ( View.SearchControls.ISearchControlSite searchControlSite )
		{
			if ( searchControlSite == null )
				throw new ArgumentNullException ( "searchControlSite" );
			return new View.SearchControls.SearchControl () { SearchControlSite = searchControlSite };
		}

		/// <summary>
		/// The helper receives this form as its context.
		/// </summary>
		public View.ISelectionHelper CreateSelectionHelper ()
		{
			return new View.SelectionHelper ( this );
		}


		#region IObjectSite3 Members

		/// <summary>
		/// Происходит перед удалением объекта из хранилища.
		/// </summary>
		public event EventHandler BeforeDelete
		{
			// The delete event accessors, like the save ones, forward to the forms helper and
			// throw once Dispose has cleared it.
			add
			{
				if ( null == _FormsSupport )
					throw new InvalidOperationException ();

				_FormsSupport.BeforeDelete += value;
			}
			remove
			{
				if ( null == _FormsSupport )
					throw new InvalidOperationException ();

				_FormsSupport.BeforeDelete -= value;
			}
		}

		/// <summary>
		/// Происходит после удаления объекта из хранилища. Обработчик события будет вызван до окончательной обработки удаления объекта в редакторой форме.
		/// </summary>
		public event EventHandler AfterDelete
		{
			add
			{
				if ( null == _FormsSupport )
					throw new InvalidOperationException ();

				_FormsSupport.AfterDelete += value;
			}
			remove
			{
				if ( null == _FormsSupport )
					throw new InvalidOperationException ();

				_FormsSupport.AfterDelete -= value;
			}
		}

		/// <summary>
		/// Происходит при завершении удаления объекта.
		/// </summary>
		public event EventHandler AfterDeleteCompleted
		{
			add
			{
				if ( null == _FormsSupport )
					throw new InvalidOperationException ();

				_FormsSupport.AfterDeleteCompleted += value;
			}
			remove
			{
				if ( null == _FormsSupport )
					throw new InvalidOperationException ();

				_FormsSupport.AfterDeleteCompleted -= value;
			}
		}

		#endregion

		/// <summary>
		/// Resolves a help address in order: the active form's own online help URL, then a help
		/// record mapped to the category, then the product site from the current session, then a
		/// fixed default chosen by the product flag and the current culture name; the result goes
		/// to HelpManager with the current object's session.
		/// </summary>
		private void _ShowHelpToolStripMenuItem_Click ( object sender, EventArgs e )
		{
			String url = null;
			if ( this.CurrentViewForm != null )
			{
				if ( CurrentViewForm.ActiveFormInfo != null )
				{
					// An empty URL from the form info falls through to the category lookup.
					var formInfoOnlineHelp = CurrentViewForm.ActiveFormInfo as IFormInfoOnlineHelp;
					if ( formInfoOnlineHelp != null )
					{
						url = formInfoOnlineHelp.URL;
					}
					if ( String.IsNullOrEmpty ( url ) )
					{
						url = _GetURLFromHelpManager ();
					}
				}
			}

			// Also covers the case with no current view form or no active form info.
			if ( String.IsNullOrWhiteSpace ( url ) )
			{
				url = _GetURLFromHelpManager ();
			}

			// The session is taken from the object in the in-place form and may be null, both for
			// the product-site lookup and for HelpManager.
			var session = this._FormsSupport != null && this._FormsSupport.CurrentObject != null ? this._FormsSupport.CurrentObject.Session : null;

			if ( String.IsNullOrWhiteSpace ( url ) )
			{
				if ( session != null )
				{
					url = JalmeZo.ApplicationServer.ProductName.GetProductInfo ( session.Session, ApplicationServer.ProductInfoFields.ProductSite );
				}
				// A null product site falls back to defaults, but an empty string returned by the
				// session is passed on unchanged.
				if ( url == null )
				{
					if ( JalmeZo.ApplicationServer.ProductName.IsRalteVan == false )
					{
						url = "https://www.docsuite.example";
					}
					else
					{
						// The culture name is matched by substring, "ru" before "uk", so a name
						// such as ru-RU picks the first default and anything else without either
						// picks the last.
						String culture = System.Globalization.CultureInfo.CurrentCulture.Name;
						if ( culture.Contains ( "ru" ) == true )
							url = "https://www.mailsuite-ru.example";
						else if ( culture.Contains ( "uk" ) == true )
							url = "https://www.mailsuite-ua.example";
						else
							url = "https://www.mailsuite.example";
					}
				}
			}
			// The chosen URL is passed on as is, without checking it.
			HelpManager.ShowHelp ( this, url, session );
		}

		/// <summary>
		/// Picks the category for the help lookup: a custom container form uses the category its
		/// container attribute holds, and any other form uses the tree's selected object, then the
		/// edited object. Returns null when no category or mapping is found.
		/// </summary>
		private String _GetURLFromHelpManager ()
		{
			String url = null;
			IFormInfo info = CurrentViewForm.ActiveFormInfo;
			if ( info != null )
			{
				// A custom container form whose attribute has no contained category yields null
				// without trying the tree selection.
				CustomContainerFormInfo customInfo = info as CustomContainerFormInfo;
				if ( customInfo != null )
				{
					if ( customInfo.ContainerAttribute != null && customInfo.ContainerAttribute.ContainedCategory != null )
					{
						DS.OID categoryOID = customInfo.ContainerAttribute.ContainedCategory.Id;
						url = _GetURLFromHelpManager ( categoryOID );
					}
				}
				else
				{
					if ( ObjectsTree != null && ObjectsTree.SelectedObject != null )
					{
						DS.OID categoryOID = ObjectsTree.SelectedObject.CategoryId;
						url = _GetURLFromHelpManager ( categoryOID );
					}
					else if ( _FormsSupport != null && _FormsSupport.CurrentObject != null )
					{
						DS.OID categoryOID = _FormsSupport.CurrentObject.CategoryId;
						url = _GetURLFromHelpManager ( categoryOID );
					}
				}
			}
			
			return url;
		}

		/// <summary>
		/// Finds the first HelpManager mapping whose key category the given category is or inherits
		/// from, in the dictionary's enumeration order, and reads the URL property of the mapped
		/// help record; a missing record or URL property throws ApplicationException instead of
		/// returning null.
		/// </summary>
		private String _GetURLFromHelpManager ( DS.OID categoryOID )
		{
			String url = null;

			// The edited object's session takes precedence over the tree selection's; without
			// either, null is returned before the mappings are read.
			IJalmeZoSession session = null;
			if ( this._FormsSupport != null && _FormsSupport.CurrentObject != null && _FormsSupport.CurrentObject.Session != null )
			{
				session = _FormsSupport.CurrentObject.Session;
			}
			else if ( ObjectsTree != null && ObjectsTree.SelectedObject != null )
			{
				session = ObjectsTree.SelectedObject.Session;
			}
			if ( session == null )
				return null;

			foreach ( var keyPair in HelpManager.DictionaryCategoryOIDURL )
			{
				if ( session.ObjectDataCategoriesManager.IsOrInheritedFrom ( categoryOID, keyPair.Key ) )
				{
					DS.OID helpRecordOID = keyPair.Value;
					// A mapped help record that does not exist on the server is treated as an
					// error, not as an absent mapping.
					if ( session.ObjectDataManager.GetExistance ( helpRecordOID ) == false )
					{
						throw new ApplicationException ( String.Format ( "Help record {0} not exists", DS.OIDExtensions.ToStringRepresentation ( helpRecordOID ) ) );
					}

					IPropertyValueHolder[] holders = session.GetObjectProperties ( helpRecordOID, new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp.Schema.OnlineHelpRecord.Attributes.URL.Tag } );
					// Only one property is requested, so index 0 holds the URL.
					if ( holders[0].Exists == false )
					{
						throw new ApplicationException ( String.Format ( "Help record {0} URL property not exists", DS.OIDExtensions.ToStringRepresentation ( helpRecordOID ) ) );
					}
					url = holders[0].Property.GetstrVal ();
					break;
				}
			}

			return url;
		}

		/// <summary>
		/// Does nothing until a caller assigns AboutBox.
		/// </summary>
		private void _AboutToolStripMenuItem_Click ( object sender, EventArgs e )
		{
			if ( AboutBox != null )
			{
				FontApplier.ApplyFont ( AboutBox );
				(AboutBox).ShowDialog ();
			}
		}

		/// <summary>
		/// Supplied by the host; it is shown modally each time and never disposed here.
		/// </summary>
		public System.Windows.Forms.Form AboutBox { get; set; }

		/// <summary>
		/// Treats HelpLinkURL as the string form of a help record OID, looks that record up through
		/// the tree's selected session and shows its URL; values that are blank or not exactly 40
		/// characters are ignored.
		/// </summary>
		private void _HelpLinkStatusLabel_Click ( object sender, EventArgs e )
		{
			if ( String.IsNullOrWhiteSpace ( HelpLinkURL ) || HelpLinkURL.Length != 40 )
				return;

			DS.OID helpRecordOID = ServerConverters.OID.FromString ( HelpLinkURL );

			// No null check is made on the session, so the tree must have a selected session for
			// the lookup.
			IJalmeZoSession session = _ObjectsTreeViewControl.SelectedJalmeZoSession;

			if ( session.ObjectDataManager.GetExistance ( helpRecordOID ) == false )
			{
				throw new ApplicationException ( String.Format ( "Help record {0} not exists", DS.OIDExtensions.ToStringRepresentation ( helpRecordOID ) ) );
			}

			IPropertyValueHolder[] holders = session.GetObjectProperties ( helpRecordOID, new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp.Schema.OnlineHelpRecord.Attributes.URL.Tag } );
			if ( holders[0].Exists == false )
			{
				throw new ApplicationException ( String.Format ( "Help record {0} URL property not exists", DS.OIDExtensions.ToStringRepresentation ( helpRecordOID ) ) );
			}
			var url = holders[0].Property.GetstrVal ();
			HelpManager.ShowHelp ( this, url, session );
		}

		/// <summary>
		/// Setting blank text also hides the label, so an empty status takes no space.
		/// </summary>
		public String StatusText
		{
			get
			{
				return _TotalStatusLabel.Text;
			}
			set
			{
				_TotalStatusLabel.Text = value;
				_TotalStatusLabel.Visible = !String.IsNullOrWhiteSpace ( value );
			}
		}

		/// <summary>
		/// The help link label is likewise hidden while its text is blank.
		/// </summary>
		public String HelpLinkText
		{
			get
			{
				return _HelpLinkStatusLabel.Text;
			}
			set
			{
				_HelpLinkStatusLabel.Text = value;
				_HelpLinkStatusLabel.Visible = !String.IsNullOrWhiteSpace ( value );
			}
		}

		/// <summary>
		/// Read by _HelpLinkStatusLabel_Click as the text form of a help record OID.
		/// </summary>
		public String HelpLinkURL { get; set; }

		/// <summary>
		/// Tracks the current hidden state so repeated HideUI calls with the same value do nothing.
		/// </summary>
		private Boolean _UIHiddenNow;
		/// <summary>
		/// Hides or shows the managed forms and then this window together; a call matching the
		/// current state returns at once.
		/// </summary>
		public void HideUI ( Boolean hide )
		{
			if ( hide == true )
			{
				if ( _UIHiddenNow == true )
					return;
				this.FormManager.HideForms ( true );
				this.Visible = false;
				_UIHiddenNow = true;
			}
			else
			{
				if ( _UIHiddenNow == false )
					return;
				this.FormManager.HideForms ( false );
				this.Visible = true;
				_UIHiddenNow = false;
			}
		}

		/// <summary>
		/// Copied into form managers created by CreateFormManager and into browsers created by
		/// CreateBrowserForm.
		/// </summary>
		public System.Globalization.CultureInfo ServerCultureInfo { get; set; }
	}

}
