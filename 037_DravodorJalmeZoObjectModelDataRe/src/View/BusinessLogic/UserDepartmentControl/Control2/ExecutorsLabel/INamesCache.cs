/*
 * Name cache contract: entries are added from one ObjectData or from OIDs with a session, then
 * looked up by OID and counted.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ExecutorsLabel
{
   public interface INamesCache
   {
      void Add(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ObjectDatas.ObjectData data);
      void Add(DS.OID[] ids, Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session);
      string GetName(DS.OID id);
      int Count { get; }
   }
}
