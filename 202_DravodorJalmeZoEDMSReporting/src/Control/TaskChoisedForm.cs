/*
 * Shows the task objects held under a document's execution property in a grid with a checkbox
 * column, so the user can tick tasks and confirm with OK. Assigning Document builds the columns
 * once, and Refresh opens the child container, filters it by the checkbox-selected restriction and
 * pre-ticks the OIDs found under the document's control-terms property. The caller sets Document,
 * calls Refresh and reads SelectedItems after the dialog closes. Form size and checkbox state are
 * loaded from Settings in the constructor and written back on closing while SaveSettings is true.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Controllable.Schema;

namespace Dravodor.JalmeZo.EDMS.Reporting.Control
{
    public class TaskChoisedForm : Form, IPersistComponentSettings
    {
        /// <summary>
        /// Per-form Settings instance, not Settings.Default, so its values are read and written
        /// under the key set in the constructor.
        /// </summary>
        private Settings _Settings;
        public TaskChoisedForm()
        {
            InitializeComponent();

            _Settings = new Settings();
            // The key must be set before LoadComponentSettings, because Reload reads the values
            // stored under it.
            _Settings.SettingsKey = typeof(TaskChoisedForm).FullName;
            // Runs after InitializeComponent because it writes to the checkbox; when the stored
            // value is true, this raises CheckedChanged and applies a restriction to the
            // still-empty grid.
            this.LoadComponentSettings();
        }

        public IObjectHolder Document
        {
            get { return _Document; }
            // Only the first non-null assignment builds columns, since _InitializeColumns returns
            // once columns exist; assigning a document does not load rows until Refresh is called.
            set { _Document = value; _InitializeColumns(); }
        }

        public IJalmeZoSession Session
        {
            get { return _Session; }
            set { _Session = value; }
        }

        /// <summary>
        /// Looked up through the document's own session, not the Session property, and cached, so a
        /// later Document from another session keeps the first category.
        /// </summary>
        private ICategoryDescriptionHolder TaskCategory
        {
            get
            {
                if (_Document == null)
                    return null;
                if (_TaskCategory == null)
                {
                    _TaskCategory = ((ISessionHolder)_Document).Session.CategoriesManager.FindCategories(new string[]
                    {
                        "Dravodor.Document.CA.Task"
                    })[0];
                }
                return _TaskCategory;
            }
        }

        private void TasksToPrintSelectionForm_Load(object sender, EventArgs e)
        {
        }

        private void _InitializeColumns()
        {
            // Makes column setup one-time: it skips when columns already exist, and it builds
            // nothing without a document or task category.
            if (_ObjectContainerControl.Columns.Count != 0 || _Document == null || TaskCategory == null)
                return;
            IDataGridViewFieldSettings field;
            

            // A null property gives an unbound checkbox column used for selection; it is sized to
            // its cells and cannot be resized.
            field = _ObjectContainerControl.Columns.Add(null, typeof(DataGridViewCheckBoxColumn));
            field.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            field.Resizable = false;

            // Категория
            field = _ObjectContainerControl.Columns.Add(TaskCategory["Category"]);

            // Исполнитель
            field = _ObjectContainerControl.Columns.Add(TaskCategory[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR]);
            field.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            // Вид поручения
            field = _ObjectContainerControl.Columns.Add(TaskCategory[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE]);
            field.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Срок исполнения поручения (до)
            field = _ObjectContainerControl.Columns.Add(TaskCategory[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE]);
            field.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Текст резолюции
            field = _ObjectContainerControl.Columns.Add(TaskCategory[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT]);
            field.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            //Дата доклада
            field = _ObjectContainerControl.Columns.Add(TaskCategory[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE]);
            field.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;


            // Wraps the existing value provider so the checkbox column drives selection;
            // SelectionProvider casts this property, so SelectedItems stays empty until this line
            // runs.
            _ObjectContainerControl.ColumnValueProvider = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.CheckBoxColumnValueProvider(this._ObjectContainerControl,
                _ObjectContainerControl.ColumnValueProvider);
            if (SelectionProvider != null)
            {
                var selectionProvider3 = (SelectionProvider as ISelectionProvider3);
                if (selectionProvider3 != null)
                {
                    // Subscribed only once, because the column guard keeps this method from
                    // running again.
                    selectionProvider3.SelectionChanged += new EventHandler(selectionProvider3_SelectionChanged);
                }
            }
            // OK starts disabled and is enabled only by a selection change that leaves at least
            // one ticked row.
            OK_button.Enabled = false;
        }

        void selectionProvider3_SelectionChanged(object sender, EventArgs e)
        {
            // Recomputes the full OID list on every change; for example, unticking the last of two
            // ticked rows gives length 0 and disables OK.
            OK_button.Enabled = SelectedItems.Length != 0;
        }

        private ISelectionProvider SelectionProvider
        {
            get
            {
                return _ObjectContainerControl.ColumnValueProvider as ISelectionProvider;
            }
        }

        /// <summary>
        /// The getter returns an empty array when no selection provider exists; the setter ignores
        /// null and a missing provider.
        /// </summary>
        public DS.OID[] SelectedItems
        {
            get
            {
                if (SelectionProvider == null)
                    return new DS.OID[0];
                return SelectionProviderHelper.GetSelectedOIDs(SelectionProvider).ToArray();
            }
            set
            {
                if (SelectionProvider != null && value != null)
                    SelectionProvider.SetSelection(value);
            }
        }

        public override void Refresh()
        {
            // The control is detached before the old container is disposed, so it never shows a
            // disposed container.
            _ObjectContainerControl.ObjectContainer = null;
            _DisposeContainer();
            if (_Document == null)
                _ObjectContainerControl.ObjectContainer = null;
            else
            {
                var holder = Document[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION];
                // When the execution property is missing or absent, the grid stays empty and
                // nothing is preselected.
                if (holder != null && holder.Exists)
                {
                    // This container stays open while the grid shows it and is owned by the form
                    // until _DisposeContainer.
                    _Container = holder.OpenChildrenObjectsContainer();
                    _ObjectContainerControl.ObjectContainer = _Container;

                    // Reapplies the filter matching the checkbox, since the new container carries
                    // no restriction.
                    this._ObjectContainerControl.RestrictObjectContainer(ControlableTasksChekBox.Checked ? ControlableRestriction : Restriction);

                    var holder2 = Document[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_CONTROL_TERMS];
                    if (holder2 != null && holder2.Exists)
                    {
                        // This container only supplies OIDs for preselection and is disposed right
                        // after reading them.
                        using (IObjectContainer container = holder2.OpenChildrenObjectsContainer())
                        {
                            container.AutoDisposeQueryObjects = false;
                            var oids = container.GetObjectOIDs(0, false);
                            if (oids != null && oids.Length != 0)
                            {
                                // Null or empty results leave the selection as it is; otherwise
                                // the listed OIDs are ticked.
                                SelectedItems = oids;
                            }
                        }
                    }
                }
            }
            base.Refresh();
        }

        /// <summary>
        /// Builds a new restriction on each read: an And with a single Or group whose only
        /// condition is that the object category equals the task category.
        /// </summary>
        public static DS.TableRestriction Restriction
        {
            get
            {
                return new TableRestrictionHelper(
                        DS2.RelationOp.And,
                        new TableRestrictionHelper(
                            DS2.RelationOp.Or,
                                new PropertyRestrictionHelper(
                                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                                    Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_Task.CategoryId,
                                    DS2.RelationOp.Equal)
                       )
                   );
            }
        }

        /// <summary>
        /// Form-owned container opened in Refresh and released by _DisposeContainer.
        /// </summary>
        private IObjectContainer _Container;
        private IJalmeZoSession _Session;
        private IObjectHolder _Document;
        private ICategoryDescriptionHolder _TaskCategory;


        /// <summary>
        /// Requires both groups: the control attribute equals one of three control statuses, and
        /// the object category is the task category.
        /// </summary>
        public static DS.TableRestriction ControlableRestriction
        {
            get
            {
                return new TableRestrictionHelper(
                        DS2.RelationOp.And,
                        new TableRestrictionHelper(
                            DS2.RelationOp.Or,
                            new PropertyRestrictionHelper(
                            Controllable.Attributes.Control.Tag,
                            StatusControl.Control,
                            DS2.RelationOp.Equal),
                            new PropertyRestrictionHelper(
                            Controllable.Attributes.Control.Tag,
                            StatusControl.ToControl,
                            DS2.RelationOp.Equal),
                            new PropertyRestrictionHelper(
                            Controllable.Attributes.Control.Tag,
                            StatusControl.TakenOffFromControl,
                            DS2.RelationOp.Equal)
                       ),
                       new TableRestrictionHelper(
                            DS2.RelationOp.Or,
                            new PropertyRestrictionHelper(
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_Task.CategoryId,
                            DS2.RelationOp.Equal)
                       )
                   );
            }
        }

        /// <summary>
        /// Clears the field after disposing, so Refresh and Dispose can both call it without
        /// disposing twice.
        /// </summary>
        private void _DisposeContainer()
        {
            if (_Container != null)
            {
                _Container.Dispose();
                _Container = null;
            }
        }
        
        private Dictionary<DS.OID, object> _SelectedItems = new Dictionary<DS.OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

        #region IPersistComponentSettings Members
        private bool _SaveSettings = true;
        
        /// <summary>
        /// Reload drops unsaved in-memory values first, so the form gets what is stored under
        /// SettingsKey.
        /// </summary>
        public void LoadComponentSettings()
        {
            _Settings.Reload();
            Size = _Settings.FormSize;
            ControlableTasksChekBox.Checked = _Settings.Chek;
        }
               

        /// <summary>
        /// Restores the stored values to their defaults (404, 213 and unchecked) without touching
        /// the open form; LoadComponentSettings applies them.
        /// </summary>
        public void ResetComponentSettings()
        {
            _Settings.Reload();
            _Settings.Reset();
        }
                
              

        /// <summary>
        /// Persists the current size and filter choice under SettingsKey.
        /// </summary>
        public void SaveComponentSettings()
        {
            _Settings.FormSize = Size;
            _Settings.Chek = this.ControlableTasksChekBox.Checked;
            _Settings.Save();
        }

        /// <summary>
        /// Defaults to true; FormClosing saves only while it stays true.
        /// </summary>
        public bool SaveSettings
        {
            get
            {
                return _SaveSettings;
            }
            set
            {
                _SaveSettings = value;
            }
        }

        /// <summary>
        /// Changing the key after construction does not reload values; call LoadComponentSettings
        /// to read under the new key.
        /// </summary>
        public string SettingsKey
        {
            get
            {
                return _Settings.SettingsKey;
            }
            set
            {
                _Settings.SettingsKey = value;
            }
        }

        #endregion

        /// <summary>
        /// Swaps the grid filter at once when the user toggles the checkbox, without reopening the
        /// container.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (ControlableTasksChekBox.Checked)
                this._ObjectContainerControl.RestrictObjectContainer(ControlableRestriction);
            else
                this._ObjectContainerControl.RestrictObjectContainer(Restriction);
        }

        private void TaskChoisedForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Size and filter are written on close when SaveSettings is set, whether the dialog
            // ends with OK or Cancel.
            if (SaveSettings)
                SaveComponentSettings();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button OK_button;
        private System.Windows.Forms.Button Cancel_button;
        private System.Windows.Forms.Label label1;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
        private System.Windows.Forms.CheckBox ControlableTasksChekBox;

        /// <summary>
        /// Besides designer components, the form releases the task container it opened in Refresh.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
                _DisposeContainer();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: OK and Cancel carry DialogResult values and are the AcceptButton and
        /// CancelButton, so Enter, Escape or a click closes the dialog with that result.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskChoisedForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this.OK_button = new System.Windows.Forms.Button();
            this.Cancel_button = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ControlableTasksChekBox = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this._ObjectContainerControl);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _ObjectContainerControl
            // 
            this._ObjectContainerControl.AccessibleDescription = null;
            this._ObjectContainerControl.AccessibleName = null;
            resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
            this._ObjectContainerControl.BackgroundImage = null;
            this._ObjectContainerControl.Font = null;
            this._ObjectContainerControl.Name = "_ObjectContainerControl";
            this._ObjectContainerControl.SplitterDistance = 168;
            // 
            // OK_button
            // 
            this.OK_button.AccessibleDescription = null;
            this.OK_button.AccessibleName = null;
            resources.ApplyResources(this.OK_button, "OK_button");
            this.OK_button.BackgroundImage = null;
            this.OK_button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK_button.Font = null;
            this.OK_button.Name = "OK_button";
            this.OK_button.UseVisualStyleBackColor = true;
            // 
            // Cancel_button
            // 
            this.Cancel_button.AccessibleDescription = null;
            this.Cancel_button.AccessibleName = null;
            resources.ApplyResources(this.Cancel_button, "Cancel_button");
            this.Cancel_button.BackgroundImage = null;
            this.Cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_button.Font = null;
            this.Cancel_button.Name = "Cancel_button";
            this.Cancel_button.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // ControlableTasksChekBox
            // 
            this.ControlableTasksChekBox.AccessibleDescription = null;
            this.ControlableTasksChekBox.AccessibleName = null;
            resources.ApplyResources(this.ControlableTasksChekBox, "ControlableTasksChekBox");
            this.ControlableTasksChekBox.BackgroundImage = null;
            this.ControlableTasksChekBox.Font = null;
            this.ControlableTasksChekBox.Name = "ControlableTasksChekBox";
            this.ControlableTasksChekBox.UseVisualStyleBackColor = true;
            this.ControlableTasksChekBox.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // TaskChoisedForm
            // 
            this.AcceptButton = this.OK_button;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.Cancel_button;
            this.Controls.Add(this.ControlableTasksChekBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Cancel_button);
            this.Controls.Add(this.OK_button);
            this.Controls.Add(this.groupBox1);
            this.Font = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaskChoisedForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TaskChoisedForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    /// <summary>
    /// User-scoped settings for this dialog, holding the window size and the checkbox state.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Shared synchronized instance; the form does not use it and creates its own instance
        /// instead.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Default text is converted to a Size of 404 by 213 when nothing is stored yet.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("404, 213")]
        public global::System.Drawing.Size FormSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["FormSize"]));
            }
            set
            {
                this["FormSize"] = value;
            }
        }
        /// <summary>
        /// Stores the checkbox state; the default is unchecked, which selects the plain task
        /// restriction.
        /// </summary>
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool Chek
        {
            get
            {
                return ((bool)(this["Chek"]));
            }
            set
            {
                this["Chek"] = value;
            }
        }
    }
}
