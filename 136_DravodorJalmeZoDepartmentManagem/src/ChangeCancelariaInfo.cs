/*
 * Describes a form plugin to its host: fixed metadata (icon, identifier, localized name and
 * description, category), the in-place context and normal priority it opens with, and a factory
 * for the ChangeCancelaria form. It also lists the commands the form offers and limits it to the
 * administrators group.
 */
using System;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.DepartmentManagement.Plugin
{
    public class ChangeCancelariaInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoUserGroup
    {
        #region IExtensionContextInfo Members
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
            // Each call builds a new form, so no form state is shared between openings.
            return new ChangeCancelaria();
        }

        #endregion

        #region IFormInfo Members
        public IFormInfo Clone()
        {
            throw new Exception("You should not call me through this method!!!");
        }

        public System.Drawing.Image Icon
        {
            get
            {
                return Resources.canc;
            }
        }

        public string UniqueName
        {
            // A constant identifier string; it must stay the same across builds so the host keeps
            // recognising this form as the same plugin.
            get { return "{20BB29FB-AF35-44af-AED1-A1673C20FA8E}"; }
        }

        public string Name
        {
            get { return Resources.ChangeCancName; }
        }

        public string Description
        {
            get { return Resources.ChangeCancDesc; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.Business logic.Department.EDMS" }; }  // You can limit hosts where you can appear from categories
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category, not an empty array, so callers must handle null.
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        // Gets the action infos
        public IActionInfo[] ActionInfos
        {
            get
            {
                // Each read builds a fresh array copied from the base property actions, so
                // changing the returned array leaves the shared list untouched.
                List<IActionInfo> availableActions = new List<IActionInfo>();
                availableActions.AddRange(BasePropertiesControlActions.ActionInfos);

                return availableActions.ToArray();
            }
        }
        #endregion

        #region IFormInfoUserGroup Members

        /// <summary>
        /// One static array shared by all instances; UserGroups hands out this same instance.
        /// </summary>
        private static readonly DS.OID[] _GROUP_ADMINS = new DS.OID[] { 
            Objects.AdministratorsGroupOID 
            };

        public DS.OID[] UserGroups
        {
            get
            {
                return _GROUP_ADMINS;
            }
        }
        #endregion
    }
}
