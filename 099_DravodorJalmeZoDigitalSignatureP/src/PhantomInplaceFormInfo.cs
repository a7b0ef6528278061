/*
 * Registers PhantomInplaceForm with the host. It describes the form as an inplace-container form
 * of above-high priority for the single listed category, creates its instances and supplies its
 * actions. UniqueName is the form's full type name, which the form also returns as FormUniqueName,
 * so the two stay matched.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    public class PhantomInplaceFormInfo : IFormInfo, ICommandsInfo
    {
        public static readonly string UniqueName = typeof(PhantomInplaceForm).FullName;
        public FormContext Context { get { return FormContext.InplaceContainer; } }
        public FormPriority Priority { get { return FormPriority.AboveHigh; } }
        public IForm CreateInstance()
        { return new PhantomInplaceForm(); }
        public IFormInfo Clone()
        { return null; }
        public Image Icon { get { return null; } }
        string IExtensionContextInfo.UniqueName { get { return UniqueName; } }
        public string Name { get { return UniqueName; } }
        public string Description { get { return String.Empty; } }
        public string[] CategoryNames { get { return new string[]{"JalmeZo.System.Object"}; } }
        public string[] GetCategoryAttributeNames(string categoryName)
        { return null; }

        #region ICommandsInfo Members

        /// <summary>
        /// Returns the base properties-control actions plus the sign action, building a new list
        /// and array on each read. The action's name must stay equal to
        /// PhantomInplaceForm.ActionSignButtonName, because the form finds and dispatches the
        /// action by that name.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get 
            {
                List<IActionInfo> result = new List<IActionInfo>();

                result.AddRange(BasePropertiesControlActions.ActionInfos);

                ActionInfo actionSign = new ActionInfo
                   (
                   PhantomInplaceForm.ActionSignButtonName,
                   Resource.SignWithKey,
                   Resource.SignWithKeyDescription,
                   Resource.Lock,
                   -1,
                   ToolStripItemDisplayStyle.ImageAndText,
                   false,
                   StandardMenuNames.MenuItemFile,
                   null,
                   true,
                   Shortcut.None,
                   5
                   );
                result.Add(actionSign);

                return result.ToArray();
            }
        }

        #endregion
      
    }
}
