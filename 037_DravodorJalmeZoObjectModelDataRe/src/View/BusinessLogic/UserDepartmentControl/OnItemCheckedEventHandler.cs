namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{
   /// <summary>
   /// Делегат обработчика события <see cref="onItemCheckedEventHandler"/>
   /// </summary>
   /// <param name="h">Идентификатор выбранного узла</param>
   public delegate void OnItemCheckedEventHandler(DS.OID h, bool check);
}
