/*
 * Describes the library management form to the plugin framework. It reports an in-place form of
 * normal priority for the BrimeTro library category, creates LibraryManagementForm instances and
 * lists the forms it overrides. It publishes the base properties actions plus the start
 * initialization action, whose name is the same constant LibraryManagementForm checks in
 * ActionPerform.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;
using System;
using System.Collections.Generic;

namespace BrimeTro.Plugin
{
    /// <summary>
    /// Информация о форме "Библиотека"
    /// </summary>
    public class LibraryManagementFormInfo : IFormInfoOverride
    {
        static public readonly string UniqueName = "BrimeTro.Library.ManagementForm";
        #region IFormInfo Members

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
            return new LibraryManagementForm();
        }

        /// <summary>
        /// Returns null, so callers get no copy of this info object.
        /// </summary>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Иконка
        /// </summary>
        public System.Drawing.Image Icon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description
        {
            get
            {
                return Resource.ManagementFormDescription;
            }
        }

        /// <summary>
        /// A new array is built on each read, so a caller that changes it does not affect later
        /// reads.
        /// </summary>
        public String[] CategoryNames
        {
            get
            {
                return new string[]
                {
                    "BrimeTro.BrimeTro library",
                };
            }
        }

        /// <summary>
        /// Returns null for every category name, including the one listed in CategoryNames.
        /// </summary>
        public String[] GetCategoryAttributeNames( String categoryName )
        {
            return null;
        }

        #endregion

        #region IExtensionContextInfo Members

        /// <summary>
        /// Explicit implementation returning the static UniqueName, so the public static field and
        /// the interface property always agree.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get
            {
                return LibraryManagementFormInfo.UniqueName;
            }
        }

        /// <summary>
        /// Наименование
        /// </summary>
        public string Name
        {
            get
            {
                return Resource.ManagementFormName;
            }
        }

        /// <summary>
        /// Наименования переопределяемых форм
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Unique names of the forms this form replaces: three come from the framework's
                // form classes, and the fourth is written out as a path string.
                return new string[]
                    {
                        LibraryForm.UniqueName,
                        DocumentTypeContainerForm.UniqueName,
                        FolderAccessForm.UniqueName,
                        "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access",
                    };
            }
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // The list is rebuilt on every read, with the base actions first and then the
                // start initialization action, added to the File menu with image and text display.
                List<IActionInfo> actions = new List<IActionInfo>();

                actions.AddRange( BasePropertiesControlActions.ActionInfos );

                ActionInfo startInit = new ActionInfo( LibraryManagementForm.ACTION_START_INITIALIZATION, Resource.StartInitializationText, Resource.StartInitializationDescr, Resource.ImageStartInit, -1, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile );
                actions.Add( startInit );

                return actions.ToArray();
            }
        }

        #endregion
    }
}
