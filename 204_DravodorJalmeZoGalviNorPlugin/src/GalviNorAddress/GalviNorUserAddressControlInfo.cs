/*
 * Registers an address form for the professional client: it reports the form's context and managed
 * priority and creates a new GalviNorUserAddressControl on each CreateInstance call. Its icon,
 * display name and description come from resources, and it links the form to the single address
 * category. The form's commands are the shared base property-control actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.GalviNor.Plugin.GalviNorAddress
{
    public class GalviNorUserAddressControlInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {

        #region IFormInfo Members

        public FormContext Context
        {
            get
            {
                return FormContext.ProfessionalClient;
            }
        }

        public FormPriority Priority
        {
            get
            {
                return FormPriority.Managed;
            }
        }

        public IForm CreateInstance()
        {
            return new GalviNorUserAddressControl();
        }

        /// <summary>
        /// Every call throws NotSupportedException, so this info object cannot be duplicated
        /// through the interface.
        /// </summary>
        public IFormInfo Clone()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IExtensionContextInfo Members

        public Image Icon
        {
            get
            {
                return Resource.GalviNorAddressImage;
            }
        }

        public string UniqueName
        {
            get
            {
                // Taken from the control class so the info object and the form it creates report
                // the same identifier.
                return GalviNorUserAddressControl.UniqueName;
            }
        }

        public string Name
        {
            get
            {
                return Resource.GalviNorAddressControlName;
            }
        }

        public string Description
        {
            get
            {
                return Resource.GalviNorAddressControlDescription;
            }
        }

        public string[] CategoryNames
        {
            get
            {
                // A new one-element array is built on each read.
                return new string[] { Dravodor.JalmeZo.VelveLin.FMSchema.Address.Category.UniqueName };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category name, not an empty array.
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // The list is rebuilt on each read, so every caller gets a new array, though its
                // elements are the same action objects.
                List<IActionInfo> actionList = new List<IActionInfo>();
                actionList.AddRange(BasePropertiesControlActions.ActionInfos);
                return actionList.ToArray();
            }
        }

        #endregion
    }
}
