/*
 * Runs the create-new-version dialog for a document. When the form is shown, it fills in the next
 * version number and opens two attachment containers: the document's own attachments, and the
 * attachments of the acting user's finished route points. When the form closes with OK, one
 * transaction creates the version, removes project files that were deselected, saves edited ones,
 * copies the selected user files into the document and prefixes each copy's name with its
 * executor's display name. Any exception cancels the close and shows the error. The helper owns
 * both containers and disposes them when they are replaced or when Dispose runs.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using IO = System.IO;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ObjectModel.Data;

using ATT = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using MSG = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using DM_DELO = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using DELO = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
using Attribute = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes;
using Category = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.EDMS_Approval.Category;
using Restrictions = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VersionsManagement.NewVersionDialog;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;


using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters;

using DS;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms.NewVersionDialog {
	internal class NewVersionHelper : IDisposable {
		
		/// <summary>
		/// Owned by the helper: the setter disposes the previous value before storing a new one,
		/// and Dispose clears it.
		/// </summary>
		private IObjectContainer _ProjectContainer;
		private IObjectContainer _UserContainer;
		/// <summary>
		/// Cached on first read by AttachmentsContainerAttribute, so the category lookup happens
		/// once per helper.
		/// </summary>
		private IAttributeDescriptionHolder _AttachmentsContainerAttribute;
		
		/// <summary>
		/// Must be set before ProjectContainer or UserContainer is assigned, because their setters
		/// push the value into the dialog's views.
		/// </summary>
		public ICreateVersionDialog Dialog { get; set; }
		// Properties
		public IObjectHolder DocumentObject { get; set; }
		
		public IObjectContainer ProjectContainer {
			
			get {
				return this._ProjectContainer;
			}
			set {
				// The old container is disposed before the new one is stored. Passing in a
				// container therefore hands ownership to the helper.
				Disposable.TryDisposeAndClear(ref this._ProjectContainer);
				this._ProjectContainer = value;
				this.Dialog.ProjectsAttachmentContainerView.ObjectContainer = value;
			}
		}
		
		public IObjectContainer UserContainer {
			
			get {
				return this._UserContainer;
			}
			set {
				Disposable.TryDisposeAndClear(ref this._UserContainer);
				this._UserContainer = value;
				this.Dialog.UsersAttachmentContainerView.ObjectContainer = value;
			}
		}
		
		// Events
		public event EventHandler BeforeVersionCreate;
		
		public event EventHandler VersionCreated;
		
		/// <summary>
		/// DocumentObject is stored first, and both form handlers read it. The Shown and Closing
		/// subscriptions made here are removed again in Dispose.
		/// </summary>
		public NewVersionHelper(ICreateVersionDialog dialog, IObjectHolder documentObject) {
			
			this.DocumentObject = documentObject;
			this.Dialog = dialog;
			this.Dialog.Form.Shown += new EventHandler(this.Form_Shown);
			this.Dialog.Form.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
			this.Dialog.Form.StartPosition = FormStartPosition.CenterParent;
			this.Dialog.PreviewGroupBox.Text = Resources.NewVersionPreviewGroupBox;
			this.Dialog.ProjectGroupBox.Text = Resources.NewVersionProjectGroupBox;
			this.Dialog.UserGroupBox.Text = Resources.NewVersionUsersGroupBox;
			this.Dialog.BottomLabel.Text = Resources.NewVersionBottomLabel;
			this.Dialog.NoFormMessage = Resources.NewVersionNoFormMessage;
		}
		
		public IAttributeDescriptionHolder AttachmentsContainerAttribute {
			
			get {
				// The attribute is taken from the document's category. If that category has no
				// attachments attribute, this throws InvalidOperationException; inside
				// Form_Closing that cancels the close and shows the error.
				if (this._AttachmentsContainerAttribute == null) {
					this._AttachmentsContainerAttribute = this.DocumentObject.Category[MSG.PR_MESSAGE_ATTACHMENTS];
					if (this._AttachmentsContainerAttribute == null) {
						throw new System.InvalidOperationException("Attachments container attribute cannot be found.");
					}
				}
				return this._AttachmentsContainerAttribute;
			}
		}
		
		private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			
			// If not OK button is pressed, then we should not proceed
			try {
				// Any result other than OK returns without touching e.Cancel, so the form closes
				// normally and nothing is written.
				if (this.Dialog.Form.DialogResult != DialogResult.OK) {
					return;
				}
				// We want to show that the new version is coming
				using (new SystemWaitCursor()) {
					// Handlers run under the wait cursor but before the progress display and
					// before the transaction is opened.
					if (this.BeforeVersionCreate != null) {
						this.BeforeVersionCreate(this, System.EventArgs.Empty);
					}
				using (ProgressHelper helper = new ProgressHelper(this.Dialog.Form)) {
					helper.ShowProgress();
					// Starting transaction
					using (ITransaction transaction = this.DocumentObject.Session.TransactionManager.BeginTransactionIfNotExist()) {
						helper.Progress = 0;
						helper.ProgressString = Resources.ProgressStage1;
						// The version is created first. All the attachment changes below are then
						// applied to the document after that call.
						this.DocumentObject.Session.Session.VersionsManager.CreateVersion(this.DocumentObject.Id, this.Dialog.DescriptionTextBox.Text);
						
						OID[] projectFiles = this.Dialog.SelectedProjectFiles;
						
						// If we selected to remove deselected files
						if (this.Dialog.ProjectsAttachmentContainerView.ObjectContainer != null) {
							// Position is reset to the first row so that GetObjectOIDs reads the
							// container from its start.
							this.Dialog.ProjectsAttachmentContainerView.ObjectContainer.Position = 0;
							OID[] oldFiles = this.Dialog.ProjectsAttachmentContainerView.ObjectContainer.GetObjectOIDs(0, true);
							
							// Finds the files the container holds that are no longer selected,
							// matched by OID. For example, old {A,B,C} minus selected {A,C} gives
							// {B}.
							OID[] removeObjectOIDs = Sets.Subtract(oldFiles, projectFiles, OIDConverter.EqualityComparer.Instance);
							
							helper.Progress = 20;
							helper.ProgressString = Resources.ProgressStage2;
							// We favor this method to DeleteObject, because DeleteObject deletes physically the specified object, but we 
							// want to create a new version of the current object, not physically delete the specified object from this
							// version.
							if (removeObjectOIDs != null && removeObjectOIDs.Length != 0) {
								// RemoveObjects only detaches the objects from the attachments
								// attribute. SaveChanges then persists that removal.
								this.DocumentObject.RemoveObjects(this.AttachmentsContainerAttribute, removeObjectOIDs);
								this.DocumentObject.SaveChanges();
							}
						}
						
						helper.Progress = 40;
						helper.ProgressString = Resources.ProgressStage3;
						
						// Update the not scanned changed files
						if (projectFiles != null && projectFiles.Length != 0) {
							for (int index = 0; index < projectFiles.Length; index++) {
								IAttachment attachment = null;
								// A selected project file is saved only if the view has an
								// attachment for it and that attachment is dirty; all others stay
								// unchanged.
								if (this.Dialog.ProjectsAttachmentContainerView.Attachments.TryGetValue(projectFiles[index], out attachment) && attachment.Dirty) {
									attachment.Save();
								}
							}
						}
						
						// fromOIDs and toOIDs are parallel lists: entry i holds a source user
						// attachment and its copy in the document. The renaming step depends on
						// this alignment.
						List<OID> fromOIDs = new List<OID>();
						List<OID> toOIDs = new List<OID>();
						
						// Cache the unchanged OIDs
						Dictionary<OID, object> deleteListCache = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
						OID[] userFiles = this.Dialog.SelectedUserFiles;
						if (userFiles != null && userFiles.Length != 0) {
							for (int index = 0; index < userFiles.Length; index++) {
								IAttachment attachment = null;
								if (this.Dialog.UsersAttachmentContainerView.Attachments.TryGetValue(userFiles[index], out attachment)) {
									if (attachment.Dirty) {
										// An edited attachment gets a new object of the same
										// category in the document's attachments. Its stream is
										// synced first, so the copy carries the unsaved edits.
										IObjectHolder objHolder = this.DocumentObject.CreateObject(this.AttachmentsContainerAttribute, attachment.ObjectHolder.Category);
										attachment.SyncStreamToObjectHolder();
										attachment.ObjectHolder.PartialCopyTo(objHolder);
										objHolder.SaveChanges();
										
										fromOIDs.Add(attachment.ObjectHolder.Id);
										toOIDs.Add(objHolder.Id);
									}
									else {
										// Unedited attachments are left for the bulk CopyObjects
										// call below.
										deleteListCache[userFiles[index]] = null;
									}
								}
							}
						}
						
						helper.Progress = 60;
						helper.ProgressString = Resources.ProgressStage4;
						
						OID[] toBeCopiedOIDs = deleteListCache.GetKeyArray();
						
						if (toBeCopiedOIDs != null && toBeCopiedOIDs.Length != 0) {
							// The copies are paired with their sources by index through AddRange,
							// so this relies on copiedOIDs having the same order as
							// toBeCopiedOIDs.
							OID[] copiedOIDs = this.DocumentObject.Session.ObjectDataManager.CopyObjects(toBeCopiedOIDs, this.DocumentObject.Id, MSG.PR_MESSAGE_ATTACHMENTS);
							
							// This is really faster than adding them one by one!
							fromOIDs.AddRange(toBeCopiedOIDs);
							toOIDs.AddRange(copiedOIDs);
						}
						
						if (toOIDs.Count != 0) {
							// Now attach the attachments to the rights
							OID[] oldAttachOIDs = fromOIDs.ToArray();
							OID[] newAttachOIDs = toOIDs.ToArray();
						
							// Cache the anchors
							IPropertyValueHolder[][] properties = this.DocumentObject.Session.GetObjectsProperties(oldAttachOIDs, ATT.PR_ATTACH_LONG_FILENAME, DELO.ParentObjectOID);
							OID[] parentOIDs = new OID[properties.Length];
							for (int index = 0; index < properties.Length; index++) {
							if (!properties[index][1].Exists) {
								throw new IO.InvalidDataException(string.Format("Object {0} have no ACL parent!!!", OIDConverter.ToString(oldAttachOIDs[index])));
							}
							parentOIDs[index] = properties[index][1].Property.GetoidVal();
							}
							
							// Get the anchors
							IPropertyValueHolder[][] anchors = this.DocumentObject.Session.GetObjectsProperties(parentOIDs, Attribute.Executor.Tag);
							Dictionary<OID, OID> anchorsMap = new Dictionary<OID, OID>(OIDConverter.EqualityComparer.Instance);
							for (int index = 0; index < anchors.Length; index++) {
								if (anchors[index] != null && anchors[index][0].Exists) {
									anchorsMap[parentOIDs[index]] = anchors[index][0].Property.GetoidVal();
								}
							}
							
							if (anchorsMap.Count != 0) {
								// Get the executors
								OID[] anchorOIDs = anchorsMap.GetValueArray();
								// Reads the executors' display names. Executors without a name are
								// left out, so their copies are not renamed.
								IPropertyValueHolder[][] executors = this.DocumentObject.Session.GetObjectsProperties(anchorOIDs, DM_DELO.DisplayName);
								Dictionary<OID, string> executorsMap = new Dictionary<OID, string>(OIDConverter.EqualityComparer.Instance);
								for (int index = 0; index < executors.Length; index++) {
									if (executors[index] != null && executors[index][0].Exists) {
										executorsMap[anchorOIDs[index]] = executors[index][0].Property.GetstrVal();
									}
								}
								
								if (executorsMap.Count != 0) {
									// Prepare a new display names
									using (ObjectPropertiesHolder propertiesHolder = new ObjectPropertiesHolder(this.DocumentObject.Session.Session)) {
										for (int index = 0; index < properties.Length; index++) {
											string originalName = properties[index][0].Property.GetstrVal();
											OID anchorOID = OIDConverter.Unspecified;
											if (anchorsMap.TryGetValue(parentOIDs[index], out anchorOID)) {
												string executor = string.Empty;
												if (executorsMap.TryGetValue(anchorOID, out executor)) {
													// For example, executor "Reviewer" and original name
													// "plan.pdf" give "Reviewer - plan.pdf". The name
													// goes on the copy, not on the source, in its
													// display name, long filename and filename.
													string newDisplayName = string.Format("{0} - {1}", executor, originalName);
													propertiesHolder.AddProperties(newAttachOIDs[index],
													                               ObjectPropertyBuilder.Create(newDisplayName, DM_DELO.DisplayName),
													                               ObjectPropertyBuilder.Create(newDisplayName, ATT.PR_ATTACH_LONG_FILENAME),
													                               ObjectPropertyBuilder.Create(newDisplayName, ATT.PR_ATTACH_FILENAME));
												}
											}
										}
										// Writes all the queued renames in one call, before the
										// commit.
										propertiesHolder.SetProperties();
									}
								}
							}
						}
						
						// Transaction commit
						helper.Progress = 80;
						helper.ProgressString = Resources.ProgressStage7;
						if (transaction != null) {
							transaction.Commit();
						}
					}
					
					// VersionCreated fires only after the transaction block has closed, and only
					// if nothing threw.
					helper.Progress = 90;
					helper.ProgressString = Resources.ProgressStage6;
					if (this.VersionCreated != null) {
						this.VersionCreated(this, System.EventArgs.Empty);
					}
				}
				}
			}
			catch (Exception ex) {
				// Cancelling keeps the dialog open, so the user can retry or press Cancel.
				e.Cancel = true;
				ExceptionForm.ShowException(ex, Resources.MessageBoxCaption);
			}
		}
		
		/// <summary>
		/// Fills the dialog when it is first shown. Both containers are assigned through their
		/// setters, so the views are bound at the same time.
		/// </summary>
		private void Form_Shown(object sender, System.EventArgs e) {
			
			using (new SystemWaitCursor()) {
				// Next Valid version number
				int nextValidVersion = 1;
				IObjectPropertyHolder version = this.DocumentObject[Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.Version.Tag];
				// The next version is the current one plus one, for example 3 becomes 4. A
				// document without a version shows 1.
				if (version != null && version.Exists) {
					nextValidVersion = version.IntValue + 1;
				}
				this.Dialog.VersionTextBox.Text = nextValidVersion.ToString();
				
				// Project
				ObjectProperty filter = new ObjectProperty();
				
				filter.PropertyTag = DM_DELO.ObjectCategoryOID;
				filter.PropertyTag.Type = 0x1F00;
				// The filter holds the OIDs of both approval categories as a single multi-valued
				// value.
				filter.Value.SetMVoidVal(new OID[] {Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Signature.Category.OID, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.EDMS_Approval.Category.OID});
				
				IObjectPropertyHolder objProperty = this.DocumentObject[MSG.PR_MESSAGE_ATTACHMENTS];
				if (objProperty != null) {
					// Shows the document's current attachments, which are the candidates to keep
					// or remove as project files.
					this.ProjectContainer = objProperty.OpenChildrenObjectsContainer();
				}
				
				objProperty = this.DocumentObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag];
				if (objProperty != null && objProperty.Exists) {
					OID[] routes = objProperty.OIDs;
					
					// Select the properties we want to be cached on the children container
					OID[] preferredChildren = this.DocumentObject.Session.ObjectDataManager.GetChildren(routes,
					                                                                                    new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag },
					                                                                                    new Restrictions.TableRestrictionHelper(0,
					                                                                                                                    new Restrictions.PropertyRestrictionHelper(DM_DELO.ObjectCategoryOID, filter, DS.relopEQ.ConstVal),
					                                                                                                                    new Restrictions.ExistRestrictionHelper(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag),
					                                                                                                                    new Restrictions.PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag, this.DocumentObject.Session.ActAsUserOID, DS.relopEQ.ConstVal)).GetTableRestriction(),
					                                                                                    true, true);
					
					if (preferredChildren != null && preferredChildren.Length != 0) {
						// This will cache each rout point attachments container
						this.UserContainer = this.DocumentObject.Session.OpenMultiParentChildrenObjectsContainer(preferredChildren,
						                                                                                         new DS.TPropertyTag[] { MSG.PR_MESSAGE_ATTACHMENTS });
					}
				}
			}
		}
		
		/// <summary>
		/// Clearing Dialog makes a second call skip the unsubscribe and Shutdown steps. The
		/// containers are disposed in every case.
		/// </summary>
		public void Dispose() {
			if (this.Dialog != null) {
				this.Dialog.Form.Shown -= new EventHandler(this.Form_Shown);
				this.Dialog.Form.Closing -= new System.ComponentModel.CancelEventHandler(this.Form_Closing);
				this.Dialog.Shutdown();
				this.Dialog = null;
			}
			Disposable.TryDisposeAndClear(ref this._ProjectContainer);
			Disposable.TryDisposeAndClear(ref this._UserContainer);
		}
	}
}
