/*
 * Supplies the department screens with four pieces: an actor list narrowed to employee users of
 * one department, the action descriptors for the department property control, a presenter that
 * assigns chosen employees to a department, and a presenter that moves a department under another
 * one. The two presenters follow the same path: show a modal chooser, collect the chosen OIDs,
 * then write the change through the session's ObjectDataManager. MoveDepartment uses its injected
 * dialog only once, because ShowDialog shuts the dialog down and clears the field, so each
 * instance handles a single move. Before writing, the department move checks group membership, the
 * license, cycles and whether the department is already in place.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DS;
using OID = DS.OID;
using TPropertyTag = DS.TPropertyTag;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department
{
  /// <summary>
  /// Actor list preset to show only users of the employee category, with a department filter taken
  /// from an assigned object holder.
  /// </summary>
  public class DepartmentActorsList : ActorsListEx
  {
    #region DepartmentObject

    /// <summary>
    /// Write-only property whose only effect is to copy the holder's Id into FilterDepartmentOID.
    /// </summary>
    public IObjectHolder DepartmentObject
    {
      set
      {
        // A null holder is ignored, so the department filter set earlier stays in force rather
        // than being cleared.
        if (value != null)
          this.FilterDepartmentOID = value.Id;
      }
    }

    #endregion

    /// <summary>
    /// constructor
    /// </summary>
    public DepartmentActorsList()
    {
      // The category and visibility filters match the ones MoveActorToDepartment sets on its
      // chooser, so both lists show the same kind of actor.
      this.FilterCategoryOID = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID;
      this.ActorsVisibility = ActorsListEx.ActorsVisibilityEnum.User;
    } //DepartmentActorsList()
  }


  /// <summary>
  /// Builds the action descriptors that the department property control exposes, keyed by the
  /// action-name constants on DepartmentPropertyControl.
  /// </summary>
  public static class DepartmentPropertyControlActions
  {
    #region ActionInfos

    /// <summary>
    /// Each get builds a new list and array, so callers may change the result without affecting
    /// later reads.
    /// </summary>
    public static IActionInfo[] ActionInfos
    {
      get
      {
        List<IActionInfo> _ActionInfos = new List<IActionInfo>();

        // The base property-control actions come first and the five department actions follow, so
        // the array lists the shared actions before the department ones.
        _ActionInfos.AddRange( BasePropertiesControlActions.ActionInfos );

        // Name and description use the same resource text here; the trailing arguments are the
        // same for all five department actions and differ only in name, texts and image.
        ActionInfo createUser = new ActionInfo( DepartmentPropertyControl.ActionCreateUserName,
                                                UserDepartmentForm.Resource.ActionCreateUser,
                                                UserDepartmentForm.Resource.ActionCreateUser,
                                                UserDepartmentForm.Resource.CreateUser,
                                                -1,
                                                ToolStripItemDisplayStyle.ImageAndText,
                                                true,
                                                StandardMenuNames.MenuItemFile,
                                                null,
                                                true,
                                                Shortcut.None,
                                                -1 );
        _ActionInfos.Add( createUser );

        ActionInfo actEdit = new ActionInfo(DepartmentPropertyControl.ActionEditUserName,
                                            BusinessLogic.Resource.ActionEditUser, // name
                                            BusinessLogic.Resource.ActionEditUser, // description
                                            BusinessLogic.Resource.image_Edit_user, // image
                                            -1,
                                            ToolStripItemDisplayStyle.ImageAndText,
                                            true,
                                            StandardMenuNames.MenuItemFile,
                                            null,
                                            true,
                                            Shortcut.None,
                                            -1 );
        _ActionInfos.Add( actEdit );

        // Unlike the other department actions, moving a user has a separate description resource.
        ActionInfo actMove =  new ActionInfo( DepartmentPropertyControl.ActionMoveUserName,
                                              BusinessLogic.Resource.ActionMoveUser,
                                              BusinessLogic.Resource.ActionMoveUserDescription,
                                              BusinessLogic.Resource.image_Move_user,
                                              -1,
                                              ToolStripItemDisplayStyle.ImageAndText,
                                              true,
                                              StandardMenuNames.MenuItemFile,
                                              null,
                                              true,
                                              Shortcut.None,
                                              -1 );
        _ActionInfos.Add( actMove );

        ActionInfo actMoveToDep = new ActionInfo( DepartmentPropertyControl.ActionMoveUserToAnotherDepartmentName,
                                                           BusinessLogic.Resource.ActionMoveUserToAnotherDep, // name
                                                           BusinessLogic.Resource.ActionMoveUserToAnotherDep,
                                                           BusinessLogic.Resource.image_Move_user_to_another,
                                                           -1,
                                                           ToolStripItemDisplayStyle.ImageAndText,
                                                           true,
                                                           StandardMenuNames.MenuItemFile,
                                                           null,
                                                           true,
                                                           Shortcut.None,
                                                           -1 );
        _ActionInfos.Add( actMoveToDep );

        // Its texts come from the local Resource class, and its image from BusinessLogic.Resource;
        // the same ActionMoveDepartmentInStructure text becomes the MoveDepartment dialog title.
        ActionInfo actMoveDep = new ActionInfo( DepartmentPropertyControl.ActionMoveDepartmentName,
                                                Resource.ActionMoveDepartmentInStructure,
                                                Resource.ActionMoveDepartmentInStructure,
                                                BusinessLogic.Resource.image_Move_department,
                                                -1,
                                                ToolStripItemDisplayStyle.ImageAndText,
                                                true,
                                                StandardMenuNames.MenuItemFile,
                                                null,
                                                true,
                                                Shortcut.None,
                                                -1 );
        _ActionInfos.Add( actMoveDep );

        return _ActionInfos.ToArray();
      } //get
    } //ActionInfos

    #endregion
  } //class DepartmentPropertyControlActions


  /// <summary>
  /// Presenter for actor moving
  /// </summary>
  public class MoveActorToDepartment : Dravodor.TemplateLibrary.Disposable // Bug 20962
  {
    #region Fields

    /// <summary>
    /// Session used both to load the chooser list and to write the new department property.
    /// </summary>
    private IJalmeZoSession _JalmeZoSession;
    /// <summary>
    /// Target department that every chosen actor is assigned to.
    /// </summary>
    private OID _DepartmentOID;
    /// <summary>
    /// Owner window for the modal chooser.
    /// </summary>
    private System.Windows.Forms.IWin32Window _Owner;

    #endregion


    #region Constructors

    public MoveActorToDepartment( IJalmeZoSession jalmeZoSession, System.Windows.Forms.IWin32Window owner, OID departmentOID )
    {
      this._JalmeZoSession = jalmeZoSession;
      this._Owner = owner;
      this._DepartmentOID = departmentOID;
    } //MoveActorToDepartment()

    #endregion


    #region MoveActor

    /// <summary>
    /// Shows an employee chooser and sets the Department attribute of each chosen actor to the
    /// target department in one SetProperties call.
    /// </summary>
    public virtual void MoveActor()
    {
      // The wait cursor spans the list load, the modal dialog and the write, not only the slow
      // load.
      using ( new Dravodor.FUIS.SystemWaitCursor() )
      {
        using ( ChooseActorsForm chooser = new ChooseActorsForm() )
        {
          chooser.ActorsListEx.ActorsVisibility = ActorsListEx.ActorsVisibilityEnum.User;
          chooser.ActorsListEx.FilterCategoryOID = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID;

          // Filters are set before Load so that only employee users are fetched.
          chooser.ActorsListEx.Load( this._JalmeZoSession );

          // Returns without writing when the dialog is cancelled or confirmed with no rows
          // selected, so SetProperties is never called with empty arrays.
          if ( chooser.ShowDialog( this._Owner ) != DialogResult.OK ||
               chooser.ActorsListEx.SelectionProvider.GetSelectedRowCount() == 0 )
            return;


          OID[] selectedOids = SelectionProviderHelper.GetSelectedOIDs(chooser.ActorsListEx.SelectionProvider).ToArray();
          // A single Department property pointing at the target OID is built once and shared by
          // every row.
          DS.ObjectProperty _Parent = Converters.Properties.
                                      ObjectPropertyBuilder.
                                      Create( _DepartmentOID,
                                              Schema.Employee.Attributes.Department.Tag );
          // SetProperties takes parallel arrays, one property array per OID; for example, three
          // chosen actors give three arrays, each holding only the shared Department property.
          List<DS.ObjectProperty[]> properties = new List<DS.ObjectProperty[]>();
          for ( int i = 0; i < selectedOids.Length; i++ )
            properties.Add( new DS.ObjectProperty[] { _Parent } );
          _JalmeZoSession.ObjectDataManager.SetProperties( selectedOids, properties.ToArray() );

        } //using ( ChooseActorsForm
      } //using ( new Dravodor.FUIS.SystemWaitCursor() )
    } //MoveActor()

    #endregion

    #region Dispose

    /// <summary>
    /// Clears the held references only on explicit disposal; the OID is reset to Unspecified, not
    /// null.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( !disposing )
        return;

      this._JalmeZoSession = null;
      this._Owner = null;
      this._DepartmentOID = Converters.OID.Unspecified;
    } //Dispose()

    #endregion
  } //class MoveActorToDepartment


  /// <summary>
  /// Presenter that lets a user pick a new parent department and moves the department there,
  /// keeping the access-control parent in step.
  /// </summary>
  public class MoveDepartment
  {
    #region Fields

    private IJalmeZoSession _Session;
    private DS.OID _DepartmentID;
    /// <summary>
    /// Display name captured at construction and passed to the license check for the destination.
    /// </summary>
    private string _DepartmentName;
    private ISelectDepartmentDialog _SelectDepartmentDialog;
    private IWin32Window _ParentWindow;

    #endregion


    #region Constructors

    /// <summary>
    /// Looks up the display name right away, so the session must be valid and must return at least
    /// one name for the given OID.
    /// </summary>
    public MoveDepartment( IJalmeZoSession session, DS.OID departmentID, ISelectDepartmentDialog selectDialog, IWin32Window parentWindow )
    {
      this._Session = session;
      this._DepartmentID = departmentID;
      this._DepartmentName = this._Session.GetObjectsDisplayNames(new DS.OID[] { this._DepartmentID })[0];
      this._SelectDepartmentDialog = selectDialog;
      this._ParentWindow = parentWindow;
    } //MoveDepartment()

    #endregion


    #region ShowDialog

    /// <summary>
    /// Shows the selection dialog and, after an OK with a chosen department, runs the license,
    /// cycle and same-parent checks in that order; each failure shows a message and returns before
    /// anything is changed.
    /// </summary>
    public void ShowDialog()
    {
      // Asks about two groups at once; the result is read by position, with index 0 for
      // administrators and index 1 for the human resources department.
      bool[] administatorOrHominResourceUser = this._Session.IsUserInGroups( new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID,
                                                                                            HumanResourcesDepartment.OID } );

      bool enableDialogButton = false;

      // Any other reply, null or of a different length, leaves the dialog's EnableButton flag
      // false; otherwise it is true when the user belongs to either group.
      if ( ( administatorOrHominResourceUser != null ) && ( administatorOrHominResourceUser.Length == 2 ) )
        enableDialogButton = administatorOrHominResourceUser[0] || administatorOrHominResourceUser[1];

      string windowText = Resource.ActionMoveDepartmentInStructure;
      this._SelectDepartmentDialog.ButtonOK.Enabled = true;
      this._SelectDepartmentDialog.EnableButton = enableDialogButton;
      this._SelectDepartmentDialog.Form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      // Creating a department is not offered while moving one, and the AfterSelect handler keeps
      // this button disabled.
      this._SelectDepartmentDialog.ButtonCreateNew.Enabled = false;
      // The handler disables OK whenever the department being moved is itself selected, so it
      // cannot be chosen as its own parent.
      this._SelectDepartmentDialog.ObjectTree.AfterSelect += new EventHandler( ObjectTree_AfterSelect );
      this._SelectDepartmentDialog.Text = windowText;

      // A cancel and an OK without a selection are handled alike: the handler is detached, the
      // dialog is shut down and nothing moves.
      if ( this._SelectDepartmentDialog.ShowModal( this._ParentWindow ) != DialogResult.OK ||
           this._SelectDepartmentDialog.SelectedDepartment == null )
      {
        this._SelectDepartmentDialog.ObjectTree.AfterSelect -= new EventHandler( ObjectTree_AfterSelect );
        this._SelectDepartmentDialog.Shutdown();
        this._SelectDepartmentDialog = null;
        return;
      }

      // The chosen Id is read before Shutdown, because the dialog field is cleared right after.
      DS.OID newParentID = this._SelectDepartmentDialog.SelectedDepartment.Id;

      // The handler is detached here on the OK path, as it is above for a cancelled or empty
      // choice, and the null check in ObjectTree_AfterSelect keeps any later event
      // harmless once the field is cleared.
      this._SelectDepartmentDialog.ObjectTree.AfterSelect -= new EventHandler( ObjectTree_AfterSelect );
      this._SelectDepartmentDialog.Shutdown();
      this._SelectDepartmentDialog = null;


      // The current parent comes from the access-control manager and is used below as the source
      // of MoveChild, so it is taken to match the data parent.
      DS.OID departmentParent = this._Session.ObjectDataManager.AccessControlManager.GetParent( this._DepartmentID );

      { // Bug 25052  Department moving in assigned business logic.
        // The module is disposed by the using block right after the license check, whatever the
        // outcome.
        IBusinessLogic2 bl = (IBusinessLogic2)this._Session.ExternalModuleManager.GetExternalModuleInterface( "Business logic", "Business logic 2" );
        using ( bl )
        {
          // A move is treated like creating the department under the new parent, so a destination
          // the license does not allow stops the operation with a warning.
          if ( !( (IDepartmentManagement2)bl.DepartmentManagement ).DepartmentCreationAllowedByLicense( newParentID, this._DepartmentName ) )
          {
            System.Windows.Forms.MessageBox.Show( this._ParentWindow,
                                                  Resource.DepartmentNotLicensed,
                                                  windowText,
                                                  MessageBoxButtons.OK,
                                                  MessageBoxIcon.Warning );
            return;
          } //if ( !bl.DepartmentManagement.DepartmentCreationAllowedByLicense )
        } //using ( bl )
      } // Bug 25052

      // Only children reached through the Departments attribute of the moved department are
      // fetched for the cycle check.
      DS.OID[] departmentChildren = this._Session.ObjectDataManager.GetChildren( new DS.OID[] { this._DepartmentID }, 
                                                                                 new TPropertyTag[] { Schema.Department.Attributes.Departments.Tag },
                                                                                 default( DS.TableRestriction ),
                                                                                 false, true ); // Bug 25701

      //Check if cycle will be created -> destination department is child of graved department
      if ( ( departmentChildren != null ) && ( departmentChildren.Length != 0 ) )
      {
        // The dictionary serves only as a set with OID equality for fast lookup; its values are
        // never read.
        Dictionary<OID, object> depChildrenDic = new Dictionary<OID, object>( Converters.OID.EqualityComparer.Instance );
        TemplateLibrary.Sets.FillDictionary( depChildrenDic, departmentChildren );

        //Bug 19823 - deadlock in moving department
        if ( depChildrenDic.ContainsKey( newParentID ) )
        {
          System.Windows.Forms.MessageBox.Show( this._ParentWindow, Resource.CannotMoveDepartmentToHisChild, windowText, MessageBoxButtons.OK, MessageBoxIcon.Information );
          return;
        } //if ( depChildrenDic.ContainsKey( dest ) )
      }

      // Moving under the current parent would change nothing, so the user is told and no write
      // happens.
      if ( departmentParent.IsEquals( newParentID ) )
      {
        System.Windows.Forms.MessageBox.Show( this._ParentWindow, Resource.CannotMoveDepartmentAlreadyHere, windowText, MessageBoxButtons.OK, MessageBoxIcon.Information );
        return;
      }

      // Move it
      this._Session.ObjectDataManager.MoveChild( departmentParent,
                                                 Schema.Department.Attributes.Departments.Tag,
                                                 newParentID,
                                                 Schema.Department.Attributes.Departments.Tag,
                                                 this._DepartmentID );

      // The access-control hierarchy is updated after the data move so that it names the same
      // parent as the data.
      this._Session.ObjectDataManager.AccessControlManager.SetParent( this._DepartmentID, newParentID );
    } //ShowDialog()

    #endregion


    #region ObjectTree_AfterSelect

    /// <summary>
    /// Updates the dialog buttons whenever the tree selection changes.
    /// </summary>
    private void ObjectTree_AfterSelect( object sender, EventArgs e )
    {
      // The field is null once ShowDialog has shut the dialog down, so late events do nothing.
      if ( this._SelectDepartmentDialog == null )
        return;

      // OK is turned back on first, so it is disabled again only while the moved department itself
      // is selected.
      this._SelectDepartmentDialog.ButtonOK.Enabled = true;
      this._SelectDepartmentDialog.ButtonCreateNew.Enabled = false;


      if ( this._SelectDepartmentDialog.SelectedDepartment != null &&
           this._SelectDepartmentDialog.SelectedDepartment.Id.IsEquals( this._DepartmentID ) )
        this._SelectDepartmentDialog.ButtonOK.Enabled = false;
    } //ObjectTree_AfterSelect()

    #endregion
  } //class MoveDepartment
} //namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department
