using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.EDMS.Models.Properties
{
    /// <summary>
    /// Контроллер формы области карточки документа
    /// </summary>
    public class HomeFolderFinderObjectController : BasePartialViewObjectController
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="formInfo">Информация об управляемой форме</param>
        /// <param name="ApplicationController">Контролллер управляющий частичным представлением</param>
        /// <param name="partialFormModel">Модель частичного представления</param>
        public HomeFolderFinderObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }
    }
}
