/*
 * Applies the route-point links that the designer collected, against the server, each time the
 * watched object holder finishes a successful save to the server. Callers fill RelationData, which
 * maps each route point OID to its wanted set of next route points, and can set PreviousData to
 * the points the route had before. After the save, the handler reads the stored next points of
 * every key in one batch and removes the ones no longer wanted before adding the new ones. It then
 * detaches points listed in PreviousData that are no longer keys from the route's RoutePoints. The
 * handler unhooks itself after a run when CanDie is set, and both handlers are unhooked when the
 * holder is disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutesTemplates;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
    class DefferedSaver
    {
        private IObjectHolder _Obj;
        /// <summary>
        /// Maps each route point OID to the full set of next points it should have after saving;
        /// RelationData returns this same instance, so callers fill it in place.
        /// </summary>
        private OIDSet<OIDSet> _RelationData = new OIDSet<OIDSet>();
        

        internal DefferedSaver(IObjectHolder obj)
        {
            _Obj = obj;
            // The holder raises AfterSave; the server writes happen only after its own save has
            // finished.
            _Obj.AfterSave += new AfterSaveObjectHolderEventHandler(_Obj_AfterSave);
            _Obj.Disposing += new EventHandler(_Obj_Disposing);
        }

        void _Obj_Disposing(object sender, EventArgs e)
        {
            // Removing a new delegate instance works because C# delegates compare equal when they
            // have the same target and method.
            _Obj.Disposing -= new EventHandler(_Obj_Disposing);
            _Obj.AfterSave -= new AfterSaveObjectHolderEventHandler(_Obj_AfterSave);
        }

        void _Obj_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            // Failed saves and local saves leave the server untouched; RelationData is not cleared
            // here, and this early return also skips the CanDie unhook at the end.
            if (!e.Succeeded || !e.SavingToServer)
                return;
            
            // With no keys, the next-point step is skipped, but the PreviousData cleanup below
            // still runs.
            if (_RelationData.Count > 0)
            { 
                //OK - next routes are assigned

                //take previous routes
                DS.OID[] ids = _RelationData.GetKeyArray();
                OIDSet<OIDSet> previousData = new OIDSet<OIDSet>();
                {
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager manager = _Obj.Session.ObjectDataManager;
                    // A single batched call for all keys; props[index] holds the properties of
                    // ids[index].
                    DS.ObjectProperty[][] props = manager.GetProperties(ids, Schema.RoutePoint.Attributes.NextRoutePoints.Tag);
                    for (int index = 0; index < ids.Length; index++)
                    {
                        DS.ObjectProperty[] prop = props[index];
                        OIDSet routesIDs = new OIDSet();
                        // Only the first returned property is checked; if its tag differs, the
                        // point is treated as having no next points.
                        if (DS.TPropertyTagExtensions.IsEquals(prop[0].PropertyTag, Schema.RoutePoint.Attributes.NextRoutePoints.Tag))
                        {
                            DS.OID[] routesNextRoutePoints = prop[0].Value.GetMVoidVal();
                            routesIDs.AddRange(routesNextRoutePoints);
                        }
                        previousData[ids[index]] = routesIDs;

                    }
                }
                //now we have previousData - points and their next point
                
                List<DS.OID> nextRoutePointObjsToRemove = new List<DS.OID>();
                // Parallel lists aligned by position: one object OID, its array of tags, and one
                // OID array per tag.
                List<DS.TPropertyTag[]> nextRoutePointTagsToRemove = new List<DS.TPropertyTag[]>();
                List<DS.OID[][]> nextRoutePointIDsToRemove = new List<DS.OID[][]>();


                List<DS.OID> nextRoutePointObjsToAdd = new List<DS.OID>();
                List<DS.TPropertyTag[]> nextRoutePointTagsToAdd = new List<DS.TPropertyTag[]>();
                List<DS.OID[][]> nextRoutePointIDsToAdd = new List<DS.OID[][]>();


                foreach (KeyValuePair<DS.OID, OIDSet> kv in _RelationData)
                {
                    DS.OID key = kv.Key;
                    OIDSet currentRoutePointIDs = kv.Value;
                    // A null value means the point should have no next points, so all of its
                    // stored ones are removed.
                    if(currentRoutePointIDs == null)
                        currentRoutePointIDs = new OIDSet();
                    OIDSet previousValue = previousData[key];
                    // Example: stored {A, B} and wanted {B, C} give adding {C} here and removing
                    // {A} below.
                    DS.OID[] addingPoints = Sets.Subtract(currentRoutePointIDs.ToArray(), previousValue.ToArray(), Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance); //new routes are added
                    if(addingPoints != null && addingPoints.Length > 0)
                    {
                        nextRoutePointObjsToAdd.Add(key);
                        nextRoutePointTagsToAdd.Add(new DS.TPropertyTag[]{Schema.RoutePoint.Attributes.NextRoutePoints.Tag});
                        nextRoutePointIDsToAdd.Add(new DS.OID[][]{addingPoints});

                    }
                    DS.OID[] removingPoints = Sets.Subtract( previousValue.ToArray(),currentRoutePointIDs.ToArray(), Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance); //old routes are removed
                    if(removingPoints != null && removingPoints.Length > 0)
                    {
                        nextRoutePointObjsToRemove.Add(key);
                        nextRoutePointTagsToRemove.Add(new DS.TPropertyTag[] { Schema.RoutePoint.Attributes.NextRoutePoints.Tag });
                        nextRoutePointIDsToRemove.Add(new DS.OID[][] { removingPoints });
                    }
                    // we remove everything then we add whatever is needed - otherwise we can hit unique constraints
                }

                IObjectDataManager manag = _Obj.Session.ObjectDataManager;
                if (nextRoutePointObjsToRemove.Count > 0)
                {
                    // RemoveChildren runs before AddChildren for all points together.
                    manag.RemoveChildren(nextRoutePointObjsToRemove.ToArray(),
                        nextRoutePointTagsToRemove.ToArray(), nextRoutePointIDsToRemove.ToArray());
                }
                if (nextRoutePointObjsToAdd.Count > 0)
                {
                    manag.AddChildren(nextRoutePointObjsToAdd.ToArray(),
                       nextRoutePointTagsToAdd.ToArray(), nextRoutePointIDsToAdd.ToArray());
                }
            }
            if (PreviousData != null && PreviousData.Length > 0)
            {

                // Example: PreviousData {P1, P2, P3} with keys {P1, P3} removes P2 from the route;
                // an empty RelationData removes every point in PreviousData.
                DS.OID[] pointsToRemove = Sets.Subtract(  PreviousData,
                    _RelationData.GetKeyArray(),Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                if (pointsToRemove.Length > 0)
                {
                    _Obj.Session.ObjectDataManager.RemoveChildren(_Obj.Id,Schema.Route.Attributes.RoutePoints.Tag,pointsToRemove);
                }
            }

            // When CanDie is false the handler stays attached and runs again after the next
            // successful server save.
            if (this.CanDie)
            {
                _Obj.AfterSave -= new AfterSaveObjectHolderEventHandler(_Obj_AfterSave);
            }

        }

        internal bool CanDie { get; set; } 

        /// <summary>
        /// The route's point OIDs before editing; null or empty skips the route-point removal.
        /// </summary>
        internal DS.OID[] PreviousData { get; set; }

        internal OIDSet<OIDSet> RelationData
        {
            get { return _RelationData; }
        }
    }
}
