/*
 * Turns the shared vise base form into an execution vise. It takes its display texts from
 * resources and uses the task category, found by name and cached, as the category of contained
 * execution points. It builds the executor grid's columns from that category's attributes. When a
 * new form loads, the author defaults to the session's acting user, and on save a set author value
 * is copied into Author after the base save. It also renames the point-close action and reports
 * the copy-attachments-to-route-point action as not visible.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using OID = DS.OID;


namespace Dravodor.JalmeZo.EDMS.Plugins.Vise
{
	/// <summary>
	/// Summary description for ViseOfExecutionForm.
	/// </summary>
    internal class ViseOfExecutionForm : ViseBaseForm
	{
        /// <summary>
        /// Type full name, also returned by ViseOfExecutionFormInfo.UniqueName, so the form and its
        /// registration info report the same identifier.
        /// </summary>
        public static string UniqueName = typeof(ViseOfExecutionForm).FullName;

        private IContainer components;

        public ViseOfExecutionForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Properties

        protected override string DefaultDisplayName
        {
            get
            {
                return Resource.ViseOfExecutionFormName;
            }
        }

        /// <summary>
        /// The window text and the creation text both reuse DefaultDisplayName, so all three show
        /// the same resource string.
        /// </summary>
        protected override string FormText
        {
            get { return DefaultDisplayName; }
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        protected override string CreationFormText
        {
            get
            {
                return DefaultDisplayName;
            }
        }

        /// <summary>
        /// Returning false tells the base form not to show the action that copies attachments into
        /// the route point for this form.
        /// </summary>
        protected override bool VisibleActionCopyAttachmentsInRoutePoint
        {
            get { return false; }
        }

        /// <summary>
        /// Cache for TaskCategory, filled by the first read made while an ObjectHolder is present.
        /// </summary>
        private ICategoryDescriptionHolder _TaskCategory = null;
        /// <summary>
        /// Looks the category up by its name and keeps the first result. While ObjectHolder is null
        /// it returns null and caches nothing, so a later read after the holder is set still
        /// performs the lookup.
        /// </summary>
        private ICategoryDescriptionHolder TaskCategory
        {
            get
            {
                if (ObjectHolder == null)
                    return null;
                if (_TaskCategory == null)
                    _TaskCategory = ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "Dravodor.Document.CA.Task" })[0];
                return _TaskCategory;
            }
        }

        /// <summary>
        /// Contained execution points use the task category, so this is null until ObjectHolder is
        /// set.
        /// </summary>
        protected override ICategoryDescriptionHolder ContainedExecutionPointCategory
        {
            get { return TaskCategory; }
        }

        #endregion

        #region Methods

        protected override void LoadControlsValues()
        {
            // The base load runs first, so _Author already holds its stored value. Only a new form
            // whose author is still empty, outside design mode, falls back to the session's acting
            // user.
            base.LoadControlsValues();

            if (IsNew && _Author.Value == null && !IsDesignMode)
                _Author.Value = ObjectHolder.Session.ActAsUserOID;
        }

        protected override void InitColumns()
        {
            // Nothing is built until the holder, the task category and the grid all exist. The
            // column count check below then lets repeated calls add the columns only once.
            if (ObjectHolder == null || TaskCategory == null || _ExecutorsContainerControl == null) return;
            if (_ExecutorsContainerControl.Columns.Count == 0)
            {
                // Adds six columns in this order: category, then executor sized to its cells, then
                // document type, deadline, content and report date sharing the remaining width.
                this._ExecutorsContainerControl.Columns.Add(TaskCategory["Category"]);
                this._ExecutorsContainerControl.Columns.Add(TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                this._ExecutorsContainerControl.Columns.Add(TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                this._ExecutorsContainerControl.Columns.Add(TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                this._ExecutorsContainerControl.Columns.Add(TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                this._ExecutorsContainerControl.Columns.Add(TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
        }

        protected override DialogResult QueryClosePoint()
        {
            // Yes/No confirmation asked before the route point is closed; the caller acts on the
            // returned DialogResult.
            return MessageBox.Show(Resource.ViseOfExecutionForm_CloseExecutionQuestion, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        #region Save

        protected override void SaveRoutine()
        {
            // After the base save, a non-null author from the editor is stored in Author; an empty
            // editor leaves Author unchanged.
            base.SaveRoutine();

            if(_Author.Value != null)
                Author = (OID)_Author.Value;
        }

        #endregion

        #region InitializeActionsButtons

        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();

            // Only the text and description of the existing route point close action change here;
            // the set of actions comes from the base call.
            RenameAction(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionRoutePointClose, Resource.ViseOfExecutionForm_ActionCloseText, Resource.ViseOfExecutionForm_ActionCloseDesc);
        }

        #endregion

        protected override string ApprovalAgreementText_Agree
        {
            get { return Resource.ViseOfExecutionForm_AgreementText_Agree; }
        }

        protected override string ApprovalAgreementText_NotAgree
        {
            get { return Resource.ViseOfExecutionForm_AgreementText_NotAgree; }
        }

        #endregion

        #region Actions

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        #endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, and the base form then
            // disposes its own resources.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
