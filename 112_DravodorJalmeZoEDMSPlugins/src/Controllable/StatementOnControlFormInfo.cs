/*
 * Describes an in-place form to the plugin host for objects of the category
 * "JalmeZo.EDMS.Reminder.Statement on control". It supplies the form's context, priority, icon,
 * texts, one user group from the Monitors schema entry, a help key and the command list. The host
 * gets the form itself from CreateInstance, and UniqueName is read from StatementOnControlForm so
 * the description and the form share one name.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.Plugins.Controllable
{
    public class StatementOnControlFormInfo :
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOverride,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoUserGroup,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOnlineHelp
    {
        #region IFormInfoOverride Members

        /// <summary>
        /// Returning null lists no forms as overridden by this one.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get { return null; }
        }

        #endregion

        #region IFormInfo Members

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
        {
            get
            {
                return ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Inplace;
            }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get
            {
                // Reported as BelowNormal, one step lower than the TaskControlFolderFormInfo
                // entry, which reports Low.
                return ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.BelowNormal;
            }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            // Each call builds a new form; no instance is kept here.
            return new StatementOnControlForm();
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return Resources.CommandControllableIcon1; }
        }

        public string UniqueName
        {
            get { return StatementOnControlForm.UniqueName; }
        }

        public string Name
        {
            get { return Resources.StatementOnControlText; }
        }

        public string Description
        {
            // Description reuses the same resource text as Name.
            get { return Resources.StatementOnControlText; }
        }

        public string[] CategoryNames
        {
            get
            {
                // Ties the form to this one category by its full name.
                return new string[] { "JalmeZo.EDMS.Reminder.Statement on control" };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category name, so no attribute names are listed.
            return null;
        }

        #endregion

        #region IFormInfoUserGroup Members

        public DS.OID[] UserGroups
        {
            get
            {
                // Only the Monitors group is returned.
                return new DS.OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Monitors };
            }
        }

        #endregion

        #region IFormInfoOnlineHelp Members

        public string URL
        {
            get
            {
                // The help key is a fixed string returned as is.
                return "00000004030F102BF6CF4D6FB62FD8077F58FA02";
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
                // A new list is built on each read, so the array handed out holds only the shared
                // base properties-control actions and no command of its own.
                result.AddRange(
                    ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);
                return result.ToArray();
            }
        }

        #endregion
    }
}
