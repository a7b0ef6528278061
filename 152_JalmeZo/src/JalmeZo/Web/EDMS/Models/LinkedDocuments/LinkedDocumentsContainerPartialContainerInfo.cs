using System;

using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;

using DS;

namespace JalmeZo.Web.EDMS.Models.LinkedDocuments
{
   /// <summary>
   /// Класс представляет реализацию метаинформации контейнера связанных документов
   /// </summary>
   public class LinkedDocumentsContainerPartialContainerInfo: IPartialContainerInfo, IToolBarInfo, JalmeZo.Web.Modules.IControllerFormInfo
   {
       #region IToolBarInfo

       /// <summary>
       /// url кнопки панели инструментов, расположенной на форме-контейнере
       /// </summary>
       public string ToolBarUrl
       {
           get { return String.Empty; }
       } 
       #endregion
       #region IPartialFormInfo
        #region IFormInfo
        /// <summary>
        /// <see cref="IPartialFormInfo.URL"/>
        /// </summary>
       public string URL
       {
           // Containers are not loaded through a view URL; reading this throws. Content comes from
           // ControllerName/ActionName instead.
           get { throw new NotSupportedException(); }
       }

        /// <summary>
        /// <see cref="IPartialFormInfo.Position"/>
        /// </summary>
       public PositionEnum Position
       {
           // Shown as a tab on the document card.
           get { return PositionEnum.Center; }
       } 
        #endregion
        #region IBaseFormInfo
        /// <summary>
       /// Имя контейнера
       /// </summary>
       public string Name
       {
           get { return Resources.LinkedDocumentsPartialFormName; }
       }

       /// <summary>
       /// Описание представления
       /// </summary>
       public string Description
       {
           // Uses the same resource as Name.
           get { return Resources.LinkedDocumentsPartialFormName; }
       }

       /// <summary>
       /// Имя формы
       /// </summary>
       public string UniqueName
       {
           get { return FormUniqueName; }
       }

       /// <summary>
       /// Изображение контейнера
       /// </summary>
       public string Icon
       {
           get { return "/Content/Temp/JalmeZo.Web.EDMS.Content.Images.document.png"; }
       }

       /// <summary>
       /// Индекс контейнера на представлении платы документа
       /// </summary>
       public int PositionIndex
       {
           // Tab order; 3 puts it before the mailing tab at 6.
           get { return 3; }
       }

       /// <summary>
       /// <see cref="IPartialFormInfo.CategoryNames"/>
       /// </summary>
       public string[] CategoryNames
       {
           // Only objects in the "Object with linked documents" category get this tab.
           get { return new string[] { "JalmeZo.EDMS.Object with linked documents" }; }
       }
        #endregion
        #region IPartialFormInfo
        /// <summary>
        /// <see cref="IPartialFormInfo.CreateObjectController"/>
        /// </summary>
       public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
       {
           // No object controller; content loads through the EDMS action.
           return null;
       } 
        #endregion 
       #endregion

       #region IPartialContainerInfo

       /// <summary>
       /// Тэг контейнера
       /// </summary>
       public string ContainerTag
       {
          // Tag of the linked documents attribute in string form, matching ContainerAttributeName.
          get { return Dravodor.JalmeZo.ExternalModules.EDMS.Schema.ObjectWithLinkedDocuments.Attributes.LinkedDocuments.Tag.ToStringRepresentation(); }
       }

       /// <summary>
       /// Имя атрибута контейнера в модели представления формы объекта
       /// </summary>
       public string ContainerAttributeName
       {
           // Must match the attribute name in the object form's view model.
           get { return "EDMS_FIELD_LINKED_DOCUMENTS"; }
       }

       /// <summary>
       /// Имя контроллера загрузки содержимого контейнера
       /// </summary>
       public string ControllerName
       {
           get { return "EDMS"; }
       }

       /// <summary>
       /// Имя метода загрузки содержимого контейнера
       /// </summary>
       public string ActionName
       {
           // Content is requested from EDMS/LinkedDocumentsContainerControl.
           get { return "LinkedDocumentsContainerControl"; }
       }

       /// <summary>
       /// Признак предзагрузки свойства контейнера при котором контейнер должен выполнять предзагрузку данных
       /// </summary>
       public bool ShowInLoad
       {
           // false: data is not preloaded with the card.
           get { return false; }
       }

       #endregion

       /// <summary>
       /// Уникальное имя формы
       /// </summary>
       public static string FormUniqueName = typeof(LinkedDocumentsContainerPartialContainerInfo).FullName;
   } 
}
