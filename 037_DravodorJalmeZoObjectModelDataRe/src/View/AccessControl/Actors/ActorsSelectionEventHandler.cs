namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Actors
{
   /// <summary>
   /// Делегат обработчика события выбора акторов.
   /// </summary>
   /// <param name="sender">В текущей реализации, обработчик события не используется.</param>
   /// <param name="e">Содержит информацию по выбраным акторам.</param>
   public delegate void ActorsSelectionEventHandler(object sender, ActorsSelectionEventArgs e);
}
