/*
 * Describes TaskControlFolderForm to the plugin host for the category "JalmeZo.EDMS.Folder for
 * task control". CreateInstance returns a new form on each call, while the unique name comes from
 * InplaceForm. It lists one form as overridden, the Executors entry of the object container
 * in-place form for that category, and builds its command list from the base properties actions
 * plus a reload-tasks action. That action's name is the form's ACTION_RELOAD_TASKS_NAME constant,
 * which is how the form's ActionPerform recognises it.
 */
using System.Collections.Generic;
using System.Drawing;

using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ExternalModules.EDMS.Controllable;

namespace Dravodor.JalmeZo.EDMS.Plugins.Controllable.TasksOnControl
{
    public class TaskControlFolderFormInfo :
          IFormInfoOverride,
        ICommandsInfo,
        IFormInfoOnlineHelp
    {
        #region IFormInfo Members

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
                // Reported as Low, one step below the BelowNormal of StatementOnControlFormInfo.
                return FormPriority.Low;
            }
        }

        public IForm CreateInstance()
        {
            return new TaskControlFolderForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        #region Icon, description
        public Image Icon
        {
            get { return Resources.image_TaskControlFolder; }
        }


        public string UniqueName
        {
            // The unique name is taken from InplaceForm, not from TaskControlFolderForm.
            get { return InplaceForm.UniqueName; }
        }

        public string Name
        {
            get { return Resources.TaskControlFolderFormName; }
        }

        public string Description
        {
            // No description text is given.
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            get
            {
                return new string[] { "JalmeZo.EDMS.Folder for task control" };
            }

        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for any category name.
            return null;
        }
        #endregion

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // The path joins the container form name, the category name and the Executors
                // attribute with backslashes.
                return new string[]
                { 
                    @"JalmeZo.System.Object.ObjectContainerInplaceForm\JalmeZo.EDMS.Folder for task control\Executors"
                };
            }
        }

        #endregion

        #region IFormInfoOnlineHelp Members

        public string URL
        {
            get
            {
                // No help key is supplied for this form.
                return null;
            }
        }

        #endregion

        #region ICommandsInfo Members

        public ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                List<ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> result =
                    new List<ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
                // Base actions come first and the reload action is appended after them.
                result.AddRange(
                    ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);

                #region ReloadTasks
                // Uses the form's constant as the action name so ActionPerform can match it, with
                // image and text display and the File menu name from StandardMenuNames.
                ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo actionReloadTasks =
                    new ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(
                        TaskControlFolderForm.ACTION_RELOAD_TASKS_NAME,
                        Resources.ActionReloadTasksName,
                        Resources.ActionReloadTasksDescription,
                        Resources.image_RefreshRed,
                        1,
                        System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                        true,
                        ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                        null, true);

                result.Add(actionReloadTasks);
                #endregion

                return result.ToArray();
            }
        }
        #endregion
    }
}
