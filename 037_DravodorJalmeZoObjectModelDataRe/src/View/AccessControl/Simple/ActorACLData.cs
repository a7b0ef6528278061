/*
 * Represents one actor's rights on a folder as flat flags and delete modes, and converts them to
 * and from the ACL permission model. ToACL turns the flags into permission states and tag lists
 * for child creation and deletion. FromACL reads an ACL back by combining those states with the
 * allowed and denied tags. Seven preset values, built in the static constructor, map one-to-one to
 * PermissionLevel through GetPermissionLevel and FromActorACLTemplate. Both of those rely on value
 * equality, which compares only the eight permission fields and ignores WithInherited and Dirty.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Simple {

	/// <summary>
	/// Detailed access rights for one actor.
	/// </summary>
	public struct ActorACLData {

		/// <summary>
		/// All permissions.
		/// </summary>
		public static readonly ActorACLData FullAccess;

		/// <summary>
		/// Like FullAccess, but cannot modify AccessRights.
		/// </summary>
		public static readonly ActorACLData PublishingEditor;

		/// <summary>
		/// Like PublishingEditor, but cannot publish.
		/// </summary>
		public static readonly ActorACLData Editor;

		/// <summary>
		/// Like PublishingEditor but without CanEditAll: it can create documents and folders and
		/// delete all of them, yet edit only its own content.
		/// </summary>
		public static readonly ActorACLData PublishingAuthor;

		/// <summary>
		/// Cannot view content of documents of other actors.
		/// </summary>
		public static readonly ActorACLData Author;

		/// <summary>
		/// Like Author, but cannot publish.
		/// </summary>
		public static readonly ActorACLData NonEditingAuthor;

		/// <summary>
		/// Can view, edit own content and delete own documents and folders, but cannot create
		/// anything; GetPermissionLevel maps it to PermissionLevel.Reviewer.
		/// </summary>
		public static readonly ActorACLData Read;

		/// <summary>
		/// Can view documents in this folder.
		/// </summary>
		public bool CanRead;

		/// <summary>
		/// Can create documents in this folder.
		/// </summary>
		public bool CanCreateDocuments;

		/// <summary>
		/// Can create new folders in this folder.
		/// </summary>
		public bool CanCreateFolders;

		/// <summary>
		/// Can edit own content of documents in this folder.
		/// </summary>
		public bool CanEditOwn;

		/// <summary>
		/// Can view and edit content of others documents in this folder.
		/// </summary>
		public bool CanEditAll;

		/// <summary>
		/// Can delete documents in this folder.
		/// </summary>
		public DeleteType DeleteDocumentsType;

		/// <summary>
		/// Can delete folders in this folder.
		/// </summary>
		public DeleteType DeleteFoldersType;

		/// <summary>
		/// Can change permissions.
		/// </summary>
		public bool Owner;

		/// <summary>
		/// Set by FromACL from its argument and true in every preset; ToACL does not read it, and
		/// Equals and GetHashCode ignore it.
		/// </summary>
		public bool WithInherited;

		/// <summary>
		/// False in every preset and in FromACL results; excluded from Equals and GetHashCode, so
		/// it never changes which preset a value matches.
		/// </summary>
		public bool Dirty;

		/// <summary>
		/// Fills the presets field by field, and any flag left unassigned stays false, so Editor
		/// lacks CanCreateFolders and only FullAccess has Owner. The seven presets differ pairwise
		/// under Equals, so at most one of them matches a given value. Since the type is a struct,
		/// callers get copies and cannot alter a preset through them.
		/// </summary>
		static ActorACLData() {

			Read.CanRead = true;
			Read.Dirty = false;
			Read.DeleteDocumentsType = DeleteType.Own;
			Read.DeleteFoldersType = DeleteType.Own;
			Read.CanEditOwn = true;
			Read.WithInherited = true;
	
			FullAccess.CanRead = true;
			FullAccess.CanCreateDocuments = true;
			FullAccess.CanCreateFolders = true;
			FullAccess.CanEditOwn = true;
			FullAccess.CanEditAll = true;
			FullAccess.DeleteDocumentsType = DeleteType.All;
			FullAccess.DeleteFoldersType = DeleteType.All;
			FullAccess.Owner = true;
			FullAccess.Dirty = false;
			FullAccess.WithInherited = true;
	
			PublishingEditor.CanRead = true;
			PublishingEditor.CanCreateDocuments = true;
			PublishingEditor.CanCreateFolders = true;
			PublishingEditor.CanEditOwn = true;
			PublishingEditor.CanEditAll = true;
			PublishingEditor.DeleteDocumentsType = DeleteType.All;
			PublishingEditor.DeleteFoldersType = DeleteType.All;
			PublishingEditor.Dirty = false;
			PublishingEditor.WithInherited = true;

			Editor.CanRead = true;
			Editor.CanCreateDocuments = true;
			Editor.CanEditOwn = true;
			Editor.CanEditAll = true;
			Editor.DeleteDocumentsType = DeleteType.All;
			Editor.DeleteFoldersType = DeleteType.All;
			Editor.Dirty = false;
			Editor.WithInherited = true;

			PublishingAuthor.CanRead = true;
			PublishingAuthor.CanCreateDocuments = true;
			PublishingAuthor.CanCreateFolders = true;
			PublishingAuthor.CanEditOwn = true;
			PublishingAuthor.DeleteDocumentsType = DeleteType.All;
			PublishingAuthor.DeleteFoldersType = DeleteType.All;
			PublishingAuthor.Dirty = false;
			PublishingAuthor.WithInherited = true;

			Author.CanRead = true;
			Author.CanCreateDocuments = true;
			Author.CanEditOwn = true;
			Author.DeleteDocumentsType = DeleteType.Own;
			Author.DeleteFoldersType = DeleteType.Own;
			Author.Dirty = false;
			Author.WithInherited = true;

			NonEditingAuthor.CanRead = true;
			NonEditingAuthor.CanCreateDocuments = true;
			NonEditingAuthor.CanEditOwn = true;
			NonEditingAuthor.DeleteDocumentsType = DeleteType.NotAllowed;
			NonEditingAuthor.DeleteFoldersType = DeleteType.NotAllowed;
			NonEditingAuthor.Dirty = false;
			NonEditingAuthor.WithInherited = true;

		}

		/// <summary>
		/// Creates new object from data.
		/// </summary>
		public ACL ToACL() {
			// Builds a new ACL; it sets Read, Modify, ModifyAccessRights and Delete, plus the
			// creation and deletion tag arrays, but never CreateChildren or DeleteChildren.
			ACL acl = new ACL();

			if (CanRead) {
				acl.Read = PermissionState.Allowed;
			} else {
				acl.Read = PermissionState.Denied;
			}
            
			// Both edit flags false gives Unspecified, CanEditAll gives Allowed whatever
			// CanEditOwn is, and CanEditOwn alone gives Denied; for example Author (own only)
			// becomes Denied.
			if (!CanEditOwn && !CanEditAll) {
				acl.Modify = PermissionState.Unspecified;
			} else if (CanEditAll) {
				acl.Modify = PermissionState.Allowed;
			} else {
				acl.Modify = PermissionState.Denied;
			}

			if (Owner) {
				acl.ModifyAccessRights = PermissionState.Allowed;
			} else {
				acl.ModifyAccessRights = PermissionState.Denied;
			}

			// Creating documents allows two tags, the folder's Documents tag and the document's
			// AttachedFiles tag; FromACL later looks only at the folder's Documents and Folders
			// tags.
			List<TPropertyTag > allowedCreatePropertyTags = new List<TPropertyTag>();

			if (CanCreateDocuments) {
				allowedCreatePropertyTags.Add(Folder.Attributes.Documents.Tag);
				allowedCreatePropertyTags.Add(Document.Attributes.AttachedFiles.Tag);
			}
			if (CanCreateFolders) {
				allowedCreatePropertyTags.Add(Folder.Attributes.Folders.Tag);
			}

			// An empty list leaves the ACL property unassigned rather than setting an empty array;
			// the same holds for both deletion arrays below.
			if (allowedCreatePropertyTags.Count != 0) {
				acl.AllowedPropertyTagsForChildCreation = allowedCreatePropertyTags.ToArray();
			}

			List<TPropertyTag> allowedDeletePropertyTags = new List<TPropertyTag>();
			List<TPropertyTag> deniedDeletePropertyTags = new List<TPropertyTag>();

			// DeleteType.Own adds no tag to either list. Either type being All sets acl.Delete to
			// Allowed, so NotAllowed documents with All folders still gives Delete Allowed,
			// Folders in the allowed list and Documents in the denied list.
			switch (DeleteDocumentsType) {
				case DeleteType.NotAllowed:
					deniedDeletePropertyTags.Add(Folder.Attributes.Documents.Tag);
					break;
				case DeleteType.All:
					acl.Delete = PermissionState.Allowed;
					allowedDeletePropertyTags.Add(Folder.Attributes.Documents.Tag);
					break;
			}

			switch (DeleteFoldersType) {
				case DeleteType.NotAllowed:
					deniedDeletePropertyTags.Add(Folder.Attributes.Folders.Tag);
					break;
				case DeleteType.All:
					acl.Delete = PermissionState.Allowed;
					allowedDeletePropertyTags.Add(Folder.Attributes.Folders.Tag);
					break;
			}

			if (allowedDeletePropertyTags.Count != 0) {
				acl.AllowedPropertyTagsForChildDeletion = allowedDeletePropertyTags.ToArray();
			}

			if (deniedDeletePropertyTags.Count != 0) {
				acl.DeniedPropertyTagsForChildDeletion = deniedDeletePropertyTags.ToArray();
			}

			return acl;
		}

		/// <summary>
		/// Creates new object from ACL.
		/// </summary>
		public static ActorACLData FromACL(ACL acl, bool withInherited) {
			
			// Only Allowed counts as granted, so both Denied and Unspecified give false for read,
			// owner and full delete.
			bool visible = (acl.Read == PermissionState.Allowed);
			bool owner = (acl.ModifyAccessRights == PermissionState.Allowed);
			bool fullDeleteAccess = (acl.Delete == PermissionState.Allowed);

			// Each tag array is loaded into a dictionary keyed with PropertyTag.EqualityComparer
			// so the membership checks match tags by that comparer; a null array leaves the
			// dictionary empty and every check false.
			Dictionary<TPropertyTag, object > allowedCreateTags =
				new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
			if (acl.AllowedPropertyTagsForChildCreation != null) {
				Sets.FillDictionary(allowedCreateTags, acl.AllowedPropertyTagsForChildCreation);
			}
			bool canCreateDocuments = allowedCreateTags.ContainsKey(Folder.Attributes.Documents.Tag);
			bool canCreateFolders = allowedCreateTags.ContainsKey(Folder.Attributes.Folders.Tag);

			Dictionary<TPropertyTag, object> deniedCreateTags = 
				new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
			if (acl.DeniedPropertyTagsForChildCreation != null) {
				Sets.FillDictionary(deniedCreateTags, acl.DeniedPropertyTagsForChildCreation);
			}
			bool cannotCreateDocuments = deniedCreateTags.ContainsKey(Folder.Attributes.Documents.Tag);
			bool cannotCreateFolders = deniedCreateTags.ContainsKey(Folder.Attributes.Folders.Tag);
			
			Dictionary<TPropertyTag, object> allowedDeleteTags = 
				new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
			if (acl.AllowedPropertyTagsForChildDeletion != null) {
				Sets.FillDictionary(allowedDeleteTags, acl.AllowedPropertyTagsForChildDeletion);
			}
			bool canDeleteDocuments = allowedDeleteTags.ContainsKey(Folder.Attributes.Documents.Tag);
			bool canDeleteFolders = allowedDeleteTags.ContainsKey(Folder.Attributes.Folders.Tag);

			Dictionary<TPropertyTag, object> deniedDeleteTags = 
				new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
			if (acl.DeniedPropertyTagsForChildDeletion != null) {
				Sets.FillDictionary(deniedDeleteTags, acl.DeniedPropertyTagsForChildDeletion);
			}
			bool cannotDeleteDocuments = deniedDeleteTags.ContainsKey(Folder.Attributes.Documents.Tag);
			bool cannotDeleteFolders = deniedDeleteTags.ContainsKey(Folder.Attributes.Folders.Tag);

			ActorACLData returnValue = new ActorACLData();

			returnValue.WithInherited = withInherited;
			returnValue.CanRead = visible;
			returnValue.Owner = owner;

			// Inverts ToACL's Modify mapping, but Allowed always yields both flags true, so a
			// value with CanEditAll set and CanEditOwn clear returns with CanEditOwn set.
			switch (acl.Modify) {
				case PermissionState.Denied:
					returnValue.CanEditOwn = true;
					returnValue.CanEditAll = false;
					break;
				case PermissionState.Allowed:
					returnValue.CanEditOwn = true;
					returnValue.CanEditAll = true;
					break;
				case PermissionState.Unspecified:
					returnValue.CanEditOwn = false;
					returnValue.CanEditAll = false;
					break;
			}

			// With CreateChildren Denied only explicitly allowed tags grant creation; with Allowed
			// everything is granted except explicitly denied tags; Unspecified or any other state
			// grants nothing.
			switch (acl.CreateChildren) {
				case PermissionState.Denied:
					returnValue.CanCreateFolders = canCreateFolders;
					returnValue.CanCreateDocuments = canCreateDocuments;
					break;
				case PermissionState.Allowed:
					returnValue.CanCreateFolders = !cannotCreateFolders;
					returnValue.CanCreateDocuments = !cannotCreateDocuments;
					break;
				case PermissionState.Unspecified:
				default:
					returnValue.CanCreateFolders = false;
					returnValue.CanCreateDocuments = false;
					break;
			}

			// Under Denied each kind defaults to Own, becomes All only if its tag is allowed and
			// acl.Delete is Allowed, and a denied tag overrides both. For example, Delete Allowed,
			// allowed {Documents} and denied {Folders} give documents All and folders NotAllowed.
			switch (acl.DeleteChildren) {
				case PermissionState.Denied:
					returnValue.DeleteDocumentsType = DeleteType.Own;
					if (canDeleteDocuments & fullDeleteAccess) {
						returnValue.DeleteDocumentsType = DeleteType.All;
					}
					if (cannotDeleteDocuments) {
						returnValue.DeleteDocumentsType = DeleteType.NotAllowed;
					}

					returnValue.DeleteFoldersType = DeleteType.Own;
					if (canDeleteFolders & fullDeleteAccess) {
						returnValue.DeleteFoldersType = DeleteType.All;
					}
					if (cannotDeleteFolders) {
						returnValue.DeleteFoldersType = DeleteType.NotAllowed;
					}

					break;
				case PermissionState.Allowed:
					returnValue.DeleteDocumentsType = DeleteType.All;
					if (cannotDeleteDocuments) {
						returnValue.DeleteDocumentsType = DeleteType.NotAllowed;
					}

					returnValue.DeleteFoldersType = DeleteType.All;
					if (cannotDeleteFolders) {
						returnValue.DeleteFoldersType = DeleteType.NotAllowed;
					}

					break;
				case PermissionState.Unspecified:
				default:
					returnValue.DeleteDocumentsType = DeleteType.NotAllowed;
					returnValue.DeleteFoldersType = DeleteType.NotAllowed;
					break;
			}

		    // The result starts clean even though every field was just assigned.
		    returnValue.Dirty = false;
		    return returnValue;
		}

		/// <summary>
		/// Boxed values of another type, or null, are unequal; otherwise it defers to the typed
		/// Equals.
		/// </summary>
		public override bool Equals(Object obj) {
			return (obj is ActorACLData) && Equals((ActorACLData)obj);
		}

		/// <summary>
		/// XORs the two delete-type hashes with a distinct constant for each set flag; like Equals
		/// it skips WithInherited and Dirty, so equal values hash equally.
		/// </summary>
		public override int GetHashCode() {
			int returnValue = DeleteDocumentsType.GetHashCode() ^
					DeleteFoldersType.GetHashCode();
			if (CanRead) {
				returnValue ^= 100;
			}
			if (CanCreateDocuments) {
				returnValue ^= 1000;
			}
			if (CanEditOwn) {
				returnValue ^= 10000;
			}
			if (CanCreateFolders) {
				returnValue ^= 100000;
			}
			if (CanEditAll) {
				returnValue ^= 1000000;
			}
			if (Owner) {
				returnValue ^= 10000000;
			}
			return returnValue;
		}

		/// <summary>
		/// Compares the eight permission fields only, so values differing just in WithInherited or
		/// Dirty count as equal.
		/// </summary>
		public bool Equals(ActorACLData other) {

			if (other == null) {
				return false;
			}

			return
				CanRead == other.CanRead &&
				CanCreateDocuments == other.CanCreateDocuments &&
				CanCreateFolders == other.CanCreateFolders &&
				CanEditOwn == other.CanEditOwn &&
				CanEditAll == other.CanEditAll &&
				DeleteDocumentsType == other.DeleteDocumentsType &&
				DeleteFoldersType == other.DeleteFoldersType &&
				Owner == other.Owner;
		}

		public static bool operator !=(ActorACLData a, ActorACLData b) {
			return !(a == b);
		}

		/// <summary>
		/// Delegates to Equals, so == and != follow the same eight-field comparison.
		/// </summary>
		public static bool operator ==(ActorACLData a, ActorACLData b) {
			if (a == null) {
				if (b == null) {
					return true;
				} else {
					return false;
				}
			}

			return a.Equals(b);
		}

		/// <summary>
		/// Checks each preset in turn with ==; any combination matching none of them, such as
		/// Editor plus Owner, yields PermissionLevel.Custom.
		/// </summary>
		public static PermissionLevel GetPermissionLevel(ActorACLData actorACLData) {
			if (Read == actorACLData) {
				return PermissionLevel.Reviewer;
			} else if (PublishingEditor == actorACLData) {
				return PermissionLevel.PublishingEditor;
			} else if (Editor == actorACLData) {
				return PermissionLevel.Editor;
			} else if (PublishingAuthor == actorACLData) {
				return PermissionLevel.PublishingAuthor;
			} else if (Author == actorACLData) {
				return PermissionLevel.Author;
			} else if (NonEditingAuthor == actorACLData) {
				return PermissionLevel.NonEditingAuthor;
			} else if (FullAccess == actorACLData) {
				return PermissionLevel.FullAccess;
			} else {
				return PermissionLevel.Custom;
			}
		}

		/// <summary>
		/// Returns a copy of the preset; Custom or any unlisted level falls back to Read, so
		/// GetPermissionLevel on the result gives Reviewer rather than Custom.
		/// </summary>
		public static ActorACLData FromActorACLTemplate(PermissionLevel permissionLevel) {
			switch (permissionLevel) {
				case PermissionLevel.Reviewer: return Read;
				case PermissionLevel.FullAccess: return FullAccess;
				case PermissionLevel.PublishingEditor: return PublishingEditor;
				case PermissionLevel.Editor: return Editor;
				case PermissionLevel.PublishingAuthor: return PublishingAuthor;
				case PermissionLevel.Author: return Author;
				case PermissionLevel.NonEditingAuthor: return NonEditingAuthor;
				default: return Read;
			}
		}
	}
}
