using System.Collections.Generic;


using System.Windows.Forms;

using System.Drawing;



using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;


using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;



using DS;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;




namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.OutgoingLetters

{
    /// <summary>

    /// Значения свойств заранее зашиты, их изменение приведет к поломке программного кода.

    /// </summary>

    public class OutgoingLettersFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp

    {

        #region IBaseFormInfo Members



        /// <summary>

        /// Gets the form's context.

        /// </summary>

        public FormContext Context

        {

            // Registers the form among plugin forms rather than object property forms.
            get { return FormContext.Inplace; }

        }



        /// <summary>

        /// Gets the form's priority.

        /// </summary>

        public FormPriority Priority

        {

            get { return FormPriority.Normal; }

        }



        /// <summary>

        /// Creates a new instance of the form corresponding to the set of values of the properties

        /// of the IFormInfo instance for which this method is called.

        /// </summary>

        /// <returns>

        /// An IForm corresponding to the set of values of the properties 

        /// of the IFormInfo instance for which this method is called.

        /// </returns>

        public IForm CreateInstance()

        {

            // A fresh form instance every time; no state is shared between opened reports.
            return new OutgoingLettersForm();

        }



        /// <summary>

        /// Creates a deep clone of this IFormInfo.

        /// </summary>

        /// <returns>A deep clone of this IFormInfo instance.</returns>

        public IFormInfo Clone()

        {

            // Cloning is not supported here and callers receive null.
            return null;

        }



        /// <summary>

        /// Returns null.

        /// </summary>

        public System.Drawing.Image Icon

        {

            get { return null; }

        }



        /// <summary>

        /// Gets the form unique name which is its full type name.

        /// </summary>

        public string UniqueName

        {

            // Must equal the form's FormUniqueName so saved desktop data is found for the form
            // created here.
            get { return OutgoingLettersForm.UniqueName; }

        }



        /// <summary>

        /// Gets the form name.

        /// </summary>

        public string Name

        {

            get { return Resource.OutgoingLettersForm_Text; }

        }



        /// <summary>

        /// Gets the form description.

        /// </summary>

        public string Description

        {

            get { return Resource.OutgoingLettersForm_Text; }

        }



        #endregion



        #region IExtensionContextInfo Members



        /// <summary>

        /// Gets the category names. They cannot begin and end with '.'.

        /// Symbol '.' is used as a separator between category sub levels.

        /// </summary>

        /// <value>The category names.</value>

        public string[] CategoryNames

        {

            // Dots separate category levels, so this yields three levels with the last one
            // containing a space; the value must not start or end with a dot.
            get { return new string[] { "JalmeZo.EDMS.Reporting.Outgoing letters" }; }

        }



        /// <summary>

        /// Gets the category attribute names.

        /// </summary>

        /// <param name="categoryName">Name of the category.</param>

        public string[] GetCategoryAttributeNames(string categoryName)

        {

            return null;

        }



        #endregion







        #region ICommandsInfo Members



        /// <summary>
        /// Fixed identifier used by the online-help lookup; per the class summary these values are
        /// hard-wired and must not be changed.
        /// </summary>
        public string URL { get { return "00000004F748708EE2384917959365749DA01181"; } }



        /// <summary>

        /// Gets the action infos.

        /// </summary>

        public IActionInfo[] ActionInfos

        {

            // Rebuilt on every read: base toolbar actions come first, then folder selection and
            // report generation.
            get

            {

                List<IActionInfo> additionalActionsInfos = new List<IActionInfo>();



                // By our standards - any business form must have action toolbar



                additionalActionsInfos.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);



                // Folder selection goes on the File menu with order value 20 and group position 1,
                // ahead of generation.
                additionalActionsInfos.Add(new ActionInfo(

                       OutgoingLettersForm.ActionSelectFoldersName,

                       Plugin.Resource.ActionSelectFoldera_Description,

                       Plugin.Resource.ActionSelectFoldera_Description,

                       Plugin.Resource.image_SelectFolder,

                       20,

                       ToolStripItemDisplayStyle.ImageAndText,

                       true,

                       StandardMenuNames.MenuItemFile,

                       null,

                       false,

                       Shortcut.None,

                       1));



                // Report generation follows folder selection (21 and 2), so the toolbar shows
                // folders before the generate button.
                additionalActionsInfos.Add(new ActionInfo(

                       OutgoingLettersForm.ActionGenerateReportName,

                       Resource.ActionGenerateReport_Description,

                       Resource.ActionGenerateReport_Description,

                       ReportOnControl.Resource.document_gear,

                       21,

                       ToolStripItemDisplayStyle.ImageAndText,

                       true,

                       StandardMenuNames.MenuItemFile,

                       null,

                       false,

                       Shortcut.None,

                       2));



                return additionalActionsInfos.ToArray();

            }

        }



        #endregion

    }

}
