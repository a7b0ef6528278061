/*
 * Describes the form for objects in the WorkTask category. It reuses the document card's _Show
 * view at the bottom of the form and builds a WorkTaskPartialViewObjectController. Through
 * OverridenFromsUniqueNames it names the document card form that it stands in for, and it is shown
 * to guests.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.EDMS.Models.WorkTask
{
    /// <summary>
    /// Описание формы рабочей задачи
    /// </summary>
    public class WorkTaskPartialContainerInfo : IPartialFormInfo, IFormInfoOverride
    {
        /// карточка документа
        public string URL
        {
            // Points at the document card's view path rather than a view of its own.
            get { return "~/Views/DocumentCard/_Show.cshtml";  }
        }
        public PositionEnum Position
        {
            get
            {
                return JalmeZo.Web.Modules.Forms.PositionEnum.Bottom;
            }
        }

        /// <summary>
        /// Позиция на форме
        /// </summary>
        public int PositionIndex
        {
            get
            {
                return 1;
            }
        }

        public string Name
        {
            get { return string.Empty; }
        }
        public string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Static full type name, returned by UniqueName; renaming or moving the class changes it.
        /// </summary>
        public static string FormUniqueName = typeof(WorkTaskPartialContainerInfo).FullName;
        public string UniqueName
        {
            get { return FormUniqueName; }
        }
        public string Icon
        {
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.EDMS.WorkTask" }; }
        }
        /// <param name="applicationController">Контроллер приложения, в котором будет создана форма</param>
        /// <param name="partialFormModel">Объект, с которым связана форма</param>
        /// <returns>Созданный контроллер формы</returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // A new controller on each call; that controller stamps the author on new work tasks
            // after load.
            return new WorkTaskPartialViewObjectController(this, applicationController, partialFormModel);
        }

        /// <summary>
        /// Список имен форм, которых замещает данная форма
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            // Names the replaced form by its full type name as a literal, so the name does not
            // follow renames of that type.
            get { return new string[] { "JalmeZo.Web.DocumentCard.Models.DocumentCard.DocumentCardPartialFormInfo" }; }
        }

        public bool HideForGuest
        {
            // False: unlike the button infos in this document, this form is not hidden for guests.
            get { return false; }
        }

    }
}
