using System;
using DS;

using String = Dravodor.JalmeZo.ObjectModel.Data.String;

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
