/*
 * Reads the acting user's task folders and turns the tasks in them into TaskDescriptor objects for
 * the web API. Each of the four public Load methods reads one folder reference property off the
 * user object, checks that the property came back, and hands the folder OID to GetTasks. GetTasks
 * filters by optional search text, sorts by start date, pages the children and passes them to
 * LoadTask. LoadTask fetches ten properties per task in one batched call and copies each one only
 * when its slot carries the expected tag. The session's object data manager and the acting user
 * OID are captured once in the constructor and shared by every call.
 */
#pragma warning disable 1591

namespace JalmeZo {
    namespace WebApi {
        namespace Data {
            namespace Tasks {
                using DS;
                using ApplicationServer = Dravodor.JalmeZo.ApplicationServer;
                using ExternalModules = Dravodor.JalmeZo.ExternalModules;
                using BusinessLogic = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
                
                
                /// <summary>
                ///    Class for loading and saving tasks.
                /// </summary>
                public class TasksLoader {
                    
                    private ApplicationServer.ISession _Session;
                    
                    private ApplicationServer.ObjectDataManagment.IObjectDataManager _ObjectDataManager;
                    
                    /// <summary>
                    /// Read once here from the role manager rather than on each call, so every
                    /// folder lookup made by this instance uses the user the session was acting as
                    /// at construction.
                    /// </summary>
                    private DS.OID _UserID;
                    
                    /// <summary>
                    /// A null session throws ArgumentNullException; otherwise the session must
                    /// already expose an object data manager and a role manager, because both are
                    /// read immediately.
                    /// </summary>
                    public TasksLoader(ApplicationServer.ISession session) {
                        if ((session == null)) {
                            throw new System.ArgumentNullException("session");
                        }
                        this._Session = session;
                        this._ObjectDataManager = this._Session.ObjectDataManager;
                        this._UserID = this._Session.AccessControlManager.RoleManager.ActAsUserOID;
                    }
                    
                    /// <summary>
                    ///    Loading incoming tasks.
                    /// </summary>
                    public JalmeZo.WebApi.Interfaces.Tasks.TaskDescriptor[] LoadIncomingTasks(int offset, int count, string searchText) {
                        // A single tag is requested for a single OID, so element [0] is that tag's
                        // property.
                        DS.ObjectProperty propObjectFolders = this._ObjectDataManager.GetProperties(this._UserID, new DS.TPropertyTag[] {
                                    ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem.TaskInbox})[0];
                        // The returned tag is compared with the requested one to detect a missing
                        // folder property; a mismatch throws ApplicationException with the
                        // TaskFoldersNotFound text instead of reading the value.
                        if (!ApplicationServer.Converters.PropertyTag.Equals(propObjectFolders.PropertyTag, ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem.TaskInbox)) {
                            throw new System.ApplicationException(Resourses.Resource.TaskFoldersNotFound);
                        }
                        // The property value is the folder's OID, which becomes the parent for
                        // GetTasks. The three methods below repeat these steps with a different
                        // folder tag each.
                        DS.OID taskInbox = propObjectFolders.Value.GetoidVal();
                        return this.GetTasks(taskInbox, offset, count, searchText);
                    }
                    
                    /// <summary>
                    ///    Loading incoming completed tasks.
                    /// </summary>
                    public JalmeZo.WebApi.Interfaces.Tasks.TaskDescriptor[] LoadIncomingFinishedTasks(int offset, int count, string searchText) {
                        DS.ObjectProperty propObjectFolders = this._ObjectDataManager.GetProperties(this._UserID, new DS.TPropertyTag[] {
                                    ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem.TaskInboxFinished})[0];
                        if (!ApplicationServer.Converters.PropertyTag.Equals(propObjectFolders.PropertyTag, ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem.TaskInboxFinished)) {
                            throw new System.ApplicationException(Resourses.Resource.TaskFoldersNotFound);
                        }
                        DS.OID taskInboxFinished = propObjectFolders.Value.GetoidVal();
                        return this.GetTasks(taskInboxFinished, offset, count, searchText);
                    }
                    
                    /// <summary>
                    ///    Loading outgoing tasks.
                    /// </summary>
                    public JalmeZo.WebApi.Interfaces.Tasks.TaskDescriptor[] LoadOutgoingTasks(int offset, int count, string searchText) {
                        DS.ObjectProperty propObjectFolders = this._ObjectDataManager.GetProperties(this._UserID, new DS.TPropertyTag[] {
                                    ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem.TaskOutBox})[0];
                        if (!ApplicationServer.Converters.PropertyTag.Equals(propObjectFolders.PropertyTag, ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem.TaskOutBox)) {
                            throw new System.ApplicationException(Resourses.Resource.TaskFoldersNotFound);
                        }
                        DS.OID taskOutbox = propObjectFolders.Value.GetoidVal();
                        return this.GetTasks(taskOutbox, offset, count, searchText);
                    }
                    
                    /// <summary>
                    ///    Loading outgoing completed tasks.
                    /// </summary>
                    public JalmeZo.WebApi.Interfaces.Tasks.TaskDescriptor[] LoadOutgoingFinishedTasks(int offset, int count, string searchText) {
                        DS.ObjectProperty propObjectFolders = this._ObjectDataManager.GetProperties(this._UserID, new DS.TPropertyTag[] {
                                    ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem.TaskOutBoxFinished})[0];
                        if (!ApplicationServer.Converters.PropertyTag.Equals(propObjectFolders.PropertyTag, ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem.TaskOutBoxFinished)) {
                            throw new System.ApplicationException(Resourses.Resource.TaskFoldersNotFound);
                        }
                        DS.OID taskOutBoxFinished = propObjectFolders.Value.GetoidVal();
                        return this.GetTasks(taskOutBoxFinished, offset, count, searchText);
                    }
                    
                    /// <summary>
                    /// Paging happens in memory: every matching child OID is fetched first, and
                    /// only then do offset and count select a slice.
                    /// </summary>
                    private JalmeZo.WebApi.Interfaces.Tasks.TaskDescriptor[] GetTasks(DS.OID folderOID, int offset, int count, string searchText) {
                        DS.TableRestriction restriction = new DS.TableRestriction();
                        // Null, empty or whitespace-only search text leaves the restriction as the
                        // freshly built TableRestriction.
                        if (!string.IsNullOrWhiteSpace(searchText)) {
                            // Search is a case-insensitive prefix match on the route point
                            // content. The flIgnoreCase and flPrefix levels set this, so "inv" matches
                            // "Invoice ...".
                            ApplicationServer.Converters.Restrictions.ContentRestrictionHelper restrictionContent = new ApplicationServer.Converters.Restrictions.ContentRestrictionHelper(BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag, searchText, (DS.flIgnoreCase.ConstVal | DS.flPrefix.ConstVal));
                            // The content restriction is wrapped in an OR node with that one
                            // child, giving the TableRestriction shape that GetChildren takes.
                            restriction = ((DS.TableRestriction)(new ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resOR.ConstVal, restrictionContent)));
                        }
                        DS.SortOrderSet sort = new DS.SortOrderSet();
                        sort.SortOrders = new DS.SortOrder[1];
                        // Sorting is ascending by StartDate, but the list is reversed after
                        // fetching, so callers receive the newest tasks first.
                        sort.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
                        sort.SortOrders[0].SortProperty.SetPropertyTag(BusinessLogic.Routes.Schema.RoutePoint.Attributes.StartDate.Tag);
                        // Children are reached through the folder's Documents attribute, filtered
                        // by the restriction and ordered by the sort above.
                        DS.OID[] subOIDs = this._ObjectDataManager.GetChildren(new DS.OID[] {
                                    folderOID}, new DS.TPropertyTag[] {
                                    BusinessLogic.Schema.Folder.Attributes.Documents.Tag}, restriction, sort);
                        // Reverse makes the list newest-first, then Skip and Take cut the page.
                        // Example: five children A to E ascending by start date become E, D, C, B,
                        // A; offset 1 with count 2 gives D, C. An offset past the end gives an
                        // empty array, a negative offset skips nothing, and a count of zero or
                        // less takes nothing.
                        subOIDs = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(System.Linq.Enumerable.Skip(System.Linq.Enumerable.Reverse(subOIDs), offset), count));
                        return this.LoadTask(subOIDs);
                    }
                    
                    /// <summary>
                    /// Public, so callers can build descriptors for OIDs they already hold. The
                    /// result can be shorter than the input because tasks with no returned
                    /// properties are dropped, so result positions need not line up with tasksOIDs.
                    /// </summary>
                    public JalmeZo.WebApi.Interfaces.Tasks.TaskDescriptor[] LoadTask(DS.OID[] tasksOIDs) {
                        System.Collections.Generic.List<JalmeZo.WebApi.Interfaces.Tasks.TaskDescriptor> returnValues = new System.Collections.Generic.List<JalmeZo.WebApi.Interfaces.Tasks.TaskDescriptor>();
                        // The order of this tag list fixes the indexes read below: 0 worker, 1
                        // content, 2 deadline, 3 read flag, 4 document type, 5 linked document, 6
                        // start date, 7 report date, 8 attachment flag, 9 finish date. Reordering
                        // or inserting a tag means shifting every index in the loop.
                        DS.ObjectProperty[][] tasksOIDsProps = this._ObjectDataManager.GetProperties(tasksOIDs, new DS.TPropertyTag[] {
                                    ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_WORKER, 
                                    ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT, 
                                    ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, 
                                    ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded, 
                                    ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE, 
                                    ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_LINKED_DOCUMENT, 
                                    BusinessLogic.Routes.Schema.RoutePoint.Attributes.StartDate.Tag, 
                                    ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE, 
                                    ApplicationServer.Messaging.Schema.Message.PR_HAS_ATTACH, 
                                    BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag});
                        // Each outer element is taken to hold the properties of the tasksOIDs
                        // entry at the same index, which is what lets the loop read tasksOIDs[i]
                        // for the OID.
                        if (!(tasksOIDsProps == null)) {
                            for (int i = 0; (i < tasksOIDsProps.Length); i = (i + 1)) {
                                if (!((tasksOIDsProps[i] == null) 
                                            || (tasksOIDsProps[i].Length == 0))) {
                                    JalmeZo.WebApi.Interfaces.Tasks.TaskDescriptor taskDescription = new JalmeZo.WebApi.Interfaces.Tasks.TaskDescriptor();
                                    taskDescription.OID = tasksOIDs[i].ToStringRepresentation();
                                    // Every slot is checked against its expected tag before its
                                    // value is read; a slot whose tag differs is skipped and that
                                    // descriptor field keeps its default.
                                    if (tasksOIDsProps[i][0].PropertyTag.IsEquals(ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_WORKER)) {
                                        // The worker reference is resolved to a display name with
                                        // a further call to the object data manager; the document
                                        // type and linked document below do the same, so each task
                                        // can cost up to three extra calls.
                                        taskDescription.AuthorName = this._ObjectDataManager.GetObjectDisplayName(tasksOIDsProps[i][0].Value.GetoidVal());
                                    }
                                    if (tasksOIDsProps[i][1].PropertyTag.IsEquals(ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT)) {
                                        taskDescription.Content = tasksOIDsProps[i][1].Value.GetstrVal();
                                    }
                                    if (tasksOIDsProps[i][2].PropertyTag.IsEquals(ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE)) {
                                        // The stored times are Windows file times read through
                                        // GettVal and turned into DateTime values with
                                        // FromFileTime; start, report and finish dates below
                                        // follow the same path.
                                        taskDescription.DeadlineDate = System.DateTime.FromFileTime(tasksOIDsProps[i][2].Value.GettVal()).ToLocalTime();
                                    }
                                    if (tasksOIDsProps[i][3].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded)) {
                                        taskDescription.IsRead = tasksOIDsProps[i][3].Value.GetbVal();
                                    }
                                    if (tasksOIDsProps[i][4].PropertyTag.IsEquals(ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE)) {
                                        taskDescription.TypeName = this._ObjectDataManager.GetObjectDisplayName(tasksOIDsProps[i][4].Value.GetoidVal());
                                    }
                                    if (tasksOIDsProps[i][5].PropertyTag.IsEquals(ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_LINKED_DOCUMENT)) {
                                        DS.OID linkedDocumentOid = tasksOIDsProps[i][5].Value.GetoidVal();
                                        taskDescription.LinkedDocumentOID = linkedDocumentOid.ToStringRepresentation();
                                        taskDescription.LinkedDocumentDisplayName = this._ObjectDataManager.GetObjectDisplayName(linkedDocumentOid);
                                    }
                                    if (tasksOIDsProps[i][6].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.RoutePoint.Attributes.StartDate.Tag)) {
                                        taskDescription.StartDate = System.DateTime.FromFileTime(tasksOIDsProps[i][6].Value.GettVal()).ToLocalTime();
                                    }
                                    if (tasksOIDsProps[i][7].PropertyTag.IsEquals(ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE)) {
                                        taskDescription.ReportDate = System.DateTime.FromFileTime(tasksOIDsProps[i][7].Value.GettVal()).ToLocalTime();
                                    }
                                    if (tasksOIDsProps[i][8].PropertyTag.IsEquals(ApplicationServer.Messaging.Schema.Message.PR_HAS_ATTACH)) {
                                        taskDescription.HasAttach = tasksOIDsProps[i][8].Value.GetbVal();
                                    }
                                    // finishDate starts at MinValue so that a task with no finish
                                    // date tag counts as unfinished for this half of the test.
                                    System.DateTime finishDate = System.DateTime.MinValue;
                                    if (tasksOIDsProps[i][9].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag)) {
                                        finishDate = System.DateTime.FromFileTime(tasksOIDsProps[i][9].Value.GettVal()).ToLocalTime();
                                    }
                                    // A task counts as completed when either its report date or
                                    // its finish date differs from MinValue. Example: a report
                                    // date with no finish date still gives true.
                                    taskDescription.IsСompleted = ((taskDescription.ReportDate != System.DateTime.MinValue) 
                                                || (finishDate != System.DateTime.MinValue));
                                    returnValues.Add(taskDescription);
                                }
                            }
                        }
                        return returnValues.ToArray();
                    }
                }
            }
        }
    }
}

#pragma warning restore 1591
