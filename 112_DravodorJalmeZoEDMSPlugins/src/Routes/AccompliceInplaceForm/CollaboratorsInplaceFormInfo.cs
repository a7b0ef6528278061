/*
 * Registers CollaboratorsInplaceForm with the plugin framework. It describes the form as a
 * high-priority in-place container form for the Executors attribute of the route point category
 * and creates a new form instance on each request. It also supplies the add and remove executor
 * actions, which the form dispatches by name. The form's full type name is used as the unique name
 * for both the static field and the explicit interface member.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.AccompliceInplaceForm
{
    public class CollaboratorsInplaceFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        public static readonly string UniqueName = typeof (CollaboratorsInplaceForm).FullName;

        #region Реализация интерфейса IFormInfo
        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.High; }
        }

        public IForm CreateInstance()
        {
            return new CollaboratorsInplaceForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }
        #endregion // IFormInfo

        #region Реализация интерфейса IExtensionContextInfo
        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// The explicit implementation returns the static field, so both names always match.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        public string Name
        {
            get { return Resources.CollaboratorsText; }
        }

        public string Description
        {
            get { return Resources.CollaboratorsText; }
        }
        #endregion // IExtensionContextInfo

        #region Реализация интерфейса ICategoryReferencingInfo

        public string[] CategoryNames
        {
            get { return new[] { "JalmeZo.Business logic.Routes.Route point" }; }
        }

        /// <summary>
        /// Returns Executors for any category name passed in, since only one category is listed.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new[] { "Executors" };
        }
        #endregion

        #region Реализация интерфейса ICommandsInfo

        public IActionInfo[] ActionInfos
        {
            get
            {
                // A new list and new ActionInfo objects are built on every get.
                List<IActionInfo> actionItemInfos = new List<IActionInfo>();

                // The name constant links this menu entry to ActionPerform; this entry shows both
                // image and text, while the delete entry below shows only its image, and both are
                // placed under the File menu.
                ActionInfo actionAddСollaborators = new ActionInfo(
                        CollaboratorsInplaceForm.ActionAddCollaboratorsName,
                        Resources.ActionAddCollaboratorsText,
                        Resources.ActionAddCollaboratorsText,
                        global::Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.ImageAddUsers,
                        -1,
                        System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                        true,
                        StandardMenuNames.MenuItemFile,
                        null, 
                        true,
                        System.Windows.Forms.Shortcut.None,
                        -1);
                actionItemInfos.Add(actionAddСollaborators);

                ActionInfo actionDeleteCollaborators = new ActionInfo(
                        CollaboratorsInplaceForm.ActionDeleteCollaboratorsName,
                        Resources.ActionDeleteCollaboratorsText,
                        Resources.ActionDeleteCollaboratorsText,
                        global::Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.ImageDeleteUsers,
                        -1,
                        System.Windows.Forms.ToolStripItemDisplayStyle.Image,
                        true,
                        StandardMenuNames.MenuItemFile,
                        null, 
                        true,
                        System.Windows.Forms.Shortcut.None,
                        -1);
                actionItemInfos.Add(actionDeleteCollaborators);

                return actionItemInfos.ToArray();
            }
        }

        #endregion
    }
}
