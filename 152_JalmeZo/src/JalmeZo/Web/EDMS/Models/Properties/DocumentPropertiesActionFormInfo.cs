using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.EDMS.Models.Properties;

using Dravodor.JalmeZo.ObjectModel.Data;

using DS;

namespace JalmeZo.Web.EDMS.Models.Properties
{
   /// <summary>
   /// Форма кнопки «Свойства» для формы просмотра или редактирования документа.
   /// </summary>
   /// <remarks>Используется механизм форм в режиме приложения, работающем без рабочего стола</remarks>
   class DocumentPropertiesActionFormInfo : IPartialActionInfo, IGuestFormInfo, IEasyModeFormInfo
   {
      /// <summary>
      /// Name, Description and Icon are empty because the button is drawn entirely by the partial
      /// view at URL.
      /// </summary>
      public string Name
      {
         get { return string.Empty; }
      }

      public string Description
      {
         get { return string.Empty; }
      }

      public string UniqueName
      {
         get { return typeof(DocumentPropertiesActionFormInfo).FullName; }
      }

      public string Icon
      {
         get { return string.Empty; }
      }

      public string[] CategoryNames
      {
         get { return new string[] { "JalmeZo.Business logic.Document" }; }
      }

      /// <summary>
      /// No object controller: the button has no server-side form logic of its own.
      /// </summary>
      public JalmeZo.Web.Modules.Forms.IPartialViewObjectController CreateObjectController(JalmeZo.Web.Controllers.ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel objectModel)
      {
         return null;
      }

      /// <summary>
      /// Частичное представление кнопки «Свойства»
      /// </summary>
      public string URL
      {
         get { return "~/Views/Properties/_DocumentPropertiesButton.cshtml"; }
      }
      /// <summary>
      /// Kнопка добавляется в "панели управления" объекта
      /// </summary>
      public PositionEnum Position
      {
         get { return PositionEnum.Top; }
      }

      /// <summary>
      /// Порядковый номер кнопки «Свойства» на панели
      /// </summary>
      public int PositionIndex
      {
         // Toolbar buttons are ordered by this index. 1055 puts the button after lower ones, such
         // as Create project at 25.
         get { return 1055; }
      }
      /// <summary>
      /// hide for guest
      /// </summary>
      public bool HideForGuest
      {
         // Guests never see the button.
         get { return true; }
      }

      public bool HideInEasyMode
      {
         // Stays visible in easy mode.
         get { return false; }
      }
   }
}
