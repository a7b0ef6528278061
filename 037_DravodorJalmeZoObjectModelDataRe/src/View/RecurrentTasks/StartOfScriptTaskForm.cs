/*
 * Edits a recurrent task that starts a server-side script: a name, a script reference, an active
 * flag, and either a fixed interval or a schedule handled by the embedded RecurrentSettings
 * control. ActivateRoutine loads the current property values, or seeds defaults for a new object,
 * and only then subscribes the change handlers. Each handler passes its edit through
 * ProcessValueChanged or ProcessValueDeleted and raises DirtyChanged. SaveAllowed validates the
 * input, SaveRoutine and SaveCompleted move the baseline fields to the saved values, and Shutdown
 * removes the handlers that ActivateRoutine added.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public class StartOfScriptTaskForm : BasePropertiesControl
    {
        public static string UniqueName = typeof(StartOfScriptTaskForm).FullName;
        private string      _Name = string.Empty;
        /// <summary>
        /// Baseline script reference, passed as the old value in _Script_OnValueChanged and
        /// refreshed in SaveRoutine.
        /// </summary>
        private DS.OID      _ScriptOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        private ErrorProvider _ErrorProvider = new ErrorProvider();
        /// <summary>
        /// True while the interval checkbox differs from its loaded or saved state, which forces
        /// Dirty to true whatever the base tracking reports.
        /// </summary>
        private bool _IntervalTriggeringDirty;
        /// <summary>
        /// Baselines that later edits are compared against; SaveCompleted moves them to the saved
        /// state.
        /// </summary>
        private DateTime _InitialIntervalTriggering;
        private bool _InitialIntervalTriggeringChecked;
        private bool _InitialEnabled;
        /// <summary>
        /// Written into ResponsibleExternalModuleName when a new object is activated.
        /// </summary>
        private readonly string _ModuleText = "Dravodor.JalmeZo.ApplicationServer.Tasks.StartOfScript.StartOfScriptTask";

        private IContainer components;
        private GroupBox _GroupBox_Name;
        private Label _NameLabel;
        private TextBox _NameTextBox;
        private Label _ScriptLabel;
        private ObjectReferenceValueEditorControl _Script;
        private RecurrentSettings _RecurrentSettings;
        private DateTimePicker _IntervalDateTimePicker;
        private CheckBox _IntervalTriggeringCheckBox;
        private CheckBox _ActiveCheckBox;

        public StartOfScriptTaskForm()
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);

            // Passes schedule edits on to this control's listeners; Dirty also asks
            // _RecurrentSettings directly.
            _RecurrentSettings.DirtyChanged += new EventHandler(_RecurrentSettings_DirtyChanged);
        }

        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        protected override string MessageBoxCaption
        {
            get { return Resources.RecurrentTask; }
        }

        protected override string CreationFormText
        {
            get { return Resources.CreateRecurrentTask; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            _RecurrentSettings.Activate();
            // Reset on every activation, so a new object starts with an empty name.
            _Name = string.Empty;
            if (!IsNew)
            {
                IObjectPropertyHolder displayName =
                    ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
                if (displayName != null && displayName.Exists)
                {
                    _Name = displayName.StringValue;
                }
                IObjectPropertyHolder scriptId =
                    ObjectHolder[PropertyTags.Script];
                if (scriptId != null && scriptId.Exists)
                {
                    _ScriptOID = scriptId.OID;
                    _Script.Value = _ScriptOID;
                }

                IObjectPropertyHolder interval =
                    ObjectHolder[PropertyTags.IntervalTriggering];
                if (interval != null && interval.Exists)
                {
                    // No handlers are attached yet, so checking the box here sets visibility by
                    // hand and records no change.
                    _IntervalTriggeringCheckBox.Checked = true;
                    _RecurrentSettings.Visible = false;
                    _ActiveCheckBox.Visible = true;
                    // The chained assignment fills the picker and its baseline with the same
                    // stored value.
                    _IntervalDateTimePicker.Value = _InitialIntervalTriggering =
                        interval.DateValue;
                    _InitialIntervalTriggeringChecked = true;
                    _IntervalDateTimePicker.Enabled = true;
                }

                IObjectPropertyHolder enabled =
                    ObjectHolder[PropertyTags.Enabled];
                if (enabled != null && enabled.Exists)
                {
                    _ActiveCheckBox.Checked = (_InitialEnabled = enabled.BoolValue);
                }
            }
            else
            {
                // A new object gets its module name and Enabled = true on the holder directly; the
                // checkbox is ticked before its handler exists, so nothing extra is recorded.
                ObjectHolder[PropertyTags.ResponsibleExternalModuleName].StringValue = (_ModuleText);
                ObjectHolder[PropertyTags.Enabled].BoolValue = true;
                _ActiveCheckBox.Checked = true;
            }
            _NameTextBox.Text = _Name;
            // Handlers are attached only after the loaded values are shown, so loading neither
            // marks the form dirty nor reports changes.
            _Script.OnValueChanged +=new EventHandler(_Script_OnValueChanged);
            _NameTextBox.TextChanged += new EventHandler(_NameTextBox_TextChanged);
            _IntervalTriggeringCheckBox.CheckedChanged +=
                new EventHandler(_IntervalTriggeringCheckBox_CheckedChanged);
            _IntervalDateTimePicker.ValueChanged += new EventHandler(_IntervalDateTimePicker_ValueChanged);
            _ActiveCheckBox.CheckedChanged += new EventHandler(_ActiveCheckBox_CheckedChanged);
        }

        private void _ActiveCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Passes the baseline together with the current value, so the base class can compare
            // the edit with the saved state.
            this.ProcessValueChanged<bool>(PropertyTags.Enabled,
                _InitialEnabled, _ActiveCheckBox.Checked);
            RaiseDirtyChanged(EventArgs.Empty);

        }

        private void _IntervalDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            _ErrorProvider.SetError(_IntervalDateTimePicker, null);
            _SetIntervalValue();
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Writes IntervalTriggering as the picker value, then StartTime as now plus the picker's
        /// time of day. For example, with the picker at 00:10:30 at 12:00:00, StartTime is
        /// 12:10:30. The picker's date part is ignored for StartTime.
        /// </summary>
        private void _SetIntervalValue()
        {
            this.ProcessValueChanged<DateTime>(PropertyTags.IntervalTriggering,
                _InitialIntervalTriggering, _IntervalDateTimePicker.Value);
            DateTime intervalTriggering = DateTime.Now.AddSeconds(
                        _IntervalDateTimePicker.Value.Second).AddMinutes(
                        _IntervalDateTimePicker.Value.Minute).AddHours(
                        _IntervalDateTimePicker.Value.Hour);
            this.ProcessValueChanged<DateTime>(PropertyTags.StartTime,
                DateTime.MinValue, intervalTriggering);
            
        }

        private void _IntervalTriggeringCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _ErrorProvider.SetError(_IntervalDateTimePicker, null);
            // Recomputed against the baseline on each toggle, so switching back to the saved state
            // clears it again.
            _IntervalTriggeringDirty = false;
            _RecurrentSettings.Visible = !_IntervalTriggeringCheckBox.Checked;
            // The active checkbox is shown only in interval mode.
            _ActiveCheckBox.Visible = _IntervalTriggeringCheckBox.Checked;
            _IntervalDateTimePicker.Enabled = _IntervalTriggeringCheckBox.Checked;
            if (_InitialIntervalTriggeringChecked != _IntervalTriggeringCheckBox.Checked)
            {
                _IntervalTriggeringDirty = true;
            }
            // The two modes exclude each other: leaving interval mode deletes the interval, and
            // entering it deletes the schedule properties.
            if(!_IntervalTriggeringCheckBox.Checked)
            {
                ProcessValueDeleted(PropertyTags.IntervalTriggering);
            }
            else
            {
                ProcessValueDeleted(PropertyTags.FinishTime);
                ProcessValueDeleted(PropertyTags.Day);
                ProcessValueDeleted(PropertyTags.NextPlannedStartTime);
                ProcessValueDeleted(PropertyTags.Month);
                ProcessValueDeleted(PropertyTags.TypeOfRecurrent);
                // Records the picker's current value at once, so the interval is stored even if
                // the picker is never touched.
                _SetIntervalValue();
            }
            RaiseDirtyChanged(EventArgs.Empty);
        }

        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged<string>(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                _Name, _NameTextBox.Text);
            RaiseDirtyChanged(EventArgs.Empty);
        }

        private void _Script_OnValueChanged(object sender, EventArgs e)
        {
            // An unresolved value is ignored: no change is recorded and the dirty state is not
            // raised.
            if (_Script.ResolveValue())
            {
                this.ProcessValueChanged<DS.OID>(
                    Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.Script,
                    _ScriptOID, (DS.OID)_Script.Value);
                RaiseDirtyChanged(EventArgs.Empty);
            }
        }

        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);
            // Runs after base.Init because it reads ObjectHolder and FormManager.
            InitializeControls();
        }

        private void InitializeControls()
        {
            // Ties the editor to the Script attribute and the scripts dictionary, then clears any
            // value left over.
            _Script.Attribute = ObjectHolder.Category[PropertyTags.Script];
            _Script.DictionaryContainerContents = Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema.Dictionary.Attributes.Scripts.Tag;
            _Script.FormManager = FormManager;

            _Script.Value = null;

        }

        public override void InitNewObject(IObjectHolder newObject,
            IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);
            // Binds the embedded schedule control to the same object, so both edit one holder.
            _RecurrentSettings.InitNewObject(newObject, contextContainerAttribute, objectSite);
        }

        public override void LoadObject(IObjectHolder loadedObject,
            IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
            _RecurrentSettings.LoadObject(loadedObject, contextContainerAttribute, objectSite);
        }

        public override void Shutdown()
        {
            base.Shutdown();
            _RecurrentSettings.Shutdown();

            // Removing a new delegate instance works because delegates compare equal by target and
            // method.
            _Script.OnValueChanged -= new EventHandler(_Script_OnValueChanged);
            _NameTextBox.TextChanged -= new EventHandler(_NameTextBox_TextChanged);
             _IntervalTriggeringCheckBox.CheckedChanged -=
                new EventHandler(_IntervalTriggeringCheckBox_CheckedChanged);
            _IntervalDateTimePicker.ValueChanged -= new EventHandler(_IntervalDateTimePicker_ValueChanged);
            _ActiveCheckBox.CheckedChanged -= new EventHandler(_ActiveCheckBox_CheckedChanged);
        }

        protected override bool SaveAllowed
        {
            get
            {
                // Before activation there is nothing to check, so saving is allowed.
                if (!Activated)
                {
                    return true;
                }
                   if (string.IsNullOrWhiteSpace(_NameTextBox.Text))
                   {
                       _ErrorProvider.SetError(_NameTextBox, Resources.NameNotSpecified);
                       // A negative padding moves the error icon inside the control's bounds.
                       _ErrorProvider.SetIconPadding(_NameTextBox, -20);
                       return false;
                   }
                   _ErrorProvider.SetError(_NameTextBox, null);
                   // Interval mode validates the picker; schedule mode defers to
                   // _RecurrentSettings.CanSave.
                   if(_IntervalTriggeringCheckBox.Checked)
                   {
                       // Reduces to hour 0, minute under 5 and second 0. So 00:04:00 is rejected,
                       // while 00:04:01 and 00:05:00 pass.
                       if(_IntervalDateTimePicker.Value.Hour == 0
                           && (_IntervalDateTimePicker.Value.Minute == 0 ||
                           _IntervalDateTimePicker.Value.Minute < 5)
                           && _IntervalDateTimePicker.Value.Second == 0)
                       {
                           _ErrorProvider.SetError(_IntervalDateTimePicker, Resources.InvalidIntervalText);
                           _ErrorProvider.SetIconPadding(_IntervalDateTimePicker, -40);
                           return false;
                       }
                       else
                       {
                           _ErrorProvider.SetError(_IntervalDateTimePicker, null);
                       }
               
                   }
                   else if(!_RecurrentSettings.CanSave)
                   {
                       return false;
                   }
                   // The non-short-circuit & still runs _UpdateScript when base.SaveAllowed is
                   // false, so the script error icon is always refreshed.
                   return base.SaveAllowed & _UpdateScript();
            }
        }
        private bool _UpdateScript()
        {
            // A missing script reference blocks saving and flags the script editor.
            if (_Script.Value == null)
            {
                _ErrorProvider.SetIconPadding(_Script, -55);
                _ErrorProvider.SetError(_Script, Resources.FillThisFild);
                return false;
            }
            _ErrorProvider.SetError(_Script, string.Empty);
            return true;
        }
      
        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            // The schedule is saved only in schedule mode; in interval mode its properties were
            // already deleted by the toggle handler.
            if(!_IntervalTriggeringCheckBox.Checked)
            {
                _RecurrentSettings.Save();
            }
            // Moves the baselines to the saved values so later edits compare against them.
            _Name = _NameTextBox.Text;
            _ScriptOID = (DS.OID)_Script.Value;
        }
        public override bool Dirty
        {
            get
            {
                if (_IntervalTriggeringDirty)
                {
                    return true;
                }
                // Schedule edits count only in schedule mode, because in interval mode they are
                // not saved.
                if(!_IntervalTriggeringCheckBox.Checked
                    && _RecurrentSettings.Dirty)
                {
                    return true;
                }
                return base.Dirty;
            }
        }

        private void _RecurrentSettings_DirtyChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(e);
        }
        public override void SaveCompleted()
        {
            base.SaveCompleted();
             _RecurrentSettings.SaveCompleted();
            _IntervalTriggeringDirty = false;
            // The interval value baseline is refreshed only in interval mode; otherwise it keeps
            // its old value.
            _InitialIntervalTriggeringChecked = _IntervalTriggeringCheckBox.Checked;
            _InitialEnabled = _ActiveCheckBox.Checked;
            if(_InitialIntervalTriggeringChecked)
            {
                _InitialIntervalTriggering = _IntervalDateTimePicker.Value;
            }
        }

        private void _RecurrentSettings_HeightControlChanged(object sender, EventArgs e)
        {
            System.Drawing.Size newSize = _RecurrentSettings.Size;
            // Fits the control to its reported content height plus 3 pixels, e.g. 200 becomes 203;
            // attached in InitializeComponent.
            newSize.Height = _RecurrentSettings.ControlHeight + 3;
            _RecurrentSettings.Size= newSize;
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer components; the ErrorProvider is not placed in that container.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from resources. Of the event handlers, only HeightControlChanged is
        /// attached here; the editing handlers wait for ActivateRoutine.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StartOfScriptTaskForm));
            _GroupBox_Name = new GroupBox();
            _Script = new ObjectReferenceValueEditorControl();
            _ScriptLabel = new Label();
            _NameTextBox = new TextBox();
            _NameLabel = new Label();
            _RecurrentSettings = new RecurrentSettings();
            _IntervalDateTimePicker = new DateTimePicker();
            _IntervalTriggeringCheckBox = new CheckBox();
            _ActiveCheckBox = new CheckBox();
            _GroupBox_Name.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(_GroupBox_Name, "_GroupBox_Name");
            _GroupBox_Name.Controls.Add(_Script);
            _GroupBox_Name.Controls.Add(_ScriptLabel);
            _GroupBox_Name.Controls.Add(_NameTextBox);
            _GroupBox_Name.Controls.Add(_NameLabel);
            _GroupBox_Name.Name = "_GroupBox_Name";
            _GroupBox_Name.TabStop = false;

            resources.ApplyResources(_Script, "_Script");
            _Script.Autocomplete = false;
            _Script.DisableAutoselect = false;
            _Script.DisplayAttributeTag = null;
            _Script.FormManager = null;
            _Script.Name = "_Script";
            _Script.ObjectDescriptorsGetter = null;
            _Script.ReadOnly = false;
            _Script.RecursiveDictionaryQuery = false;
            _Script.SelectButtonOnly = false;
            _Script.SelectIfContentMatched = false;

            resources.ApplyResources(_ScriptLabel, "_ScriptLabel");
            _ScriptLabel.Name = "_ScriptLabel";

            resources.ApplyResources(_NameTextBox, "_NameTextBox");
            _NameTextBox.Name = "_NameTextBox";

            resources.ApplyResources(_NameLabel, "_NameLabel");
            _NameLabel.Name = "_NameLabel";

            resources.ApplyResources(_RecurrentSettings, "_RecurrentSettings");
            _RecurrentSettings.FormManager = null;
            _RecurrentSettings.Name = "_RecurrentSettings";
            _RecurrentSettings.ReadOnly = false;
            _RecurrentSettings.ShowAdditionalSettings = false;
            _RecurrentSettings.HeightControlChanged += new EventHandler(_RecurrentSettings_HeightControlChanged);

            resources.ApplyResources(_IntervalDateTimePicker, "_IntervalDateTimePicker");
            _IntervalDateTimePicker.Format = DateTimePickerFormat.Time;
            _IntervalDateTimePicker.Name = "_IntervalDateTimePicker";

            resources.ApplyResources(_IntervalTriggeringCheckBox, "_IntervalTriggeringCheckBox");
            _IntervalTriggeringCheckBox.Name = "_IntervalTriggeringCheckBox";
            _IntervalTriggeringCheckBox.UseVisualStyleBackColor = true;

            resources.ApplyResources(_ActiveCheckBox, "_ActiveCheckBox");
            _ActiveCheckBox.Name = "_ActiveCheckBox";
            _ActiveCheckBox.UseVisualStyleBackColor = true;

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(_ActiveCheckBox);
            this.Controls.Add(_IntervalTriggeringCheckBox);
            this.Controls.Add(_IntervalDateTimePicker);
            this.Controls.Add(_RecurrentSettings);
            this.Controls.Add(_GroupBox_Name);
            this.Name = "StartOfScriptTaskForm";
            _GroupBox_Name.ResumeLayout(false);
            _GroupBox_Name.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
