/*
 * Registers SEVForm with the plugin host as an in-place container form for the outgoing letter
 * category. The form is offered to the Groups.Registers and administrators groups. CreateInstance
 * builds a new SEVForm each call. ActionInfos adds to the standard container actions the send
 * command that SEVForm.ActionPerform dispatches on.
 */
using System; 
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
    public class SEVFormInfo : IFormInfo, IFormInfoUserGroup, IFormInfoOnlineHelp
    {
        /// <summary>
        /// Same value as SEVForm.UniqueName, which the form reports as FormUniqueName, so this info
        /// and the form it creates share one key.
        /// </summary>
        public static readonly string UniqueName = typeof (SEVForm).FullName;

        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        /// <summary>
        /// Приоритет
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            // Numerically higher than the 250 given by SEVDepartmentFormInfo.
            get { return (FormPriority) 750; }
        }

        /// <summary>
        /// Создание экземпляра
        /// </summary>
        public IForm CreateInstance()
        {
            return new SEVForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        #endregion

        #region IExtensionContextInfo Members

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.SEVFormName; }
        }

        #endregion

        #region IControlInfo Members

        public string Description
        {
            get { return Resource.SEVFormName; }
        }

        public string[] CategoryNames
        {
            get { return new String[] {"JalmeZo.SEV.Outgoing letter"}; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // The same single attribute name is returned for any categoryName; it is named like
            // the Acknowledgements tag that SEVForm.ContainerAttribute reads.
            return new string[] {"Acknowledgements"};
        }

        #endregion

        #region IFormInfoUserGroup Members

        public DS.OID[] UserGroups
        {
            get
            {
                return new DS.OID[] {Groups.Registers, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID};
            }
        }

        #endregion

        #region IFormInfoOnlineHelp Members

        public string URL
        {
            get { return "https://help.example/sev"; }
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // Starts from a copy of the standard container actions, so adding the send action
                // leaves ObjectContainerInplaceFormActions.ActionInfos unchanged.
                List<IActionInfo> list = new List<IActionInfo>(ObjectContainerInplaceFormActions.ActionInfos);
                // The first argument must be SEVForm.ActionSendToSEVName, because that is the
                // string SEVForm.ActionPerform compares against to start sending.
                ActionInfo sendToSEVAction = new ActionInfo(SEVForm.ActionSendToSEVName, Resource.ActionSendToSEVText,
                                                                 Resource.ActionSendToSEVText,
                                                                 Resource.ImageSendDocumentToSEV,
                                                                 3,
                                                                 ToolStripItemDisplayStyle.ImageAndText, true,
                                                                 StandardMenuNames.MenuItemFile, null, true,
                                                                 Shortcut.None, 3);
                list.Add(sendToSEVAction);
                return list.ToArray();
            }
        }

        #endregion
    }
}
