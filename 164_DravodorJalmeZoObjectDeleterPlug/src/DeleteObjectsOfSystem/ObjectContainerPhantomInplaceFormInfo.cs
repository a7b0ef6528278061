/*
 * Tells the plugin host how to offer the inline form for objects in one category: the form appears
 * in the inline context at AboveHigh priority, and each CreateInstance call builds a new
 * ObjectContainerPhantomInplaceForm. The ActionInfos getter puts the shared property-control
 * actions first and then one delete action tied to the File menu. The form's name is its type's
 * full name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Windows.Forms;
using Shortcut = System.Windows.Forms.Shortcut;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.DeleteObjectsOfSystem
{
    /// <summary>
    /// Describes the inline form for objects in the "JalmeZo.System.Object" category and the
    /// actions it adds; it holds no state, so every getter returns fresh values.
    /// </summary>
    public class ObjectContainerPhantomInplaceFormInfo: IFormInfo
    {
        #region IFormInfo Member

        /// <summary>
        /// The name comes from the form's full type name, so it changes if that class is renamed or
        /// moved.
        /// </summary>
        public static readonly string UniqueName = typeof(ObjectContainerPhantomInplaceForm).FullName;

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.AboveHigh; }
        }

        public IForm CreateInstance()
        {
            return new ObjectContainerPhantomInplaceForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }
        
        /// <summary>
        /// The static field and this property have the same name, so the property is implemented
        /// explicitly and returns the field.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        public string Name
        {
            get
            {
                return UniqueName;
            }
        }

        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string[] CategoryNames
        {
            get
            {
                // A new array on each call means a caller that changes it cannot affect later
                // callers.
                return new string[1] { "JalmeZo.System.Object" };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                // The list is rebuilt on every get, so each caller gets its own actions.
                System.Collections.Generic.List<IActionInfo> list = new System.Collections.Generic.List<IActionInfo>();
                list.AddRange(BasePropertiesControlActions.ActionInfos);

                // The action's name is the form's ActionDeleteObjectsName constant. The same
                // resource string is passed for both text arguments.
                ActionInfo commandOptions = new ActionInfo(ObjectContainerPhantomInplaceForm.ActionDeleteObjectsName, Resources.DeleteOfSystemText, Resources.DeleteOfSystemText,
                    Resources.deleteOfSystem, -1, ToolStripItemDisplayStyle.ImageAndText, false, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1);
                list.Add(commandOptions);

                return list.ToArray();
            }
        }

        #endregion
    }
}
