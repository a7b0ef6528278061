namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control
{
   /// <summary>
   /// Цель: Делегат обработчика сигнала BeforeSelectionChange
   /// Комментарий: Обработчики этого сигнала не вызываются , если 
   /// идет массированное изменение позиции маршрута (например , при добавлении в маршрут)
   /// </summary>
   public delegate void BeforeSelectionChangeEventHandler(object sender, BeforeSelectionChangeEventArgs e);
}
