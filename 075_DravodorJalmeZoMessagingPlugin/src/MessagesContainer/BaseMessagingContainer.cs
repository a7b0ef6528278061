/*
 * Base form for message folders, with a small static list of the actions those folders register.
 * It installs a messaging column value provider, shows or hides the print button and enables
 * reply, reply-all and forward from the current selection, and shows the read or unread context
 * menu item from the selected message's read flag. Action names reach ActionPerform, which always
 * runs the base handler and then at most one messaging handler. Before inbound messages are
 * deleted outside the waste basket, read reports are sent for those that requested a receipt and
 * are still unread. BaseMessagingContainerActions builds the list of action descriptions that the
 * toolbar, context menu and dispatch names come from.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.Messaging.Plugin.Printing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.TemplateLibrary;
using String = System.String;
using OID = DS.OID;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using SortOrderSet = DS.SortOrderSet;

namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer
{
  /// <summary>
  /// Provides base implementation follder for observing messages
  /// </summary>
  public abstract class BaseMessagingContainer : PreviewInplaceContainerForm, IMessagesContainer
  {
    /// <summary>
    /// Name for registring subroutine for force message recieving
    /// </summary>
    public static String ActionForceRecieveMailName = Resource.ActionForceRecieveMail;

    /// <summary>
    /// Unique name for plugin
    /// </summary>
    public static String UniqueName = typeof( BaseMessagingContainer ).FullName;

    /// <summary>
    /// Constructor
    /// </summary>
    public BaseMessagingContainer()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Overrides <see cref="BaseMessagingContainer.ActivateRoutine"/>
    /// </summary>
    protected override void ActivateRoutine()
    {
      base.ActivateRoutine();

      // Runs after base activation and replaces the control's column value provider with a
      // messaging provider built from the control's DefaultColumnValueProvider.
      ObjectContainerControl.ColumnValueProvider = new MessagingContainerColumnValueProvider( ObjectContainerControl.DefaultColumnValueProvider );
    }

    /// <summary>
    /// Indicates if virtuality container mode is supported by plugin
    /// </summary>
    public override Boolean VirtualityEnabled
    {
      get
      {
        // Always true, so every messaging folder derived from this class reports virtual container
        // mode as supported.
        return true;
      }
    }

    #region Action buttons processing

    /// <summary>
    /// Shows Print by default and hides it again unless there is a container with at least one
    /// object and exactly one selected row.
    /// </summary>
    private void _UpdatePrintMessageButtonVisibility()
    {
      // Print message button
      IAction printButton = _FindActionByName( ActionNames.Print );
      if( printButton != null )
      {
        //Print button always visible
        printButton.Visible = true;
      }
      // The same three-part test as the reply and forward update, so with no container, an empty
      // container, or zero or several selected rows, Print ends up hidden.
      if( ObjectContainerControl.ObjectContainer == null || ObjectContainerControl.Selection.GetSelectedRowCount() != 1 || ObjectContainerControl.ObjectContainer.Count == 0 )
      {
        if( printButton != null )
        {
          printButton.Visible = false;
        }
      }
    }

    /// <summary>
    /// Despite the name, this sets Enabled rather than Visible on Reply, ReplyToAll and Forward;
    /// the state depends on the single selected message as judged by ReplyForwardHelper.
    /// </summary>
    private void _UpdateReplyForwardButtonsVisibility()
    {
      if( ObjectContainerControl.ObjectContainer == null || ObjectContainerControl.Selection.GetSelectedRowCount() != 1 || ObjectContainerControl.ObjectContainer.Count == 0 )
      {
        _SetEnabledPropertyToReplyForwardButtons( false, false );
        return;
      }

      // The container's current position is saved so the temporary move below can be undone in the
      // finally block.
      Int32 oldPosition = ObjectContainerControl.ObjectContainer.Position;
      Int32 firstSelectedIndex = ObjectContainerControl.Selection.GetFirstSelectedIndex();
      //Get next selected index after first selected
      if( ObjectContainerControl.Selection.GetNextSelectedIndex( firstSelectedIndex ) != -1 )
      {
        _SetEnabledPropertyToReplyForwardButtons( false, false );
        return;
      }
      try
      {
        // Moving Position to the selected row before QueryObjects( 1, true ) is what makes the one
        // queried object that row's message.
        ObjectContainerControl.ObjectContainer.Position = firstSelectedIndex;

        IObjectHolder[] objects = ObjectContainerControl.ObjectContainer.QueryObjects( 1, true );
        if( objects.Length == 0 )
        {
          _SetEnabledPropertyToReplyForwardButtons( false, false );
          return;
        }

        // Forward enables only Forward; ReplyAndForward enables all three; None disables all
        // three. Any other value leaves the buttons as they were.
        ReplyForwardHelper.ReplyForwardButtonsEnum buttonsToShow = ReplyForwardHelper.GetReplyForwardButtonsToShow( objects[0] );

        if( buttonsToShow == ReplyForwardHelper.ReplyForwardButtonsEnum.Forward )
        {
          _SetEnabledPropertyToReplyForwardButtons( false, true );
        }
        else
          if( buttonsToShow == ReplyForwardHelper.ReplyForwardButtonsEnum.ReplyAndForward )
        {
          _SetEnabledPropertyToReplyForwardButtons( true, true );
        }
        else
            if( buttonsToShow == ReplyForwardHelper.ReplyForwardButtonsEnum.None )
        {
          _SetEnabledPropertyToReplyForwardButtons( false, false );
        }

      }
      finally
      {
        // Restored even when the query throws, so the container's cursor is never left on the
        // selected row.
        ObjectContainerControl.ObjectContainer.Position = oldPosition;
      }

    }

    /// <summary>
    /// Reply and ReplyToAll always share one flag; Forward has its own. A button that cannot be
    /// found is skipped.
    /// </summary>
    private void _SetEnabledPropertyToReplyForwardButtons( Boolean isReplyEnabled, bool isForwardEnabled )
    {
      IAction replyButton = _FindActionByName( ActionNames.Reply );
      if( replyButton != null )
      {
        replyButton.Enabled = isReplyEnabled;
      }

      IAction replyToAllButton = _FindActionByName( ActionNames.ReplyToAll );
      if( replyToAllButton != null )
      {
        replyToAllButton.Enabled = isReplyEnabled;
      }

      IAction forwardButton = _FindActionByName( ActionNames.Forward );
      if( forwardButton != null )
      {
        forwardButton.Enabled = isForwardEnabled;
      }
    }

    /// <summary>
    /// Returns null when there is no action manager, so every caller checks the result for null.
    /// </summary>
    private IAction _FindActionByName( String name )
    {
      if( _ActionManager == null )
      {
        return null;
      }

      return _ActionManager.FindAction( name );
    }


    #endregion

    private void InitializeComponent()
    {
    }

    /// <summary>
    /// Overrides <see cref="Form.Init(IObjectHolder,IObjectSite,Boolean)"/>
    /// </summary>
    protected override void Init( IObjectHolder objectHolder, IObjectSite objectSite, bool creation )
    {
      base.Init( objectHolder, objectSite, creation );
    }

    /// <summary>
    /// Attribute for getting messages from holder
    /// </summary>
    public override IAttributeDescriptionHolder ContainerAttribute
    {
      get
      {
        // With no holder there is no category to read from, so null is returned.
        if( ObjectHolder == null )
        {
          return null;
        }
        else
        {
          // The contents attribute is looked up in the holder's category under
          // MessagesFolder.PR_CONTAINER_CONTENTS.
          return ObjectHolder.Category[MessagesFolder.PR_CONTAINER_CONTENTS];
        }
      }
    }

    /// <summary>
    /// Overrides <see cref="PreviewInplaceContainerForm.InitializeActionsButtons"/>
    /// </summary>
    protected override void InitializeActionsButtons()
    {
      // The base call creates the action buttons first; only after that can the delete and open
      // actions be found and given mail images.
      base.InitializeActionsButtons();

      IAction deleteObjectButton = _ActionManager.FindAction( Actions.DeleteObjectsReferences );
      if( deleteObjectButton != null )
      {
        deleteObjectButton.Image = Resource.MailDelete1;
      }

      ChangeAction( Actions.OpenObjects, Messaging.Plugin.Resource.MailView1 );
    }

    void _ActionForceRecieveMail_Perform()
    {
      // Only the inbound queues of the user the session acts as are flushed, passed as a
      // one-element OID array.
      Session.MessagingManager.FlushInboundQueues( new OID[] { Session.ActAsUserOID } );
    }

    /// <summary>
    /// Overrides <see cref="PreviewInplaceContainerForm.UpdateActionsButtons"/>
    /// </summary>
    protected override void UpdateActionsButtons()
    {
      // The base update runs first, so the reply/forward and print rules here get the last word on
      // those buttons.
      base.UpdateActionsButtons();

      //Update actions buttons
      _UpdateReplyForwardButtonsVisibility();
      _UpdatePrintMessageButtonVisibility();
    }

    /// <summary>
    /// Handle <see cref="BaseForm.OnContextMenuShown"/> Event.
    /// Displays context menu if available
    /// </summary>
    protected override void OnContextMenuShown( Point location, Int32 columnIndex, Int32 rowIndex )
    {
      // Without an actions context menu there are no items to adjust, so only the base handler
      // runs.
      if( ActionsContextMenuStrip == null )
      {
        base.OnContextMenuShown( location, columnIndex, rowIndex );
        return;
      }

      // With several rows selected no message is opened, and both read and unread items stay
      // visible.
      Boolean isMultipleSelection = ( ObjectContainerControl.Selection.GetSelectedRowCount() > 1 );
      //If many objects is selected - show read and unread action
      Boolean isReadFlagSet = false;
      if( !isMultipleSelection )
      {
        //Only one objects is selected
        Int32 firstSelectedIndex = ObjectContainerControl.Selection.GetFirstSelectedIndex();
        // With no selection the index is -1, isReadFlagSet stays false, and only Set Read is
        // shown.
        if( firstSelectedIndex != -1 )
        {
          OID selectedObjectOid = ObjectContainerControl.Selection.GetObjectOID( firstSelectedIndex );
          // The message is opened just to read its flag and is disposed when the using block ends.
          using( IObjectHolder messageHolder = ObjectHolder.Session.OpenObject( selectedObjectOid ) )
          {
            messageHolder.ReSetFetchedAttributes( PropertyTags.ObjectReaded );
            // A message whose read attribute does not exist is treated as unread, since
            // isReadFlagSet keeps its false default.
            if( messageHolder[PropertyTags.ObjectReaded].Exists )
            {
              isReadFlagSet = messageHolder[PropertyTags.ObjectReaded].BoolValue;
            }
          }
        }
      }
      //Get actions to show manage
      IAction setUnreadAction = _FindActionByName( Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.SetUnreadFlag );
      String setUnreadActionUnicNAme = String.Empty;
      if( setUnreadAction != null )
      {
        setUnreadActionUnicNAme = setUnreadAction.Name;
      }
      IAction setReadAction = _FindActionByName( Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.SetReadFlag );
      String setReadActionUnicName = String.Empty;
      if( setReadAction != null )
      {
        setReadActionUnicName = setReadAction.Name;
      }



      //Manage actions visibility
      foreach( ToolStripItem menuItem in ActionsContextMenuStrip.Items )
      {
        // Example: one selected message that has been read shows Set Unread and hides Set Read;
        // one unread message shows the reverse; any multiple selection shows both.
        if( String.Equals( menuItem.Name, setUnreadActionUnicNAme ) )
        {
          menuItem.Visible = ( isReadFlagSet ) || isMultipleSelection;
        }
        else
            if( String.Equals( menuItem.Name, setReadActionUnicName ) )
        {
          menuItem.Visible = ( !isReadFlagSet ) || isMultipleSelection;
        }
      }


      // The base handler runs last so the menu is shown with the visibility set above.
      base.OnContextMenuShown( location, columnIndex, rowIndex );
    }

    /// <summary>
    /// Unlike reply and forward, printing walks every selected row and passes all of the opened
    /// messages to one print dialog.
    /// </summary>
    void _ActionPrint_Perform()
    {
      Int32 selectesIndex = ObjectContainerControl.Selection.GetFirstSelectedIndex();
      if( selectesIndex == -1 )
      {
        return;
      }

      List<IObjectHolder> printObjects = new List<IObjectHolder>();
      try
      {
        while( selectesIndex != -1 )
        {
          // Each holder is added as soon as it is opened, so the finally block can dispose of the
          // ones already opened if a later open fails.
          printObjects.Add( Session.OpenObject( ObjectContainerControl.Selection.GetObjectOID( selectesIndex ) ) );
          selectesIndex = ObjectContainerControl.Selection.GetNextSelectedIndex( selectesIndex );
        }

        //Show print dialog
        using( PrintDialogWithPreview printDialog = new PrintDialogWithPreview( true, printObjects.ToArray() ) )
        {
          printDialog.ShowDialog( this );
        }
      }
      finally
      {
        // Every opened holder is disposed, whether the dialog closes normally or an exception is
        // thrown.
        foreach( IObjectHolder printObject in printObjects )
        {
          printObject.Dispose();
        }
      }
    }

    /// <summary>
    /// Only the first selected message is forwarded; with nothing selected the handler returns at
    /// once.
    /// </summary>
    void _ActionForward_Perform()
    {
      Int32 selectedIndex = ObjectContainerControl.Selection.GetFirstSelectedIndex();
      if( selectedIndex == -1 )
      {
        return;
      }

      using( IObjectHolder reply = ObjectHolder.OpenObject( null, ObjectContainerControl.Selection.GetObjectOID( selectedIndex ) ) )
      {
        //Get usersessing and formManager for logged in user
        IJalmeZoSession session;
        // The session for the logged-in user comes back through the out parameter and is what the
        // helper is built with; the returned form manager is not used here.
        IFormManager currentFormManager = SendRepresentingHelper.GetLoggedInUserSessionAndFormManager( ObjectHolder, ViewSite, out session );

        ReplyForwardHelper replyHelper = new ReplyForwardHelper( session );
        // A clone is handed over rather than the holder itself, which the using block disposes
        // when the method returns.
        replyHelper.DoForward( reply.Clone(), false );
      }
    }

    /// <summary>
    /// Same flow as forward: open the first selected message, get the logged-in user's session, and
    /// pass a clone to ReplyForwardHelper.
    /// </summary>
    void _ActionReply_Perform()
    {
      Int32 selectedIndex = ObjectContainerControl.Selection.GetFirstSelectedIndex();
      if( selectedIndex == -1 )
      {
        return;
      }

      using( IObjectHolder reply = ObjectHolder.OpenObject( null, ObjectContainerControl.Selection.GetObjectOID( selectedIndex ) ) )
      {
        //Get usersessing and formManager for logged in user
        IJalmeZoSession session;
        IFormManager currentFormManager = SendRepresentingHelper.GetLoggedInUserSessionAndFormManager( ObjectHolder, ViewSite, out session );

        ReplyForwardHelper replyHelper = new ReplyForwardHelper( session );
        replyHelper.DoReply( reply.Clone() );
      }
    }

    /// <summary>
    /// Same flow as reply, but the clone goes to DoReplyToAll.
    /// </summary>
    void _ActionReplyToAll_Perform()
    {
      Int32 selectedIndex = ObjectContainerControl.Selection.GetFirstSelectedIndex();
      if( selectedIndex == -1 )
      {
        return;
      }

      using( IObjectHolder reply = ObjectHolder.OpenObject( null, ObjectContainerControl.Selection.GetObjectOID( selectedIndex ) ) )
      {
        //Get usersessing and formManager for logged in user
        IJalmeZoSession session;
        IFormManager currentFormManager = SendRepresentingHelper.GetLoggedInUserSessionAndFormManager( ObjectHolder, ViewSite, out session );

        ReplyForwardHelper replyHelper = new ReplyForwardHelper( session );
        replyHelper.DoReplyToAll( reply.Clone() );
      }
    }


    /// <summary>
    /// Cache for the MessagingHelper property; it stays null until first use and is released in
    /// Shutdown.
    /// </summary>
    private MessagingHelper _MessagingHelper;

    /// <summary>
    /// Helper for messages procssing
    /// </summary>
    protected MessagingHelper MessagingHelper
    {
      get
      {
        // The helper is created once, on first access, from the logged-in user's session and form
        // manager, and reused afterwards.
        if( _MessagingHelper == null )
        {
          IJalmeZoSession session;
          IFormManager formManager = SendRepresentingHelper.GetLoggedInUserSessionAndFormManager( ObjectHolder, ViewSite, out session );
          _MessagingHelper = new MessagingHelper( session, formManager );
        }

        return _MessagingHelper;
      }
    }

    /// <summary>
    /// Overrides <see cref="Form.Shutdown"/>
    /// </summary>
    public override void Shutdown()
    {
      // The base shutdown runs first; then the cached helper is passed by reference to
      // Disposable.TryDisposeAndClear.
      base.Shutdown();

      Disposable.TryDisposeAndClear( ref _MessagingHelper );
    }

    /// <summary>
    /// Processes read receipts
    /// </summary>
    protected override void DoDeleteSelectedObjects( Boolean moveToWasteBasket, params OID[] objectsToRemove )
    {
      // Stays null unless at least one message matches, so SendReadReports is called only when
      // there is something to report.
      List<OID> readReceiptRequestedMessages = null;

      //Make sure that all objects are messages and send read receipt if needed

      List<OID> inboundMessages = new List<OID>();
      //Filter objects by categories
      ICategoryDescriptionHolder[] objectsCategories = ObjectHolder.Session.CategoriesManager.GetObjectsCategories( objectsToRemove );
      for( int counter = 0; counter < objectsCategories.Length; counter++ )
      {
        ICategoryDescriptionHolder objectCategory = objectsCategories[counter];
        if( objectCategory != null && objectCategory.IsOrInheritedFrom( InboundMessage.CategoryOID ) )
        {
          inboundMessages.Add( objectsToRemove[counter] );
        }
      }

      //Check then objects moves to deleted items
      if( inboundMessages.Count != 0 && moveToWasteBasket == false )
      {
        //Create restrictions for removing objects
        TableRestrictionHelper restrictionHelper =
              new TableRestrictionHelper( DS.resAND.ConstVal,
                                           //Take messages with read recipent requested
                                           new PropertyRestrictionHelper( Message.PR_READ_RECEIPT_REQUESTED, true, DS.relopEQ.ConstVal ),

                                           //Take messages that weren't readed
                                           new TableRestrictionHelper( DS.resOR.ConstVal,
                                                                        new PropertyRestrictionHelper( PropertyTags.ObjectReaded, false, DS.relopEQ.ConstVal ),

                                                                        //Take messages than not have read attribute.
                                                                        //It is important because attribute object readed doesn't exist in object until it's set first time.
                                                                        new TableRestrictionHelper( DS.resNOT.ConstVal,
                                                                                                     new ExistRestrictionHelper( PropertyTags.ObjectReaded ) ) ) );

        // The restriction keeps messages that requested a read receipt and are either marked
        // unread or have no read attribute. It returns indexes into the array passed in, not OIDs.
        Int32[] matchedRecordIndexes = ObjectHolder.Session.ObjectDataManager.
              RestrictObjects( inboundMessages.ToArray(),
                               restrictionHelper.GetTableRestriction(),
                               //No need in sorting
                               new SortOrderSet() );

        //Form array by readReceiptRequestedMessages
        foreach( Int32 messageIndex in matchedRecordIndexes )
        {
          if( readReceiptRequestedMessages == null )
          {
            readReceiptRequestedMessages = new List<OID>();
          }
          // Indexes are mapped back through inboundMessages. Example: removing A, B and C where A
          // and C are inbound gives [A, C]; if only C matches, index 1 maps to C.
          readReceiptRequestedMessages.Add( inboundMessages[messageIndex] );
        }


        if( readReceiptRequestedMessages != null )
        {
          //Send read receipt on readReceiptRequestedMessages
          ObjectHolder.Session.MessagingManager.SendReadReports( readReceiptRequestedMessages.ToArray(), false );
        }

      }

      // The base deletion always runs, after any read reports, whether or not any messages
      // matched.
      base.DoDeleteSelectedObjects( moveToWasteBasket, objectsToRemove );
    }

    /// <summary>
    /// Indicates to show create button 
    /// </summary>
    public virtual Boolean? ShowCreateButton
    {
      get;
      set;
    }

    /// <summary>
    /// Handle <see cref="BaseView.CreateObject"/> event
    /// Editing doesn't allowd in messages folder
    /// </summary>
    public override void CreateObject()
    {
    }

    /// <summary>
    /// Handle <see cref="BaseView.ActionPerform"/> event
    /// </summary>
    public override void ActionPerform( String actionUniqueName )
    {
      // The base handler always runs first; then at most one messaging handler runs, chosen by an
      // exact string comparison.
      base.ActionPerform( actionUniqueName );

      if( actionUniqueName == ActionNames.Forward )
      {
        _ActionForward_Perform();
        return;
      }
      else
          if( actionUniqueName == ActionNames.ReplyToAll )
      {
        _ActionReplyToAll_Perform();
        return;
      }
      else
            if( actionUniqueName == ActionNames.Reply )
      {
        _ActionReply_Perform();
        return;
      }
      else
              if( actionUniqueName == ActionNames.Print )
      {
        _ActionPrint_Perform();
        return;
      }
      else
                if( actionUniqueName == ActionForceRecieveMailName )
      {
        _ActionForceRecieveMail_Perform();
        return;
      }
    }
  }

  /// <summary>
  /// Provider for base messaging container actions
  /// <remarks>Actions are taken from InplaceForm.Actions</remarks>
  /// </summary>
  public static class BaseMessagingContainerActions
  {
    /// <summary>
    /// All actions used by plugins
    /// May be used for registratino of plugin actions and strings
    /// </summary>
    public static IActionInfo[] ActionInfos
    {
      get
      {
        // A new list is built on each get, so callers receive a fresh array every time.
        List<IActionInfo> result = new List<IActionInfo>();

        // The generic container in-place form actions come first, followed by the five messaging
        // actions.
        foreach( IActionInfo actionInfo in Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos )
        {
          result.Add( actionInfo );
        }

        // Forward, ReplyToAll and Reply share the value 8, show image and text, and belong to the
        // "Actions" group.
        ActionInfo forwardAction = new ActionInfo( ActionNames.Forward, Resource.ActionForward, Resource.ActionForward, Resource.ImageMailForward, 8, ToolStripItemDisplayStyle.ImageAndText, true, "Actions" );
        result.Add( forwardAction );
        ActionInfo replyToAllAction = new ActionInfo( ActionNames.ReplyToAll, Resource.ActionReplyToAll, Resource.ActionReplyToAll, Resource.MailReplyToAll, 8, ToolStripItemDisplayStyle.ImageAndText, true, "Actions" );
        result.Add( replyToAllAction );
        ActionInfo replyAction = new ActionInfo( ActionNames.Reply, Resource.ActionReply, Resource.ActionReply, Resource.ImageMailReply, 8, ToolStripItemDisplayStyle.ImageAndText, true, "Actions" );
        result.Add( replyAction );
        // Print differs from the reply actions: it uses -1 instead of 8 and shows only its image.
        ActionInfo printAction = new ActionInfo( ActionNames.Print, Resource.ActionPrintText, Resource.ActionPrintText, Resource.Printer, -1, ToolStripItemDisplayStyle.Image, true, "Actions" );
        result.Add( printAction );

        // The force-receive action is registered under
        // BaseMessagingContainer.ActionForceRecieveMailName, the same name ActionPerform
        // dispatches on.
        ActionInfo forceRecieveMailAction = new ActionInfo( BaseMessagingContainer.ActionForceRecieveMailName, Resource.ActionForceRecieveMail, Resource.ActionForceRecieveMail, Resource.mail_into, -1, ToolStripItemDisplayStyle.ImageAndText, true, "Actions" );
        result.Add( forceRecieveMailAction );

        return result.ToArray();
      }
    }
  }
}
