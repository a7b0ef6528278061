using System;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.SimpleControls.Model;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.DocumentCard.Models.DocumentCard
{
    /// <summary>
    /// Информация о дополнительной форме
    /// </summary>
    public class DocumentCardPartialFormInfo : IPartialFormInfo, IFormInfoOverride
    {
        /// <summary>
        /// Строка для уникального имени формы.
        /// </summary>
        public static string FormUniqueName = typeof(DocumentCardPartialFormInfo).FullName;
        /// <summary>
        /// URL представления, ассоциированного с формой.
        /// </summary>
        public string URL
        {
            get
            {
                return "~/Views/DocumentCard/_Show.cshtml";
            }
        }

        /// <summary>
        /// Позиция формы.
        /// </summary>
        public PositionEnum Position
        {
            get { return PositionEnum.Before; }
        }

        /// <summary>
        /// Позиция формы в списке.
        /// </summary>
        public Int32 PositionIndex
        {
            get { return 1; }
        }

        /// <summary>
        /// Имя формы.
        /// </summary>
        public string Name
        {
            get { return Resource.DocumentCardName; }
        }

        /// <summary>
        /// Описание формы.
        /// </summary>
        public string Description
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public string UniqueName
        {
            // The controller reports this same value as its UniqueName and uses it as the key
            // under which the tag lists are stored in PartialProperties, so renaming it must keep
            // all three in step.
            get { return FormUniqueName; }
        }

        /// <summary>
        /// Иконка формы.
        /// </summary>
        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.DocumentCard.Content.Images.DocumentCard.png"; }
        }

        /// <summary>
        /// Категории, в которых может быть загружено представление и отображена форма.
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // Matches the category name tested in IsBaseDocumentDisplayName, so the form is
                // offered for the same documents whose names it can generate.
                return new string[] { "JalmeZo.Business logic.Document" };
            }

        }

        /// <summary>
        /// Получение контроллера объекта формы.
        /// </summary>
        /// <param name="applicationController"> Контроллер приложения. </param>
        /// <param name="partialFormModel"> Модель дополнительной формы. </param>
        /// <returns> Контроллер объекта формы. </returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel)
        {
            return new DocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
        }

        /// <summary>
        /// Уникальные имена форм,  которые могут быть переопределены текущей формой.
        /// </summary>
        /// <returns> Уникальные имена форм. </returns>
        public string[] OverridenFromsUniqueNames
        {
            // Naming the generic properties form here is what lets this card be shown in its place
            // for documents; a typo in the full type name would leave both forms in effect.
            get
            {
                return
                    new string[]
                    {
                        "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo",
                    };
            }
        }

    }
}
