namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{
   /// <summary>
   ///  Делегат обработчика события <see cref="onBeforeItemChicked"/>
   /// </summary>
   /// <param name="h">Идентификатор нажатого узла</param>
   public delegate void OnBeforeItemClickedEventHandler(DS.OID h);
}
