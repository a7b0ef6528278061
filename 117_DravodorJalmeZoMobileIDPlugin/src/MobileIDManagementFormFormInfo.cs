/*
 * Describes the MobileID settings form to the plugin host as an in-place form of normal priority
 * under one category. Its name and description both come from the same resource string.
 * CreateInstance builds a new MobileIDManagementForm on each call. OverridenFromsUniqueNames lists
 * the four forms this one overrides. The action list is the base properties control's actions,
 * with nothing added for this form.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer;

namespace Dravodor.JalmeZo.MobileID.Plugin
{
    /// <summary>
    /// Holds no state: every member returns a fixed value, a resource string, a new array or a new
    /// form.
    /// </summary>
    public class MobileIDManagementFormFormInfo : IFormInfoOverride
    {
        //----------------------------------------------------------------
        public static readonly string UniqueName = "MobileIDManagementForm";

        //----------------------------------------------------------------
        #region IFormInfoOverride Members

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }
        //----------------------------------------------------
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }
        //----------------------------------------------------
        public IForm CreateInstance()
        {
            // Each call returns a separate form instance, so no state is shared between forms
            // created by the host.
            return new MobileIDManagementForm();

        }
        //----------------------------------------------------
        public IFormInfo Clone()
        {
            return null;
        }
        //----------------------------------------------------
        public System.Drawing.Image Icon
        {
            get
            {
                return null;
            }
        }
        //----------------------------------------------------
        public string Description
        {
            get { return Resource.MobileIDFormName; }
        }
        //----------------------------------------------------
        public string[] CategoryNames
        {
            // A new array is built on each read, so a caller that changes it does not affect later
            // reads.
            get { return new string[] { "JalmeZo.MobileID.Library" }; }
        }
        //----------------------------------------------------
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }
        //----------------------------------------------------
        string IExtensionContextInfo.UniqueName
        {
            // The explicit implementation lets this interface property return the static
            // UniqueName field, which a public instance property with the same name would clash
            // with.
            get { return MobileIDManagementFormFormInfo.UniqueName; }
        }
        //----------------------------------------------------		
        public string Name
        {
            get { return Resource.MobileIDFormName; }
        }
        //----------------------------------------------------
        public string[] OverridenFromsUniqueNames
        {
            // Three entries come from the other forms' own UniqueName fields. The fourth is
            // written as a literal string rather than taken from a field.
            get { return new string[] { LibraryForm.UniqueName, 
                                      DocumentTypeContainerForm.UniqueName, 
                                      FolderAccessForm.UniqueName, 
                                      "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access" };}
         }
        //----------------------------------------------------
        public IActionInfo[] ActionInfos
        {
            get
            {
                // The base actions are copied into a new list and then a new array on every read,
                // so the returned array is never the one held by BasePropertiesControlActions.
                List<IActionInfo> rActionInfo = new List<IActionInfo>();

                rActionInfo.AddRange(BasePropertiesControlActions.ActionInfos);

                return rActionInfo.ToArray();
            }
        }
        //----------------------------------------------------
        #endregion
    }
}
