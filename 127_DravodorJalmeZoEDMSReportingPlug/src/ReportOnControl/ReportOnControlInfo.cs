/*
 * Registers the control report as an in-place form of normal priority and tells the host how to
 * build it, which icon, name, category and help page to show, and which commands it offers. The
 * command list puts the shared base property actions first, then four actions of its own. Their
 * identifiers come from constants on ReportOnControl, so the form can tell which command was
 * invoked by matching those names.
 */
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using System.Drawing;
using Dravodor.FUIS.Localization;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Windows.Forms;


namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl {
    public class ReportOnControlInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp {
        #region IFormInfo Members

        public FormContext Context {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Returns a new form on every call, so no form state is shared between openings.
        /// </summary>
        public IForm CreateInstance() {
            return new ReportOnControl();
        }

        public IFormInfo Clone() {
            return null;
        }

        public Image Icon {
            get { return Resource.column_chart; }
        }

        /// <summary>
        /// Uses the form class's full type name as the key, so renaming or moving that class
        /// changes the form's identity.
        /// </summary>
        public string UniqueName {
            get { return typeof(ReportOnControl).FullName; }
        }

        public string Name {
            get { return Resource.FormName; }
        }

        /// <summary>
        /// Reuses the form name as the description, so both show the same text.
        /// </summary>
        public string Description {
            get { return Resource.FormName; }
        }

        public string[] CategoryNames {
            // The form appears only under this one category string.
            get { return new string[] { "JalmeZo.EDMS.Reporting.Task" }; }
        }

        /// <summary>
        /// Gives null for every category name, whatever is passed.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName) {
            return null;
        }

        #endregion IFormInfo Members

        // Help page for this form.
        public string URL {
            // A fixed identifier for the help page, returned as is.
            get {
                return "00000004899049AC6DB1446DB0A9FC853BA6F142";
            }
        }

        #region ICommandsInfo Members

        /// <summary>
        /// Builds a fresh list on every get, so callers receive a new array each time.
        /// </summary>
        public IActionInfo[] ActionInfos {
            get {
                List<IActionInfo> am = new List<IActionInfo>();
                // Base actions go first so the report's own commands follow them.
                am.AddRange(BasePropertiesControlActions.ActionInfos);
                
                // All four report actions share the same layout: image and text shown, placed in
                // the File menu, no shortcut. Only the name, text, image and two numbers differ,
                // the first running 20 to 23 and the last 1 to 4 in the order added.
                ActionInfo selDepSimple = new ActionInfo(ReportOnControl.ActionSelectDepartmentsName,
                            Resource.DepartmentsForReportText,
                            Resource.DepartmentsForReportText,
                            Resource.image_SelectDepartment, 20, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 1);
                am.Add(selDepSimple);
                
                ActionInfo selDocTypesSimple = new ActionInfo(ReportOnControl.ActionSelectDocTypesName,
                            Resource.DocumentTypesForReportText,
                            Resource.DocumentTypesForReportText,
                            Resource.image_DocumentOK, 21, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 2);
                am.Add(selDocTypesSimple);

                ActionInfo selEmployees = new ActionInfo(ReportOnControl.ActionSelectEmployeesName,
                            Resource.EmployeesForReportText,
                            Resource.EmployeesForReportText,
                            Resource.image_SelectEmployees, 22, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 3);
                am.Add(selEmployees);

                // Added last, after the three selection actions, so it takes the numbers 23 and 4.
                ActionInfo generator = new ActionInfo(ReportOnControl.ActionGeneratorReportName,
                            Resource.Generation,
                            Resource.Generation,
                            Resource.document_gear, 23, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 4);
                am.Add(generator);

                // Copies the list into an array, so changes to the returned array do not reach the
                // list.
                return am.ToArray();
            }
        }

        #endregion ICommandsInfo Members
    }
}
