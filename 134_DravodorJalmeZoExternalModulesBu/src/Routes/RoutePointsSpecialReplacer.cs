/*
 * Substitutes the real executors into a route's points and writes the changes back in one batch.
 * `ApplyRealExecutorsToPoints` offers each point to the supplied replacers in their array order,
 * and the first one that accepts the point supplies its new properties. The instance passes itself
 * to the replacers as `IPointsInformation`, so that during replacement they can look up executor
 * categories, category display names and the route author's name. Those lookups query the object
 * data manager once and then answer from fields cached on this instance.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    class RoutePointsSpecialReplacer : IRoutePointsSpecialReplacer, IPointsInformation
    {
        private IObjectDataManager           _Obj;
        private IRoutePointExecutorReplacer[]   _Replacers;
        /// <summary>
        /// Category-to-display-name cache, created on first use in `GetCategoryName` and keyed with
        /// the OID equality comparer. Only categories whose description was found are stored.
        /// </summary>
        private Dictionary<DS.OID, string> _CategoryToName;
        /// <summary>
        /// Executor-to-category cache, created on first use in `GetExecutorCategory`. Every answer
        /// from the categories manager is stored, whatever it is.
        /// </summary>
        private Dictionary<DS.OID, DS.OID> _ExecutorToCategory;
        /// <summary>
        /// Taken from the route at the start of `ApplyRealExecutorsToPoints`, so `GetRouteAuthor`
        /// can be called by replacers during that call.
        /// </summary>
        private DS.OID                         _RouteAuthorID;
        /// <summary>
        /// Display name of the route author, resolved on the first `GetRouteAuthor` call and then
        /// reused for the life of this instance.
        /// </summary>
        private string                         _RouteAuthor;

        public RoutePointsSpecialReplacer(IObjectDataManager obj, IRoutePointExecutorReplacer[] replacers)
        {
            _Obj = obj
                ?? throw new ArgumentNullException("obj");
            _Replacers = replacers
                ?? throw new ArgumentNullException("replacers");
        }

        public void ApplyRealExecutorsToPoints(IRouteContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            RoutePoint[] rps = context.Route.Points;

            // Set before the loop because replacers may call `GetRouteAuthor` while the points are
            // processed.
            _RouteAuthorID = context.Route.Author;

            // Both lists stay null until a replacer accepts a point, so a route with no
            // substitutions makes no `SetProperties` call.
            List<DS.OID> oids = null;
            List<DS.ObjectProperty[]> props = null;

            for (int i = 0; i < rps.Length; i++)
            {
                var rp = rps[i];

                foreach (var r in _Replacers)
                {
                    DS.ObjectProperty[] e_props;

                    // The replacer decides whether the point applies and fills `e_props` with the
                    // properties to write. It gets this instance for lookups and the data manager
                    // for its own reads.
                    if (r.ReplaceExecutor(_Obj, this, context, rp, out e_props))
                    {
                        if (oids == null)
                            oids = new List<DS.OID>();

                        if (props == null)
                            props = new List<DS.ObjectProperty[]>();

                        oids.Add(rp.OID);
                        props.Add(e_props);

                        // Only the first accepting replacer counts. For example, if both replacers
                        // would accept a point, only the earlier one in the array contributes
                        // properties.
                        break;
                    }
                }
            }

            // One batched write for all points: if points 1 and 3 were accepted, the call receives
            // [p1, p3] with their property sets in the same order.
            if (oids != null)
            {
                DS.OID[] oids_arr = oids.ToArray();
                DS.ObjectProperty[][] props_arr = props.ToArray();

                _Obj.SetProperties(oids_arr, props_arr);
            }
        }

        public DS.OID GetExecutorCategory(DS.OID executorID)
        {
            if (_ExecutorToCategory == null)
                _ExecutorToCategory = new Dictionary<DS.OID, DS.OID>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

            DS.OID res;

            // On a miss the category is fetched once and cached, so repeated executors cost a
            // single query.
            if (!_ExecutorToCategory.TryGetValue(executorID, out res))
            {
                res = _Obj.CategoriesManager.GetObjectCategory(executorID);

                _ExecutorToCategory[executorID] = res;
            }
            
            return res;
        }

        public string GetCategoryName(DS.OID categoryID)
        {
            if (_CategoryToName == null)
                _CategoryToName = new Dictionary<DS.OID, string>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

            string res;

            // When no description comes back, `res` stays null from `TryGetValue` and nothing is
            // cached, so a later call queries again.
            if (!_CategoryToName.TryGetValue(categoryID, out res))
            {
                var descs = _Obj.CategoriesManager.GetCategoryDescriptions(new DS.OID[] { categoryID },
                    ApplicationServer.ObjectDataManagment.Categories.CategoryDescription.Fields.DisplayName,
                    ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.None,
                    false);

                if ((descs != null) && (descs.Length != 0) && (descs[0] != null))
                {
                    res = descs[0].DisplayName;

                    _CategoryToName[categoryID] = res;
                }
            }

            return res;
        }

        public string GetRouteAuthor()
        {
            if (_RouteAuthor == null)
                _RouteAuthor = _Obj.GetObjectDisplayName(_RouteAuthorID);

            return _RouteAuthor;
        }
    }
}
