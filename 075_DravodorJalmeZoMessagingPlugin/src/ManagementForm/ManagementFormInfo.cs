/*
 * Describes a plugin form to the host: which class to create, where it shows, its localized name
 * and description, its category, the existing forms it overrides and its actions. Every member
 * returns a fixed value or a freshly built object, and no state is kept between calls. ActionInfos
 * reuses the action set of the base properties control.
 */
using System;
using System.Collections.Generic;

using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.Messaging.Plugin.Reports;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.Wizard;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.Messaging.Plugin.ManagementForm;
using Dravodor.JalmeZo.Messaging.Plugin.Interfaces;

namespace Dravodor.JalmeZo.Messaging.Plugin.ManagementForm
{
    public class ManagementFormInfo : IFormInfoOverride
    {
        #region Discription for Plugin
        /// <summary>
        /// Returned through the explicit IExtensionContextInfo.UniqueName, so the static field and
        /// the interface property always give the same value.
        /// </summary>
        public static readonly string UniqueName = "LibraryMail.ManagementForm";
        #endregion

        #region IFormInfo Members

        /// <summary>
        /// Context
        /// </summary>
        public FormContext Context
        {
            // The form opens inplace at normal priority, and both values are fixed.
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// Priority
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Created instance
        /// </summary>
        /// <returns>Returns form</returns>
        public IForm CreateInstance()
        {
            // Each call creates a new ManagementForm, so no form object is shared between calls.
            return new ManagementForm();
        }

        /// <summary>
        /// Clones form information
        /// </summary>
        /// <returns>New form infornamtion instance</returns>
        public IFormInfo Clone()
        {
            // No copy is made, and the result is null on every call.
            return null;
        }

        #endregion

        #region IExtensionContextInfo Members

        /// <summary>
        /// Icon
        /// </summary>
        public System.Drawing.Image Icon
        {
            // No icon is supplied, so the property is null.
            get { return null; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            // Looked up on each read through Resource, using Resource.Culture when it is set and
            // otherwise the thread's UI culture.
            get { return Resource.ManagementFormDescription; }
        }

        /// <summary>
        /// Category names
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // A single category, and a new array is built on each read, so a caller cannot
                // alter a shared one.
                return new string[] { "JalmeZo.Business logic.Library mail" };
            }
        }

        /// <summary>
        /// Returns category attribute names
        /// </summary>
        /// <param name="categoryName">Category name</param>
        /// <returns>Returns attribute names</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Gives null, not an empty array, for any category name, including unknown or null
            // names.
            return null;
        }

        /// <summary>
        /// UniqueName
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            // Implemented explicitly because the class already has a static field named
            // UniqueName, and C# allows no second member with that name.
            get { return ManagementFormInfo.UniqueName; }
        }
        #endregion

        #region IJalmeZoXFormInfo
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                return Resource.ManagementFormName;
            }
        }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Three names come from the other forms' static fields. The fourth is a literal
                // path that must match that form's name exactly, because nothing checks it here.
                return new string[] {Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryForm.UniqueName,
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer.DocumentTypeContainerForm.UniqueName,
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder.FolderAccessForm.UniqueName,
                    "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access"
                                          };
            }
        }

        /// <summary>
        /// ActionInfo
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                // The list is filled from BasePropertiesControlActions.ActionInfos and copied into
                // a new array, so the result keeps the same actions in the same order, and
                // changing it leaves the source untouched.
                List<IActionInfo> mActionInfo = new List<IActionInfo>();
                mActionInfo.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);
                return mActionInfo.ToArray();
            }
        }
        #endregion
    }
}
