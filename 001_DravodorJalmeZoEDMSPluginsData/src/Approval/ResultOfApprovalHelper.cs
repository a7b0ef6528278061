/*
 * Builds a search restriction for approval stage objects tied to one document. The constructor
 * loads the approval stage category and its child categories once from the session and caches
 * their OIDs. The caller then sets Document; Restriction and RoutesOIDs both read that document
 * and return empty results until it is set. Restriction requires an object to be in one of the
 * cached categories and, when the document has an author, to name that same author.
 */
#region Using List

using System;
using System.Collections.Generic;

using Restrictions = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

using DocumentProjectAttributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes;
using RoutesAttributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

using Dravodor.JalmeZo.ObjectModel.Data;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.Data.Approval
{
    public class ResultOfApprovalHelper : IDisposable
    {
        private IJalmeZoSession _JalmeZoSession;

        /// <summary>
        /// OIDs of "Категории этапов согласования"
        /// </summary>
        private DS.OID[] _ApprovalCategories;

        private IObjectHolder _ObjectHolder;

        /// <summary>
        /// Loads the category OIDs right away, so Restriction can use them without a separate call.
        /// </summary>
        public ResultOfApprovalHelper(IJalmeZoSession jalmeZoSession)
        {
            this._JalmeZoSession = jalmeZoSession;
            this.GetApprovalCategories();
        }

        /// <summary>
        /// Collects the approval stage category together with all of its child categories
        /// </summary>
        public void GetApprovalCategories()
        {
            // The dictionary serves as a set of OIDs: the comparer matches equal OIDs, so an OID
            // reached twice ends up as one key.
            var mapCategories = new Dictionary<DS.OID, Object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            // The root category is added first, so it is in the set even when it has no children.
            mapCategories[EDMS_Approval.Category.OID] = null;
            //
            DS.OID[] arrChild = this._JalmeZoSession.ObjectDataCategoriesManager.GetChildCategories(EDMS_Approval.Category.OID, false);
            //
            if ((arrChild != null) && (arrChild.Length != 0))
            {
                // Merges the child category OIDs into the same map; an empty or null child list
                // leaves only the root.
                Dravodor.TemplateLibrary.Sets.FillDictionary(mapCategories, arrChild);
            }
            //
            this._ApprovalCategories = Dravodor.TemplateLibrary.Sets.GetKeyArray(mapCategories);
        }

        public IObjectHolder Document
        {
            get
            { return _ObjectHolder; }
            set
            { _ObjectHolder = value; }
        }

        /// <summary>
        /// Returns an empty array rather than null when there is no document or its routes property
        /// is missing, so callers can loop over the result directly.
        /// </summary>
        public DS.OID[] RoutesOIDs
        {
            get
            {
                if (this.Document == null) return new DS.OID[0];
                //
                IObjectPropertyHolder routes = this._ObjectHolder[RoutesAttributes.Routes.Tag];
                if ((routes == null) || (!routes.Exists))
                {
                    return new DS.OID[0];
                }
                return routes.OIDs;
            }
        }

        /// <summary>
        /// With categories A and B and author X, the result reads (category = A OR category = B)
        /// AND author = X.
        /// </summary>
        public DS.TableRestriction Restriction
        {
            get
            {
                // Without a document the restriction carries no conditions.
                if (this.Document == null) return new DS.TableRestriction();
                //
                List<Restrictions.IRestrictionHelper> andList = new List<Restrictions.IRestrictionHelper>();

                #region Restriction for Approval Categories

                // The category group is left out only when the cache is null or empty; after the
                // constructor runs it holds at least the root.
                if (this._ApprovalCategories != null && this._ApprovalCategories.Length != 0)
                {
                    List<Restrictions.IRestrictionHelper> orList = new List<Restrictions.IRestrictionHelper>();
                    //
                    for (int i = 0; i < this._ApprovalCategories.Length; ++i)
                    {
                        // Each cached category gives one equality test on the object's category
                        // OID.
                        Restrictions.PropertyRestrictionHelper orRestriction = 
                            new Restrictions.PropertyRestrictionHelper(
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                            this._ApprovalCategories[i],
                            DS.relopEQ.ConstVal
                        );
                        //
                        orList.Add(orRestriction);
                    }

                    // The tests are joined by OR, so matching any one category is enough.
                    Restrictions.TableRestrictionHelper orTableRestriction =
                        new Restrictions.TableRestrictionHelper(
                            DS.resOR.ConstVal
                            , orList.ToArray()
                        );
                    //
                    andList.Add(orTableRestriction);
                }

                #endregion

                #region Restriction for OID of Author of Doc

                // The document's author is matched against the author attribute of route points; a
                // missing author simply drops this condition.
                IObjectPropertyHolder docAuthor = this.Document[DocumentProjectAttributes.DocumentProjectAuthor.Tag];
                if (docAuthor != null && docAuthor.Exists)
                {
                    DS.OID docAuthorOID = docAuthor.OID;

                    Restrictions.PropertyRestrictionHelper authorRestriction = new Restrictions.PropertyRestrictionHelper(
                        RoutePoint.Attributes.Author.Tag,
                        docAuthorOID,
                        DS.relopEQ.ConstVal
                    );

                    andList.Add(authorRestriction);
                }

                #endregion

                // Joins the groups with AND; if neither group was added, it is built with no
                // operands.
                Restrictions.TableRestrictionHelper andTableRestriction =
                new Restrictions.TableRestrictionHelper(
                    DS.resAND.ConstVal
                    , andList.ToArray()
                );
                //
                return andTableRestriction;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Holds no resources of its own, so disposing does nothing.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
