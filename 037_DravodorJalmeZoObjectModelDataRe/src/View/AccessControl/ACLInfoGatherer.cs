/*
 * Builds a multi-line text report on one object's access control: its display name and category,
 * parent, owner, inheritance flag, and the permission entries of its direct and effective actors.
 * GetInformation drives the whole flow and collects lines in one list, which _LogACL extends for
 * each actor. _GetTags turns property tag arrays into readable names using the attribute
 * descriptions of the object's category. The object data manager supplies properties, display
 * names, the ACL manager and category descriptions, while the access manager only classifies each
 * actor. The only state kept between calls is the two managers given to the constructor.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
    #region Using Directives


    using System;
    using System.Collections.Generic;

    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

    using IObjectDataManager = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager;
    using IACLManager = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.IManager;
    using IAccessManager = Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager;
    using PS = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState;
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using DS;

    #endregion
    /// <summary>
    /// Sammelt Informationen über die Zugriffsrechte eines Objekts.
    /// </summary>
    internal class ACLInfoGatherer
    {
        #region Constants

        /// <summary>
        /// Indentation for the report: four spaces separate parts of the object lines and start
        /// each actor header, eight spaces start the permission and tag lines under an actor.
        /// </summary>
        private const string _SPACE_4 = "    ";
        private const string _SPACE_8 = "        ";

        #endregion

        #region Fields

        private IObjectDataManager _Obj;
        private IAccessManager _Acc;

        #endregion

        #region Constructors



        public ACLInfoGatherer(
            IObjectDataManager obj,
            IAccessManager acc
            )
        {
            // Both managers are required because every report step calls into one of them, so a
            // null is rejected here rather than failing later inside GetInformation.
            if (obj == null) throw new ArgumentNullException("obj");
            if (acc == null) throw new ArgumentNullException("acc");

            _Obj = obj;
            _Acc = acc;
        }



        #endregion

        #region Interface

        public String GetInformation(DS.OID id)
        {
            // An empty or unspecified id is rejected before any manager is queried, with the id's
            // string form in the message.
            if (id.IsEmptyOrUnspecified())
            { 
                throw new ArgumentException(id.ToStringRepresentation() + " IsEmptyOrUnspecified", "id");
            }

            String displayName = String.Empty;
            String categoryText = String.Empty;

            // Stays Unspecified unless the category property is read below, and an unspecified
            // category makes _GetTags print raw tag strings without attribute names.
            DS.OID categoryID = Converters.OID.Unspecified;
            {
                // Results are read by position in _TAGS order, and each one is checked against its
                // expected tag before use, so a mismatch just leaves the default empty text.
                DS.ObjectProperty[] values = _Obj.GetProperties(id, _TAGS);
                if (values != null)
                {
                    if (values[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
                    {
                        displayName = values[0].Value.GetstrVal();
                    }

                    if (values[1].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
                    {
                        categoryID = values[1].Value.GetoidVal();

                        String catIDString = categoryID.ToStringRepresentation();
                        String catSt = String.Empty;
                        // The category's display name is only looked up for a real category id,
                        // otherwise the text shows the id followed by empty parentheses.
                        if (!categoryID.IsEmptyOrUnspecified())
                        {
                            catSt = _Obj.GetObjectDisplayName(categoryID); ;
                        }
                        categoryText = "CategoryID: " + catIDString + " (" + catSt + ")";
                    }
                }
            }
            
            IACLManager acMgr = _Obj.AccessControlManager;
            
            List<String> resultList = new List<String>();
            resultList.Add("Object: " + id.ToStringRepresentation() + _SPACE_4 + "'" + displayName + "'"
                        + _SPACE_4 + categoryText);

            DS.OID parentID = acMgr.GetParent(id);
            String parentDN = _Obj.GetObjectDisplayName(parentID);
            resultList.Add("Parent: " + parentID.ToStringRepresentation() + _SPACE_4 + "'" + parentDN + "'");

            DS.OID ownerID = acMgr.GetOwner(id);
            String ownerDN = _Obj.GetObjectDisplayName(ownerID);
            resultList.Add("Owner: " + ownerID.ToStringRepresentation() + _SPACE_4 + "'" + ownerDN + "'");

            Boolean inherits = acMgr.GetInheritance(id);
            resultList.Add(String.Format("Inherits acl from parent: {0}", inherits));
            
            DS.OID[] actors = acMgr.GetActors(id);
            if (actors != null && actors.Length > 0)
            {
                resultList.Add("Direct actors:");
                // ACLs for all actors come from one call and are read by index, so acls[i] is
                // taken as the entry for actors[i].
                ACL[] acls = acMgr.GetACLs(id, actors);

                for (Int32 i = 0; i < actors.Length; i++)
                {
                    DS.OID key = actors[i];
                    ACL acl = acls[i];

                    _LogACL(key, acl, categoryID, resultList);
                }

                // Two blank lines separate the direct section from the effective one, and they are
                // written only when direct actors exist.
                resultList.Add(String.Empty);
                resultList.Add(String.Empty);
            }

            DS.OID[] effectiveActors = acMgr.GetEffectiveActors(id);
            if (effectiveActors != null && effectiveActors.Length > 0)
            {
                resultList.Add("Effective actors:");
                ACL[] acls = acMgr.GetEffectiveACLs(id, effectiveActors);

                for (Int32 i = 0; i < effectiveActors.Length; i++)
                {
                    DS.OID key = effectiveActors[i];
                    ACL acl = acls[i];

                    _LogACL(key, acl, categoryID, resultList);
                }
            }


            // Lines are joined with the platform newline, and no newline follows the last line.
            String result = String.Join(Environment.NewLine, resultList);
            return result;
        }

        /// <summary>
        /// Appends one actor's block: a header with the display name, the identity kind reported by
        /// the access manager and the id, then each permission whose state is set, then the
        /// property tag lists.
        /// </summary>
        private void _LogACL(
            DS.OID actorID,
            ACL acl,
            DS.OID objectCategoryID,
            List<String> resultList)
        {
            String actorDN = _Obj.GetObjectDisplayName(actorID);
            ActorIdentity actorIdentity = _Acc.WhatIs(actorID);
            
            resultList.Add(
                String.Format("{0}{1} ({2}): {3}", _SPACE_4, actorDN, actorIdentity, actorID.ToStringRepresentation()));

            // Unspecified permissions are skipped, so an ACL with all eight unspecified produces
            // only the header line and a blank line.
            if (acl.Read != PS.Unspecified)
            {
                resultList.Add(String.Format("{0}Read:{1}", _SPACE_8, acl.Read));
            }

            if (acl.Modify != PS.Unspecified)
            {
                resultList.Add(String.Format("{0}Modify:{1}", _SPACE_8, acl.Modify));
            }

            if (acl.ModifyAccessRights != PS.Unspecified)
            {
                resultList.Add(String.Format("{0}ModifyAccessRights:{1}", _SPACE_8, acl.ModifyAccessRights));
            }

            if (acl.ChangeOwner != PS.Unspecified)
            {
                resultList.Add(String.Format("{0}ChangeOwner:{1}", _SPACE_8, acl.ChangeOwner));
            }
            if (acl.CreateChildren != PS.Unspecified)
            {
                resultList.Add(String.Format("{0}CreateChildren:{1}", _SPACE_8, acl.CreateChildren));
            }
            if (acl.Delete != PS.Unspecified)
            {
                resultList.Add(String.Format("{0}Delete:{1}", _SPACE_8, acl.Delete));
            }
            if (acl.DeleteChildren != PS.Unspecified)
            {
                resultList.Add(String.Format("{0}DeleteChildren:{1}", _SPACE_8, acl.DeleteChildren));
            }

            if (acl.Delegate != PS.Unspecified)
            {
                resultList.Add(String.Format("{0}Delegate:{1}", _SPACE_8, acl.Delegate));
            }

            // This blank line is always written and closes the permission part, even when no
            // permission line was added.
            resultList.Add(String.Empty);

            // Records whether an allowed-tags line was written, so the separating blank line
            // appears only in that case.
            Boolean hasSomeTags = false;

            // _GetTags returns null for a missing or empty tag array, and the IsNullOrEmpty check
            // turns that into no output.
            String tags = _GetTags(acl.AllowedPropertyTagsForChildCreation, objectCategoryID);
            if (!String.IsNullOrEmpty(tags))
            {
                resultList.Add(_SPACE_8 + "AllowedPropertyTagsForChildCreation: " + tags);
                hasSomeTags = true;
            }
            tags = _GetTags(acl.AllowedPropertyTagsForChildDeletion, objectCategoryID);
            if (!String.IsNullOrEmpty(tags))
            {
                resultList.Add(_SPACE_8 + "AllowedPropertyTagsForChildDeletion: " + tags);
                hasSomeTags = true;
            }

            if (hasSomeTags)
            {
                resultList.Add(String.Empty);
            }

            // Denied-tag lines have no blank line after them, so the next actor's header follows
            // directly.
            tags = _GetTags(acl.DeniedPropertyTagsForChildCreation, objectCategoryID);
            if (!String.IsNullOrEmpty(tags))
            {
                resultList.Add(_SPACE_8 + "DeniedPropertyTagsForChildCreation:" + tags);
            }

            tags = _GetTags(acl.DeniedPropertyTagsForChildDeletion, objectCategoryID);
            if (!String.IsNullOrEmpty(tags))
            {
                resultList.Add(_SPACE_8 + "DeniedPropertyTagsForChildDeletion:" + tags);
            }




        }

        /// <summary>
        /// Converts a tag array into one semicolon-separated string, enriching tags known to the
        /// category. For example, if tag A has display name Title and name title and tag B is
        /// unknown, the result is A's string form followed by " (Title:title);" and then B's string
        /// form.
        /// </summary>
        private String _GetTags(DS.TPropertyTag[] tags, DS.OID objectCategoryID)
        {
            if (tags == null || tags.Length == 0) return null;

            String[] names = new String[tags.Length];

            // Uses the converter's equality comparer, so lookups below match tags through that
            // comparer.
            IDictionary<DS.TPropertyTag, AttributeDescription> descriptions = new Dictionary<DS.TPropertyTag, AttributeDescription>(Converters.PropertyTag.EqualityComparer.Instance);

            if (!objectCategoryID.IsEmptyOrUnspecified())
            {
                CategoryDescription iDescription = _Obj.CategoriesManager.GetCategoryDescription(
                    objectCategoryID,
                    CategoryDescription.Fields.All,
                    AttributeDescription.Fields.All,
                    true);
                // A null description, a null attribute array or null entries are all tolerated and
                // simply leave the tags without descriptive names.
                if (iDescription != null)
                {
                    AttributeDescription[] iAttrs = iDescription.Attributes;
                    if (iAttrs != null)
                    {
                        foreach (AttributeDescription iAttribute in iAttrs)
                        {
                            if (iAttribute != null)
                            {
                                // Indexer assignment means a duplicate attribute tag keeps the
                                // last description instead of throwing.
                                descriptions[iAttribute.Tag] = iAttribute;
                            }
                        }
                    }
                }
            }

            for (Int32 i = 0; i < tags.Length; i++)
            {
                DS.TPropertyTag tag = tags[i];
                String tagS = Converters.PropertyTag.ToString(tag);
                String name = tagS;
                AttributeDescription description;
                if (descriptions.TryGetValue(tag, out description))
                {
                    name = tagS + " (" + description.DisplayName + ":" + description.Name + ")";
                }
                names[i] = name;
            }

            String result = String.Join(";", names);
            return result;
        }

        #endregion

        #region Static

        /// <summary>
        /// Order matters: GetInformation reads index 0 as the display name and index 1 as the
        /// category id.
        /// </summary>
        private static readonly DS.TPropertyTag[] _TAGS = new DS.TPropertyTag[]
        {
            PropertyTags.DisplayName,
            PropertyTags.ObjectCategoryOID,
        };

        #endregion
    }
}
