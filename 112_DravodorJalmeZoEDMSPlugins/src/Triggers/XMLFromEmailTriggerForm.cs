/*
 * Inplace properties panel for objects in the XML-from-Email trigger category. It edits the
 * ConvertAllEmail flag and offers an action that opens the employee list dialog. ActivateRoutine
 * loads the attribute description into the label and the stored flag into the checkbox before
 * subscribing to CheckedChanged. Each toggle passes the baseline and current values to
 * ProcessValueChanged. SaveCompleted moves the baseline forward, and Shutdown unsubscribes.
 * XMLFromEmailTriggerFormInfo registers the panel and adds the setup action after the base
 * actions.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
using System.Collections.Generic;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.Plugins.Triggers
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class XMLFromEmailTriggerForm : BasePropertiesControl
    {
        /// <summary>
        /// Name shared by the action registered in XMLFromEmailTriggerFormInfo and the string that
        /// ActionPerform matches. Both must stay equal for the action to work.
        /// </summary>
        public static string ActionSetupTriggerName = "SetupXMLFromEmailTrigger";
        private const string FOLDER_UNIQ_NAME = "Processed XML document emails";
        /// <summary>
        /// Value last loaded or saved. It is passed to ProcessValueChanged as the baseline next to
        /// the checkbox state.
        /// </summary>
        bool _ConvertAllEmailInitial;

        public XMLFromEmailTriggerForm()
        {
            this.InitializeComponent();
        }

        protected override void ActivateRoutine()
        {
            // Cleared first, so the label stays empty when the category lookup finds nothing.
            this._LabelConvertAllDescr.Text = String.Empty;

            base.ActivateRoutine();

            ICategoryDescriptionHolder[] xmlFromEmailCategories = this.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.EDMS.Triggers.XML from Email" });
            if (xmlFromEmailCategories != null &&
                xmlFromEmailCategories.Length > 0 &&
                xmlFromEmailCategories[0] != null)
            {
                IAttributeDescriptionHolder convertAllEmailHolder = xmlFromEmailCategories[0][XMLTrigger.Attributes.ConvertAllEmail.Tag];
                this._LabelConvertAllDescr.Text = convertAllEmailHolder.AttributeDescription.Description;
            }

            #region Инициализация интерфейса
            this._ConvertAllEmailInitial = false;
            // A property that is missing or does not exist counts as false.
            IObjectPropertyHolder convertAllEmailObjectPropertyHolder = this.ObjectHolder[XMLTrigger.Attributes.ConvertAllEmail.Tag];
            if (convertAllEmailObjectPropertyHolder != null &&
                convertAllEmailObjectPropertyHolder.Exists)
            {
                this._ConvertAllEmailInitial = convertAllEmailObjectPropertyHolder.BoolValue;
            }
            this._CheckBoxConvertAllEmail.Checked = this._ConvertAllEmailInitial;
            #endregion Инициализация интерфейса

            // Subscribed only after the checkbox has been set, so the initial assignment raises no
            // handler call.
            this._AdviceEvents();
        }

        #region ActionsPerform
        private void _ActionSetupTrigger_Perform()
        {
            try
            {
                // The dialog applies and cancels triggers by itself, so its result is not read.
                // Any exception is shown in the error form instead of propagating out of the
                // action.
                using (SelectEmployeeFormNew employeeSelectForm = new SelectEmployeeFormNew(this.Session))
                {
                    employeeSelectForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Resource.ErrorOccured);
            }
        }
        #endregion ActionsPerform

        private void _AdviceEvents()
        {
            this._CheckBoxConvertAllEmail.CheckedChanged += new EventHandler(this._CheckBoxConvertAllEmail_CheckedChanged);
        }

        private void _UnadviceEvents()
        {
            this._CheckBoxConvertAllEmail.CheckedChanged -= new EventHandler(this._CheckBoxConvertAllEmail_CheckedChanged);
        }

        private void _CheckBoxConvertAllEmail_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ProcessValueChanged<Boolean>(XMLTrigger.Attributes.ConvertAllEmail.Tag, this._ConvertAllEmailInitial, this._CheckBoxConvertAllEmail.Checked);
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // Makes the saved value the new baseline for later toggles.
            this._ConvertAllEmailInitial = this._CheckBoxConvertAllEmail.Checked;
        }

        public override void Shutdown()
        {
            this._UnadviceEvents();

            base.Shutdown();
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // Base actions are handled first. The setup action is then checked by name and handled
            // here.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionSetupTriggerName)
            {
                this._ActionSetupTrigger_Perform();
                return;
            }
        }
    }

    /// <summary>
    /// Describes the panel to the form system: inplace context, normal priority, and bound by name
    /// to the XML-from-Email trigger category.
    /// </summary>
    public class XMLFromEmailTriggerFormInfo : IFormInfoOverride
    {
        public static readonly string UniqueName = typeof(XMLFromEmailTriggerForm).FullName;

        #region IFormInfo implementation

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new XMLFromEmailTriggerForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string Description
        {
            get { return Resource.XMLFromEmailTriggerPhantomFormName; }
        }

        public string[] CategoryNames
        {
            // Same category name that ActivateRoutine looks up to get the attribute description.
            get { return new string[] { "JalmeZo.EDMS.Triggers.XML from Email" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region IExtensionContextInfo implementation

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        public string Name
        {
            get { return Resource.XMLFromEmailTriggerPhantomFormName; }
        }

        /// <summary>
        /// List of unique names of forms this form going to override
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get { return null; }
        }

        #endregion

        #region ICommandsInfo implementation

        /// <summary>
        /// Acrions, that will be available is each form instance context
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            // Builds a new array on every read: the base properties actions, followed by the setup
            // action whose name ActionPerform checks.
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

                ActionInfo setupXMLByEmailTrigger =
                    new ActionInfo(
                        XMLFromEmailTriggerForm.ActionSetupTriggerName,
                        Resource.ActionSetupXMLByEmailTrigger,
                        Resource.ActionSetupXMLByEmailTrigger,
                        Resource.Image_ApplyEDMSRights,
                        -1,
                        ToolStripItemDisplayStyle.ImageAndText,
                        true,
                        StandardMenuNames.MenuItemFile,
                        null,
                        true,
                        Shortcut.None,
                        -1);
                actionInfos.Add(setupXMLByEmailTrigger);

                return actionInfos.ToArray();
            }
        }

        #endregion
    }
}
