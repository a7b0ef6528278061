/*
 * Registers the outgoing-document form with the plugin host as an inplace form of normal priority.
 * It is bound to the "JalmeZo.Vchasno.Outgoing.Document" category and its "Vchasno send records"
 * attribute, and offered only to Vchasno operators and administrators. The host gets a new
 * DocumentFormOutgoing from each CreateInstance call. The toolbar is the standard container action
 * set plus the Send action that the form handles.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;


namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    public class DocumentFormOutgoingInfo : IFormInfo, IFormInfoUserGroup, IFormInfoOnlineHelp
    {
        /// <summary>
        /// Built from the form's type rather than this class, so it equals
        /// DocumentFormOutgoing.UniqueName.
        /// </summary>
        public static readonly string UniqueName = typeof(DocumentFormOutgoing).FullName;

        #region IExtensionInfo Members
        public FormContext Context
        {
            get
            {
                return FormContext.Inplace;
            }
        }

        public FormPriority Priority
        {
            get
            {
                return FormPriority.Normal;
            }
        }

        public IForm CreateInstance()
        {
            return new DocumentFormOutgoing();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Explicit implementation, so the interface name does not clash with the static UniqueName
        /// field.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        string IExtensionContextInfo.Name
        {
            get
            {
                return Resource.OutgoingDocumentFormName;
            }
        }

        public string Description
        {
            get
            {
                return Resource.OutgoingDocumentFormName;
            }
        }
        #endregion


        #region IFormInfo Members
        public string[] CategoryNames
        {
            get
            {
                return new string[] { "JalmeZo.Vchasno.Outgoing.Document" };
            }
        }

        /// <summary>
        /// Returns the same attribute name whatever category name is passed, since only one
        /// category is listed.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new string[] { "Vchasno send records" };
        }
        #endregion


        #region IFormInfoUserGroup Members
        public OID[] UserGroups
        {
            get
            {
                // Only these two groups get the form.
                return new OID[] { Groups.VchasnoOperators, Objects.AdministratorsGroupOID };
            }
        }
        #endregion



        #region IFormInfoOnlineHelp Members

        public string URL
        {
            get
            {
                return "https://help.example/";
            }
        }
        #endregion

        #region ICommandsInfo Members
        /// <summary>
        /// Each read builds a new array. The standard container actions come first and Send is
        /// appended last.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> toolBarInfo = new List<IActionInfo>();

                toolBarInfo.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

                // Reuses DocumentFormOutgoing.ActionSendName so the host's action matches the
                // check in the form's ActionPerform. It is placed with the File menu and shown
                // with both image and text.
                ActionInfo sendAction = new ActionInfo(DocumentFormOutgoing.ActionSendName, Resource.SendDocument, Resource.SendDocumentDescr, Resource.ImageDocumentOut, 3, ToolStripItemDisplayStyle.ImageAndText,
                                                  true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 3);

               
                toolBarInfo.Add(sendAction);

                return toolBarInfo.ToArray();
            }
        }
        #endregion
    }
}
