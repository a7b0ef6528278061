namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control
{
   /// <summary>
   /// Цель: Делегат обработчика сигнала AfterSelectionChange
   /// Комментарий: Обработчики этого сигнала не вызываются , если 
   /// идет массированное изменение позиции маршрута (например , при добавлении в маршрут)
   /// </summary>
   public delegate void AfterSelectionChangeEventHandler(object sender, AfterSelectionChangeEventArgs e);
}
