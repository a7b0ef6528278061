/*
 * Describes IncomingLetterForm as an inplace form with normal priority for the incoming-letter
 * category. It names the standard document card form as the form it overrides. CreateInstance
 * builds the form, and ActionInfos supplies the standard document actions plus a Reply action.
 * Reply uses the same action name that IncomingLetterForm.ActionPerform checks, so pressing it
 * reaches _ActionReply_Perform.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;

using Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest;
using Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms;

using EDMSCitReq = Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.IncomingLetter
{
    public class IncomingLetterFormInfo : IFormInfoOverride, IFormInfo, IExtensionContextInfo, ICommandsInfo
    {

        #region Members of IFormInfoOverride

        /// <summary>
        /// Names the standard document card inplace form as the form this one overrides; a new
        /// array is built on each read.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[] 
                {
                    DocumentCardInplaceForm.UniqueName
                };
            }
        }

        #endregion

        #region Members of IFormInfo

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Each call returns a new form; no instance is cached or shared.
        /// </summary>
        public IForm CreateInstance()
        {
            return new IncomingLetterForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        #endregion

        #region Members of IFormUniqueData

        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Reads the static name set on IncomingLetterForm from its full type name, the same value
        /// the form class exposes.
        /// </summary>
        public string UniqueName
        {
            get { return IncomingLetterForm.UniqueName; }
        }

        #endregion

        #region Members of IFormUserData

        public string Name
        {
            get { return Resources.DocumentFormName; }
        }

        public string Description
        {
            get { return Resources.DocumentFormDescription; }
        }

        #endregion

        #region Members of ICategoriesOverrideInfo

        public string[] CategoryNames
        {
            // The category is matched by this name string; a new array is built on each read.
            get { return new string[] { "Dravodor.Document.CA.IncomingLetter" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }
        #endregion

        #region Members of ICommandsInfo

        /// <summary>
        /// Built anew on each read: the shared document actions come first, then Reply. Reply
        /// reuses the citizen-request action name, resource text and mail image, and is placed
        /// under the File menu name.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                var actionInfos = new List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
                actionInfos.AddRange(DocumentFormActions.ActionInfos);

                var actionReply = new ActionInfo(Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest.ActionNames.ActionReply, EDMSCitReq.Resources.ActionReply,
                                                    EDMSCitReq.Resources.ActionReply,
                                                    EDMSCitReq.Resources.image_Mail,
                                                    3, ToolStripItemDisplayStyle.ImageAndText, true,
                                                    StandardMenuNames.MenuItemFile,
                                                    null,
                                                    true, Shortcut.None, 3);
                actionInfos.Add(actionReply);
                return actionInfos.ToArray();
            }
        }
        #endregion
    }
}
