/*
 * Shows the mail objects linked to a host object in an in-place grid, and lets the user create new
 * mail for that object. After the form is installed in a container, it finds a sibling attachments
 * form. During Init it gives that form an extra "new mail with selected attachments" action. A
 * context-menu handler enables that action only when rows are selected. ActionPerform sends action
 * names to helpers that create a message, either through the business-logic module (opened
 * modally) or through MessagingHelper (shown non-modally). A message created the non-modal way is
 * linked back to the host object on its first successful save to the server. The grid is
 * restricted to inbound or outbound messages according to the selected view template, and category
 * lookups are cached after the first successful query.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.Data;
using ConvRestr = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.FUIS.ErrorUI;
using OM = Dravodor.JalmeZo.ObjectModel.Data;
using VIEW = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using MAIL = Dravodor.JalmeZo.Messaging.Plugin.MailingContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using String = System.String;

namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.MailingContainer
{
public class InplaceForm : BaseMessagingContainer, MAIL.IMailingInplaceContainerForm
{
	#region Fields
	/// <summary>
	/// Set in InstallInContainerComplete and null when the container holds no attachments form; in
	/// that case _AttachmentInplaceForm also stays null and Init adds no action.
	/// </summary>
	private IInplaceFormView    _AttachmentFormView;
	private VIEW.BusinessLogic.Attachment.IAttachmentInplaceForm _AttachmentInplaceForm;
	/// <summary>
	/// Holder of the last message created by _CreateNewMessage and shown non-modally, exposed
	/// through NewMailObject; it keeps its previous value when a NewMailCreated handler cancels.
	/// </summary>
	private OM.IObjectHolder    _NewMailObject;
	///<summary>
	///Кеширует категорию сообщения
	///</summary>
	private OM.ICategoryDescriptionHolder _MessageCategory;

	/// <summary>
	/// Категория в системной иерархии
	/// </summary>
	private OM.ICategoryDescriptionHolder _SystemCategory;
	
	/// <summary>
	/// Категория исходящего сообщения
	/// </summary>
	private OM.ICategoryDescriptionHolder _OutboxMessageCategory;

	/// <summary>
	/// Designer container created in InitializeComponent and disposed in Dispose(bool).
	/// </summary>
	private System.ComponentModel.IContainer components;
	
	/// <summary>
	/// ActionPerform compares incoming names with these by string equality, and
	/// _FindFUISActionByName looks them up in the action manager, so both sides depend on the exact
	/// text.
	/// </summary>
	public static string    ActionNewMailWithSelectedAttachName = "MailingContainer." + "_NewMailWithSelectedAttach";
	
	public static string    ActionNewMailWithoutAttachName      = "MailingContainer." + "_NewMailWithoutAttach";
	
	public static string    ActionNewMailWithAttachName         = "MailingContainer." + "_NewMailWithAttach";
	
	public static string    ActionNewMessageName                = "MailingContainer." + "_NewMessage";
	#endregion
	
	#region Constructors
	public InplaceForm()
	{
		InitializeComponent();
	}
	#endregion
	/// <summary>
	/// Built from the full type name, so it changes if the class is renamed or moved to another
	/// namespace.
	/// </summary>
	public static string UniqueName
	{
		get { return typeof(InplaceForm).FullName; }
	}
	#region Interface IInplaceFormControl implementation
	public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
	{
	  base.InstallInContainerComplete(inplaceFormView);
	  // Looks up the attachments form among the container's forms by its unique name. Init depends
	  // on this having run first; otherwise it finds _AttachmentInplaceForm null and adds no
	  // action.
	  _AttachmentFormView = base.InplaceFormCollectionContainer.GetFormView(VIEW.BusinessLogic.Attachment.AttachmentsInplaceForm.UniqName);
	  
	  if (_AttachmentFormView == null)
	    return;//если приаттаченная форма не найдена
	  
	  // The as-cast leaves the field null when the found form does not implement
	  // IAttachmentInplaceForm, which turns off the attachment action just as a missing form does.
	  _AttachmentInplaceForm = 
          	_AttachmentFormView.InplaceForm as VIEW.BusinessLogic.Attachment.IAttachmentInplaceForm;
	}

	
	/// <summary>
	/// Начальное инициализирование контейнера
	/// </summary>
	protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
	{
		base.Init(objectHolder, objectSite, creation);
		
		if (_AttachmentInplaceForm == null)
			return;
		
		// The action is attached only when the action manager knows it. AdditionalActions is
		// replaced by a one-element array rather than appended to, so any actions assigned to the
		// attachments form earlier are dropped.
		FUIS.Action actionNewMailWithSelectedAttachName = 
			_FindFUISActionByName(ActionNewMailWithSelectedAttachName);
		
		if (actionNewMailWithSelectedAttachName != null)
		{
			_AttachmentInplaceForm.AdditionalActions = new Dravodor.FUIS.Action[]{actionNewMailWithSelectedAttachName};
			// для приаттаченного контейнера динамическое отображение действий
			_AttachmentInplaceForm.BeforeShowContextMenu += new EventHandler(_AttachmentInplaceForm_BeforeShowContextMenu);
		}
	}

	/// <summary>
	/// Keeps the action visible but enables it only when at least one attachment row is selected:
	/// with 0 rows it is greyed out, with 3 it is clickable. The action is looked up again on every
	/// call rather than cached.
	/// </summary>
	private void _AttachmentInplaceForm_BeforeShowContextMenu(object sender, EventArgs e)
	{
		FUIS.Action actionNewMailWithSelectedAttachName = 
			_FindFUISActionByName(ActionNewMailWithSelectedAttachName);

		if (_AttachmentInplaceForm != null)
		{
			if (_AttachmentInplaceForm.AttachmentContainerView.ObjectContainerView.Selection.GetSelectedRowCount() == 0)
			{
				if (actionNewMailWithSelectedAttachName != null)
				{
					actionNewMailWithSelectedAttachName.Enabled = false;
					actionNewMailWithSelectedAttachName.Visible = true;
				}
			}
			else
			{
				if (actionNewMailWithSelectedAttachName != null)
				{
					actionNewMailWithSelectedAttachName.Enabled = true;
					actionNewMailWithSelectedAttachName.Visible = true;
				}
			}
		}
	}

	/// <summary>
	/// Saves the current object first; a Failed status aborts, while a null ObjectSite skips saving
	/// and continues. It then gathers the selected attachment OIDs, asks the business-logic module
	/// to create a message for this object with them, and opens the result modally.
	/// </summary>
	private void _NewMailWithSelectedAttach_Perform()
	{
		if ((this.ObjectSite != null) 
			&& (this.ObjectSite.SaveObject() == ActionStatus.Failed))
			return;
		
		// Собираем выбранные вложения
		List<DS.OID> selectedAttaches = new List<DS.OID>();
		
		// Walks the selection index by index: GetFirstSelectedIndex gives the first,
		// GetNextSelectedIndex the following one, and any negative value ends the loop. With rows
		// 2 and 5 selected, the loop visits 2, then 5, then stops, leaving two OIDs in the list.
		int index = _AttachmentInplaceForm.AttachmentContainerView.ObjectContainerView.Selection.GetFirstSelectedIndex();
		while (index >= 0)
		{
			selectedAttaches.Add(_AttachmentInplaceForm.AttachmentContainerView.ObjectContainerView.Selection.GetObjectOID(index));
			index = _AttachmentInplaceForm.AttachmentContainerView.ObjectContainerView.Selection.GetNextSelectedIndex(index);
		}
		
		// Stays Unspecified only if creation throws, and the exception then jumps to the catch, so
		// OpenForm is never reached with it.
		DS.OID			newMailOID = OID.Unspecified; 
		try
		{
			// The module interface is fetched by name and cast directly. A wrong type throws at
			// the cast and a null result fails at the CreateNewMessage call; both are caught
			// below. The using disposes the module before the form is opened.
			using (ExternalModules.BusinessLogic.Mailing.IMailingManagement blmm = 
				 (ExternalModules.BusinessLogic.Mailing.IMailingManagement)((OM.ISessionHolder)this.ObjectHolder).
						Session.ExternalModuleManager.GetExternalModuleInterface(
							"Business logic",
							typeof(ExternalModules.BusinessLogic.Mailing.IMailingManagement).FullName))
			{
				using (new FUIS.SystemWaitCursor())
				{//блокируем создание нового сообщения
					newMailOID = blmm.CreateNewMessage(this.ObjectHolder.Id, selectedAttaches.ToArray());
				}
			}
			
			using (new Dravodor.FUIS.SystemWaitCursor())
			{
				// Opens the new message in a modal window centred on this container, so the method
				// returns only after the user closes it.
				using (IWindowForm frmObjectWindow = FormManager.OpenForm(((OM.ISessionHolder)this.ObjectHolder).Session, null, newMailOID, this, false))
				{
					frmObjectWindow.Form.StartPosition = FormStartPosition.CenterParent;
					frmObjectWindow.ShowModal();
				}
			}
		}
		catch (Exception ex)
		{
			// Any failure in creating or opening the message is reported to the user with the
			// generic new-mail caption instead of being rethrown.
			ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.MailNewText);
		}
	}
	
	/// <summary>
	/// Unlike the other creation paths, this builds the outbound form locally through
	/// MessagingHelper and shows it non-modally, so it returns while the user is still editing. The
	/// order matters: set the category, create the form and holder, optionally copy attachments,
	/// raise NewMailCreated so subscribers can adjust defaults or cancel, and only then subscribe
	/// to AfterSave and show the form.
	/// </summary>
	private void _CreateNewMessage(bool copyWithAttach)
	{
		if ((this.ObjectSite != null)
			&& (this.ObjectSite.SaveObject() == ActionStatus.Failed))
			return;
		
		using (new Dravodor.FUIS.SystemWaitCursor())
		{
			// OutboxMessageCategory returns null when the category lookup fails, and that null is
			// passed on unchanged.
			this.MessagingHelper.OutboundMessageCategory = OutboxMessageCategory;
			OM.IObjectHolder newMessageObjectHolder;
			IWindowForm outboundMessageForm = this.MessagingHelper.CreateNewOutboundMessageForm(out newMessageObjectHolder);
			
			if (copyWithAttach)
			{
				// Attachments are copied before the event is raised, so NewMailCreated handlers
				// already see them on the new message.
				BaseMailMessageHelper.CopyAttaches(this.ObjectHolder, newMessageObjectHolder, true);
			}
			//вызов события
			MAIL.NewMailEventArgs e = new MAIL.NewMailEventArgs(newMessageObjectHolder, MAIL.MessageCreationType.None, outboundMessageForm);
			OnNewMailCreated(e);
			// A cancelling handler stops the method here: the form is not shown, no AfterSave link
			// is made, and _NewMailObject keeps its old value.
			if (e.Cancel)
				return;
			
			// Subscribing before Show guarantees that the first save made from the editor is
			// observed; that save links the message to this object.
			newMessageObjectHolder.AfterSave += _NewObject_AfterSave;
			outboundMessageForm.Show();
			_NewMailObject = newMessageObjectHolder;
		}
	}
	
	private void _NewObject_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
	{
		// Only a successful save that goes to the server adds the link. The handler then
		// unsubscribes, so later saves do not call AddChild again.
		if (!e.Succeeded)
			return;
		// Обрабатываем событие только от сохранения из редактора
		if (!e.SavingToServer)
			return;
		
		// The direct cast throws for a sender that is not an IObjectHolder; the null check only
		// covers a null sender.
		OM.IObjectHolder sender_ = (OM.IObjectHolder)sender;
		if (sender_ == null)
			return;
		sender_.AfterSave -= _NewObject_AfterSave;

		OM.IJalmeZoSession session = sender_.Session;
		if (session == null)
			return;
		
		// Adds the saved message as a child of this object under the Mailing attribute, the same
		// attribute ContainerAttribute returns for this container.
		session.ObjectDataManager.AddChild(this.ObjectHolder.Id, ApplicationServer.Messaging.Schema.ObjectWithMailing.Attributes.Mailing.Tag, sender_.Id);
	}
	
	/// <summary>
	/// Null until a call to _CreateNewMessage finishes without being cancelled.
	/// </summary>
	public OM.IObjectHolder NewMailObject
	{
		get { return _NewMailObject; }
	}
	#endregion
	/// <summary>
	/// метод по умолчанию вызываемый при создании нового почтоваго обьекта 
	/// (может быть перегружен в дочерних классах) по умолчанию просто открывается форма
	/// и позволяет ввести параметры исходящего сообщения.
	/// </summary>
	protected virtual void _CreateNewMailWithXmlOnly()
	{
		// By default uses the same non-modal creation path as NewMail, without copying
		// attachments.
		_CreateNewMessage(false);
	}
	/// <summary>
	/// метод позволяет портомку класса добавить дополнительные проперти и настроики навового почтового обьекта
	/// Делать это нужно в момент создания обьекта. 
	/// </summary>
	/// <param name="newMessage">обьект</param>
	protected virtual void _AddAditionalInformationToNewMessage(OM.IObjectHolder newMessage)
	{

	}
	/// <summary>
	/// позволет портомку класса добавить дополнительный кнопки <see cref="Dravodor.JalmeZo.Messaging.Plugin.ActionNames"/> в
	/// контекстное меню "почтового событиния" 
	/// </summary>
	protected virtual void AddToChildActionsNewMailAction(FUIS.Action actionCreateNewMail)
	{
		// Appends the given action to the children of the "new message" action, creating the list
		// when it is null or empty. A new array is built because arrays have a fixed length. If
		// the parent action is not found, nothing changes, and the given action's Visible flag is
		// left as it was.
		FUIS.Action actionNewMessage = _FindFUISActionByName(ActionNewMessageName);
		
		if (actionNewMessage != null)
		{
			actionCreateNewMail.Visible = true;
			if (actionNewMessage.ChildActions == null ||
			    actionNewMessage.ChildActions.Length == 0)
			{
				actionNewMessage.ChildActions = new FUIS.Action[] { actionCreateNewMail };
				return;	
			}
			
			List<FUIS.Action> childActions = new List<FUIS.Action>();
			childActions.AddRange(actionNewMessage.ChildActions);
			childActions.Add(actionCreateNewMail);
			
			actionNewMessage.ChildActions = childActions.ToArray();
		}
	}
	#region Commands support
	/// <summary>
	/// Переопределенная функция. Настраивает действия для грида писем
	/// </summary>
	protected override void InitializeActionsButtons()
	{
		// Restyles inherited actions. Any lookup can return null, for example before the action
		// manager exists, and that step is then skipped. The MergeIndex values group the buttons:
		// delete and open share 4; reply, reply-to-all and forward share 8; search goes to 10.
		base.InitializeActionsButtons();

		//переименовываем действие "Прикрепить документ" для грида писем
    	Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction appendReferencesAction = _FindActionByName(VIEW.ObjectContainer.InplaceForm.Actions.AppendReferences);
    	if (appendReferencesAction != null)
    	{
    		appendReferencesAction.Description	= Resource.AddExistingMailText;
    		appendReferencesAction.Image		= Resource.ImageMail;
    		appendReferencesAction.Text			= Resource.AddExistingMailText;
    		appendReferencesAction.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
    	}
    	
    	//задаём позицию действия "Отсоединить документ" для грида писем
    	Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction deleteReferencesAction = _FindActionByName(VIEW.ObjectContainer.InplaceForm.Actions.DeleteObjectsReferences);
    	if (deleteReferencesAction != null)
    		deleteReferencesAction.MergeIndex = 4;
		
    	//задаём позицию действия "Открыть сообщение" для грида писем
    	Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction openAction = _FindActionByName(VIEW.ObjectContainer.InplaceForm.Actions.OpenObjects);
    	if (openAction != null)
    		openAction.MergeIndex = 4;

    	Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction replyAction = _FindActionByName(Plugin.ActionNames.Reply);
    	if (replyAction != null)
    		replyAction.MergeIndex = 8;

    	Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction replyToAllAction = _FindActionByName(Plugin.ActionNames.ReplyToAll);
    	if (replyToAllAction != null)
    		replyToAllAction.MergeIndex = 8;

    	Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction forwardAction = _FindActionByName(Plugin.ActionNames.Forward);
    	if (forwardAction != null)
    		forwardAction.MergeIndex = 8;

    	Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction searchAction = _FindActionByName(VIEW.ObjectContainer.InplaceForm.Actions.Search);
    	if (searchAction != null)
    		searchAction.MergeIndex = 10;
	}

	/// <summary>
	/// Both finders return null while the action manager is not set, so every caller null-checks
	/// the result.
	/// </summary>
	private Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction _FindActionByName(string name)
	{
		if (this._ActionManager == null)
			return null;
		return this._ActionManager.FindAction(name);
	}

	private FUIS.Action _FindFUISActionByName(string name)
	{
		if (this._ActionManager == null)
			return null;
		return this._ActionManager.FindFUISAction(name);
	}
	
	/// <summary>
	/// Обработчик дейсттвия "Приаттачить письмо"
	/// </summary>
	public override void AppendObjectsReferences()
	{
		// Shows a multi-select browser rooted at the acting user's private folder and links the
		// chosen messages to this object through DoAppendObjectsReferences. It returns silently
		// when the view site lacks IViewSite2, when the user has no private folder, or when the
		// dialog closes without a selection.
		using (new Dravodor.FUIS.SystemWaitCursor())
		{
			OM.IJalmeZoSession session = this.ObjectHolder.Session;
			IViewSite2 viewSite2 = session.ViewSite as IViewSite2;
			// Интерфейс для работы со средствами выбора объекта
			if (viewSite2 == null)
				return;
			
			using (VIEW.ISelectionHelper selectionHelper = viewSite2.CreateSelectionHelper())
			{
				//загружаем сохраненные натсройки
				IPersistComponentSettings settingsPersist = selectionHelper.BrowserForm as IPersistComponentSettings;
				if (settingsPersist != null)
				{
					// The key is the runtime type name, so derived classes keep their own saved
					// browser settings.
					settingsPersist.SettingsKey = this.GetType().FullName;
					settingsPersist.LoadComponentSettings();
				}
				
				// Only the first folder returned is used as the tree root.
				DS.OID[] userPrivatesFolderOID = session.MessagingManager.GetUsersPrivateFolders(new DS.OID[] {session.ActAsUserOID});
				if (userPrivatesFolderOID == null || userPrivatesFolderOID.Length == 0)
					return;
				
				using (OM.IObjectHolder folderHolder = session.OpenObject(userPrivatesFolderOID[0]))
				{
					folderHolder.SetRoot();
					selectionHelper.BrowserForm.ObjectsTree.AppendRootObject(folderHolder, (OM.Collections.CategoriesNamesCollection)null);
					selectionHelper.BrowserForm.Text = Resource.AddExistingMailDescription;
					selectionHelper.BrowserForm.FormIcon = Resource.icon_Mail;

					selectionHelper.MultiSelect = true;
					selectionHelper.BrowserForm.ObjectsTree.ExpandedLocationStrings = new string[]{folderHolder.GetLocationString(
						ApplicationServer.ObjectDataManagment.LocationStringDetection.DetectByAllContainers)};
					selectionHelper.BrowserForm.ShowModal();
					
					// This early return skips SaveComponentSettings below, as does the return for
					// a missing folder, so browser settings are saved only after an actual
					// selection.
					if (!selectionHelper.SelectionOccured)
						return;
					DS.OID[] oids = selectionHelper.SelectedOIDs;
					
					selectionHelper.BrowserForm.ObjectsTree.Clear();
					
					if (oids != null && oids.Length != 0)
						this.DoAppendObjectsReferences(oids);
				}
				
				//сохраняем настройки
				if (settingsPersist != null)
					settingsPersist.SaveComponentSettings();
			}
		}
	}
	/// <summary>
	/// Pairs with Shutdown, which calls _UnadviceFromEvents to remove the same ViewChanged handler.
	/// </summary>
	protected override void ActivateRoutine ()
	{
		base.ActivateRoutine ();
		_AdviceOnEvents();
	}
	private void _AdviceOnEvents()
	{
		this.ViewChanged += MailingInplaceContainerForm_ViewChanged;
	}
	private void _UnadviceFromEvents()
	{
		this.ViewChanged -= MailingInplaceContainerForm_ViewChanged;
	}
	void MailingInplaceContainerForm_ViewChanged(object sender, VIEW.ObjectContainer.ViewCangedEventArgs e)
	{
		// Reads two properties of the new view in one call, indexed as [object][property]: [0][0]
		// is the view's unique name and [0][1] is its template view reference. If the view has no
		// name, the template's name is read instead. For example, an unnamed user view based on
		// the template named "Outbox" gets the outbound restriction.
		OM.IPropertyValueHolder[][] properties	= base.ObjectHolder.Session.GetObjectsProperties(
					new[] {e.ViewOID}, 
                	new[] {ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName,
                	ApplicationServer.ObjectDataManagment.Views.Schema.UserView.Attributes.TemplateView.Tag});
		string	templName = "";
		if (properties[0][0].Exists)
		  templName = properties[0][0].Property.GetwstrVal();
		else
		  if (properties[0][1].Exists)
		  {//пробуем прочитать из выбранного шаблона вида
		    DS.OID	tempViewOID = properties[0][1].Property.GetoidVal();
		    properties	= base.ObjectHolder.Session.GetObjectsProperties(
					new[] {tempViewOID}, 
                	new[] {ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName});
		    if (properties[0][0].Exists)
		    	templName = properties[0][0].Property.GetwstrVal();
		  }
		  		
        // Any name other than "Inbox" or "Outbox", including the case where no name was found,
        // removes the restriction by passing a default TableRestriction.
        switch (templName)
        {
          case "Inbox"://входящие сообщения
            base.ObjectContainerControl.RestrictObjectContainer(RestrictionInbox);
            break;
          case "Outbox"://исходящие сообщения
            base.ObjectContainerControl.RestrictObjectContainer(RestrictionOutbox);
            break;
          case "All"://все объекты контейнера
          default:
            base.ObjectContainerControl.RestrictObjectContainer(default(DS.TableRestriction));
            break;
        }
	}
	/// <summary>
	/// Removes the toolbar item whose Text equals the create action's text, and moves the item
	/// whose Name equals the preview action's name. If several items match, only the last match of
	/// each kind is kept for removal. The lookups are repeated for every item but return the same
	/// actions each time.
	/// </summary>
	protected override void InstallCommands()
	{
		base.InstallCommands();
		if (this.ToolStripProvider == null || this.ToolStripProvider.MainToolStrip == null)
			return;
		
		ToolStripItem itemToRemoveCreate = null;
		ToolStripItem itemToRemovePreview = null;
		int index = 0;
		foreach (ToolStripItem item in this.ToolStripProvider.MainToolStrip.Items)
		{
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction createAction = 
				_FindActionByName(VIEW.ObjectContainer.InplaceForm.Actions.CreateObject);
			string createString = String.Empty;
			if (createAction != null)
				createString = createAction.Text;
			if (String.Equals(item.Text, createString))
				itemToRemoveCreate = item;
			
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction previewAction = 
				_FindActionByName(VIEW.ObjectContainer.InplaceForm.Actions.PreviewManageButton);
			string previewString = String.Empty;
			if (previewAction != null)
				previewString = previewAction.Name;
			if (String.Equals(item.Name, previewString))
				itemToRemovePreview = item;
			index ++;
		}
		if (itemToRemoveCreate != null)
			this.ToolStripProvider.MainToolStrip.Items.Remove(itemToRemoveCreate);
		if (itemToRemovePreview != null)
		{
			this.ToolStripProvider.MainToolStrip.Items.Remove(itemToRemovePreview);
			// After the removal, Count - 1 is the index just before the last remaining item. With
			// 6 items, the preview item is removed, leaving 5, and is reinserted at index 4, ahead
			// of the item that is now last.
			this.ToolStripProvider.MainToolStrip.Items.Insert(this.ToolStripProvider.MainToolStrip.Items.Count - 1, itemToRemovePreview);
		}
	}

	/// <summary>
	/// Атрибут, хранящий дочерние объекты контейнера
	/// </summary>
	public override OM.IAttributeDescriptionHolder ContainerAttribute
	{
		get
		{
			// Null until an object is bound, since the attribute comes from the bound object's
			// category.
			if (this.ObjectHolder == null)
				return null;
			return this.ObjectHolder.Category[ApplicationServer.Messaging.Schema.ObjectWithMailing.Attributes.Mailing.Tag];
		}
	}
	
	protected override void UninstallCommands()
	{
      	base.UninstallCommands();
      	if (this.ToolStripProvider != null)
 		{
 			ToolStrip toolStrip = this.ToolStripProvider.MainToolStrip;
 		}
	}
	#endregion
	/// <summary>
	/// Категория исходящего сообщения
	/// </summary>
	public virtual OM.ICategoryDescriptionHolder OutboxMessageCategory
	{
		get
		{
			// Loads the category lazily and caches it. A failed lookup (null, anything but exactly
			// one result, or a null entry) returns null without caching, so the next access
			// queries again. The property is virtual, so derived classes can supply the category
			// that _CreateNewMessage hands to MessagingHelper.
			if (_OutboxMessageCategory != null)
				return _OutboxMessageCategory;
			OM.ICategoryDescriptionHolder[] cats = 
				this.ObjectHolder.Session.CategoriesManager.GetCategories(new[]{Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryOID});
			if (cats == null || cats.Length != 1 || cats[0] == null)
				return null;
			_OutboxMessageCategory = cats[0];
			return _OutboxMessageCategory;
		}
	}
	
	/// <summary>
	/// Категория сообщения в системной иерархии
	/// </summary>
	private OM.ICategoryDescriptionHolder MessageCategory
	{
		get
		{
			if (_MessageCategory != null)
				return _MessageCategory;
			// Uses the same caching and one-result rule as OutboxMessageCategory, keyed by the
			// message category OID.
			OM.ICategoryDescriptionHolder[] cats = 
				this.ObjectHolder.Session.CategoriesManager.GetCategories(new[]{Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.CategoryOID});
			if (cats == null || cats.Length != 1 || cats[0] == null)
				return null;
			_MessageCategory = cats[0];
			return _MessageCategory;
		}
	}

	/// <summary>
	/// Системная категория
	/// </summary>
	private OM.ICategoryDescriptionHolder SystemCategory
	{
		get
		{
			if (_SystemCategory != null)
				return _SystemCategory;
			// Finds the category by name rather than by OID, but keeps the same exactly-one-result
			// rule and the same caching.
			OM.ICategoryDescriptionHolder[] cats =
				this.ObjectHolder.Session.CategoriesManager.FindCategories(new[] { "JalmeZo.System.Category" });
			if (cats == null || cats.Length != 1 || cats[0] == null)
				return null;
			_SystemCategory = cats[0];
			return _SystemCategory;
		}
	}
	public override void Shutdown()
	{
		// Unsubscribes from ViewChanged after the base shutdown, undoing the subscription made in
		// ActivateRoutine.
		base.Shutdown();
		_UnadviceFromEvents();
	}
	protected override void UpdateActionsButtons()
	{
		base.UpdateActionsButtons();
    	
		// Runs after the base update has finished, so the CreateObject state set here is the last
		// one applied in each refresh.
		ChangeAction(VIEW.ObjectContainer.InplaceForm.Actions.CreateObject, false);
	}
	
	/// <summary>
	/// Adds one grid column per valid tag, taken from the category's attribute descriptions;
	/// invalid tags are skipped. The subject column gets a width of 100, and every added column
	/// uses Fill sizing. A null category or an empty tag list adds nothing.
	/// </summary>
	private void _UpdateView(OM.ICategoryDescriptionHolder category, params DS.TPropertyTag[] tags)
	{
       	if (category == null)
			return;
       	if (tags == null || tags.Length == 0)
			return;
       	for (int i = 0; i < tags.Length; i++)
       	{
			if (!PropertyTag.IsValid(tags[i]))
				continue;

			VIEW.ObjectContainer.IDataGridViewFieldSettings dataGridViewField =
				base.ObjectContainerControl.Columns.Add(category[tags[i]]);

			if (PropertyTag.Equals(tags[i], ApplicationServer.Messaging.Schema.Message.PR_SUBJECT))
			{
				dataGridViewField.Width = 100;
			}
			dataGridViewField.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;			
       	}
	}

   	/// <summary>
   	/// возвращает рестрикция для "Входящие cообщения"
   	/// </summary>
   	private DS.TableRestriction RestrictionInbox
   	{
     	get 
	     {
	       // Builds a new restriction on each access: the object category OID must equal the
	       // inbound message category, wrapped in an AND over this single condition.
	       ConvRestr.IRestrictionHelper[] restrictions =
	         new ConvRestr.IRestrictionHelper[]{
	         new ConvRestr.PropertyRestrictionHelper(
                ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, 
                 ApplicationServer.Messaging.Schema.InboundMessage.CategoryOID, 
                     DS.relopEQ.ConstVal),
             };
             
           ConvRestr.TableRestrictionHelper tbRestriction = 
             	new ConvRestr.TableRestrictionHelper(
                	DS.resAND.ConstVal, restrictions);
             
           return tbRestriction.GetTableRestriction();     
	     	}
   	}
   	
   	/// <summary>
   	/// возвращает рестрикция для "Исходящие сообщения"
   	/// </summary>
   	private DS.TableRestriction RestrictionOutbox
   	{
     	get 
     	{
     		// Same shape as RestrictionInbox, but matches the outbound message category.
     		ConvRestr.IRestrictionHelper[] restrictions =
     			new ConvRestr.IRestrictionHelper[]{
     			new ConvRestr.PropertyRestrictionHelper(
                	ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, 
                	ApplicationServer.Messaging.Schema.OutboundMessage.CategoryOID, 
                	DS.relopEQ.ConstVal)
             };
             
           ConvRestr.TableRestrictionHelper tbRestriction = 
             	new ConvRestr.TableRestrictionHelper(
                	DS.resAND.ConstVal,
                	restrictions);
             
           return tbRestriction.GetTableRestriction();
     	}
   	}
	public override void LoadComponentSettings()
	{
		base.LoadComponentSettings();
	}

	public override void ResetComponentSettings()
	{
		base.ResetComponentSettings();
	}

	#region IMailingInplaceContainerForm interface
	/// <summary>
	/// позволяет подключиться на собитие создания нового почтового обьекта "корректировка значений по умолчанию" 
	/// до создания нового обьекта. Выбрасывает <see cref="MAIL.NewMailEventArgs"/>
	/// </summary>
	public event MAIL.NewMailEventHandler NewMailCreated;
	/// <summary>
	/// Raised synchronously. Handlers may set Cancel on the arguments, which _CreateNewMessage
	/// reads right after this returns.
	/// </summary>
	protected virtual void OnNewMailCreated(MAIL.NewMailEventArgs e)
	{
		if (NewMailCreated != null)
			NewMailCreated(this, e);
	}
	public void NewMail()
	{
		// NewMail uses the non-modal local path, while NewMaiWithAttaches goes through the
		// business-logic module, copies attachments and opens the message modally.
		_CreateNewMessage(false);
	}
	public void NewMaiWithAttaches()
	{
		_NewMail_Perform(Resource.MailNewTextWithAttach, true);
	}

	/// <summary>
	/// Unlike the selected-attachment path, this does not save the current object first. The module
	/// receives only this object's Id and a flag that says whether to copy its attachments.
	/// </summary>
	private void _NewMail_Perform(string errorCaption, bool copyWithAttach)
	{
		DS.OID			newMailOID = OID.Unspecified; 
		try
		{
			using (ExternalModules.BusinessLogic.Mailing.IMailingManagement blmm = 
				 (ExternalModules.BusinessLogic.Mailing.IMailingManagement)((OM.ISessionHolder)this.ObjectHolder).
						Session.ExternalModuleManager.GetExternalModuleInterface(
							"Business logic",
							typeof(ExternalModules.BusinessLogic.Mailing.IMailingManagement).FullName))
			{
				using (new FUIS.SystemWaitCursor())
				{//блокируем создание нового сообщения
					newMailOID = blmm.CreateNewMessage(this.ObjectHolder.Id, copyWithAttach);
				}
			}
			
			using (new Dravodor.FUIS.SystemWaitCursor())
			{
				using (IWindowForm frmObjectWindow = FormManager.OpenForm(((OM.ISessionHolder)this.ObjectHolder).Session, null, newMailOID, this, false))
				{
					frmObjectWindow.Form.StartPosition = FormStartPosition.CenterParent;
					frmObjectWindow.ShowModal();
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionForm.ShowException(ex.Message, ex.ToString(), errorCaption);
		}
	}

	public override void ActionPerform(string actionUniqueName)
	{
		// The base class handles its own names first, and then each mailing name is checked in
		// turn. ActionNewMessageName and ActionNewMailWithAttachName both copy attachments and
		// differ only in the error caption. Unknown names have no further effect here.
		base.ActionPerform(actionUniqueName);
		if (actionUniqueName == ActionNewMailWithSelectedAttachName)
		{
			_NewMailWithSelectedAttach_Perform();
			return;
		}
		if (actionUniqueName == ActionNewMessageName)
		{
			_NewMail_Perform(Resource.MailNewText, true);
			return;
		}
		if (actionUniqueName == ActionNewMailWithAttachName)
		{
			_NewMail_Perform(Resource.MailNewTextWithAttach, true);
			return;
		}
		if (actionUniqueName == ActionNewMailWithoutAttachName)
		{
			_NewMail_Perform(Resource.MailNewTextWithoutAttach, false);
			return;
		}
	}
	#endregion

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// Designer components are disposed only when disposing is true, that is, during an
		// explicit Dispose rather than finalization.
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	}

	#endregion
}
}// Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.MailingContainer
