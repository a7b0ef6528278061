/*
 * Declares the Added, Removed and Modified change kinds, a delegate carrying DataChangedEventArgs,
 * and an internal contract for a route-row holder. The holder adds, removes and updates routes and
 * points by OID and exposes its readiness, document ID and ISynchronizeInvoke.
 */
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers
{
   public enum DataChangedContext
   {
      Added,
      Removed,
      Modified
   }

   public delegate void DataChangedEventHandler(object sender, DataChangedEventArgs e);

   internal interface IDataHolderRouteUpdate
   {
      void AddRoutes(OID[] routeOIDs);
      void RemoveRoutes(OID[] routeOIDs);
      void UpdateRoutes(OID[] routeOIDs);
      void UpdatePoints(bool queryPointNodes, params OID[] pointsOID);
      bool RowsContainsKey(OID id);
      void AddPoints(params OID[] pointsOIDs);
      void RemovePoints(params OID[] pointsOID);
      bool ReadyForUpdates { get; }
      OID DocumentID { get; }
      System.ComponentModel.ISynchronizeInvoke SyncInvoke { get; }
   }
}
