/*
 * Represents one user object whose properties come from a shared cache, and exposes its folder
 * OIDs, display name, task-redirect settings, group-membership flags and notification folders. The
 * base class fetches the tags listed in _UserTags; _DetectProperty keeps three of those values in
 * fields, and the other getters read the rest through _GetSpecificObjectID. Group membership and
 * the special messaging folders are each loaded lazily on first use and then reused by this
 * instance. GetInfo assembles a UserInfo from whichever of these values the caller asks for.
 * RequestFreshObject lets holders swap a discarded instance for the current one held by
 * UsersCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;

using OID = DS.OID;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement
{
  public class User : ObjectWithOIDPropertiesCache, Interfaces.IUser, IDisposable, IDiscardable
  {
    /// <summary>
    /// Set once the groups have been read; nothing in this class clears it, so membership stays as
    /// it was on first read for the life of the instance.
    /// </summary>
    protected bool _GroupMembershipDetected = false;
    /// <summary>
    /// Maps each group's unique name to its OID, using the default case-sensitive string comparer;
    /// if two groups share a name, the later one in the server's list wins.
    /// </summary>
    protected Dictionary<String, OID> _GroupNames2IDs = new Dictionary<string, OID>();

    private bool _RedirectTasksActive;
    /// <summary>
    /// Starts as an empty array, so the getter returns no workers if _DetectProperty never sees the
    /// PersonalWorkersList tag.
    /// </summary>
    private OID[] _PersonalWorkersList = new OID[0];
    /// <summary>
    /// Null until the first _GetMessagingFolder call, which fills all three folders at once.
    /// </summary>
    private Dictionary<ApplicationServer.Messaging.SpecialMessagingFolder, OID> _MessagingFolders;

    protected String _Name = String.Empty;
    private Boolean _Discarded;

    /// <summary>
    /// The constructor only writes a trace line; no properties are loaded until a getter needs
    /// them.
    /// </summary>
    public User(OID userID, ISession session)
      : base(userID, session)
    {
      String trcStr = String.Format("User.ctor - ID={0}", ApplicationServer.Converters.OID.ToString(userID));
      TraceSources.Main.Instance.TraceInformation(trcStr);
  
    }

    /// <summary>
    /// Formats msgPattern with the display name, or with the OID string when the name is null or
    /// empty; for example, a user with no display name gets the pattern filled with the OID's
    /// string form.
    /// </summary>
    private static String _GetUserNameOrID(ApplicationServer.ObjectDataManagment.IObjectDataManager obj, OID userID, String msgPattern)
    {
      String ret;

      var unm = obj.GetObjectDisplayName(userID);
      if (String.IsNullOrEmpty(unm))
        ret = String.Format(msgPattern, ApplicationServer.Converters.OID.ToString(userID));
      else
        ret = String.Format(msgPattern, unm);

      return ret;
    }

    /// <summary>
    /// Throws unless the object's category is the user category (or inherits from it) and its
    /// parent is the actors dictionary; it returns nothing on success.
    /// </summary>
    public static void CheckEmployeeCategory(OID userID, ISession session)
    {
      if (session == null)
        throw new ArgumentNullException("session");

      var obj = session.ObjectDataManager;
      if (obj == null)
        throw new ApplicationException("obj==null - session.ObjectDataManager");

      // The order of these tags fixes the indexes used below: vals[0] is the category and vals[1]
      // is the parent.
      var lTags = new[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID };
      var vals = obj.GetProperties(userID, lTags);
      if (vals == null)
        throw new JalmeZoException(String.Format(Resources.ObjectNotExists, userID.ToStringRepresentation()));

      // A value that came back under a different tag is treated as missing, so the tag check comes
      // before any GetoidVal call.
      if (!vals[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
        throw new JalmeZoException(String.Format(Resources.ObjectCategoryNotSpecified, userID.ToStringRepresentation()));
      if (!vals[1].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID))
        throw new JalmeZoException(String.Format(Resources.ObjectParentNotSpecified, userID.ToStringRepresentation()));

      var categoryID = vals[0].Value.GetoidVal();
      var cat = obj.CategoriesManager;
      if (cat == null)
        throw new ApplicationException("cat==null - obj.CategoriesManager");
      var categoryRoot = ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID;
      // Inheritance counts, so an object in a category derived from the user root also passes.
      if (!cat.IsOrInheritedFrom(categoryID, categoryRoot))
        throw new JalmeZoException(_GetUserNameOrID(obj, userID, Resources.ObjIsNotEmployee));

      // An employee-category object that no longer sits under the actors dictionary is reported
      // with the RemovedUserWarning message, not the non-employee one.
      if (!vals[1].Value.GetoidVal().IsEquals(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID))
        throw new JalmeZoException(_GetUserNameOrID(obj, userID, Resources.RemovedUserWarning));
    }

    /// <summary>
    /// The first call triggers a server query; every later call is a dictionary lookup by exact
    /// unique name.
    /// </summary>
    protected Boolean _IsUserInGroup(String groupUniqName)
    {
      _DetectGroupMembership();
      return _GroupNames2IDs.ContainsKey(groupUniqName);
    }

    protected void _DetectGroupMembership()
    {
      if (_GroupMembershipDetected)
        return;

      // Asks for the group OIDs first, then fetches every group's UniqueName in one batched call;
      // gProps[i] lines up with groups[i].
      var groups = _Session.AccessControlManager.UserManagment.GetUserGroups(this._ObjectID);
      var tagUniqueName = Schema.PropertyTags.ObjectWithUniqueName.UniqueName;
      var gProps = _Session.ObjectDataManager.GetProperties(groups, new[] { tagUniqueName });
      _GroupNames2IDs.Clear();
      for (int i = 0; i < gProps.Length; i++)
      {
        var props = gProps[i];
        // Groups with a null entry, or whose first property came back under another tag, are left
        // out and so never count as memberships.
        if (props != null && ApplicationServer.Converters.PropertyTag.Equals(tagUniqueName, props[0].PropertyTag))
        {
          var gname = props[0].Value.GetwstrVal();
          _GroupNames2IDs[gname] = groups[i];
        }
      }

      // Set only after the map has been filled, so a query that throws leaves the flag false and
      // the next call retries.
      _GroupMembershipDetected = true;
    }

    /// <summary>
    /// The tags the base cache loads for this user; every _GetSpecificObjectID call and every tag
    /// _DetectProperty matches must appear here to be found.
    /// </summary>
    static readonly TPropertyTag[] _UserTags = 
    {
      Schema.PropertyTags.User_ProjectSubsystem.Projects,
      Schema.PropertyTags.User_ProjectSubsystem.ProjectsSigned,

      Schema.PropertyTags.User_TaskSubsystem.TaskInbox,
      Schema.PropertyTags.User_TaskSubsystem.TaskInboxFinished,
      Schema.PropertyTags.User_TaskSubsystem.TaskOutBox,
      Schema.PropertyTags.User_TaskSubsystem.TaskOutBoxFinished,

      Schema.WorkTask.WorkTaskEmployee.WorkTasks,
      Schema.WorkTask.WorkTaskEmployee.WorkTasksFinished,

      BusinessLogic.Schema.Employee.Attributes.Department.Tag,

      Schema.PropertyTags.User_TaskSubsystem.PersonalWorkersList,

      ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
      Schema.RemindersEmployee.Attributes.Reminders.Tag,
      RoutingDocuments.Schema.TasksRedirect.Attributes.RedirectTasksToUser.Tag,
      RoutingDocuments.Schema.TasksRedirect.Attributes.TasksRedirectActive.Tag,
    };
    protected override DS.TPropertyTag[] _RequestedProperties { get { return _UserTags; } }
    /// <summary>
    /// Called for each loaded property; only these three tags are copied into fields, and any other
    /// tag is ignored here.
    /// </summary>
    protected override void _DetectProperty(ObjectProperty property)
    {
      if (property.PropertyTag.IsEquals(Schema.PropertyTags.User_TaskSubsystem.PersonalWorkersList))
        _PersonalWorkersList = property.Value.GetMVoidVal();
      if (property.PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
        _Name = property.Value.GetstrVal();
      if (property.PropertyTag.IsEquals(RoutingDocuments.Schema.TasksRedirect.Attributes.TasksRedirectActive.Tag))
        _RedirectTasksActive = property.Value.GetbVal();
    }

    OID Interfaces.IUser.ID { get { return ID; } }

    public DS.OID Reminders { get { return _GetSpecificObjectID(Schema.RemindersEmployee.Attributes.Reminders.Tag); } }
    public OID TaskInbox
    {
      get
      {
        var ret = ApplicationServer.Converters.OID.Unspecified;
        // If the user-level TaskInbox property is missing, the getter falls back to the session's
        // messaging Inbox folder.
        try { ret = _GetSpecificObjectID(Schema.PropertyTags.User_TaskSubsystem.TaskInbox); }
        catch (KeyNotFoundException) { ret = _GetMessagingFolder(ApplicationServer.Messaging.SpecialMessagingFolder.Inbox); }
        return ret;
      }
    }
    public OID TaskInboxFinished
    {
      get
      {
        var ret = ApplicationServer.Converters.OID.Unspecified;
        try { ret = _GetSpecificObjectID(Schema.PropertyTags.User_TaskSubsystem.TaskInboxFinished); }
        catch (KeyNotFoundException) { ret = _GetMessagingFolder(ApplicationServer.Messaging.SpecialMessagingFolder.SentMessages); }
        return ret;
      }
    }
    public OID TaskOutBox
    {
      get
      {
        var ret = ApplicationServer.Converters.OID.Unspecified;
        try { ret = _GetSpecificObjectID(Schema.PropertyTags.User_TaskSubsystem.TaskOutBox); }
        catch (KeyNotFoundException) { ret = _GetMessagingFolder(ApplicationServer.Messaging.SpecialMessagingFolder.Outbox); }
        return ret;
      }
    }
    public OID TaskOutBoxFinished
    {
      get
      {
        var ret = ApplicationServer.Converters.OID.Unspecified;
        try { ret = _GetSpecificObjectID(Schema.PropertyTags.User_TaskSubsystem.TaskOutBoxFinished); }
        catch (KeyNotFoundException) { ret = _GetMessagingFolder(ApplicationServer.Messaging.SpecialMessagingFolder.SentMessages); }
        return ret;
      }
    }

    public OID Projects { get { return _GetSpecificObjectID(Schema.PropertyTags.User_ProjectSubsystem.Projects); } }
    public OID ProjectsSigned { get { return _GetSpecificObjectID(Schema.PropertyTags.User_ProjectSubsystem.ProjectsSigned); } }

    public OID WorkTasks { get { return _GetSpecificObjectID(Schema.WorkTask.WorkTaskEmployee.WorkTasks); } }
    public OID WorkTasksFinished { get { return _GetSpecificObjectID(Schema.WorkTask.WorkTaskEmployee.WorkTasksFinished); } }

    /// <summary>
    /// Forces the properties to load, then rethrows a missing-tag lookup as a KeyNotFoundException
    /// with friendlyMessage filled in with the user's Name and the original error kept as the inner
    /// exception.
    /// </summary>
    private OID _GetErrorFriendlyProp(TPropertyTag tag, String friendlyMessage)
    {
      _DetectProperties();
      try
      {
        return _GetSpecificObjectID(tag);
      }
      catch (KeyNotFoundException ex)
      {
        throw new KeyNotFoundException(String.Format(friendlyMessage, Name), ex);
      }
    }

    public OID Department { get { return _GetErrorFriendlyProp(BusinessLogic.Schema.Employee.Attributes.Department.Tag, Resources.PropertyNotFoundDepartment); } }

    public OID RedirectTasksToUser { get { return _GetSpecificObjectID(RoutingDocuments.Schema.TasksRedirect.Attributes.RedirectTasksToUser.Tag); } }

    public bool RedirectTasksActive
    {
      get
      {
        // Loads the properties first, because _RedirectTasksActive is only set as a side effect of
        // _DetectProperty.
        _DetectProperties();
        return _RedirectTasksActive;
      }
    }

    public OID[] PersonalWorkersList
    {
      get
      {
        _DetectProperties();
        return _PersonalWorkersList;
      }
    }

    public OID[] PersonalWorkersListInVisorsGroup
    {
      get { throw new Exception("The method or operation is not implemented."); }
    }

    public bool CreateResolutionFromAnyPersonMember
    {
      get
      {
        // Reads the same group as CloseTaskOfAnyPersonMember, so the two flags always agree.
        return _IsUserInGroup(Schema.Groups.ExecutionOperatorsGroupName);
      }
    }

    public bool DocumentSendersMember
    {
      get
      {
        return false;
      }
    }

    public bool MonitorMember
    {
      get
      {
        return _IsUserInGroup("USER_GROUP_MONITOR");
      }
    }

    public bool RegistersMember
    {
      get
      {
        return _IsUserInGroup("USER_GROUP_REGISTERS");
      }
    }

    public bool ResolutionMember
    {
      get
      {
        return _IsUserInGroup("USER_GROUP_RESOLUTION_AUTHORS");
      }
    }

    public bool VisersMember
    {
      get
      {
        return _IsUserInGroup("Authority to sign documents");
      }
    }

    public bool CloseTaskOfAnyPersonMember
    {
      get
      {
        return _IsUserInGroup(Schema.Groups.ExecutionOperatorsGroupName);
      }
    }

    public bool SendTaskBehalfAnotherPerson
    {
      get 
      {
        return _IsUserInGroup("USER_GROUP_SEND_TASKS_BEHALF_ANOTHER_PERSON");
      }
    }

    public String Name
    {
      get
      {
        _DetectProperties();
        return _Name;
      }
    }

    public bool DocumentClosersMember
    {
      get
      {
        return _IsUserInGroup("USER_GROUP_DOCUMENT_CLOSERS");
      }
    }

    public bool SpecialDocumentEditingRightsMember
    {
      get
      {
        return _IsUserInGroup("USER_GROUP_SPECIAL_DOCUMENT_EDITING_RIGHTS");
      }
    }

    public DS.OID[] NotificationFolders
    {
      get { return _GetNotificationFolders(); }
    }

    /// <summary>
    /// Gathers notification folders in two kinds: pointer folders with no unique name, which are
    /// returned as they are, and folders under the user's entry point whose unique name matches a
    /// pointer's name. For example, if the pointers are A (no name) and B (named X), and the entry
    /// point holds F1 (named X) and F2 (named Y), the result is [A, F1].
    /// </summary>
    private DS.OID[] _GetNotificationFolders()
    {
    	var hProps = Session.ObjectDataManager.GetProperties(ID, 
				new TPropertyTag[]
				{ 
					BusinessLogic.Schema.Employee.Attributes.Template.Tag,
					JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint,
					BusinessLogic.Schema.Employee.Attributes.Department.Tag,
				});
			// Returns an empty array, never null, when no properties come back.
			if (hProps == null || hProps.Length == 0)
				return new DS.OID[0];

			OID employeeID;
			// A ptError discriminator marks an absent property; with no Template value (stored in
			// employeeID) there is nothing to search, so the method returns empty.
			if (hProps[0].Value.Discriminator != DS.ptError.ConstVal)
				employeeID = hProps[0].Value.GetoidVal();
			else
				return new DS.OID[0];
			
			OID userEntryPoint;
			// The entry point is required because matched folders are looked up under it later.
			if (hProps[1].Value.Discriminator != DS.ptError.ConstVal)
				userEntryPoint = hProps[1].Value.GetoidVal();
			else
				return new DS.OID[0];

      var departmentID = ApplicationServer.Converters.OID.Unspecified;
      // Department is optional; if it is absent, departmentID stays Unspecified and only the
      // employee template is searched.
      if (hProps[2].Value.Discriminator != DS.ptError.ConstVal)
				departmentID = hProps[2].Value.GetoidVal();

			OID[] parserParent = null;

			if(!ApplicationServer.Converters.OID.IsUnspecified(departmentID))
			{
				var departmentTemplateID = Session.ObjectDataManager.GetChildren(departmentID, BusinessLogic.Schema.Department.Attributes.Template.Tag);
				// Only the first department template is used; a department with no template adds
				// nothing.
				if(departmentTemplateID.Length != 0)
					parserParent = new[] {employeeID, departmentTemplateID[0]};
				else
					parserParent = new[] {employeeID};
			}
			else
				parserParent = new[] {employeeID};
			
			// GetChildren takes parallel arrays, so each parent gets its own copy of the
			// NotificationFolders tag.
			var notificationFoldersTAGs = new TPropertyTag[parserParent.Length];

			for(int i = 0; i < parserParent.Length; i++)
				notificationFoldersTAGs[i] = BusinessLogic.Schema.EmployeeTemplate.Attributes.NotificationFolders.Tag;


			var employeePointerFolderID = Session.ObjectDataManager.GetChildren(parserParent, notificationFoldersTAGs, new DS.TableRestriction());

			if (employeePointerFolderID.Length == 0)
				return new DS.OID[0];

			var notificationFolders =
			   Session.ObjectDataManager.GetProperties(
				employeePointerFolderID,
				new[]
				{
					Schema.PropertyTags.ObjectWithUniqueName.UniqueName
				});

			if (notificationFolders == null || notificationFolders.Length == 0)
			   return new DS.OID[0];

			var templateFolderIDs = new List<OID>();

			List<String> availableFolderGroups = null;

			// notificationFolders[index] lines up with employeePointerFolderID[index], so an
			// unnamed entry adds the pointer folder itself.
			for (int index = 0; index < notificationFolders.Length; index++)
			{
				if (notificationFolders[index][0].Value.Discriminator != DS.ptError.ConstVal)
				{
					// The list is created lazily; if it stays null, no named group was seen.
					if(availableFolderGroups == null)
						availableFolderGroups = new List<string>();
					
					availableFolderGroups.Add(notificationFolders[index][0].Value.GetwstrVal());
				}
				else
				{
					templateFolderIDs.Add(employeePointerFolderID[index]);
				}
			}

			// With no named groups, the method skips the extra server round trips and returns only
			// the unnamed pointer folders.
			if(availableFolderGroups == null)
				return templateFolderIDs.ToArray();

			// Reads the Folders children of the user's entry point, to be matched by unique name
			// against the collected group names.
			var userFolderID = Session.ObjectDataManager.GetChildren(new [] { userEntryPoint }, new[] { BusinessLogic.Schema.Folder.Attributes.Folders.Tag }, default(TableRestriction), false);

			var userFolders = Session.ObjectDataManager.GetProperties(
				userFolderID,
				new[]
				{
					Schema.PropertyTags.ObjectWithUniqueName.UniqueName
				});

			for(int i = 0; i < userFolders.Length; i++)
			{
				// Entries that are null or have no readable name are skipped; a user folder is
				// added once for each match, and List.Contains scans linearly.
				if (userFolders[i] != null && userFolders[i][0].Value.Discriminator != DS.ptError.ConstVal &&
									 availableFolderGroups.Contains(userFolders[i][0].Value.GetwstrVal()))
				{
					templateFolderIDs.Add(userFolderID[i]);
				}
			}

			return templateFolderIDs.ToArray();
    }

    /// <summary>
    /// The first call fetches Inbox, Outbox and SentMessages in one request and caches them; a
    /// folder outside those three throws KeyNotFoundException from the dictionary.
    /// </summary>
    private OID _GetMessagingFolder(ApplicationServer.Messaging.SpecialMessagingFolder folder)
    {
      if (_MessagingFolders == null)
      {
        _MessagingFolders = new Dictionary<ApplicationServer.Messaging.SpecialMessagingFolder, OID>();
        var arrayReq = new[]
        {
          ApplicationServer.Messaging.SpecialMessagingFolder.Inbox,
          ApplicationServer.Messaging.SpecialMessagingFolder.Outbox,
          ApplicationServer.Messaging.SpecialMessagingFolder.SentMessages,
        };
        var arrayRet = _Session.MessagingManager.GetSpecialMessagingFolders(_ObjectID, arrayReq);
        // arrayRet is read by position, so it must line up with arrayReq.
        for (int i = 0; i < arrayReq.Length; i++)
          _MessagingFolders[arrayReq[i]] = arrayRet[i];
      }
      return _MessagingFolders[folder];
    }

    /// <summary>
    /// Интерфейс IUser работает с объектами в кэше.
    /// </summary>
    /// <param name="fields">Каких полей требует клиент.</param>
    public Interfaces.UserInfo GetInfo(Interfaces.UserInfoFields fields)
    {
      // Fields starts at zero and gets a bit only for each value actually filled in, so callers
      // should read ret.Fields, not the mask they passed; for example, asking for Department and
      // Name for a user with no department returns only the Name bit.
      var ret = new Interfaces.UserInfo();
      ret.ID = ID;
      ret.Fields = 0;

      if ((fields & Interfaces.UserInfoFields.CloseTaskOfAnyPersonMember) != 0) { ret.CloseTaskOfAnyPersonMember = CloseTaskOfAnyPersonMember; ret.Fields |= Interfaces.UserInfoFields.CloseTaskOfAnyPersonMember; }
      if ((fields & Interfaces.UserInfoFields.CreateResolutionFromAnyPersonMember) != 0) { ret.CreateResolutionFromAnyPersonMember = CreateResolutionFromAnyPersonMember; ret.Fields |= Interfaces.UserInfoFields.CreateResolutionFromAnyPersonMember; }
      // A missing Department is swallowed here, so that field is simply left out rather than
      // failing the whole call.
      if ((fields & Interfaces.UserInfoFields.Department) != 0) { try { ret.Department = Department; ret.Fields |= Interfaces.UserInfoFields.Department; } catch (KeyNotFoundException) { } }
      if ((fields & Interfaces.UserInfoFields.DocumentClosersMember) != 0) { ret.DocumentClosersMember = DocumentClosersMember; ret.Fields |= Interfaces.UserInfoFields.DocumentClosersMember; }
      if ((fields & Interfaces.UserInfoFields.DocumentSendersMember) != 0) { ret.DocumentSendersMember = DocumentSendersMember; ret.Fields |= Interfaces.UserInfoFields.DocumentSendersMember; }
      if ((fields & Interfaces.UserInfoFields.MonitorMember) != 0) { ret.MonitorMember = MonitorMember; ret.Fields |= Interfaces.UserInfoFields.MonitorMember; }
      if ((fields & Interfaces.UserInfoFields.Name) != 0) { ret.Name = Name; ret.Fields |= Interfaces.UserInfoFields.Name; }
      if ((fields & Interfaces.UserInfoFields.Projects) != 0) { try { ret.Projects = Projects; ret.Fields |= Interfaces.UserInfoFields.Projects; } catch (KeyNotFoundException) { } }
      if ((fields & Interfaces.UserInfoFields.ProjectsSigned) != 0) { try { ret.ProjectsSigned = ProjectsSigned; ret.Fields |= Interfaces.UserInfoFields.ProjectsSigned; } catch (KeyNotFoundException) { } }
      if ((fields & Interfaces.UserInfoFields.RegistersMember) != 0) { ret.RegistersMember = RegistersMember; ret.Fields |= Interfaces.UserInfoFields.RegistersMember; }
      if ((fields & Interfaces.UserInfoFields.ResolutionMember) != 0) { ret.ResolutionMember = ResolutionMember; ret.Fields |= Interfaces.UserInfoFields.ResolutionMember; }
      if ((fields & Interfaces.UserInfoFields.SpecialDocumentEditingRightsMember) != 0) { ret.SpecialDocumentEditingRightsMember = SpecialDocumentEditingRightsMember; ret.Fields |= Interfaces.UserInfoFields.SpecialDocumentEditingRightsMember; }
      if ((fields & Interfaces.UserInfoFields.TaskInbox) != 0) { try { ret.TaskInbox = TaskInbox; ret.Fields |= Interfaces.UserInfoFields.TaskInbox; } catch (KeyNotFoundException) { } }
      if ((fields & Interfaces.UserInfoFields.TaskInboxFinished) != 0) { try { ret.TaskInboxFinished = TaskInboxFinished; ret.Fields |= Interfaces.UserInfoFields.TaskInboxFinished; } catch (KeyNotFoundException) { } }
      if ((fields & Interfaces.UserInfoFields.TaskOutBox) != 0) { try { ret.TaskOutBox = TaskOutBox; ret.Fields |= Interfaces.UserInfoFields.TaskOutBox; } catch (KeyNotFoundException) { } }
      if ((fields & Interfaces.UserInfoFields.TaskOutBoxFinished) != 0) { try { ret.TaskOutBoxFinished = TaskOutBoxFinished; ret.Fields |= Interfaces.UserInfoFields.TaskOutBoxFinished; } catch (KeyNotFoundException) { } }
      if ((fields & Interfaces.UserInfoFields.VisersMember) != 0) { ret.VisersMember = VisersMember; ret.Fields |= Interfaces.UserInfoFields.VisersMember; }
      if ((fields & Interfaces.UserInfoFields.Reminders) != 0) { try { ret.Reminders = Reminders; ret.Fields |= Interfaces.UserInfoFields.Reminders; } catch (KeyNotFoundException) { } }

      return ret;
    }

    #region IDiscardable

    /// <summary>
    /// Set from outside to mark this instance stale; nothing in this class clears it.
    /// </summary>
    public Boolean Discarded { get { return _Discarded; } set { _Discarded = value; } }

    /// <summary>
    /// Returns this instance while it is current; once it has been discarded, it asks the session's
    /// UsersCache for the user with the same ID.
    /// </summary>
    public Object RequestFreshObject()
    {
      Object ret;

      if (!_Discarded)
        ret = this;
      else
      {
        var um = UsersCache.GetCurrentInstance(_Session);
        ret = um.GetUser(this.ID);
      }

      return ret;
    }

    #endregion IDiscardable

    #region IDisposable

    public void Dispose()
    {
    }

    #endregion IDisposable
  }
}
