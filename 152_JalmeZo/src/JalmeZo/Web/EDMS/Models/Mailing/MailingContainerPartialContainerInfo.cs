using System;

using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;

using DS;

namespace JalmeZo.Web.EDMS.Models.Mailing
{
    /// <summary>
    /// Класс представляет реализацию метаинформации контейнера рассылки
    /// </summary>
    public class MailingContainerPartialContainerInfo : IPartialContainerInfo, IToolBarInfo, JalmeZo.Web.Modules.IControllerFormInfo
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
            // Containers are not loaded through a view URL; reading this throws. Content comes
            // from ControllerName/ActionName instead.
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
            get { return Resources.MailingContainerName; }
        }

        /// <summary>
        /// Описание представления
        /// </summary>
        public string Description
        {
            get { return Resources.MailingContainerDescription; }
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
            get { return "/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Mailing_16x16.png"; }
        }

        /// <summary>
        /// Индекс контейнера на представлении платы документа
        /// </summary>
        public int PositionIndex
        {
            // Tab order; 6 sits after linked documents at 3.
            get { return 6; }
        }

        /// <summary>
        /// <see cref="IPartialFormInfo.CategoryNames"/>
        /// </summary>
        public string[] CategoryNames
        {
            // Only objects in the "Object with Mailing" category get this tab.
            get { return new string[] { "JalmeZo.System.Messaging.Object with Mailing" }; }
        }
        #endregion
        #region IPartialFormInfo
        /// <summary>
        /// <see cref="IPartialFormInfo.CreateObjectController"/>
        /// </summary>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController,
                                                                   PartialFormModel partialFormModel)
        {
            // No object controller; all content loads through the EDMS action.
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
            // Tag of the Mailing attribute in string form, matching the ContainerAttributeName
            // below.
            get { return Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithMailing.Attributes.Mailing.Tag.ToStringRepresentation(); }
        }

        /// <summary>
        /// Имя атрибута контейнера в модели представления формы объекта
        /// </summary>
        public string ContainerAttributeName
        {
            // Must match the attribute name in the object form's view model, or the container
            // finds no data.
            get { return "Mailing"; }
        }

        /// <summary>
        /// Имя контроллера загрузки содержимого контейнера
        /// </summary> 
        public string ControllerName
        {
            // Content is requested from EDMS/MailingContainerControl.
            get { return "EDMS"; }
        }

        /// <summary>
        /// Имя метода загрузки содержимого контейнера
        /// </summary>
        public string ActionName
        {
            get { return "MailingContainerControl"; }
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
        public static string FormUniqueName = typeof(MailingContainerPartialContainerInfo).FullName;
    }
}
