namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.Resolution
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.EDMS.Plugins.Vise;
    #endregion
    
    /// <summary>
    /// Информация о Форме Резолюции.
    /// </summary>
    public class ResolutionInplaceFormInfo : IFormInfoOverride, ICommandsInfo, IFormInfoOnlineHelp
    {
        #region IFormInfo Members

        /// <summary>
        /// Получает значение, определяющее, в каком окружении создается форма 
        /// при обработке ActivateContent.
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// Получает значение, определяющее приоритет формы при обработке ActivateContent.
        /// </summary>
        public FormPriority Priority
        {
            // This is Normal, above the Low priority of the resolutions container view.
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Создает новый экземпляр формы.
        /// </summary>
        /// <returns>
        /// Новый экземпляр формы.
        /// </returns>
        public IForm CreateInstance()
        { 
            return new ResolutionInplaceForm();
        }

        /// <summary>
        /// Создает типизированную копию данных формы.
        /// </summary>
        /// <returns>Типизированная копия данных формы.</returns>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Получает иконку формы.
        /// </summary>
        public Image Icon
        {
            get { return Resource.ImageResolution; }
        }

        /// <summary>
        /// Получает идентификатор формы.
        /// </summary>
        public string UniqueName
        {
            get { return ResolutionInplaceForm.UniqueName; }
        }

        /// <summary>
        /// Получает имя формы.
        /// </summary>
        public string Name
        {
            get { return Resource.ResolutionFormName; }
        }

        /// <summary>
        /// Получает описание формы.
        /// </summary>
        public string Description
        {
            get { return Resource.ResolutionFormDescription; }
        }

        /// <summary>
        /// Получает названия категорий, для объектов которых будет отображаться форма.
        /// </summary>
        public string[] CategoryNames
        {
            get { return new string[] { "Dravodor.Document.SB.Resolution" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Null, unlike the container view, which requires the EDMS_RESOLUTION attribute.
            return null;
        }

        #endregion

        #region IFormInfoOverride Members

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Both forms are replaced by this one for resolution objects. The first name is a
                // literal and must match that form's unique name exactly.
                return new string[] {
                    "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Routes.Route point\\Next route points",
                                
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.DocumentCardInplaceForm.UniqueName
                };
            }
        }

        #endregion

        #region IFormInfoOnlineHelp Members

        /// <summary>
        /// URL страницы в интернет-справочнике, содержащей описание формы
        /// </summary>
        public string URL
        {
            get
            {
                return "0000000477CA0DDFC11F4C66917DA67A9C4DBDB1";
            }
        }

        #endregion

        #region ICommandsInfo Members
        /// <summary>
        /// Комплект относящийся к формам JalmeZo.
        /// </summary>

        public IActionInfo[] ActionInfos
        {
            get
            {
                var result = new List<IActionInfo>();
                
                // The base form actions come first, and the show-content toggle is appended after
                // them.
                result.AddRange(ViseBaseFormActions.ActionInfos);

                // The name must equal ResolutionInplaceForm.ActionShowContentName, because
                // ActionPerform and the toggle lookup match on it. The action shows as an image
                // only, under the File menu.
                var actionFirst = new ActionInfo(
                    ResolutionInplaceForm.ActionShowContentName,
                    Resource.ShowContentText,
                    Resource.ShowContentText,
                    Resource.ImageContent,
                    -1,
                    ToolStripItemDisplayStyle.Image,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None
                    ,-1
                    );
                result.Add(actionFirst);
                
                return result.ToArray();

            }
        }

        #endregion
    }
}
