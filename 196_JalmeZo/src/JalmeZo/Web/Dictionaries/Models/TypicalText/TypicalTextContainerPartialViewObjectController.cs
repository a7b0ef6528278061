/*
 * Registers a container for the dictionary of typical texts, together with the controller it
 * creates. TypicalTextContainerPartialContainerInfo supplies fixed metadata: resource name and
 * description, an icon, a category, and a container tag taken from the TextRecordsHierarchy
 * attribute. It routes to the TypicalTextContainerControl action of the Dictionaries controller,
 * is offered in the load form, and declares that it overrides the object properties form. Its
 * CreateObjectController returns a TypicalTextContainerPartialViewObjectController. Before loading
 * and before saving, that controller forces the partial form model's edit mode to EditOnly and
 * only then hands control to the base class.
 */
using System;
using System.Collections.Generic;
using System.Web;
using JalmeZo.Web.Models;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.TypicalTexts;
using DS;
using JalmeZo.Web.Controllers;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.TextDictionary;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.Dictionaries.Models.TypicalText
{
    /// <summary>
    /// Контроллер представления объекта.
    /// </summary>
    public class TypicalTextContainerPartialViewObjectController : BasePartialViewObjectController
    {
        /// <summary>
        /// Passes the form info, application controller and partial form model straight to the base
        /// class.
        /// </summary>
        public TypicalTextContainerPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) :
            base(formInfo, ApplicationController, partialFormModel)
        {
        }

        /// <summary>
        /// The edit mode is set before base.BeforeLoad runs, so the base load sees EditOnly.
        /// </summary>
        public override void BeforeLoad()
        {
            _PartialFormModel.EditMode = EditMode.EditOnly;
            base.BeforeLoad();
        }

        /// <summary>
        /// Sets EditOnly again ahead of the base save step, so the save sees EditOnly even if the
        /// mode changed after loading.
        /// </summary>
        public override void BeforeSave()
        {
            _PartialFormModel.EditMode = EditMode.EditOnly;
            base.BeforeSave();
        }

        /// <summary>
        /// Returns the container info's unique name, so the controller and
        /// TypicalTextContainerPartialContainerInfo share one identity.
        /// </summary>
        public override string UniqueName
        {
            get { return TypicalTextContainerPartialContainerInfo.FormUniqueName; }
        }
    }

    /// <summary>
    /// Описание компонента
    /// </summary>
    class TypicalTextContainerPartialContainerInfo : JalmeZo.Web.Modules.Containers.IPartialContainerInfo, JalmeZo.Web.Modules.ToolBar.IToolBarInfo, IFormInfoOverride, JalmeZo.Web.Modules.IControllerFormInfo
    {
        /// <summary>
        /// The full type name, computed once; UniqueName returns it.
        /// </summary>
        public static string FormUniqueName = typeof(TypicalTextContainerPartialContainerInfo).FullName;
        /// <summary>
        /// URL панели инструментов.
        /// </summary>
        public string ToolBarUrl
        {
            get { return string.Empty; }
        }
        /// <summary>
        /// URL 
        /// </summary>
        public string URL
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Позиция
        /// </summary>
        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }
        /// <summary>
        /// Название
        /// </summary>
        public string Name
        {
            // The name and description come from resource strings.
            get { return Resources.TypicalTextContainerName; }
        }
        /// <summary>
        /// Описание
        /// </summary>
        public string Description
        {
            get { return Resources.TypicalTextContainerDescription; }
        }
        /// <summary>
        /// Уникальное имя
        /// </summary>
        public string UniqueName
        {
            get { return FormUniqueName; }
        }
        /// <summary>
        /// Иконка
        /// </summary>
        public string Icon
        {
            get
            {
                return "/Content/Temp/JalmeZo.Web.Dictionaries.Content.Images.TypicalTextContainer_16.png";
            }
        }


        /// <summary>
        ///  Позиция в форме
        /// </summary>
        public int PositionIndex
        {

            get
            {
                // Returns the same fixed value, 16, as the statistics component descriptions.
                return 16;
            }
        }


        /// <summary>
        /// Категория в форме загрузки.
        /// </summary>
        public string[] CategoryNames
        {
            // A new array is built on every get, so changes a caller makes to it do not carry over
            // to later reads.
            get { return new string[] { "JalmeZo.Business-logic.Typical text.Dictionary of typical texts" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Passes itself as the form info, so the created controller reports this container's
            // unique name.
            return new TypicalTextContainerPartialViewObjectController(this, applicationController, partialFormModel);
        }
        /// <summary>
        /// Тег для контейнера
        /// </summary>
        public string ContainerTag
        {
            get
            {
                // Converts the TextRecordsHierarchy attribute's tag to its string form, the form
                // PropertyTag.FromString parses elsewhere in these models.
                return Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.TextDictionary.Attributes.TextRecordsHierarchy.Tag.ToStringRepresentation();
            }
        }

        /// <summary>
        ///  Название атрибута в атрибуте с которым может работать этот контейнер.
        /// </summary>
        public string ContainerAttributeName
        {
            // A fixed literal, not a value read from the schema attribute, so it does not follow a
            // rename of TextRecordsHierarchy.
            get { return "Typical texts"; }
        }


        /// <summary>
        /// Наименование контроллера
        /// </summary>
        public string ControllerName
        {
            // Together with ActionName, this routes the component to the
            // TypicalTextContainerControl action of the Dictionaries controller.
            get { return "Dictionaries"; }
        }

        /// <summary>
        /// Наименование действия
        /// </summary>
        public string ActionName
        {
            get { return "TypicalTextContainerControl"; }
        }
        /// <summary>
        /// Признак показа в форме загрузки.
        /// </summary>
        public bool ShowInLoad
        {
            // Returns true, so this component is offered in the load form, unlike the statistics
            // container, which returns false.
            get { return true; }
        }

        /// <summary>
        /// Имена форм, которые заменяет эта форма.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            // The entry has the form of a full type name, matching how these classes build
            // UniqueName from typeof(...).FullName.
            get { return new[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" }; }
        }
    }
}
