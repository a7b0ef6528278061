/*
 * Edits the settings for closing tasks with manual processing: whether a task object is enabled, a
 * day count of at least 1, and a flag for closing only by document function. The enabled flag is
 * read from and written to the task object through the object data manager, and it alone drives
 * Dirty. The day count and function flag come from the object holder, and their changes go to the
 * host through ProcessValueChanged with their baselines; SaveRoutine does not write them.
 * ActivateRoutine loads every baseline and control value, sets which controls can be edited, and
 * only then attaches handlers, so loading raises no change notices. SaveCompleted copies the
 * current values into the baselines; Shutdown detaches the handlers.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DS;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
    using static Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Objects = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Objects;
    using Library = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library;

    internal class ManualTasksProcessingControl : UserControl, IRouteManagementSettingsControl
    {
        /// <summary>
        /// Baselines as last loaded or saved; the day count defaults to 1, matching the up-down's
        /// minimum.
        /// </summary>
        int _NumberOfDaysInitial = 1;
        bool _TaskEnabledInitial;
        bool _CloseManualTasksOnlyForDocumentsWithFunctionInitial;

        private IContainer components;
        private GroupBox groupBoxManualTaskClosing;
        private CheckBox _CheckBoxCloseManualTasksOnlyByFunction;
        private NumericUpDown _NumberDaysWhichCloseTaskUpDown;
        private CheckBox _NumberDaysWhichCloseTaskCheckBox;
        private PictureBox _PictureBoxWorkflowNotifs;
        private LinkLabel _LinkLabelManualTaskProcessing;

        public ManualTasksProcessingControl()
        {
            this.InitializeComponent();

            // The link label is hidden once the designer has created it.
            this._LinkLabelManualTaskProcessing.Visible = false;
        }

        IJalmeZoSession _Session;

        public IRouteManagementHostForm HostForm { get; set; }

        public bool Dirty
        {
            get
            {
                // Only the enabled checkbox is checked here; the other two values reach the host
                // through ProcessValueChanged instead.
                bool result = (_TaskEnabledInitial == _NumberDaysWhichCloseTaskCheckBox.Checked);

                return !result;
            }
        }

        public void ActivateRoutine(IObjectHolder objectHolder)
        {
            _Session = ((ISessionHolder)objectHolder).Session;
            IObjectDataManager dataManager = _Session.ObjectDataManager;

            _TaskEnabledInitial = false;

            // A null result is taken as a missing task and throws ObjectNotExists, which stops
            // activation before any handler is attached.
            var prop = dataManager.GetProperties(Objects.ClosingTasksWithManualProcessingOIDTaskOID, new[] { PropertyTags.Enabled});

            if (prop == null)
                throw new ObjectNotExists(String.Format("Task {0} not exists", Objects.ClosingTasksWithManualProcessingOIDTaskOID.ToStringRepresentation()));

            // The value is used only when the returned property carries the Enabled tag; otherwise
            // the baseline stays false.
            if (prop[0].PropertyTag.IsEquals(PropertyTags.Enabled))
            {
                var enabled = prop[0].Value.GetbVal();
                _TaskEnabledInitial = enabled;
            }

            _NumberDaysWhichCloseTaskCheckBox.Checked = _TaskEnabledInitial;

            // load value
            _NumberOfDaysInitial = 1;
            // A stored value below 1 is raised to 1 (stored 0 loads as 1), so the assignment below
            // stays within the up-down's minimum of 1.
            var prop1 = objectHolder[Library.Attributes.NumberOfDaysAfterWhichMustCloseTaskWithManualProcessing.Tag];
            if (prop1 != null && prop1.Exists)
            {
                int value = prop1.IntValue;
                if (value < 1)
                    value = 1;
                _NumberOfDaysInitial = value;
            }

            _NumberDaysWhichCloseTaskUpDown.Value = _NumberOfDaysInitial;

            _CloseManualTasksOnlyForDocumentsWithFunctionInitial = false;

            var prop2 = objectHolder[Library.Attributes.CloseManualTasksOnlyByDocumentFunctionInheritance.Tag];
            if (prop2 != null && prop2.Exists)
            {
                _CloseManualTasksOnlyForDocumentsWithFunctionInitial = prop2.BoolValue;
            }

            _CheckBoxCloseManualTasksOnlyByFunction.Checked = _CloseManualTasksOnlyForDocumentsWithFunctionInitial;

            // Enables or disables the dependent controls to match the loaded state before any
            // handler can react.
            this._UpdateState();

            this._NumberDaysWhichCloseTaskCheckBox.CheckedChanged += _NumberDaysWhichCloseTaskCheckBox_CheckedChanged;
            this._NumberDaysWhichCloseTaskUpDown.ValueChanged += _NumberDaysWhichCloseTaskUpDown_ValueChanged;
            this._CheckBoxCloseManualTasksOnlyByFunction.CheckedChanged += _CheckBoxCloseManualTasksOnlyByFunction_CheckedChanged;
        }

        void _NumberDaysWhichCloseTaskUpDown_ValueChanged(object sender, EventArgs e)
        {
            // The host gets the tag, the baseline and the current value; the up-down's decimal
            // value is cast to int.
            HostForm.ProcessValueChanged(Library.Attributes.NumberOfDaysAfterWhichMustCloseTaskWithManualProcessing.Tag, _NumberOfDaysInitial, (int)_NumberDaysWhichCloseTaskUpDown.Value);
        }

        void _CheckBoxCloseManualTasksOnlyByFunction_CheckedChanged(object sender, EventArgs e)
        {
            HostForm.ProcessValueChanged(Library.Attributes.CloseManualTasksOnlyByDocumentFunctionInheritance.Tag, _CloseManualTasksOnlyForDocumentsWithFunctionInitial, _CheckBoxCloseManualTasksOnlyByFunction.Checked);
        }

        /// <summary>
        /// The day count and the function checkbox can be edited only while the enabled checkbox is
        /// checked.
        /// </summary>
        private void _UpdateState()
        {
            bool checked_ = _NumberDaysWhichCloseTaskCheckBox.Checked;

            this._CheckBoxCloseManualTasksOnlyByFunction.Enabled = checked_;
            this._NumberDaysWhichCloseTaskUpDown.Enabled = checked_;
        }

        void _NumberDaysWhichCloseTaskCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Controls are enabled or disabled first, then the host is told that dirtiness may
            // have changed.
            this._UpdateState();

            this.HostForm.RaiseDirtyChanged();
        }

        public void SaveCompleted()
        {
            this._TaskEnabledInitial = _NumberDaysWhichCloseTaskCheckBox.Checked;
            // After this, Dirty is false and later changes are measured against the saved values.
            this._NumberOfDaysInitial = (int)_NumberDaysWhichCloseTaskUpDown.Value;

            this._CloseManualTasksOnlyForDocumentsWithFunctionInitial = this._CheckBoxCloseManualTasksOnlyByFunction.Checked;
        }

        public void SaveRoutine()
        {
            bool checked_ = _NumberDaysWhichCloseTaskCheckBox.Checked;

            // Writes only when the enabled state changed; for example, loaded false and now
            // checked writes Enabled true and then checks StartTime.
            if (_TaskEnabledInitial != checked_) // change
            {
                IObjectDataManager dataManager = _Session.ObjectDataManager;

                var prop = ObjectPropertyBuilder.Create(checked_, PropertyTags.Enabled);
                dataManager.SetProperties(Objects.ClosingTasksWithManualProcessingOIDTaskOID, new[] { prop });

                if (checked_)
                {
                    var startValue = dataManager.GetProperties(Objects.ClosingTasksWithManualProcessingOIDTaskOID, new[] { PropertyTags.StartTime });

                    // если у объекта нет такого свойства или там объект из компонета, где нет такого свойства.
                    if (startValue == null || !startValue[0].PropertyTag.IsEquals(PropertyTags.StartTime))
                    {
                        // The start time is today's local date at 23:59:59, written only when no
                        // StartTime property came back.
                        var p = ObjectPropertyBuilder.Create(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59), PropertyTags.StartTime);

                        dataManager.SetProperties(Objects.ClosingTasksWithManualProcessingOIDTaskOID, new[] { p });
                    }
                }
            }
        }

        /// <summary>
        /// Removes the three handlers attached at the end of ActivateRoutine.
        /// </summary>
        public void Shutdown()
        {
            this._NumberDaysWhichCloseTaskCheckBox.CheckedChanged -= _NumberDaysWhichCloseTaskCheckBox_CheckedChanged;
            this._NumberDaysWhichCloseTaskUpDown.ValueChanged -= _NumberDaysWhichCloseTaskUpDown_ValueChanged;
            this._CheckBoxCloseManualTasksOnlyByFunction.CheckedChanged -= _CheckBoxCloseManualTasksOnlyByFunction_CheckedChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the day up-down has a minimum and starting value of 1.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManualTasksProcessingControl));
            this.groupBoxManualTaskClosing = new GroupBox();
            this._LinkLabelManualTaskProcessing = new LinkLabel();
            this._PictureBoxWorkflowNotifs = new PictureBox();
            this._CheckBoxCloseManualTasksOnlyByFunction = new CheckBox();
            this._NumberDaysWhichCloseTaskUpDown = new NumericUpDown();
            this._NumberDaysWhichCloseTaskCheckBox = new CheckBox();
            this.groupBoxManualTaskClosing.SuspendLayout();
            ((ISupportInitialize)(this._PictureBoxWorkflowNotifs)).BeginInit();
            ((ISupportInitialize)(this._NumberDaysWhichCloseTaskUpDown)).BeginInit();
            this.SuspendLayout();
            //
            // groupBoxManualTaskClosing
            //
            resources.ApplyResources(this.groupBoxManualTaskClosing, "groupBoxManualTaskClosing");
            this.groupBoxManualTaskClosing.Controls.Add(this._LinkLabelManualTaskProcessing);
            this.groupBoxManualTaskClosing.Controls.Add(this._PictureBoxWorkflowNotifs);
            this.groupBoxManualTaskClosing.Controls.Add(this._CheckBoxCloseManualTasksOnlyByFunction);
            this.groupBoxManualTaskClosing.Controls.Add(this._NumberDaysWhichCloseTaskUpDown);
            this.groupBoxManualTaskClosing.Controls.Add(this._NumberDaysWhichCloseTaskCheckBox);
            this.groupBoxManualTaskClosing.Name = "groupBoxManualTaskClosing";
            this.groupBoxManualTaskClosing.TabStop = false;
            //
            // _LinkLabelManualTaskProcessing
            //
            resources.ApplyResources(this._LinkLabelManualTaskProcessing, "_LinkLabelManualTaskProcessing");
            this._LinkLabelManualTaskProcessing.Name = "_LinkLabelManualTaskProcessing";
            this._LinkLabelManualTaskProcessing.TabStop = true;
            //
            // _PictureBoxWorkflowNotifs
            //
            resources.ApplyResources(this._PictureBoxWorkflowNotifs, "_PictureBoxWorkflowNotifs");
            this._PictureBoxWorkflowNotifs.Image = Dravodor.JalmeZo.EDMS.Plugins.Properties.Resources.document_attachment;
            this._PictureBoxWorkflowNotifs.Name = "_PictureBoxWorkflowNotifs";
            this._PictureBoxWorkflowNotifs.TabStop = false;
            //
            // _CheckBoxCloseManualTasksOnlyByFunction
            //
            resources.ApplyResources(this._CheckBoxCloseManualTasksOnlyByFunction, "_CheckBoxCloseManualTasksOnlyByFunction");
            this._CheckBoxCloseManualTasksOnlyByFunction.Name = "_CheckBoxCloseManualTasksOnlyByFunction";
            this._CheckBoxCloseManualTasksOnlyByFunction.UseVisualStyleBackColor = true;
            //
            // _NumberDaysWhichCloseTaskUpDown
            //
            resources.ApplyResources(this._NumberDaysWhichCloseTaskUpDown, "_NumberDaysWhichCloseTaskUpDown");
            this._NumberDaysWhichCloseTaskUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this._NumberDaysWhichCloseTaskUpDown.Name = "_NumberDaysWhichCloseTaskUpDown";
            this._NumberDaysWhichCloseTaskUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // _NumberDaysWhichCloseTaskCheckBox
            //
            resources.ApplyResources(this._NumberDaysWhichCloseTaskCheckBox, "_NumberDaysWhichCloseTaskCheckBox");
            this._NumberDaysWhichCloseTaskCheckBox.Name = "_NumberDaysWhichCloseTaskCheckBox";
            this._NumberDaysWhichCloseTaskCheckBox.UseVisualStyleBackColor = true;
            //
            // ManualTasksProcessingControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxManualTaskClosing);
            this.Name = "ManualTasksProcessingControl";
            this.groupBoxManualTaskClosing.ResumeLayout(false);
            this.groupBoxManualTaskClosing.PerformLayout();
            ((ISupportInitialize)(this._PictureBoxWorkflowNotifs)).EndInit();
            ((ISupportInitialize)(this._NumberDaysWhichCloseTaskUpDown)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
