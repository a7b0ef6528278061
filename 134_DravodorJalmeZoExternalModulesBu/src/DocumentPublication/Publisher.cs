/*
 * Moves a document, and the subtree it owns in access control, to a new owner.
 * RecursiveChangeOwner first re-parents the document if needed, then walks its container
 * properties, skipping a fixed set of system tags and any tags the caller names. It recurses into
 * each child whose access-control parent is the document itself. Only after the children are done
 * does it reset inheritance, remove all actors, set the owner and turn inheritance back on, so the
 * work runs from the leaves up.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentPublication
{
    internal class Publisher
    {
        /// <summary>
        /// Used as a set (the values are null) with PropertyTag's comparer: the category, lock
        /// owner, owner and parent tags are never followed as child containers.
        /// </summary>
        private static readonly Dictionary<TPropertyTag, object> _TAGS_TO_SKIP_PUBLISHING_ANALYSE =
            new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance)
            {
                {Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, null},
                {Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.LockOwner, null},
                {Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID, null},
                {Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID, null}
            };

        private ISession _Session;

        public Publisher(ISession session)
        {
            if (session == null)
                throw new ArgumentNullException("session");
            _Session = session;
        }
        public void RecursiveChangeOwner(OID document, OID newOwner, OID newParent, params TPropertyTag[] skipContainerTags)
        {
            IObjectDataManager odm = _Session.ObjectDataManager;
            IManager accessManager = odm.AccessControlManager;
            OID docParent = accessManager.GetParent(document);
            OID docOwner = accessManager.GetOwner(document);
            // SetParent is only tried when the parent actually changes; a false result aborts the
            // whole call with an ApplicationException naming both OIDs.
            if (!OIDConverter.Equals(docParent, newParent)
                &&
                !accessManager.SetParent(document, newParent))
            {
                throw new ApplicationException(String.Format("SetParent failed for object:{0}, newParent:{1}",
                    OIDConverter.ToString(document), OIDConverter.ToString(newParent)));
            }
            TPropertyTag[][] containerPropsOIDsList = odm.GetContainerPropertiesTags(new OID[] { document });
            if (containerPropsOIDsList != null && containerPropsOIDsList.Length > 0)
            {
                TPropertyTag[] containerPropsOIDs = containerPropsOIDsList[0];
                // Caller-supplied tags are turned into a set; duplicates collapse, and a null or
                // empty params array leaves it empty.
                Dictionary<TPropertyTag, object> skipIds = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
                if (skipContainerTags != null && skipContainerTags.Length > 0)
                {
                    foreach (TPropertyTag skipId in skipContainerTags)
                    {
                        skipIds[skipId] = null;
                    }
                }
                Dictionary<TPropertyTag, object> childTags = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
                if (containerPropsOIDs != null)
                {
                    foreach (TPropertyTag tag in containerPropsOIDs)
                    {
                        if (!_TAGS_TO_SKIP_PUBLISHING_ANALYSE.ContainsKey(tag) &&
                            !skipIds.ContainsKey(tag))
                        {
                            childTags[tag] = null;
                        }
                    }
                }
                // The filtered set becomes the tag array; if every tag was skipped the array is
                // empty and no children are fetched.
                containerPropsOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(childTags);
                if (containerPropsOIDs != null && containerPropsOIDs.Length > 0)
                {
                    OID[] children = odm.GetChildren(new OID[] { document }, containerPropsOIDs, new TableRestriction());
                    if (children != null && children.Length > 0)
                    {
                        OID[] parents = accessManager.GetParents(children);
                        // parents is read in step with children by index. Children whose parent is
                        // some other object are left untouched. Each recursion passes this
                        // document as the new parent, which equals the child's current parent, so
                        // SetParent is skipped for children.
                        for (int i = 0; i < parents.Length; i++)
                        {
                            OID child = children[i];
                            if (OIDConverter.Equals(parents[i], document))
                            {
                                this.RecursiveChangeOwner(child, newOwner, document, skipContainerTags);
                            }
                        }
                    }
                }
            }
            // Inheritance is reset before the actor and owner changes and set again after them,
            // bracketing those changes.
            accessManager.ChangeInheritance(document, InheritanceModificationFlags.Reset);
            // Every actor on the document is removed, not only those tied to the old owner.
            OID[] actorTemplateOIDs = accessManager.GetActors(document);
            if (actorTemplateOIDs != null && actorTemplateOIDs.Length > 0)
                accessManager.RemoveActors(document, actorTemplateOIDs);
            if (!OIDConverter.Equals(docOwner, newOwner)
                //Если уже нового владельца установили и нет смысла пробовать установить этого же повторно.
                && !newOwner.IsEmptyOrUnspecified())
            {
                accessManager.SetOwner(document, newOwner);
            }
            accessManager.ChangeInheritance(document, InheritanceModificationFlags.Set);
        }
    }
}
