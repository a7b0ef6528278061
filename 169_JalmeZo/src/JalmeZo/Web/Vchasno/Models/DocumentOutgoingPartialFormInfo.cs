/*
 * Describes a partial container form placed in the centre for objects of category
 * "JalmeZo.Vchasno.Outgoing.Document" and visible to the VchasnoOperators group. Unlike the
 * incoming form it supplies no object controller, so there is no BeforeLoad step that fills
 * partial properties. Its container members name the SendRecords attribute tag, the controller
 * "Vchasno" and the action "DocumentOutgoingControl", with ShowInLoad set to false.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.Vchasno;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Vchasno.Models
{
    public class DocumentOutgoingPartialFormInfo : IPartialContainerInfo, IFormInfoUserGroup, JalmeZo.Web.Modules.IControllerFormInfo
    {
        /// <summary>
        /// Derived from the type's full name, so renaming or moving the class changes the form's
        /// unique name.
        /// </summary>
        public static string FormUniqueName = typeof(DocumentOutgoingPartialFormInfo).FullName;

        #region Implementation of IPartialToolBarInfo

        /// <summary>
        /// Empty string, so no toolbar view is named for this form.
        /// </summary>
        public string ToolBarUrl { get { return string.Empty; } }
        /// <summary>
        /// Путь к представлению
        /// </summary>
        public string URL { get { return "~/Views/_VchasnoDocumentOutgoingControl.cshtml"; } }

        /// <summary>
        /// Расположение
        /// </summary>
        public PositionEnum Position { get { return PositionEnum.Center; } }

        /// <summary>
        /// Индекс позиции
        /// </summary>
        public int PositionIndex { get { return 7; } }

        #endregion

        #region Implementation of IBaseFormInfo

        /// <summary>
        /// Наименование формы
        /// </summary>
        public string Name { get { return Resources.DocumentOutgoingPartialFormName; } }

        /// <summary>
        /// Описание формы
        /// </summary>
        public string Description { get { return string.Empty; } }

        /// <summary>
        /// Уникальное имя формы
        /// </summary>
        public string UniqueName { get { return FormUniqueName; } }

        /// <summary>
        /// Иконка
        /// </summary>
        public string Icon { get { return "/Content/Temp/JalmeZo.Web.Vchasno.Content.Images.send_vchasno.png"; } }

        #endregion

        #region Overrides of IFormInfoCategory

        /// <summary>
        /// Коллекция типов на которые распространяется действие формы
        /// </summary>
        public string[] CategoryNames { get { return new string[] { "JalmeZo.Vchasno.Outgoing.Document" }; } }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController,  PartialFormModel partialFormModel)
        {
            // Always returns null, so any caller receives no object controller for this form and
            // no partial properties are populated from the object.
            return null;
        }

        #region Implementation of IPartialContainerInfo

        /// <summary>
        /// Computed on each read as the string representation of the SendRecords attribute tag.
        /// </summary>
        public string ContainerTag { get { return Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.DocumentOutgoing.Attributes.SendRecords.Tag.ToStringRepresentation(); } }

        /// <summary>
        /// A fixed English literal, not taken from the resources as Name is.
        /// </summary>
        public string ContainerAttributeName { get { return "Vchasno send records"; } }

        public string ControllerName { get { return "Vchasno"; } }

        public string ActionName { get { return "DocumentOutgoingControl"; } }

        /// <summary>
        /// False for this container.
        /// </summary>
        public bool ShowInLoad { get { return false; } }

        #endregion

        /// <summary>
        /// Имена групп пользователей, кто может видеть данную форму
        /// </summary>
        public OID[] UserGroups { get { return new OID[] { Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Groups.VchasnoOperators }; } }
        #endregion
    }
}
