/*
 * A container panel that lists the objects referenced through the "Employees" attribute of the
 * current object, and lets the user append or remove references. Each append or removal is also
 * recorded in one of two OID sets, so a removal cancels a pending append and the reverse. On
 * SaveCompleted, the private folder of each added user is looked up. A child folder with unique
 * name "FolderReports" is created under it if none exists, and the user folder is attached as an
 * events source of a fixed trigger object. For removed users, the folder is detached from that
 * trigger, and both sets are cleared once processed.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Triggers
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows.Forms;
  using DSOID = DS.OID;
  using CategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;

  using Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema;
  using Dravodor.JalmeZo.ApplicationServer.Converters;
  using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
  using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
  using Dravodor.JalmeZo.ApplicationServer.Messaging;
  using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
  using Dravodor.JalmeZo.ObjectModel.Data;
  using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
  using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
  using String = System.String;

  [ToolboxItem( false ), Browsable( false )]
  public class TriggerMoveReportToFolderInplaceForm : PreviewInplaceContainerForm
  {
    public TriggerMoveReportToFolderInplaceForm() : base()
    {
      this.InitializeComponent();
    }

    public override IAttributeDescriptionHolder ContainerAttribute
    {
      get
      {
        if( this.ObjectHolder == null )
        {
          return null;
        }

        // Returns null while no object is loaded; otherwise the category attribute named
        // "Employees".
        return this.ObjectHolder.Category[ "Employees" ];
      }
    }

    /// <summary>
    /// Updates the object, refreshes the view and marks the panel dirty before the bookkeeping
    /// runs. An OID pending removal just has that removal cancelled; for example, removing X and
    /// then adding X back leaves X in neither set, so saving does nothing for X. Always returns
    /// true.
    /// </summary>
    public override bool DoAppendObjectsReferences( DSOID[] objectOIDs )
    {
      this.ObjectHolder.AddObjects( this.ContainerAttribute, objectOIDs );
      this._ObjectContainerControl.Reload();
      this.RaiseDirtyChanged( EventArgs.Empty );

      for( Int32 i = 0; i < objectOIDs.Length; i++ )
      {
        if( !this._UserHowDeleteOIDs.Remove( objectOIDs[ i ] ) )
        {
          this._AddedUserOIDs.Add( objectOIDs[ i ] );
        }
      }

      return true;
    }

    /// <summary>
    /// The mirror of DoAppendObjectsReferences: deleting an OID that was added since the last save
    /// just cancels the add. The moveToWasteBasket flag is not used here.
    /// </summary>
    protected override void DoDeleteSelectedObjects(
      Boolean moveToWasteBasket,
      params DSOID[] objectOIDs )
    {
      this.ObjectHolder.RemoveObjects( this.ContainerAttribute, objectOIDs );
      this._ObjectContainerControl.Reload();
      this.RaiseDirtyChanged( EventArgs.Empty );

      for( Int32 i = 0; i < objectOIDs.Length; i++ )
      {
        if( !this._AddedUserOIDs.Remove( objectOIDs[ i ] ) )
        {
          this._UserHowDeleteOIDs.Add( objectOIDs[ i ] );
        }
      }
    }

    public override void SaveCompleted()
    {
      base.SaveCompleted();

      // All added users are sent in one call to fetch their private folders.
      if( this._AddedUserOIDs != null && this._AddedUserOIDs.Count > 0 )
      {
        // Array.ConvertAll wraps each returned folder OID in its own one-element array, so the
        // user folder is element 0.
        var folders =
          Array.ConvertAll(
            this.ObjectHolder.Session.MessagingManager.GetUsersPrivateFolders( this._AddedUserOIDs.ToArray() ),
            userFolder => new[] { userFolder } );

        if( folders != null && folders.Length != 0 )
        {
          for( Int32 i = 0; i < folders.Length; i++ )
          {
            if( folders[ i ] != null && folders[ i ].Length != 0 )
            {
              /// In folder[ i ] first object is OID of user folder.
              var userFolder = folders[ i ][ 0 ];

              // The search restriction matches children whose UniqueName equals "FolderReports",
              // searched under the user folder's FoldersContainer.
              var uniqueNameHelper = new PropertyRestrictionHelper(
                CategoryPropertyTags.UniqueName,
                "FolderReports",
                DS.relopEQ.ConstVal );

              var tableRestriction = new TableRestrictionHelper(
                DS.resAND.ConstVal,
                uniqueNameHelper );

              DSOID[] reportsFolders =
                this.ObjectHolder.Session.ObjectDataManager.GetChildren(
                  new DSOID[] { userFolder },
                  new DS.TPropertyTag[] { PropertyTags.FoldersContainer },
                  tableRestriction,
                  true,
                  true );

              // A folder is created only when the search finds no matching child, so repeated
              // saves do not create duplicates.
              Boolean needObject = true;

              if( reportsFolders != null && reportsFolders.Length != 0 )
              {
                needObject = false;
              }

              // A failure for one employee is reported so the rest are still processed.
              try
              {
                if( needObject )
                {
                  // The new folder gets the inbound-messages folder category, the same unique name
                  // the search looks for, and a display name from resources.
                  this.ObjectHolder.Session.ObjectDataManager.CreateObject(
                    userFolder,
                    PropertyTags.FoldersContainer,
                    new DS.ObjectProperty[] {
                      ObjectPropertyBuilder.Create(
                        InboundMessagesFolder.CategoryOID,
                        PropertyTags.ObjectCategoryOID ),
                      ObjectPropertyBuilder.Create(
                        "FolderReports",
                        CategoryPropertyTags.UniqueName ),
                      ObjectPropertyBuilder.Create(
                        BusinessLogic.Resource.ReportsFodlerText,
                        PropertyTags.DisplayName )
                    } );
                }

                // The user's private folder itself, not the reports folder, becomes a child of the
                // trigger's EventsSource attribute.
                this.ObjectHolder.Session.ObjectDataManager.AddChild(
                  _TriggerOID,
                  Trigger.Attributes.EventsSource.Tag,
                  userFolder );
              }
              catch( Exception ex )
              {
                MessageBox.Show( this, ex.Message );
              }
            }
          }
        }

        // The set is cleared even when some users failed, so those failures are not retried on the
        // next save.
        this._AddedUserOIDs.Clear();
      }

      if( this._UserHowDeleteOIDs != null && this._UserHowDeleteOIDs.Count > 0 )
      {
        // The same folder lookup as for added users, here for users removed since the last save.
        var folders =
          Array.ConvertAll(
            this.ObjectHolder.Session.MessagingManager.GetUsersPrivateFolders( this._UserHowDeleteOIDs.ToArray() ),
            userFolder => new[] { userFolder } );

        if( folders != null && folders.Length != 0 )
        {
          for( Int32 i = 0; i < folders.Length; i++ )
          {
            if( folders[ i ] != null && folders[ i ].Length != 0 )
            {
              /// In folder[ i ] first object is OID of user folder.
              var userFolder = folders[ i ][ 0 ];

              try
              {
                // Detaches the user folder from the trigger's EventsSource attribute. A failure is
                // shown, and the remaining users are still processed.
                this.ObjectHolder.Session.ObjectDataManager.RemoveChild(
                  _TriggerOID,
                  Trigger.Attributes.EventsSource.Tag,
                  userFolder );
              }
              catch( Exception ex )
              {
                MessageBox.Show( this, ex.Message );
              }
            }
          }
        }

        // Cleared after the loop, whatever the outcome for each user.
        this._UserHowDeleteOIDs.Clear();
      }
    }

    /// <summary>
    /// Only the append-references action stays visible. Create, choose-selected and print are
    /// hidden, so objects can be linked here but not created.
    /// </summary>
    protected override void UpdateActionsButtons()
    {
      var createAction = this._FindActionByName( ObjectContainer.InplaceForm.Actions.CreateObject );

      if( createAction != null )
      {
        createAction.Visible = false;
      }

      var addAction = this._FindActionByName( ObjectContainer.InplaceForm.Actions.AppendReferences );

      if( addAction != null )
      {
        addAction.Visible = true;
      }

      var applyAction =
        this._FindActionByName( ObjectContainer.InplaceForm.Actions.ChooseSelectedObjects );

      if( applyAction != null )
      {
        applyAction.Visible = false;
      }

      var printAction =
        this._FindActionByName( BasePropertiesControl.ActionReportPrintName );

      if( printAction != null )
      {
        printAction.Visible = false;
      }
    }

    /// <summary>
    /// Returns null when there is no action manager, so UpdateActionsButtons skips each action it
    /// cannot find.
    /// </summary>
    private Plugins.Commands.IAction _FindActionByName( String name )
    {
      if( this._ActionManager == null )
      {
        return null;
      }

      return this._ActionManager.FindAction( name );
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( this.components != null ) )
      {
        this.components.Dispose();
      }

      base.Dispose( disposing );
    }

    /// <summary>
    /// Only creates the component container and sets font scaling. The object list control used
    /// above is inherited, not built here.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    }

    //////////////////////////////////////////////////////////////////////////

    private DSOID _TriggerOID = OID.FromString( "000000046E84DD223C2F479DA78DDF20F213ED1C" );

    /// <summary>
    /// Users added since the last save. Because each append or removal first tries to cancel the
    /// opposite entry, an OID is never in both sets at once.
    /// </summary>
    private HashSet<DSOID> _AddedUserOIDs = new HashSet<DSOID>();
    /// <summary>
    /// Users removed since the last save, processed and cleared in SaveCompleted.
    /// </summary>
    private HashSet<DSOID> _UserHowDeleteOIDs = new HashSet<DSOID>();

    //////////////////////////////////////////////////////////////////////////

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// The full type name, exposed as a static field.
    /// </summary>
    public static String UniqueName = typeof( TriggerMoveReportToFolderInplaceForm ).FullName;
  }
}
