/*
 * Describes a low-priority inplace-container form for objects of the "object with resolutions"
 * category, limited to the EDMS_RESOLUTION attribute. The form it creates is
 * ResolutionsInplaceContainerForm. It is offered to three groups: registers, can-set-resolution
 * and can-prepare-resolution. It overrides no other form, has no icon, and exposes only the
 * standard object-container actions.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.Resolution
{
#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
#endregion
    
    public class ResolutionsInplaceContainerFormInfo : IFormInfoOverride, ICommandsInfo, IFormInfoUserGroup, IFormInfoOnlineHelp

    {
        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Low; }
        }

        public IForm CreateInstance()
        {
            return new ResolutionsInplaceContainerForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return ResolutionsInplaceContainerForm.UniqueName; }
        }

        public string Name
        {
            get { return Resource.ResolutionsInplaceContainerForm_Name; }
        }

        public string Description
        {
            get { return Resource.ResolutionsInplaceContainerForm_Description; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.EDMS.Object with resolutions"  }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // The same single attribute name is returned whatever category name is passed.
            return new string[] { "EDMS_RESOLUTION" };
        }

        #endregion

        #region IFormInfoOverride Members

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region IFormInfoUserGroup Members

        public DS.OID[] UserGroups
        {
            get
            {
                // The form is offered to members of these three groups.
                return new DS.OID[] { 
                    Groups.Registers, 
                    Groups.CanSetResolution, 
                    Groups.CanPrepareResolution 
                };
            }
        }
        #endregion

        #region IFormInfoOnlineHelp Members

        public string URL
        {
            get
            {
                return "0000000477CA0DDFC11F4C66917DA67A9C4DBDB1";
            }
        }

        #endregion


        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get 
            {
                // Each call builds a new array from the standard object-container action infos, so
                // changing the result does not alter the shared list.
                var aa = new List<IActionInfo>();
                aa.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

                return aa.ToArray();
            }
        }
        #endregion
    }
}
