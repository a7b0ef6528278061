/*
 * Creates a new version of a document object and rebuilds its attachments for that version.
 * Initialize works out the next version text and opens two containers: one over the document's own
 * attachments, and one over the attachments of finished signature or approval route points the
 * acting user authored on the document's routes. CreateVersion raises BeforeVersionCreate, asks
 * the versions manager for a new version and removes project attachments the caller did not keep.
 * It then copies the user-chosen files into the document's attachments, renames the copies,
 * commits and raises VersionCreated. The helper owns both containers and releases them when they
 * are replaced or disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OID = DS.OID;
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;


namespace Dravodor.JalmeZo.Versioning.Plugin.Data {
    public class NewDataVersionHelper : IDisposable {
        /// <summary>
        /// Type code written onto the category tag in Initialize so that the tag's value can carry
        /// the OID array set through SetMVoidVal.
        /// </summary>
        private const short MultiValuedOidType = 7936;

        private IObjectContainer _ProjectContainer;
        private IObjectContainer _UserContainer;
        private string _VersionText;
        private IAttributeDescriptionHolder _AttachmentsContainerAttribute;

        #region // Construction

        /// <summary>
        /// Only stores the document; no container is opened until Initialize runs.
        /// </summary>
        public NewDataVersionHelper(IObjectHolder documentObject) {
            DocumentObject = documentObject;
        }

        #endregion

        #region // Public properties

        public IObjectHolder DocumentObject { get; set; }
                
        public virtual IObjectContainer ProjectContainer {
            get {
                return _ProjectContainer;
            }
            // The previous container goes to Disposable.TryDisposeAndClear before the new value is
            // stored, so whatever is assigned becomes owned by the helper; assigning the same
            // instance again passes it to that call first.
            set {
                Disposable.TryDisposeAndClear(ref _ProjectContainer);
                _ProjectContainer = value;
            }
        }

        public virtual IObjectContainer UserContainer {
            get {
                return _UserContainer;
            }
            // Same ownership rule as ProjectContainer: the old container is handed to
            // TryDisposeAndClear before the new one replaces it.
            set {
                Disposable.TryDisposeAndClear(ref _UserContainer);
                _UserContainer = value;
            }
        }

        public string VersionText {
            get {
                return _VersionText;
            }
            set {
                _VersionText = value;
            }
        }

        #endregion

        #region // Events
        public event EventHandler BeforeVersionCreate;

        public event EventHandler VersionCreated;
        #endregion

        /// <summary>
        /// BeforeVersionCreate fires outside the transaction, and VersionCreated fires only after
        /// the commit. If any step throws, the using block disposes the transaction without
        /// committing and VersionCreated is not raised.
        /// </summary>
        public void CreateVersion(OID[] projectSelectedFiles, OID[] userSelectedFiles, string versionDescription) {
            _AdviseBeforeVersionCreate();
            using (ITransaction transaction = DocumentObject.Session.TransactionManager.BeginTransactionIfNotExist())
            {
                // The returned version OID is not used here; the version is created before any
                // attachment is removed or copied.
                _CreateNewVersionOID(versionDescription);
                
                // ProjectContainer is null when Initialize was not called or the document has no
                // attachments property; projectSelectedFiles is then ignored and nothing is
                // removed.
                if (ProjectContainer != null) {
                    OID[] attachmentsToDelete = _GetAttachmentsToDelete(projectSelectedFiles);
                    _RemoveAttachments(attachmentsToDelete);
                }

                // Both lists start empty, so only the files copied in this call are renamed.
                List<OID> oldFilesToFixNames = new List<OID>();
                List<OID> newFilesToFixNames = new List<OID>();
                _CopyObjectAndSetProperties(userSelectedFiles, oldFilesToFixNames, newFilesToFixNames);

                // A null transaction means none was started here, so this method leaves committing
                // to the outer one.
                if (transaction != null)
                {
                    transaction.Commit();
                }

                _AdviseVersionCreated();
            }

        }

        #region // Properties

        /// <summary>
        /// Looked up lazily from the document's category and cached. If the lookup fails, nothing
        /// is cached, so every later access retries and throws again.
        /// </summary>
        public IAttributeDescriptionHolder AttachmentsContainerAttribute {
            get {
                if (_AttachmentsContainerAttribute == null) {
                    _AttachmentsContainerAttribute = DocumentObject.Category[Message.PR_MESSAGE_ATTACHMENTS];
                    if (_AttachmentsContainerAttribute == null) {
                        throw new InvalidOperationException("Attachments container attribute cannot be found.");
                    }
                }

                return _AttachmentsContainerAttribute;
            }
        }

        #endregion

        #region // Protected methods: Version Creation

        protected OID _CreateNewVersionOID(string versionDescription) {
           
            OID versionOID = DocumentObject.Session.Session.VersionsManager.CreateVersion(DocumentObject.Id, versionDescription);
           
            return versionOID;
        }


        /// <summary>
        /// Set difference of the container's current attachment OIDs minus the kept selection,
        /// compared with the OID equality comparer; for example, a container holding A, B and C
        /// with B selected yields A and C.
        /// </summary>
        protected OID[] _GetAttachmentsToDelete(OID[] projectSelectedFiles) {
            return Sets.Subtract<OID>(ProjectContainer.GetObjectOIDs(0, true), projectSelectedFiles, OIDHelper.EqualityComparer.Instance);
        }

        protected void _RemoveAttachments(OID[] attachmentsToDelete) {
            // Returning early on an empty set also skips SaveChanges.
            if (attachmentsToDelete == null || attachmentsToDelete.Length == 0) {
                return;
            }

            DocumentObject.RemoveObjects(this.AttachmentsContainerAttribute, attachmentsToDelete);
            DocumentObject.SaveChanges();
        }

        /// <summary>
        /// Copies the files under the document's attachments, then fills three batched property
        /// reads in a chain: each original's long file name and ACL parent, each parent's route
        /// point executor, and each executor's display name. The copies are then renamed.
        /// newOIDs[i] is paired with oldOIDs[i] by index, so the code relies on CopyObjects
        /// returning results in input order.
        /// </summary>
        protected void _CopyObjectAndSetProperties(OID[] filesToCopyOIDs, List<OID> oldFilesToFixNames, List<OID> newFilesToFixNames) {
            if ((filesToCopyOIDs != null) && (filesToCopyOIDs.Length != 0)) {
                OID[] newOIDs = DocumentObject.Session.ObjectDataManager.CopyObjects(filesToCopyOIDs, DocumentObject.Id, Message.PR_MESSAGE_ATTACHMENTS, null);
                oldFilesToFixNames.AddRange(filesToCopyOIDs);
                newFilesToFixNames.AddRange(newOIDs);
            }
            if (newFilesToFixNames.Count != 0) {
                OID[] oldOIDs = oldFilesToFixNames.ToArray();
                OID[] newOIDs = newFilesToFixNames.ToArray();
                IPropertyValueHolder[][] oldOIDsProperties = DocumentObject.Session.GetObjectsProperties(oldOIDs, new TPropertyTag[] {
                                                                                                                            Attachment.PR_ATTACH_LONG_FILENAME
                                                                                                                            , Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID
                                                                                                                        });
                OID[] aclOIDs = new OID[oldOIDsProperties.Length];
                for (int i = 0; i < oldOIDsProperties.Length; ++i) {
                    // Index 1 is ParentObjectOID, the second requested tag. A file with no ACL
                    // parent aborts the whole call after the copies were made; they stay
                    // uncommitted inside the transaction.
                    if (!oldOIDsProperties[i][1].Exists) {
                        throw new InvalidDataException(string.Format("Object {0} have no ACL parent!!!", OIDHelper.ToString(oldOIDs[i])));
                    }
                    aclOIDs[i] = oldOIDsProperties[i][1].Property.GetoidVal();
                }

                IPropertyValueHolder[][] routePointProperties = DocumentObject.Session.GetObjectsProperties(aclOIDs, new TPropertyTag[] {Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag});

                // Keyed by ACL parent, so files sharing a parent collapse to one entry. Parents
                // whose Executor property is missing are left out, and their files are not
                // renamed.
                Dictionary<OID, OID> aclObjectsToOwners = new Dictionary<OID, OID>(OIDHelper.EqualityComparer.Instance);
                for (int i = 0; i < routePointProperties.Length; ++i) {
                    if ((routePointProperties[i] != null) && (routePointProperties[i][0].Exists)) {
                        aclObjectsToOwners[aclOIDs[i]] = routePointProperties[i][0].Property.GetoidVal();
                    }
                }
                if (aclObjectsToOwners.Count != 0) {
                    // The values may repeat when several parents share an executor. The name
                    // lookup then just writes the same key again.
                    OID[] ownerOIDs = Sets.GetValueArray<OID, OID>(aclObjectsToOwners);
                    IPropertyValueHolder[][] ownerOIDsProperties = DocumentObject.Session.GetObjectsProperties(ownerOIDs, new TPropertyTag[] {Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName});
                    Dictionary<OID, string> ownersToNames = new Dictionary<OID, string>(OIDHelper.EqualityComparer.Instance);
                    // ownerOIDsProperties[i] lines up with ownerOIDs[i] because they come from the
                    // same array.
                    for (int i = 0; i < ownerOIDsProperties.Length; ++i) {
                        if ((ownerOIDsProperties[i] != null) && (ownerOIDsProperties[i][0].Exists)) {
                            ownersToNames[ownerOIDs[i]] = ownerOIDsProperties[i][0].Property.GetstrVal();
                        }
                    }

                    if (ownersToNames.Count != 0) {
                        using (ObjectPropertiesHolder opHolder = new ObjectPropertiesHolder(DocumentObject.Session.Session)) {
                            for (int i = 0; i < oldOIDsProperties.Length; ++i) {
                                string longName = oldOIDsProperties[i][0].Property.GetstrVal();
                                OID ownerOID = OIDHelper.Unspecified;
                                // A file is renamed only when both lookups succeed; otherwise its
                                // copy keeps the names it was copied with.
                                if (aclObjectsToOwners.TryGetValue(aclOIDs[i], out ownerOID)) {
                                    string ownerName = string.Empty;
                                    if (ownersToNames.TryGetValue(ownerOID, out ownerName)) {
                                        // For example, executor name "Reviewer" and long name
                                        // "spec.pdf" give "Reviewer - spec.pdf". That string
                                        // becomes the copy's display name, long file name and
                                        // short file name.
                                        string objectDisplayName = string.Format("{0} - {1}", ownerName, longName);
                                        opHolder.AddProperties(newOIDs[i], new ObjectProperty[] {
                                                ObjectPropertyBuilder.Create(objectDisplayName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                                                ObjectPropertyBuilder.Create(objectDisplayName, Attachment.PR_ATTACH_LONG_FILENAME),
                                                ObjectPropertyBuilder.Create(objectDisplayName, Attachment.PR_ATTACH_FILENAME)
                                            });
                                    }
                                }
                            }
                            // All queued property changes are written in one call after the loop,
                            // not once per file.
                            opHolder.SetProperties();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raised only when there are subscribers, with empty event args.
        /// </summary>
        protected void _AdviseBeforeVersionCreate() {
            if (BeforeVersionCreate != null) {
                BeforeVersionCreate(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same pattern as the before-event, signalled after the commit in CreateVersion.
        /// </summary>
        protected void _AdviseVersionCreated() {
            if (VersionCreated != null) {
                VersionCreated(this, EventArgs.Empty);
            }
        }

        #endregion
 

        #region // Initialization

        /// <summary>
        /// Must run before CreateVersion for project attachments to be pruned. Calling it again
        /// reopens both containers and releases the earlier ones through the setters.
        /// </summary>
        public void Initialize() {

            // With no stored Version property the text is "1"; a stored version of 3 gives "4".
            int nextVersion = 1;

            IObjectPropertyHolder versionProperty = DocumentObject[Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.Version.Tag];
            if ((versionProperty != null) && (versionProperty.Exists)) {
                nextVersion = versionProperty.IntValue + 1;
            }
            VersionText = nextVersion.ToString();

            // Built only as the comparison value for the route point category restriction below;
            // it lists the Signature and EDMS_Approval category OIDs.
            ObjectProperty category = new ObjectProperty();
            category.PropertyTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID;
            category.PropertyTag.Type = MultiValuedOidType;
            category.Value.SetMVoidVal(new OID[] {Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Signature.Category.OID, EDMS_Approval.Category.OID});

            // Opens a container over the document's own attachments, which CreateVersion compares
            // with the kept selection.
            IObjectPropertyHolder projectAttachments = DocumentObject[Message.PR_MESSAGE_ATTACHMENTS];
            if (projectAttachments != null) {
                ProjectContainer = projectAttachments.OpenChildrenObjectsContainer();
            }

            IObjectPropertyHolder routesProperty = DocumentObject[Document.Attributes.Routes.Tag];
            if ((routesProperty != null) && (routesProperty.Exists)) {
                OID[] routeOIDs = routesProperty.OIDs;
                // Reads the RoutePoints children of every route, filtered by three restrictions:
                // the category value built above, an existing FinishDate, and an Author equal to
                // the session's acting user.
                OID[] lastRoutePointOIDs = DocumentObject.Session.ObjectDataManager.GetChildren(routeOIDs, new TPropertyTag[] {Route.Attributes.RoutePoints.Tag}, new TableRestrictionHelper(0, new IRestrictionHelper[] {
                    new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, category, 0x04),
                    new ExistRestrictionHelper(RoutePoint.Attributes.FinishDate.Tag),
                    new PropertyRestrictionHelper(RoutePoint.Attributes.Author.Tag, DocumentObject.Session.ActAsUserOID, 0x04)
                }).GetTableRestriction(), true, true); ;
                // When no route point matches, UserContainer keeps its previous value, which is
                // null on a first call.
                if ((lastRoutePointOIDs != null) && (lastRoutePointOIDs.Length != 0)) {
                    // One container spans the attachments of all matching route points.
                    // CreateVersion does not read it; the user's chosen files arrive as its
                    // argument.
                    UserContainer = DocumentObject.Session.OpenMultiParentChildrenObjectsContainer(lastRoutePointOIDs, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS });
                }
            }
        }

        #endregion

        /// <summary>
        /// Releases both owned containers through the same call the setters use; DocumentObject
        /// itself is left untouched.
        /// </summary>
        public virtual void Dispose() {
            Disposable.TryDisposeAndClear(ref _ProjectContainer);
            Disposable.TryDisposeAndClear(ref _UserContainer);
        }

    }
}
