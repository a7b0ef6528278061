namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.CopyReferencePoint
{
    using System;
    using System.Drawing;

    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;

    /// <summary>
    /// Информация о форме, указывающей копии документа для ознакомления.
    /// </summary>
    public
        class CopyReferenceFormInfo : IFormInfoOverride, IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        #region IFormInfoOverride Members

        /// <summary>
        /// Контекст формы.
        /// </summary>
        public
            FormContext Context
        {
            get
            {
                // The form is shown as a data control inside the object view.
                return FormContext.Inplace;
            }
        }

        /// <summary>
        /// Приоритет формы.
        /// </summary>
        public
            FormPriority Priority
        {
            get
            {
                // Main priority lets this form take precedence over other forms registered for the
                // same category.
                return FormPriority.Normal;
            }
        }

        /// <summary>
        /// Создать экземпляр.
        /// </summary>
        /// <returns>Созданный экземпляр</returns>
        public
            IForm CreateInstance()
        {
            return new CopyReferenceForm();
        }
        /// <summary>
        ///  Пустышка.
        /// </summary>
        /// <returns>Пустая информация о форме.</returns>
        public
            IFormInfo Clone()
        {
            // Cloning yields null, so callers get no copy of this descriptor.
            return null;
        }

        /// <summary>
        /// Иконка.
        /// </summary>
        public
            Image Icon
        {
            get
            {
                return null;
            }
        }
      
        /// <summary>
        /// Уникальное имя виджета.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get
            {
                // The explicit interface member returns the static name, so both paths report the
                // same identifier.
                return UniqueName;
            }
        }
        #endregion

        /// <summary>
        /// Уникальное имя виджета.
        /// </summary>
        public static readonly String UniqueName = "CopyReferenceForm";
        #region IFormInfo Members

        /// <summary>
        /// Headline.
        /// </summary>
        public
            String Name
        {
            get
            {
                return Resources.CopyReferenceForm_Text;
            }
        }

        /// <summary>
        /// Краткое описание.
        /// </summary>
        public
            String Description
        {
            get
            {
                return Resources.CopyReferenceForm_Description;
            }
        }

        /// <summary>
        /// Имена классов, для которых предназначена форма.
        /// </summary>
        public
            String[] CategoryNames
        {
            get
            {
                // The form is offered only for objects of this category name, which must match the
                // stored category exactly.
                return new String[] {"JalmeZo.EDMS.Routes.Copy reference point"};
            }
        }


        /// <summary>
        /// Атрибуты класса. Если атрибуты отсутствуют, то будут отображены
        /// все.
        /// </summary>
        /// <param name="categoryName">Имя класса</param>
        /// <returns>Имена атрибутов</returns>
        public
            String[] GetCategoryAttributeNames(String categoryName)
        {
            // Returning null shows all attributes of the category.
            return null;
        }

        /// <summary>
        /// Переопределить формы.
        /// </summary>
        public
            String[] OverridenFromsUniqueNames
        {
            get
            {
                // These forms are replaced by this one, so the collaborators and executors views
                // are not shown alongside it.
                return new String[]
                {
                    Dravodor.JalmeZo.EDMS.Plugins.Routes.AccompliceInplaceForm.CollaboratorsInplaceFormInfo.UniqueName,
                    "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Routes.Route point\\Executors"
                };
            }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                // A new array is built on each read, so callers cannot alter the shared action
                // list.
                System.Collections.Generic.List<IActionInfo> infos = new System.Collections.Generic.List<IActionInfo>();
               
                infos.AddRange(RoutePointControlActions.ActionInfos);
                return infos.ToArray();
            }
        }
        #endregion
    }
}
