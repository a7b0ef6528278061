using System;

using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;

namespace JalmeZo.Web.EDMS.Models.Kontragents
{
   /// <summary>
   /// Класс представляет реализацию метаинформации формы карточки контрагента
   /// </summary>
   public class KontragentPartialFormInfo: IPartialFormInfo, IFormInfoOverride
   {
       #region Override Object Card

       /// <summary>
       /// <see cref="IPartialFormInfo.URL"/>
       /// </summary>
       public string URL
       {
           // Reuses the general document card view; only the controller, with its duplicate check,
           // is specific to counterparties.
           get { return "~/Views/DocumentCard/_Show.cshtml"; }
       }

       /// <summary>
       /// Расположение формы карточки контрагента
       /// </summary>
       public JalmeZo.Web.Modules.Forms.PositionEnum Position
       {
           get { return PositionEnum.Center; }
       }
       /// <summary>
       /// Порядковый номер формы карточки контрагента
       /// </summary>
       public int PositionIndex
       {
           get { return 1; }
       }
       /// <summary>
       /// формат отображения данных в карточке документа
       /// </summary>
       public string Name
       {
           get { return "Resources.ReminderPartialFormName"; }
       }

       /// <summary>
       /// <see cref="IPartialFormInfo.Description"/>
       /// </summary>
       public string Description
       {
           get { return string.Empty; }
       }

       /// <summary>
       /// <see cref="IPartialFormInfo.UniqueName"/>
       /// </summary>
       public string UniqueName
       {
           get { return KontragentPartialFormInfo.FormUniqueName; }
       }

       /// <summary>
       /// <see cref="IPartialFormInfo.Icon"/>
       /// </summary>
       public string Icon
       {
           get { return string.Empty; }
       }

       /// <summary>
       /// <see cref="IPartialFormInfo.CategoryNames"/>
       /// </summary>
       public string[] CategoryNames
       {
           get { return new string[] { "Dravodor.Document.Kontragent" }; }
       }

       /// <summary>
       /// <see cref="IPartialFormInfo.CreateObjectController"/>
       /// </summary>
       public JalmeZo.Web.Modules.Forms.IPartialViewObjectController CreateObjectController(JalmeZo.Web.Controllers.ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel)
       {
           // Each card gets its own controller, which carries the duplicate check run in
           // BeforeSave.
           return new KontragentPartialObjectController(this, applicationController, partialFormModel);
       }

       /// <summary>
       /// Список уникальных имен перекрываемых форм
       /// </summary>
       public string[] OverridenFromsUniqueNames
       {
           // Replaces the standard document card form for the counterparty category. The name is a
           // string literal, so renaming that class does not update it here.
           get { return new string[] { "JalmeZo.Web.DocumentCard.Models.DocumentCard.DocumentCardPartialFormInfo" }; }
       }
       #endregion

       /// <summary>
       /// Уникальное имя формы
       /// </summary>
       public static string FormUniqueName = typeof(KontragentPartialFormInfo).FullName;
   }
}
