/*
 * Keeps fixed, process-wide sets of property tags and object OIDs that control client access: tags
 * that may not be read, tags that may not be written, objects that may not be modified, and weak
 * container tags. The static constructor fills all four sets once and no other member writes to
 * them, so every query method only reads shared state. The copy helpers split the write-denied
 * tags by tag Type into a simple group and a container group, each merged with the caller's own
 * exclusions. The validation methods either overwrite denied tags in place or throw AccessDenied
 * at the first one found.
 */
using System;
using System.Collections.Generic;
using Dravodor.TemplateLibrary;
using Jil = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

namespace Dravodor.JalmeZo.ApplicationServer
{
    class Validator
    {
        /// <summary>
        /// Each dictionary serves as a set: only the keys matter and every value is null. Lookups
        /// go through the tag or OID equality comparer passed at construction rather than the
        /// default one.
        /// </summary>
        static Dictionary<DS.TPropertyTag, object> _WeakContainerPropertyTags;
        static Dictionary<DS.TPropertyTag, object> _DenyToWritePropertyTags;
        static Dictionary<DS.TPropertyTag, object> _DenyToReadPropertyTags;
        static Dictionary<DS.OID, object> _DenyToModifyObjectOIDs;

        /// <summary>
        /// Built from a raw integer through Jil.FromInt32 instead of being taken from a schema
        /// class; its only use here is in the write-denied set, next to the object size tags.
        /// </summary>
        internal static readonly DS.TPropertyTag HiddenObjectSizeTag;

        static Validator()
        {
            _WeakContainerPropertyTags = new Dictionary<DS.TPropertyTag, object>(Jil.EqualityComparer.Instance);
            _DenyToWritePropertyTags = new Dictionary<DS.TPropertyTag, object>(Jil.EqualityComparer.Instance);
            _DenyToReadPropertyTags = new Dictionary<DS.TPropertyTag, object>(Jil.EqualityComparer.Instance);
            _DenyToModifyObjectOIDs = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);

            HiddenObjectSizeTag = Jil.FromInt32(236978196);

            // ACLInfo is denied for reading here and again for writing below, so a client can
            // neither see nor change it.
            _DenyToReadPropertyTags[ObjectDataManagment.AccessControl.Schema.PropertyTags.ACLInfo] = null;
            _DenyToReadPropertyTags[AccessControl.Schema.PropertyTags.UserPassword] = null;
            _DenyToReadPropertyTags[AccessControl.Schema.PropertyTags.UserPasswordBinary] = null;
            _DenyToReadPropertyTags[AccessControl.Schema.PropertyTags.RSAKey] = null;

            _DenyToWritePropertyTags[ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime] = null;
            _DenyToWritePropertyTags[ObjectDataManagment.Schema.PropertyTags.ObjectOID] = null;
            _DenyToWritePropertyTags[ObjectDataManagment.Schema.PropertyTags.ObjectSize] = null;
            _DenyToWritePropertyTags[ObjectDataManagment.Schema.PropertyTags.ObjectSizeOwn] = null;
            _DenyToWritePropertyTags[HiddenObjectSizeTag] = null;
            _DenyToWritePropertyTags[ObjectDataManagment.Schema.PropertyTags.LockOwner] = null;
            _DenyToWritePropertyTags[ObjectDataManagment.Schema.PropertyTags.UnlockTime] = null;


            _DenyToWritePropertyTags[ObjectDataManagment.AccessControl.Schema.PropertyTags.ACLInfo] = null;
            _DenyToWritePropertyTags[ObjectDataManagment.AccessControl.Schema.PropertyTags.InheritACLFromParent] = null;
            _DenyToWritePropertyTags[ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID] = null;
            _DenyToWritePropertyTags[ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID] = null;

            _DenyToWritePropertyTags[AccessControl.Schema.PropertyTags.ExpicitDenyToReadObjects] = null;
            _DenyToWritePropertyTags[AccessControl.Schema.PropertyTags.ExpicitAllowToReadObjects] = null;

            _DenyToModifyObjectOIDs[AccessControl.Schema.Objects.AdministratorsGroupOID] = null;
            _DenyToModifyObjectOIDs[AccessControl.Schema.Objects.AdministratorUserOID] = null;
            _DenyToModifyObjectOIDs[AccessControl.Schema.Objects.ActorsDictionaryOID] = null;

            // Several of these tags are also in the write-denied set above; the two sets are
            // queried independently.
            _WeakContainerPropertyTags[ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID] = null;
            _WeakContainerPropertyTags[ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID] = null;
            _WeakContainerPropertyTags[ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID] = null;
            _WeakContainerPropertyTags[AccessControl.Schema.PropertyTags.ExpicitAllowToReadObjects] = null;
            _WeakContainerPropertyTags[AccessControl.Schema.PropertyTags.ExpicitDenyToReadObjects] = null;
            _WeakContainerPropertyTags[ObjectDataManagment.Schema.PropertyTags.LockedObjectHierarchy] = null;
            _WeakContainerPropertyTags[ObjectDataManagment.VirtualContainers.Schema.PropertyTags.FilterSourcesToNotProcessChildren] = null;
            _WeakContainerPropertyTags[ObjectDataManagment.VirtualContainers.Schema.PropertyTags.FilterSourcesToProcessChildren] = null;
            _WeakContainerPropertyTags[Messaging.Schema.InboundMessagesFolder.Attributes.MessagesCategory.Tag] = null;
        }

        /// <summary>
        /// Collects the write-denied tags plus the caller's extra tags, keeping only those whose
        /// Type is neither 3840 nor 7936, with duplicates collapsed. A null argument yields just
        /// the filtered write-denied tags. GetContainerTagsExcludeToCopy keeps exactly the other
        /// Type group from the same inputs.
        /// </summary>
        public static DS.TPropertyTag[] GetSimpleTagsExcludeToCopy(DS.TPropertyTag[] propertyTagsExcludeTo)
        {
            // The capacity is the largest number of keys the map can receive, so it never has to
            // grow while being filled.
            var keyMap = new Dictionary<DS.TPropertyTag, object>(_DenyToWritePropertyTags.Count + (propertyTagsExcludeTo == null ? 0 : propertyTagsExcludeTo.Length), Jil.EqualityComparer.Instance);

            foreach(KeyValuePair<DS.TPropertyTag,object> pair in _DenyToWritePropertyTags)
            {
                if(pair.Key.Type != 3840 && pair.Key.Type != 7936 && !keyMap.ContainsKey(pair.Key))
                {
                    keyMap.Add(pair.Key, null);
                }
            }

            if(propertyTagsExcludeTo != null)
            {
                for(int i = 0; i < propertyTagsExcludeTo.Length; i++)
                {
                    if(propertyTagsExcludeTo[i].Type != 3840 && propertyTagsExcludeTo[i].Type != 7936)
                    {
                        // Without this check Add would throw when the caller repeats a tag or
                        // passes one that is already write-denied; for example, passing [X, X]
                        // with a simple tag X adds X once.
                        if(!keyMap.ContainsKey(propertyTagsExcludeTo[i]))
                        {
                            keyMap.Add(propertyTagsExcludeTo[i], null);
                        }
                    }
                }
            }

            return Sets.GetKeyArray(keyMap);
        }

        /// <summary>
        /// Same merge as GetSimpleTagsExcludeToCopy, but it keeps only tags whose Type is 3840 or
        /// 7936.
        /// </summary>
        public static DS.TPropertyTag[] GetContainerTagsExcludeToCopy(DS.TPropertyTag[] propertyTagsExcludeTo)
        {
            var keyMap = new Dictionary<DS.TPropertyTag, object>(_DenyToWritePropertyTags.Count + (propertyTagsExcludeTo == null ? 0 : propertyTagsExcludeTo.Length), Jil.EqualityComparer.Instance);

            foreach(KeyValuePair<DS.TPropertyTag, object> pair in _DenyToWritePropertyTags)
            {
                if(pair.Key.Type == 3840 || pair.Key.Type == 7936)
                {
                    if(!keyMap.ContainsKey(pair.Key))
                    {
                        keyMap.Add(pair.Key, null);
                    }
                }
            }

            if(propertyTagsExcludeTo != null)
            {
                for(int i = 0; i < propertyTagsExcludeTo.Length; i++)
                {
                    if(propertyTagsExcludeTo[i].Type == 3840 || propertyTagsExcludeTo[i].Type == 7936)
                    {
                        if(!keyMap.ContainsKey(propertyTagsExcludeTo[i]))
                        {
                            keyMap.Add(propertyTagsExcludeTo[i], null);
                        }
                    }
                }
            }

            // ObjectCategoryOID stays in the result only when the caller's array contains it, as
            // found by Array.IndexOf; with a null argument it is always dropped.
            if(propertyTagsExcludeTo == null || Array.IndexOf(propertyTagsExcludeTo, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID) < 0)
            {
                keyMap.Remove(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID);
            }

            return Sets.GetKeyArray(keyMap);
        }

        public static DS.TPropertyTag[] WeakContainerTags
        {
            get
            {
                // Returns the keys of the weak container set as an array built by
                // Sets.GetKeyArray.
                return Sets.GetKeyArray(_WeakContainerPropertyTags);
            }
        }

        public static Dictionary<DS.TPropertyTag,object> WeakContainerTagsMap
        {
            get
            {
                // A new dictionary is built on every call, so callers can add or remove entries
                // without touching the shared static set.
                return new Dictionary<DS.TPropertyTag, object>(_WeakContainerPropertyTags, Jil.EqualityComparer.Instance);
            }
        }

        /// <summary>
        /// A null or empty exclusion list returns the full set. Otherwise the set's keys are copied
        /// into a list and each excluded tag removes at most one matching entry; tags that are not
        /// in the set are ignored.
        /// </summary>
        public static DS.TPropertyTag[] GetWeakContainerTags(DS.TPropertyTag[] excludeTags)
        {
            if(excludeTags == null || excludeTags.Length == 0)
            {
                return WeakContainerTags;
            }

            List<DS.TPropertyTag> result = new List<DS.TPropertyTag>(_WeakContainerPropertyTags.Keys);
            for(int i = 0; i < excludeTags.Length; i++)
            {
                result.Remove(excludeTags[i]);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Produces a result parallel to the input, where each entry is true unless that OID is in
        /// the protected set. For example, [AdministratorUserOID, some other OID] gives [false,
        /// true]. A null input returns null and an empty input returns an empty array.
        /// </summary>
        public static bool[] CanBeModified(DS.OID[] objectOIDs)
        {
            if(objectOIDs == null)
            {
                return null;
            }

            bool[] result = new bool[objectOIDs.Length];
            for(int i = 0; i < objectOIDs.Length; i++)
            {
                result[i] = !_DenyToModifyObjectOIDs.ContainsKey(objectOIDs[i]);
            }

            return result;
        }

        /// <summary>
        /// A tag counts as valid exactly when it is not in the write-denied set; read denial is
        /// checked separately by CanReadPropertyTag.
        /// </summary>
        public static bool IsValid(DS.TPropertyTag tag)
        {
            return !_DenyToWritePropertyTags.ContainsKey(tag);
        }

        public static bool CanReadPropertyTag(DS.TPropertyTag tag)
        {
            return !_DenyToReadPropertyTags.ContainsKey(tag);
        }

        public static void ValidateObjectProperties(DS.ObjectProperty[] properties)
        {
            if(properties == null)
            {
                return;
            }

            for(int i = 0; i < properties.Length; i++)
            {
                if(!IsValid(properties[i].PropertyTag))
                {
                    // A denied tag is not removed from the array. Its Id and Type are overwritten
                    // in place with 1 and 0, so the caller's array changes but keeps its length
                    // and order.
                    properties[i].PropertyTag.Id = 1;
                    properties[i].PropertyTag.Type = 0;
                }
            }
        }

        public static void ValidateObjectProperties(DS.ObjectProperty[][] properties)
        {
            if(properties == null)
            {
                return;
            }

            for(int i = 0; i < properties.Length; i++)
            {
                // Any failure for a row is rethrown with that row's index in the message, and the
                // original exception is kept as the inner exception. A null row is skipped because
                // the single-array overload returns early on null.
                try
                {
                    ValidateObjectProperties(properties[i]);
                }
                catch(Exception exc)
                {
                    throw new JalmeZoException(string.Format(Resource.ArrayHighLevelIndex, i), exc);
                }
            }
        }

        public static void ValidateUserProperties(ObjectDataManagment.UserProperty[][] properties)
        {
            // Validation of user properties is passed on to UserProperty.Validate; none of the tag
            // sets in this class are consulted.
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Validate(properties);
        }

        /// <summary>
        /// Stops at the first write-denied tag and throws AccessDenied naming it, so later tags are
        /// not checked. Unlike the jagged overload, this one has no null check on its argument.
        /// </summary>
        internal static void CheckIsValidTagAndThrow(DS.TPropertyTag[] propertyTags)
        {
            for(int i = 0; i < propertyTags.Length; i++)
            {
                if(!IsValid(propertyTags[i]))
                {
                    throw new AccessControl.AccessDenied(string.Format("Access denied. Tag '{0}'", Jil.ToString(propertyTags[i])));
                }
            }
        }

        internal static void CheckIsValidTagAndThrow(DS.TPropertyTag[][] propertyTags)
        {
            if(propertyTags == null)
            {
                return;
            }

            for(int i = 0; i < propertyTags.Length; i++)
            {
                // Null rows are skipped here, and a null outer array returns without checking
                // anything.
                if(propertyTags[i] != null)
                {
                    CheckIsValidTagAndThrow(propertyTags[i]);
                }
            }
        }
    }
}
