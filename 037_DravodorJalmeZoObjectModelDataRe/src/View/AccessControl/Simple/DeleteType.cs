namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Simple
{
   /// <summary>
   /// Определяет возможных разрешения на удаление для пользователей, относительно объекта.
   /// </summary>
   public enum DeleteType
   {
      //Запрещено удалять объекты
      NotAllowed = 0,

      //Разрешено удалять только свои объекты
      Own = 1,

      //Разрешено удалять любые объекты
      All = 2
   }
}
