/*
 * Registers FolderForm with the plugin host as an in-place, normal-priority replacement for the
 * standard FolderControl form, for objects of the two task-folder categories in CategoryNames. The
 * host builds the form through CreateInstance. The identifier reported here is
 * FolderForm.UniqName, the same value the form returns, which ties this description to its
 * instances. The command list adds nothing to the standard folder control actions.
 */
using System.Collections.Generic;
using System.Drawing;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Folders;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder;

namespace Dravodor.JalmeZo.EDMS.Plugins
{
    /// <summary>
    /// Информация о экранной форме управления объектами данных
    /// с категорией JalmeZo.EDMS.Tasks incoming folder и 
    /// JalmeZo.EDMS.Tasks outgoing folder
    /// </summary>
    public class FolderFormInfo : IFormInfoOverride, ICommandsInfo
    {
        #region Реализация интерфейса IFormInfoOverride

        /// <summary>
        /// Список форм с Uinque-Name которых будет перезаписана данная форма
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Names the base FolderControl form as the one this form replaces.
                return new string[]{FolderControl.UniqueName};
            }
        }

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
            // Each call builds a new form, and its check box is set only later in ActivateRoutine.
            return new FolderForm();
        }

        /// <summary>
        /// Клонировать
        /// </summary>
        public IFormInfo Clone()
        {
            return null;
        }

        #region Данные самой формы
        public Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return FolderForm.UniqName; }
        }

        public string Name
        {
            get { return Resource.FolderFormName; }
        }

        public string Description
        {
            get { return Resource.FolderFormDescription; }
        }

        public string[] CategoryNames
        {
            get
            {
                // Builds a new array on every read, so a caller that changes the returned array
                // does not affect later reads.
                return new string[]
                           {
                               "JalmeZo.EDMS.Tasks incoming folder",
                               "JalmeZo.EDMS.Tasks outgoing folder",
                           };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion
        #endregion

        #region Реализация интерфейса ICommandsInfo
        public IActionInfo[] ActionInfos
        {
            get
            {
                // Copies the base folder actions into a new list and array on each read, so
                // callers never share the returned array.
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                actionInfos.AddRange(FolderControlActions.ActionInfos);

                return actionInfos.ToArray();
            }
        }
        #endregion
    }
}
