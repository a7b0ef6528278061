/*
 * When a route is deleted from under a document, asks the status applier to recompute that
 * document's execution status. The constructor caches the categories and licensing managers from
 * the session and rejects a null IStatusApplier. _OnRowsDeleted keeps only initialised
 * child-removed events whose category value is present and is or inherits from the route category,
 * and only while the workflow execution status feature is licensed. It then reads the linked
 * document from the removed row's properties and passes it to RecalculateStatus.
 */
using System;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Licensing;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus
{
    class ExecutionStatusController : EventControllerBase2
    {
        private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager _CategoriesManager;
        private IStatusApplier _StatusApplier;
        private Dravodor.JalmeZo.ApplicationServer.Licensing.IManager _LicensingManager;
        public ExecutionStatusController(ISession session, IStatusApplier statusApplier)
            :
                base(session, "ExecutionStatusController", TraceSources.Main.Instance)
        {
            this._CategoriesManager = _Session.ObjectDataManager.CategoriesManager;
            this._LicensingManager = _Session.LicensingManager;
            _StatusApplier = statusApplier ?? throw new ArgumentNullException("statusApplier");
        }

        override protected void _OnRowsDeleted(
            OID[] parentOIDs,
            OID[] parentCategoryOIDs,
            TPropertyTag[] containerTags,
            OID[] objectOIDs,
            OID[] objectCategoryOIDs,
            _Event[] events)
        {
            for (int evIndex = 0; evIndex < events.Length; evIndex++)
            {
                _Event ev = events[evIndex];
                // Event info that is not initialised is skipped before its discriminator is read.
                if (!ev.Info.IsInitalized)
                    continue;
                if (ev.Info.Discriminator != EventTypeEnum.eChildRemoved)
                    continue;
                ChildRemoved childRemoved = ev.Info.GetaChildRemoved();

                // The category's Discriminator must be true before GetValueCategory is called, and
                // the licence check is evaluated for each event that passes it.
                if (childRemoved.ObjectCategory.Discriminator &&
                    WorkflowExecutionStatus.WorkFlowExecutionStatusLicensed(_LicensingManager))
                {
                    OID removedChildCategoryID = childRemoved.ObjectCategory.GetValueCategory();
                    if (_CategoriesManager.IsOrInheritedFrom(removedChildCategoryID, BusinessLogic.Routes.Schema.Route.Category.OID))
                    {
                        // The removed route's properties are searched for the linked-document tag,
                        // and the first match wins. If the tag is absent, the OID stays
                        // Unspecified and no recalculation happens.
                        ObjectProperty[] removedKeyProps = childRemoved.ObjectProperties;
                        if (removedKeyProps != null)
                        {
                            OID routeLinkedDocument = OIDConverter.Unspecified;
                            for (int ind = 0; ind < removedKeyProps.Length; ind++)
                            {
                                if (removedKeyProps[ind].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.Route.Attributes.LinkedDocument.Tag))
                                {
                                    routeLinkedDocument = removedKeyProps[ind].Value.GetoidVal();
                                    break;
                                }
                            }
                            if (!routeLinkedDocument.IsEmptyOrUnspecified())
                            {
                                // This overload gets its own route manager from the factory,
                                // because a deletion event carries no route context.
                                _StatusApplier.RecalculateStatus(routeLinkedDocument);
                            }
                        }
                    }
                }
            }
        }
    }
}
