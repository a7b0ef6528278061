using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;


namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest
{
    /// <summary>
    /// Реализует интерфейс поиска на форме.
    /// </summary>
    public class PhisicalPersonsRequestInfo : Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOnlineHelp
    {
        /// <summary>
        /// 09.03.2009
        /// Описание расширения.
        /// Контекст, в котором будет доступно расширение. 
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Inplace; }
        }

        /// <summary>
        /// 09.03.2009
        /// Описание расширения.
        /// Приоритет доступности расширения. 
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal; }
        }
        /// <summary>
        /// 09.03.2009
        /// Интерфейс поиска.
        /// Создает экземпляр формы.
        /// </summary>
        /// <returns></returns>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            return new PhisicalPersonsRequestForm();
        }

        /// <summary>
        /// 09.03.2009
        /// Интерфейс поиска.
        /// Создает копию информации.
        /// </summary>
        /// <returns></returns>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            // The plug-in host receives null here; no copy of this info object is ever produced.
            return null;
        }

        /// <summary>
        /// 09.03.2009
        /// Интерфейс поиска.
        /// Иконка поиска в списке расширений каталога поиска.
        /// </summary>
        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// 09.03.2009
        /// Интерфейс поиска.
        /// Уникальное имя. 
        /// </summary>
        public string UniqueName
        {
            // The unique name is the full type name of the form, so renaming or moving the form
            // class changes the identity the host sees.
            get { return typeof(PhisicalPersonsRequestForm).FullName; }
        }

        /// <summary>
        /// 09.03.2009
        /// Интерфейс поиска.
        /// Имя поиска в списке расширений каталога поиска.
        /// </summary>
        public string Name
        {
            get { return JalmeZo.EDMS.Reporting.Plugin.Resource.PhisicalPersonsRequestForm_Name; }
        }

        /// <summary>
        /// 09.03.2009
        /// Интерфейс поиска.
        /// Описание поиска в списке расширений каталога поиска.
        /// </summary>
        public string Description
        {
            // Description reuses the same resource string as Name, so both show identical text.
            get { return JalmeZo.EDMS.Reporting.Plugin.Resource.PhisicalPersonsRequestForm_Name; }
        }

        /// <summary>
        /// 09.03.2009
        /// Расширение операции.
        /// Категории, которые поддерживает расширение. 
        /// </summary>
        public string[] CategoryNames
        {
            // The category string must match exactly wherever the host looks up this category;
            // changing its spelling detaches the report from it.
            get { return new string[]{"JalmeZo.EDMS.Reporting.Phisical persons requests"}; }
        }

        /// <summary>
        /// 09.03.2009
        /// Расширение операции.
        /// Возвращает перечень атрибутов,
        /// применяемых к указанной категории.
        /// </summary>
        /// <param name="categoryName">Имя категории, 
        /// для которой необходимо получить перечень атрибутов.</param>
        /// <returns>
        /// Имена атрибутов, так как они указаны 
        /// при описании классом объекта CultureData.
        /// </returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // No attribute names are supplied for any category, including the one listed above.
            return null;
        }

        /// <summary>
        /// Идентификатор раздела онлайн справки.
        /// </summary>
        public string URL
        {
            // Fixed identifier of the online help section; it is passed through unchanged.
            get { return "00000004442D27960EC847BFA0962A0E2507DECD"; }
        }

        /// <summary>
        /// 09.03.2009
        /// Настройки контекстного меню формы.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();

                // The context menu carries exactly the actions shared by all base report forms,
                // with nothing specific to this report added.
                actionInfos.AddRange(Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm.BaseReportFormActions.ActionInfos);

                return actionInfos.ToArray();
            }
        }
    }
}
