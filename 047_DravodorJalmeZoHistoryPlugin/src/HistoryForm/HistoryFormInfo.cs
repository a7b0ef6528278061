/*
 * Describes HistoryForm to the plugin host: it is shown in place at above-normal priority, it is
 * identified by the form's own unique-name constant, and each request for an instance builds a new
 * form. It also gives the history category names, the base properties actions and the two user
 * groups that the host reads for this form.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.History.Schema;
using DS;

namespace Dravodor.JalmeZo.History.Plugin.HistoryForm
{
    public class HistoryFormInfo: IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp, IFormInfoUserGroup
    {
        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.AboveNormal; }
        }

        /// <summary>
        /// Each call builds a separate form, so no form state is shared between instances.
        /// </summary>
        public IForm CreateInstance()
        {
            return new HistoryForm();
        }

        /// <summary>
        /// Cloning is not supported and always throws.
        /// </summary>
        public IFormInfo Clone()
        {
            throw new Exception("not expected");
        }
        #endregion

        #region IExtensionContextInfo Members

        public Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            // Uses the form's own constant, so the form and this description report the same
            // identifier.
            get { return HistoryForm.UniqueName; }
        }

        public string Name
        {
            get { return Resources.History; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        #endregion

        #region ICommandsInfo Members

        public string[] CategoryNames
        {
            get
            {
                return new[] { "JalmeZo.History.Entry", "JalmeZo.History.Document" };
            }
        }

        /// <summary>
        /// No category lists any attribute names.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                var result = new List<IActionInfo>();
                // Exposes only the standard properties-control actions, copied into a new array on
                // each read.
                result.AddRange(BasePropertiesControlActions.ActionInfos);
                return result.ToArray();
            }
        }

        #endregion

        #region IFormInfoOnlineHelp Members

        public string URL
        {
            get { return "000000007B6FD2257E9648EB9FBD548E25A50603"; }
        }

        #endregion

        #region IFormInfoUserGroup Members

        public OID[] UserGroups
        {
            get
            {
                // Lists the history operators group and the administrators group.
                return new[] { Dravodor.JalmeZo.ExternalModules.History.Schema.OperatorsGroup.OID, Objects.AdministratorsGroupOID };
            }
        }

        #endregion
    }
}
