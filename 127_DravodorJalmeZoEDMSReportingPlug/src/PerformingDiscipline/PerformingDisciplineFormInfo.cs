/*
 * Registers PerformingDisciplineForm with the plug-in host. It names the in-place document card
 * form as the form to override, creates report form instances on request, and supplies identity
 * strings, a category name and the actions that the form's ActionPerform handles. ActionInfos
 * reads the action names from the form's static fields, so renaming an action there also renames
 * its registration here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline
{
    public class PerformingDisciplineFormInfo : IFormInfoOverride
    {
        #region IFormInfo

        /// <summary>
        /// Lists the single form unique name this plug-in overrides, the in-place document card
        /// form. A new array is returned on every read.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new String[]
                {
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.DocumentCardInplaceForm.UniqueName
                };
            }
        }

        /// <summary>
        /// The in-place context corresponds to the in-place document card form named above.
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Each call constructs a separate form, so every instance starts with no selected document
        /// types or employees and with the period set on first activation.
        /// </summary>
        public IForm CreateInstance()
        {
            return new PerformingDisciplineForm();
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            return null;
        }


        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        #endregion

        #region ICommonPluginInfo

        public string UniqueName
        {
            // Reads the form's full type name, so the plug-in identity follows any rename or move
            // of the form class.
            get { return PerformingDisciplineForm.UniqueName; }
        }

        public string Name
        {
            // Name and Description both return the same resource string.
            get { return Resources.PerformingDisciplineFormName; }
        }

        public string Description
        {
            get { return Resources.PerformingDisciplineFormName; }
        }

        #endregion

        #region IExtensionContextInfo

        public string[] CategoryNames
        {
            // A single fixed category name, while GetCategoryAttributeNames returns null for any
            // category passed to it.
            get { return new String[] { "JalmeZo.EDMS.Performing discipline" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo

        public IActionInfo[] ActionInfos
        {
            get
            {
                // A new list is built on every read. The base property control actions come first,
                // followed by document type selection, employee selection and report generation.
                List<IActionInfo> actionInfoList = new List<IActionInfo>();

                actionInfoList.AddRange(BasePropertiesControlActions.ActionInfos);

                // The unique name comes from the same static field that ActionPerform compares
                // against, so the menu item and its handler stay paired. This and the next two
                // entries are image-and-text items under the File menu and visible in the context
                // menu.
                ActionInfo sActionSelectDocTypesInfo = new ActionInfo(
                    PerformingDisciplineForm.ActionSelectDocTypesName,                              // action unique name
                    Resources.SelectDocTypesText,                                                    // action name
                    Resources.SelectDocTypesText,                                                    // action description
                    Resources.image_DocumentOK,
                    1,
                    ToolStripItemDisplayStyle.ImageAndText,                                         // display style
                    true,                                                                           // visible in context menu
                    StandardMenuNames.MenuItemFile,                                                 // parent menu unique name
                    null,                                                                           // list of children actions
                    false,                                                                          // enabled
                    Shortcut.None,                                                                  // shortcut       
                    1
                    );
                actionInfoList.Add(sActionSelectDocTypesInfo);


                ActionInfo sActionSelectEmployeesInfo = new ActionInfo(
                    PerformingDisciplineForm.ActionSelectEmployeesName,                             // action unique name
                    Resources.SelectEmployeesText,                                                  // action name
                    Resources.SelectEmployeesText,                                                  // action description
                    Resources.image_UsersPreferences,
                    2,
                    ToolStripItemDisplayStyle.ImageAndText,                                         // display style
                    true,                                                                           // visible in context menu
                    StandardMenuNames.MenuItemFile,                                                 // parent menu unique name
                    null,                                                                           // list of children actions
                    false,                                                                          // enabled
                    Shortcut.None,                                                                  // shortcut       
                    2
                    );
                actionInfoList.Add(sActionSelectEmployeesInfo);

                // Selecting this entry reaches _ActionGenerateReport_Perform through
                // ActionPerform. Its name, description and image come from Resource rather than
                // Resources.
                ActionInfo sActionGenerateReportInfo = new ActionInfo(
                    PerformingDisciplineForm.ActionGenerateReportName,                              // action unique name
                    Resource.ActionGenerateReport_Description,                                      // action name
                    Resource.ActionGenerateReport_Description,                                      // action description
                    Resource.ImageBuildReport,
                    3,
                    ToolStripItemDisplayStyle.ImageAndText,                                         // display style
                    true,                                                                           // visible in context menu
                    StandardMenuNames.MenuItemFile,                                                 // parent menu unique name
                    null,                                                                           // list of children actions
                    false,                                                                          // enabled
                    Shortcut.None,                                                                  // shortcut       
                    3
                    );
                actionInfoList.Add(sActionGenerateReportInfo);


                return actionInfoList.ToArray();
            }
        }
        #endregion
    }
}
