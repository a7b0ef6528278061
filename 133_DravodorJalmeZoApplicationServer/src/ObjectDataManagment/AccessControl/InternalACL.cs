using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using System.Reflection;
using Dravodor.FUIS.Localization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	/// <summary>
	/// Contient les droits d'accč  la fois pour un objet (parent/enfant/supression des proriétés), soit pour un acteur (utilisateur ou groupe),
	/// soit pour la collection complčte. Penser convertir l'objet en ACL (dataStructure) avant tout transfert avec le client.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, Feature = "renaming")]
	class InternalACL
	{
		#region Variables de l'objet

		/// <summary>
		/// Structure contenant les droits d'un acteur.
		/// </summary>
		public ACL ACL = new ACL();

		/// <summary>
		/// Indique si l'objet auquel ces droits s'appliquent n'existe pas (ObjectNotExist).
		/// </summary>
		[NonSerialized]
		bool _ObjectNotExists = false;

		/// <summary>
		/// Lazily built from ACL.AllowedPropertyTagsForChildCreation by the matching property; null
		/// means not built yet. Not serialized, so it is rebuilt after deserialization.
		/// </summary>
		[NonSerialized]
		Dictionary<DS.TPropertyTag, object> _AllowedPropertyTagsForChildCreation;

		[NonSerialized]
		Dictionary<DS.TPropertyTag, object> _DeniedPropertyTagsForChildCreation;

		[NonSerialized]
		Dictionary<DS.TPropertyTag, object> _AllowedPropertyTagsForChildDeletion;

		[NonSerialized]
		Dictionary<DS.TPropertyTag, object> _DeniedPropertyTagsForChildDeletion;
		#endregion
		#region Propriétés de l'objet

		/// <summary>
		/// Spécifie si l'objet auquel ces droits s'appliquent existe.
		/// </summary>
		public bool ObjectNotExists
		{
			get { return _ObjectNotExists; }
		}


		#endregion

		#region Méthodes publiques

		/// <summary>
		/// Crée un objet ACLContainer depuis une structure ACL.
		/// </summary>
		/// <param name="denyInfoSimple">Structure ACL permettant de créer l'objt ACLContainer.</param>
		public InternalACL(ACL denyInfoSimple)
		{
			// The ACL is assigned as given, so the caching dictionaries start null and are built
			// on first access.
			this.ACL = denyInfoSimple;
		}

		public InternalACL(InternalACL other)
		{
			this._ObjectNotExists = other._ObjectNotExists;

			// ACL is assigned, not cloned, so its tag arrays are shared with other until one side
			// replaces them; the cached dictionaries are copied so each instance can rebuild its
			// own.
			this.ACL = other.ACL;
			if (other._AllowedPropertyTagsForChildCreation != null)
			{
				this._AllowedPropertyTagsForChildCreation = new Dictionary<DS.TPropertyTag, object>(other._AllowedPropertyTagsForChildCreation, Converters.PropertyTag.EqualityComparer.Instance);
			}
			if (other._AllowedPropertyTagsForChildDeletion != null)
			{
				this._AllowedPropertyTagsForChildDeletion = new Dictionary<DS.TPropertyTag, object>(other._AllowedPropertyTagsForChildDeletion, Converters.PropertyTag.EqualityComparer.Instance);
			}
			if (other._DeniedPropertyTagsForChildDeletion != null)
			{
				this._DeniedPropertyTagsForChildDeletion = new Dictionary<DS.TPropertyTag, object>(other._DeniedPropertyTagsForChildDeletion, Converters.PropertyTag.EqualityComparer.Instance);
			}

			if (other._DeniedPropertyTagsForChildCreation != null)
			{
				this._DeniedPropertyTagsForChildCreation = new Dictionary<DS.TPropertyTag, object>(other._DeniedPropertyTagsForChildCreation, Converters.PropertyTag.EqualityComparer.Instance);
			}
		}

		/// <summary>
		/// Crée un objet ACLInformation convenablement initailisé. Ajouter les droits dans le champ Infos par la suite.
		/// Appelle DenyAll.
		/// </summary>
		public InternalACL()
		{
			// A new instance starts with every right denied, so a missing grant can never read as
			// allowed; the tag arrays stay as ACL's default leaves them.
			this.DenyAll();
		}

		/// <summary>
		/// Crée un objet ACLInformation convenablement initailisé. Ajouter les droits dans le champ Infos par la suite.
		/// Appelle DenyAll.
		/// </summary>
		/// <param name="objectNotExists">Indique si l'objet auquel ces droits s'appliquent existes.</param>
		public InternalACL(bool objectNotExists)
		{
			this._ObjectNotExists = objectNotExists;
			this.DenyAll();
		}

		/// <summary>
		/// Lazily builds a set (values unused) from ACL.DeniedPropertyTagsForChildDeletion; a null
		/// array gives an empty set. Duplicates collapse because the indexer overwrites. Call
		/// InvalidateCache after replacing the ACL arrays or this stays stale.
		/// </summary>
		internal Dictionary<DS.TPropertyTag, object> DeniedPropertyTagsForChildDeletion
		{
			get
			{
				if (this._DeniedPropertyTagsForChildDeletion != null) return _DeniedPropertyTagsForChildDeletion;
				this._DeniedPropertyTagsForChildDeletion = new Dictionary<DS.TPropertyTag, object>(Converters.PropertyTag.EqualityComparer.Instance);
				if (this.ACL.DeniedPropertyTagsForChildDeletion != null)
				{
					for (int i = 0; i < this.ACL.DeniedPropertyTagsForChildDeletion.Length; i++)
					{
						this._DeniedPropertyTagsForChildDeletion[this.ACL.DeniedPropertyTagsForChildDeletion[i]] = null;
					}
				}
				return this._DeniedPropertyTagsForChildDeletion;
			}
		}

		internal Dictionary<DS.TPropertyTag, object> DeniedPropertyTagsForChildCreation
		{
			get
			{
				if (this._DeniedPropertyTagsForChildCreation != null) return _DeniedPropertyTagsForChildCreation;
				this._DeniedPropertyTagsForChildCreation = new Dictionary<DS.TPropertyTag, object>(Converters.PropertyTag.EqualityComparer.Instance);
				if (this.ACL.DeniedPropertyTagsForChildCreation != null)
				{
					for (int i = 0; i < this.ACL.DeniedPropertyTagsForChildCreation.Length; i++)
					{
						this._DeniedPropertyTagsForChildCreation[this.ACL.DeniedPropertyTagsForChildCreation[i]] = null;
					}
				}
				return this._DeniedPropertyTagsForChildCreation;
			}
		}

		/// <summary>
		/// Deny wins per tag: a tag listed in both the allowed and denied arrays is left out of
		/// this set. Reading DeniedPropertyTagsForChildDeletion here may build that cache first.
		/// </summary>
		internal Dictionary<DS.TPropertyTag, object> AllowedPropertyTagsForChildDeletion
		{
			get
			{
				if (this._AllowedPropertyTagsForChildDeletion != null) return _AllowedPropertyTagsForChildDeletion;
				this._AllowedPropertyTagsForChildDeletion = new Dictionary<DS.TPropertyTag, object>(Converters.PropertyTag.EqualityComparer.Instance);
				if (this.ACL.AllowedPropertyTagsForChildDeletion != null)
				{
					for (int i = 0; i < this.ACL.AllowedPropertyTagsForChildDeletion.Length; i++)
					{
						if (this.DeniedPropertyTagsForChildDeletion.ContainsKey(this.ACL.AllowedPropertyTagsForChildDeletion[i])) continue;
						this._AllowedPropertyTagsForChildDeletion[this.ACL.AllowedPropertyTagsForChildDeletion[i]] = null;
					}
				}
				return this._AllowedPropertyTagsForChildDeletion;
			}
		}

		/// <summary>
		/// Deny wins per tag: a tag listed in both arrays is dropped here, so CanCreateChild in
		/// Unspecified mode returns false for it.
		/// </summary>
		internal Dictionary<DS.TPropertyTag, object> AllowedPropertyTagsForChildCreation
		{
			get
			{
				if (this._AllowedPropertyTagsForChildCreation != null) return _AllowedPropertyTagsForChildCreation;
				this._AllowedPropertyTagsForChildCreation = new Dictionary<DS.TPropertyTag, object>(Converters.PropertyTag.EqualityComparer.Instance);
				if (this.ACL.AllowedPropertyTagsForChildCreation != null)
				{
					for (int i = 0; i < this.ACL.AllowedPropertyTagsForChildCreation.Length; i++)
					{
						if (this.DeniedPropertyTagsForChildCreation.ContainsKey(this.ACL.AllowedPropertyTagsForChildCreation[i])) continue;
						this._AllowedPropertyTagsForChildCreation[this.ACL.AllowedPropertyTagsForChildCreation[i]] = null;
					}
				}
				return this._AllowedPropertyTagsForChildCreation;
			}
		}

		/// <summary>
		/// Must run whenever the ACL tag arrays change; the four lazy dictionaries are only rebuilt
		/// when null.
		/// </summary>
		public void InvalidateCache()
		{
			this._DeniedPropertyTagsForChildDeletion =
			this._AllowedPropertyTagsForChildCreation =
			this._AllowedPropertyTagsForChildDeletion =
			this._DeniedPropertyTagsForChildCreation = null;
		}

		/// <summary>
		/// Annule tous les droits de la structure ACL proité en paramètre.
		/// Annule donc toutes les cacheLevels, même Unspecified (toutes les cacheLevels sont réelles)
		/// </summary>
		/// <param name="acl">Structure ACL à modifier.</param>
		public static void DenyAll(ref ACL acl)
		{
			// Only the eight rights are set; the tag arrays are untouched, unlike UnspecifyAll
			// which also clears them.
			acl.ModifyAccessRights = PermissionState.Denied;
			acl.ChangeOwner = PermissionState.Denied;
			acl.Delegate = PermissionState.Denied;
			acl.Delete = PermissionState.Denied;
			acl.Modify = PermissionState.Denied;
			acl.Read = PermissionState.Denied;
			acl.DeleteChildren = PermissionState.Denied;
			acl.CreateChildren = PermissionState.Denied;
		}

		/// <summary>
		/// Autorise tous les droits de la structure ACL proité en paramètre.
		/// Autorise donc toutes les cacheLevels, même Unspecified (toutes les cacheLevels sont réelles)
		/// </summary>
		/// <param name="acl">Structure ACL à modifier.</param>
		public static void AllowAll(ref ACL acl)
		{
			acl.ModifyAccessRights = PermissionState.Allowed;
			acl.ChangeOwner = PermissionState.Allowed;
			acl.Delegate = PermissionState.Allowed;
			acl.Delete = PermissionState.Allowed;
			acl.Modify = PermissionState.Allowed;
			acl.Read = PermissionState.Allowed;
			acl.DeleteChildren = PermissionState.Allowed;
			acl.CreateChildren = PermissionState.Allowed;
		}

		/// <summary>
		/// Rend Unspecifyes tous les droits de la structure ACL proité en paramètre.
		/// </summary>
		/// <param name="acl">Structure ACL à modifier.</param>
		public static void UnspecifyAll(ref ACL acl)
		{
			acl.ModifyAccessRights = PermissionState.Unspecified;
			acl.ChangeOwner = PermissionState.Unspecified;
			acl.Delegate = PermissionState.Unspecified;
			acl.Delete = PermissionState.Unspecified;
			acl.Modify = PermissionState.Unspecified;
			acl.Read = PermissionState.Unspecified;
			acl.DeleteChildren = PermissionState.Unspecified;
			acl.CreateChildren = PermissionState.Unspecified;
			// Null arrays mean no tag-level exceptions; the lazy properties then yield empty sets.
			acl.DeniedPropertyTagsForChildCreation = null;
			acl.DeniedPropertyTagsForChildDeletion = null;
			acl.AllowedPropertyTagsForChildCreation = null;
			acl.AllowedPropertyTagsForChildDeletion = null;
		}

		/// <summary>
		/// Annule tous les droits de cet objet ACLContainer.
		/// Annule donc toutes les cacheLevels, même Unspecified (toutes les cacheLevels sont réelles)
		/// </summary>
		public void DenyAll()
		{
			// The tag caches are not invalidated because DenyAll does not touch the tag arrays.
			DenyAll(ref ACL);
		}

		/// <summary>
		/// Rend Unspecifyes tous les droits de cet objet ACLContainer.
		/// </summary>
		public void UnspecifyAll()
		{
			this.InvalidateCache();
			UnspecifyAll(ref ACL);
		}

		/// <summary>
		/// Autorise tous les droits de cet objet ACLContainer.
		/// Autorise donc toutes les cacheLevels, même Unspecified (toutes les cacheLevels sont réelles)
		/// </summary>
		public void AllowAll()
		{
			AllowAll(ref ACL);
		}
		/// <summary>
		/// This procedure allows setting all AccessInfo's Access to True.
		/// </summary>
		public static void AllowAll(ref InternalACL info)
		{
			info.AllowAll();

		}
		/// <summary>
		/// This procedure allows setting all AccessInfo's Access to Unspecified.
		/// </summary>
		public static void UnspecifyAll(ref InternalACL info)
		{
			info.UnspecifyAll();
		}

		/// <summary>
		/// This procedure allows setting all AccessInfo's Access to False.
		/// </summary>
		public static void DenyAll(ref InternalACL info)
		{
			info.DenyAll();
		}
		/// <summary>
		/// Fait l'analyse de deux droits d'accčs (un explicite et un hérité) en cas d'ajout (ajout de droits explicites || droits hérités).
		/// Les données hérités seront Allowed s'il n'existe pas de droit explicite unspecified, cependant le deny sera prioritaire sur les allow.
		/// </summary>
		/// <param name="source">Droit d'accčs explicite.</param>
		/// <param name="destination">Droit d'accčs hérité.</param>
		/// <returns></returns>
		private PermissionState _AnalizeDenyInfoToAddExplicit(PermissionState source, PermissionState destination)
		{
			// Deny from either side wins; Allow results if at least one side allows and neither
			// denies. Example: (Allow, Unspecified) gives Allow, (Allow, Deny) gives Deny,
			// (Unspecified, Unspecified) stays Unspecified.
			if ((destination == PermissionState.Denied) || (source == PermissionState.Denied))
				return PermissionState.Denied;
			else if ((source == PermissionState.Unspecified) && (destination == PermissionState.Unspecified))
				return PermissionState.Unspecified;
			else
				return PermissionState.Allowed;

		}

		/// <summary>
		/// An explicit Allow or Deny always overrides the inherited value; only Unspecified falls
		/// back to it. Example: explicit Allow with inherited Deny gives Allow.
		/// </summary>
		private PermissionState _AnalizeDenyInfoToAddInheritance(PermissionState explicitInfo, PermissionState inheritedInfo)
		{
			if (explicitInfo != PermissionState.Unspecified) return explicitInfo;
			else return inheritedInfo;
		}
		/// <summary>
		/// Ajoute la composante other dans cette instance (globale + conteneurs => enfants + propriétés).
		/// Le deny sera prioritaire sur les allow.
		/// Modifie cette instance.
		/// </summary>
		/// <param name="other">Droits hérités à ajouter.</param>
		public void AddInherited(InternalACL other)
		{
			// globaux
			this.ACL.ModifyAccessRights = _AnalizeDenyInfoToAddInheritance(this.ACL.ModifyAccessRights, other.ACL.ModifyAccessRights);
			this.ACL.ChangeOwner = _AnalizeDenyInfoToAddInheritance(this.ACL.ChangeOwner, other.ACL.ChangeOwner);
			this.ACL.Delegate = _AnalizeDenyInfoToAddInheritance(this.ACL.Delegate, other.ACL.Delegate);
			this.ACL.Delete = _AnalizeDenyInfoToAddInheritance(this.ACL.Delete, other.ACL.Delete);
			this.ACL.Modify = _AnalizeDenyInfoToAddInheritance(this.ACL.Modify, other.ACL.Modify);
			this.ACL.Read = _AnalizeDenyInfoToAddInheritance(this.ACL.Read, other.ACL.Read);
			this.ACL.CreateChildren = _AnalizeDenyInfoToAddInheritance(this.ACL.CreateChildren, other.ACL.CreateChildren);
			this.ACL.DeleteChildren = _AnalizeDenyInfoToAddInheritance(this.ACL.DeleteChildren, other.ACL.DeleteChildren);

			// contenus
			this._MergeContainerTags(ref other);
		}

		/// <summary>
		/// Invalidates first because the merged arrays change what the lazy tag sets must contain.
		/// The same tag array union is used for both explicit and inherited additions.
		/// </summary>
		void _MergeContainerTags(ref InternalACL other)
		{
			this.InvalidateCache();
			Dravodor.TemplateLibrary.Arrays.Merge<DS.TPropertyTag>(ref this.ACL.DeniedPropertyTagsForChildCreation, other.ACL.DeniedPropertyTagsForChildCreation);
			Dravodor.TemplateLibrary.Arrays.Merge<DS.TPropertyTag>(ref this.ACL.DeniedPropertyTagsForChildDeletion, other.ACL.DeniedPropertyTagsForChildDeletion);
			Dravodor.TemplateLibrary.Arrays.Merge<DS.TPropertyTag>(ref this.ACL.AllowedPropertyTagsForChildCreation, other.ACL.AllowedPropertyTagsForChildCreation);
			Dravodor.TemplateLibrary.Arrays.Merge<DS.TPropertyTag>(ref this.ACL.AllowedPropertyTagsForChildDeletion, other.ACL.AllowedPropertyTagsForChildDeletion);
		}

		/// <summary>
		/// Ajoute la composante other dans cette instance (globale + conteneurs = > enfants + propriétés).
		/// Le deny sera prioritaire sur les allow.
		/// Modifie cette instance.
		/// </summary>
		/// <param name="other">Droits explicites à ajouter.</param>
		public void AddExplicit(InternalACL other)
		{
			// globaux
			this.ACL.ModifyAccessRights = _AnalizeDenyInfoToAddExplicit(this.ACL.ModifyAccessRights, other.ACL.ModifyAccessRights);
			this.ACL.ChangeOwner = _AnalizeDenyInfoToAddExplicit(this.ACL.ChangeOwner, other.ACL.ChangeOwner);
			this.ACL.Delegate = _AnalizeDenyInfoToAddExplicit(this.ACL.Delegate, other.ACL.Delegate);
			this.ACL.Delete = _AnalizeDenyInfoToAddExplicit(this.ACL.Delete, other.ACL.Delete);
			this.ACL.Modify = _AnalizeDenyInfoToAddExplicit(this.ACL.Modify, other.ACL.Modify);
			this.ACL.Read = _AnalizeDenyInfoToAddExplicit(this.ACL.Read, other.ACL.Read);
			this.ACL.CreateChildren = _AnalizeDenyInfoToAddExplicit(this.ACL.CreateChildren, other.ACL.CreateChildren);
			this.ACL.DeleteChildren = _AnalizeDenyInfoToAddExplicit(this.ACL.DeleteChildren, other.ACL.DeleteChildren);

			// contenus
			this._MergeContainerTags(ref other);
		}

		/// <summary>
		/// Spécifie si le possesseur de ces droits peut changer l'owner de l'objet auquel ils s'appliquent.
		/// </summary>
		public bool CanChangeOwner
		{
			// Only an explicit Allow grants; Unspecified counts as no permission.
			get { return this.ACL.ChangeOwner == PermissionState.Allowed; }
		}

		/// <summary>
		/// Spécifie si le possesseur de ces droits peut mofiifer les listes d'accčs inérits et imposés de l'objet auquel ils s'appliquent.
		/// </summary>
		public bool CanModifyAccessRights
		{
			get { return this.ACL.ModifyAccessRights == PermissionState.Allowed; }
		}

		/// <summary>
		/// Spécifie si le possesseur de ces droits peut lire l'objet auquel ils s'appliquent.
		/// </summary>
		public bool CanRead
		{
			get { return this.ACL.Read == PermissionState.Allowed; }
		}

		/// <summary>
		/// Spécifie si le possesseur de ces droits peut effacer l'objet auquel ils s'appliquent.
		/// </summary>
		public bool CanDelete
		{
			get { return this.ACL.Delete == PermissionState.Allowed; }
		}

		/// <summary>
		/// Spécifie si le possesseur de ces droits peut modifier l'objet auquel ils s'appliquent.
		/// </summary>
		public bool CanModify
		{
			get { return this.ACL.Modify == PermissionState.Allowed; }
		}

		/// <summary>
		/// Returns null for a null or empty list, otherwise one flag per tag in the same order.
		/// Deny refuses all tags; Allow permits all but denied tags; Unspecified permits only tags
		/// explicitly allowed and not denied.
		/// </summary>
		public bool[] CanCreateChild(params DS.TPropertyTag[] containerTags)
		{
			if (containerTags == null || containerTags.Length == 0) return null;
			bool[] result = new bool[containerTags.Length];
			// A new bool array is all false, so returning it refuses every tag.
			if (this.ACL.CreateChildren == PermissionState.Denied) return result; // les trois sont initialisés ˆ false.
			if (this.ACL.CreateChildren == PermissionState.Allowed)
			{
				for (int i = 0; i < containerTags.Length; i++)
				{
					// s'il y a dedeny il renvoie false, sinon true
					result[i] = !(this.DeniedPropertyTagsForChildCreation.ContainsKey(containerTags[i]));
				}
			}
			else
			{
				for (int i = 0; i < containerTags.Length; i++)
				{
					// s'il y a explicite il renvoie true, sinon false
					result[i] = this.AllowedPropertyTagsForChildCreation.ContainsKey(containerTags[i]);
				}
			}
			return result;
		}

		/// <summary>
		/// Same rules as CanCreateChild, applied to DeleteChildren and the deletion tag sets.
		/// </summary>
		public bool[] CanDeleteChild(params DS.TPropertyTag[] containerTags)
		{
			if (containerTags == null || containerTags.Length == 0) return null;
			bool[] result = new bool[containerTags.Length];
			if (this.ACL.DeleteChildren == PermissionState.Denied) return result; // Les trois sont Initialisés ˆ false.
			if (this.ACL.DeleteChildren == PermissionState.Allowed)
			{
				for (int i = 0; i < containerTags.Length; i++)
				{
					// s'il y a dedeny il renvoie false, sinon true
					result[i] = !(this.DeniedPropertyTagsForChildDeletion.ContainsKey(containerTags[i]));
				}
			}
			else
			{
				for (int i = 0; i < containerTags.Length; i++)
				{
					// s'il y a explicite il renvoie true, sinon false
					result[i] = this.AllowedPropertyTagsForChildDeletion.ContainsKey(containerTags[i]);
				}
			}
			return result;
		}

		#endregion
	}
}
