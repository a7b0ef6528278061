using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder
{
   /// <summary>
   /// Определяет модифицируемые свойства взаимодействия с папкой,
   /// в случае не включения тра визуального состава папки и документов
   /// </summary>
   [Flags]
   public enum AccessToCommandsEnum
   {
      /// <summary>
      /// Flags combine; for example 1 | 4 = 5 blocks deleting and creating documents.
      /// </summary>
      None = 0,
      //запрещено удалять документы
      BlockedDeletingDocuments = 1,
      //запрещено удалять папку
      BlockedDeletingFolder = 2,
      //запрещено создавать документы
      BlockedCreatingDocuments = 4,
      //запрещено создавать подпапки
      BlockedCreatingSubfolders = 8,
   }
}
