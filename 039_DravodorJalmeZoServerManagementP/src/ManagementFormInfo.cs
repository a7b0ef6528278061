/*
 * Describes the management form to the form registry: it opens inplace with high priority, has no
 * icon, takes its name and description from resources, and reuses the standard properties-form
 * actions. It also lists the unique names of the forms it overrides: the library, document type
 * container and folder access forms, plus one publication access form that is given by path.
 * CreateInstance supplies the ManagementForm that this description stands for.
 */
using System;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    public class ManagementFormInfo : IFormInfoOverride
    {
        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.High; }
        }

        /// <summary>
        /// Допустимо вернуть null. Тогда, если в менеджере команд (в дереве команд) элементу
        /// будет назаначено имя команды этой формы, дляэтого элемента иконка будет установлена в null.
        /// </summary>
        public Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            // The static name is shared with ManagementForm, so the registry entry and the form
            // itself use one identifier.
            get { return ManagementForm.UniqueName; }
        }

        public string Name
        {
            get { return Dravodor.JalmeZo.ServerManagement.Plugin.Resources.ManagementFormName; }
        }

        public string Description
        {
            get { return Dravodor.JalmeZo.ServerManagement.Plugin.Resources.ManagementFormDescription; }
        }

        public string[] CategoryNames
        {
            // A new array is returned on every read, so a caller that changes it does not affect
            // later reads.
            get { return new string[] { "JalmeZo.Business logic.Server libraries" }; }
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                return BasePropertiesControlActions.ActionInfos;
            }
        }

        #endregion
        #region IFormInfoOverride Members

        public string[] OverridenFromsUniqueNames
        {
            get 
            {
                // The last entry is written out as a literal path, while the others come from each
                // form's UniqueName constant.
                return new string[] {
                    LibraryForm.UniqueName,
                    DocumentTypeContainerForm.UniqueName,
                    FolderAccessForm.UniqueName,
                    "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access"
                };
            }
        }

        #endregion
        #region IFormInfo Members


        public IFormInfo Clone()
        {
            return null;
        }

        #endregion
        #region IFormInfo Members


        public IForm CreateInstance()
        {
            // Nothing is cached: each call builds a new form, which stays inactive until its
            // activation routine runs.
            return new ManagementForm();
        }

        #endregion
        #region ICommandsInfo Members

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion
    }
}
