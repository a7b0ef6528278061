using System;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form;
using Dravodor.JalmeZo.ExternalModules.Request.Schema;

namespace Dravodor.JalmeZo.Request.Plugin
{
    /// <summary>
    /// Параметры формы для отображения на панели ссылки на запрос.
    /// Назначение формы - предоставление возможности проектирования маршрута.
    /// По умолчанию действует с категориями, производными от[Маршрут], 
    /// вложенных в категории, производные от [Документ запроса]/[Маршруты].
    /// При этом используется внутренняя форма списка [Редактор точек маршрута].
    /// </summary>
    public class DesignerFormInfo : IFormInfoOverride
    {
        /// <summary>
        /// Shown inline in the panel of the owning object, not as a separate window.
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new DesignerForm();
        }

        public IFormInfo Clone()
        {
            // Cloning this descriptor is not supported; callers must create new instances instead.
            throw new NotSupportedException();
        }

        public Image Icon
        {
            get { return Resources.ImageRoute; }
        }

        public string UniqueName
        {
            get { return FormsNames.DesignerForm.UniqueName; }
        }

        public string Name
        {
            get { return Resources.FormName; }
        }

        public string Description
        {
            get { return ""; }
        }

        public string[] CategoryNames
        {
            get
            {
                // Bound only to this category; the summary's wider set of categories is not
                // handled by this list.
                return new[] { "Dravodor.JalmeZo.Request.Route" };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return (null);
        }

        /// <summary>
        /// Формы, которые данная форма заменяет полностью.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // The designer replaces the inline container forms for route points and for next
                // routes, so it shows instead of those lists.
                return new[]
                           {
                               "JalmeZo.System.Object.ObjectContainerInplaceForm\\Dravodor.JalmeZo.Request.Route\\Route points",
                               "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Routes.Route\\Next routes",
                           };
            }
        }
        /// <summary>
        /// The route designer offers the actions of the properties control it extends, as the data representation registers it.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos; }
        }
    }
}
