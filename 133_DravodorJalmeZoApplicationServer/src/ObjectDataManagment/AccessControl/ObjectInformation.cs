/*
 * Wraps an object's ObjectACLs with a not-exists flag and computes the rights a given user
 * actually has on that object. Constructors set the inheritance flag, owner and parent, and seed
 * default explicit group entries when the flag is not Set. They may then load the inherited list
 * from a supplied list or from the parent's stored ACL data through a connection.
 * GetUserCompiledACLInformation merges the user's effective entry with the user's groups' entries,
 * then lets the user's explicit entry override the result.
 */
using System;
using System.Collections.Generic;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	class ObjectInformation
	{
		public bool ObjectNotExists = false;
		/// <summary>
		/// These three properties forward to ACLs, so they follow whichever ObjectACLs instance the
		/// field holds, including one swapped in by Clone.
		/// </summary>
		public InheritanceModificationFlags InheritACL
		{
			get { return this.ACLs.InheritACL; }
			set { this.ACLs.InheritACL = value; }
		}
		public DS.OID OwnerOID
		{
			get { return this.ACLs.OwnerOID; }
			set { this.ACLs.OwnerOID = value; }
		}
		public DS.OID ParentOID
		{
			get { return this.ACLs.ParentOID; }
			set { this.ACLs.ParentOID = value; }
		}
		public ObjectACLs ACLs = new ObjectACLs();

		public ObjectInformation()
		{
		}
		/// <summary>
		/// if InheritACL != Set (or more then SetDefault() will be better )
		/// </summary>
		public ObjectInformation(InheritanceModificationFlags inheritACL, DS.OID ownerOID, DS.OID parentOID)
		{
			this.InheritACL = inheritACL;
			this.OwnerOID = ownerOID;
			this.ParentOID = parentOID;
			// With the default Set flag no explicit defaults are added; any other flag seeds
			// the administrators and read-only entries.
			if (inheritACL != InheritanceModificationFlags.Set)
			{
				this.SetDefault();
			}
		}

		public ObjectInformation(InheritanceModificationFlags inheritACL, DS.OID ownerOID, DS.OID parentOID, ActorsACLs parentACLInfo)
			: this(inheritACL, ownerOID, parentOID)
		{
			// This check runs after the chained constructor, so the flag, owner, parent and any
			// defaults are already set by then.
			if (parentACLInfo == null) throw new ArgumentNullException("parentACLInfo");
			this.ACLs.InheritedActorsACLs = parentACLInfo;
		}

		public ObjectInformation(InheritanceModificationFlags inheritACL, DS.OID ownerOID, DS.OID parentOID, IConnection connection)
			: this(inheritACL, ownerOID, parentOID)
		{
			// With a null connection the inherited list stays the empty one created by ObjectACLs.
			if (connection != null)
			{
				byte[][] data = connection.GetACLInfos(new DS.OID[] { parentOID });
				foreach (byte[] buffer in data)
				{
					// A null buffer is logged and ends the constructor, leaving the inherited list
					// empty unless an earlier buffer set it.
					if (buffer == null)
					{
						Trace.WriteLine(
							string.Format("AccessControl.ObjectInformation - connection.GetACLInfos returns null for object {0}",
							OID.ToString(parentOID)), "Error");
						return; // old FD see 3598
					}
					ObjectACLs ACLs = ObjectACLsSerializationFactory.Deserialize(buffer);
					// The parent's effective list, its explicit plus its own inherited entries,
					// becomes this object's inherited list; if several buffers come back, the last
					// one wins.
					this.ACLs.InheritedActorsACLs = ACLs.EffectiveACLs;
				}
			}
		}

		/// <summary>
		/// Adds the object ACL's to the user property list 
		/// </summary>
		/// <param name="properties"></param>
		public void AddToUserPropertyList(List<UserProperty> properties)
		{
			// Owner and parent must differ from the default user OID, otherwise a JalmeZoException
			// is thrown before anything is added.
			if (OID.Equals(this.OwnerOID, UserPropertyTag.DefaultUserOID)) throw new JalmeZoException(Resource.OwnerNeedToBePointed);
			if (OID.Equals(this.ParentOID, UserPropertyTag.DefaultUserOID)) throw new JalmeZoException(Resource.ParentNeedToBePointed);
			// Only the flag as its integer value, the owner OID and the parent OID are appended,
			// in that order; the actor lists are not included.
			properties.Add(UserPropertyBuilder.Create(Convert.ToInt32(this.InheritACL), global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.InheritACLFromParent));
			properties.Add(UserPropertyBuilder.Create(this.OwnerOID, global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID));
			properties.Add(UserPropertyBuilder.Create(this.ParentOID, global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID));
		}

		/// <summary>
		/// Converts objects's ACLS to User Property list
		/// </summary>
		/// <returns></returns>
		public List<UserProperty> ToUserProperty()
		{
			List<UserProperty> properties = new List<UserProperty>();
			this.AddToUserPropertyList(properties);
			return properties;
		}

		/// <summary>
		/// Default ACL configuration
		/// </summary>
		public void SetDefault()
		{
			// Administrators get every right Allowed; the actors-dictionary group gets every right
			// Unspecified except Read, which is Allowed.
			InternalACL ai = new InternalACL();
			ai.AllowAll();
			this.ACLs.ExplicitActorsACLs.GroupACLs.Add(Objects.AdministratorsGroupOID, ai);
			ai = new InternalACL();
			// UnspecifyAll also sets the four property-tag arrays to null.
			ai.UnspecifyAll();
			ai.ACL.Read = PermissionState.Allowed;
			this.ACLs.ExplicitActorsACLs.GroupACLs.Add(Objects.ActorsDictionaryOID, ai);
		}

		internal ObjectInformation Clone()
		{
			// The chained constructor may add defaults to a fresh ObjectACLs, but the initializer
			// then replaces ACLs with a clone of this one, so only this object's lists carry over.
			return new ObjectInformation(this.InheritACL, this.OwnerOID, this.ParentOID)
			{
				ObjectNotExists = this.ObjectNotExists,
				ACLs = this.ACLs.Clone()
			};
		}

		internal InternalACL GetUserCompiledACLInformation(DS.OID userOID, DS.OID objectOID, IAssistant assistant)
		{
			// For a non-empty object OID flagged as missing, an all-Denied ACL marked as not
			// existing is returned at once.
			if (!DS.OIDExtensions.IsEmpty(objectOID) && this.ObjectNotExists) return new InternalACL(true);

			var acls = this.ACLs;

			InternalACL explicitAcl;

			// The explicit user entry is kept apart so it can override the merged result at the
			// end; it stays null when the user has none.
			acls.ExplicitActorsACLs.UserACLs.TryGetValue(userOID, out explicitAcl);

			var effectiveAcls = acls.EffectiveACLs;
			InternalACL result;
			// The user's effective entry, if any, is the starting point for the group merge.
			effectiveAcls.UserACLs.TryGetValue(userOID, out result);

			DS.OID[] groups = assistant.ActorsAssistant.GetUserGroups(userOID);
			if (groups != null)
			{
				foreach (DS.OID oid in groups)
				{
					InternalACL cur;
					// Groups merge through AddExplicit. A Denied on either side wins, and the
					// result is Allowed when neither side is Denied and one is Allowed. Example:
					// Read Unspecified, then group A Allowed gives Allowed, then group B Denied
					// gives Denied.
					effectiveAcls.GroupACLs.TryGetValue(oid, out cur);
					if (result == null)
					{
						result = cur;
					}
					else if (cur != null)
					{
						result.AddExplicit(cur);
					}
				}
			}

			// With no user or group entry at all, the default constructor yields every right
			// Denied.
			if (result == null) result = new InternalACL();

			// ptags
			if (explicitAcl != null)
			{
				if (explicitAcl.ACL.AllowedPropertyTagsForChildCreation != null) result.ACL.AllowedPropertyTagsForChildCreation = explicitAcl.ACL.AllowedPropertyTagsForChildCreation;
				if (explicitAcl.ACL.AllowedPropertyTagsForChildDeletion != null) result.ACL.AllowedPropertyTagsForChildDeletion = explicitAcl.ACL.AllowedPropertyTagsForChildDeletion;
				if (explicitAcl.ACL.ChangeOwner != PermissionState.Unspecified) result.ACL.ChangeOwner = explicitAcl.ACL.ChangeOwner;
				if (explicitAcl.ACL.CreateChildren != PermissionState.Unspecified) result.ACL.CreateChildren = explicitAcl.ACL.CreateChildren;
				if (explicitAcl.ACL.Delegate != PermissionState.Unspecified) result.ACL.Delegate = explicitAcl.ACL.Delegate;
				if (explicitAcl.ACL.Delete != PermissionState.Unspecified) result.ACL.Delete = explicitAcl.ACL.Delete;
				if (explicitAcl.ACL.DeleteChildren != PermissionState.Unspecified) result.ACL.DeleteChildren = explicitAcl.ACL.DeleteChildren;
				if (explicitAcl.ACL.Modify != PermissionState.Unspecified) result.ACL.Modify = explicitAcl.ACL.Modify;
				if (explicitAcl.ACL.ModifyAccessRights != PermissionState.Unspecified) result.ACL.ModifyAccessRights = explicitAcl.ACL.ModifyAccessRights;
				if (explicitAcl.ACL.Read != PermissionState.Unspecified) result.ACL.Read = explicitAcl.ACL.Read;
				if (explicitAcl.ACL.DeniedPropertyTagsForChildCreation != null) result.ACL.DeniedPropertyTagsForChildCreation = explicitAcl.ACL.DeniedPropertyTagsForChildCreation;
				if (explicitAcl.ACL.DeniedPropertyTagsForChildDeletion != null) result.ACL.DeniedPropertyTagsForChildDeletion = explicitAcl.ACL.DeniedPropertyTagsForChildDeletion;
			}

			return result;
		}
	}
}
