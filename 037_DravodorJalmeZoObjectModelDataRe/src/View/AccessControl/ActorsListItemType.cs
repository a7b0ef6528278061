using System;
using DS;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
   /// <summary>
   /// Определяет возможные значения типа элемента списка акторов.
   /// </summary>
   public enum ActorsListItemType
   {
      /// <summary>
      /// Пользователь/
      /// </summary>
      User,

      /// <summary>
      /// Группа пользователей.
      /// </summary>
      Group
   }
}
