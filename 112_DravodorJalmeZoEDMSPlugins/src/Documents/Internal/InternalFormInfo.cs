/*
 * Registers InternalForm as the in-place replacement for the standard document card and project
 * forms, for the internal letter category named below. Clone and GetCategoryAttributeNames both
 * return null, and no icon is supplied. Its action list is the project form's actions plus one
 * send-internal action, and InternalForm reacts to that action by the same ActionNames constant.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.Internal
{
    public class InternalFormInfo : IFormInfoOverride
    {
        #region IFormInfo Members

        /// <summary>
        /// InternalForm replaces both of these base forms for the listed category.
        /// </summary>
        public string[] OverridenFromsUniqueNames => new[]
            {
                DocumentCardInplaceForm.UniqueName, DocumentProjectForm.UniqueName
            };

        public FormContext Context => FormContext.Inplace;

        public FormPriority Priority => FormPriority.Normal;

        public IForm CreateInstance()
        {
            return new InternalForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        #endregion

        #region IExtensionContextInfo Members

        public Image Icon => null;

        public string UniqueName => InternalForm.UniqueName;

        public string Name => Resources.DocumentFormName;

        public string Description => Resources.DocumentFormDescription;

        /// <summary>
        /// Matched as a category name, so it must equal the category's unique name exactly.
        /// </summary>
        public string[] CategoryNames => new[] { "JalmeZo.EDMS.Document.Internal letter" };

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo Members
        /// <summary>
        /// Builds a new list on each read. The shared project form actions come first, then the
        /// send-internal action, which uses its resource text and image and is placed under the
        /// File menu. Its name must match the one InternalForm.ActionPerform and
        /// UpdateActionsButtons look for.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> result = new List<IActionInfo>();
                result.AddRange(DocumentProjectFormActions.ActionInfos);
                ActionInfo actionInfo = new ActionInfo(ActionNames.ActionSendInternal, Resources.ActionSendInternal, Resources.ActionSendInternal, Resources.image_SendInternal, -1, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1);
                result.Add(actionInfo);
                return result.ToArray();
            }
        }
        #endregion
    }
}
