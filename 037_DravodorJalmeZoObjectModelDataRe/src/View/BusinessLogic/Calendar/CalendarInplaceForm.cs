/*
 * Edits one calendar object in place: a name box, a month calendar control that colours the dates
 * of the calendar's events, and a checkbox that makes this calendar the default of its parent
 * object. ActivateRoutine builds the Calendar wrapper from ObjectHolder, reads the parent's
 * DefaultCalendar property to decide between showing the checkbox and showing an information
 * message, and fills the month control through LoadValuesInCalendarConrol and RefreshCalendar. A
 * date selection records which event, if any, falls on that day. The add, edit and delete actions
 * and the matching context menu items then act on that record through DateEventForm or the
 * wrapper, refresh the control and raise DirtyChanged. SaveRoutine writes the events, and after a
 * successful server save ObjectHolder_AfterSave rewrites the parent's DefaultCalendar property
 * when the checkbox moved away from its baseline.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using AdditionalInformationImageType = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationImageType;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar
{
    /// <summary>
    /// Dirty state comes from three sources: event and name edits (_Dirty), the checkbox differing
    /// from _CheckedState (_DirtyCheckedDefaulCalendar), and the base control.
    /// </summary>
    public class CalendarInplaceForm : BasePropertiesControl
    {
        /// <summary>
        /// Created in ActivateRoutine and null before it. Its inner _Calendar holds the Events list
        /// that ww_monthcal_SELCHANGE and RefreshCalendar scan.
        /// </summary>
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.Calendar _Calendar;

        /// <summary>
        /// Together with _EndDate this is the window passed to GetOccurrences, so a recurring event
        /// is matched only by occurrences inside the current year. Both fields are set when the
        /// form is constructed, so a form built during year Y searches Y-01-01 through Y-12-31.
        /// </summary>
        private DDay.iCal.DataTypes.iCalDateTime _StartDate = new DDay.iCal.DataTypes.iCalDateTime(System.DateTime.Today.Year, 1, 1);

        private DDay.iCal.DataTypes.iCalDateTime _EndDate = new DDay.iCal.DataTypes.iCalDateTime(System.DateTime.Today.Year, 12, 31);


        /// <summary>
        /// Baseline state of the default-calendar checkbox. It is compared with the live Checked
        /// value to decide whether the checkbox counts as dirty and whether AfterSave must rewrite
        /// the parent's property.
        /// </summary>
        private bool _CheckedState;

        private ContextMenuStrip _ContextMenuStrip;
        private ToolStripItem _ToolStripItemCreate;
        private ToolStripItem _ToolStripItemEdit;
        private ToolStripItem _ToolStripItemDelete;

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.ww_monthcal ww_monthcal;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox _NameTextBox;
        private System.Windows.Forms.Label _LabelName;
        
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.CheckBox _DefaultCalendarCheckBox;
        /// <summary>
        /// default(DateTime) means that no date is selected. DeleteEvent and ww_monthcal_SELCHANGE
        /// throw on it, and RefreshCalendar uses it to choose between Selection() and
        /// CREATESELECTION.
        /// </summary>
        private DateTime _SelectedDate = new DateTime();
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.AdditionalInformationControlHelper _WarningControlHelper;
        /// <summary>
        /// Computed in ww_monthcal_SELCHANGE for the selected date and handed to DateEventForm as
        /// its initial state.
        /// </summary>
        private bool _NotWorkCheckBoxChecked = false;
        private bool _Dirty = false;
        private bool _DirtyCheckedDefaulCalendar = false;

        /// <summary>
        /// These initializers only keep the fields non-null until InitializeActionsButtons replaces
        /// every action with a configured instance.
        /// </summary>
        private Dravodor.FUIS.Action _ActionCalculateHolidays = new Dravodor.FUIS.Action();
        private Dravodor.FUIS.Action _ActionAddEvent = new Dravodor.FUIS.Action();
        private Dravodor.FUIS.Action _ActionEditEvent = new Dravodor.FUIS.Action();
        private Dravodor.FUIS.Action _ActionDeleteEvent = new Dravodor.FUIS.Action();

        /// <summary>
        /// Only the controls are built here. Actions and the context menu come from
        /// InitializeActionsButtons, and the calendar data comes from ActivateRoutine.
        /// </summary>
        public CalendarInplaceForm()
        {
            InitializeComponent(); 
        }

        #region ContextMenu

        /// <summary>
        /// Each menu item copies Text and Image from its action, so this must run after the actions
        /// are configured, which is why InitializeActionsButtons calls it last.
        /// </summary>
        private void InitializeContextMenuStrip()
        {
     
            _ContextMenuStrip = new ContextMenuStrip();

            _ToolStripItemCreate = _ContextMenuStrip.Items.Add(_ActionAddEvent.Text, _ActionAddEvent.Image);
            _ToolStripItemCreate.Click += new EventHandler(_ToolStripItemCreate_Click);

            _ToolStripItemEdit = _ContextMenuStrip.Items.Add(_ActionEditEvent.Text,_ActionEditEvent.Image);
            _ToolStripItemEdit.Click += new EventHandler(_ToolStripItemEdit_Click);

            _ToolStripItemDelete = _ContextMenuStrip.Items.Add(_ActionDeleteEvent.Text,_ActionDeleteEvent.Image);
            _ToolStripItemDelete.Click += new EventHandler(_ToolStripItemDelete_Click); 
        }

        /// <summary>
        /// Edit and create open the same dialog. The only thing that tells the two cases apart is
        /// _PositionEditEvent, set during date selection, which is -1 when no event matched.
        /// </summary>
        private void _ToolStripItemEdit_Click(object sender, EventArgs e)
        {
            ShowDateEventForm();
        }

        private void _ToolStripItemDelete_Click(object sender, EventArgs e)
        {
            DeleteEvent();
        }

        private void _ToolStripItemCreate_Click(object sender, EventArgs e)
        {
            ShowDateEventForm();
        }

        #endregion

        protected override string CreationFormText
        {
            // When the object is new, this shows the generated name built from the parent's
            // display name.
            get { return NameOfCalendar; }  // overridden so that a better name is displayed when the user is creating a new calendar
        }

        /// <summary>
        /// Appends the four actions to _ActionManager in this order, then builds the context menu
        /// from them and hands that menu to the month control.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            _ActionCalculateHolidays = new Dravodor.FUIS.Action();

            _ActionCalculateHolidays.Name = Resources.CalculateHolidaysButtonName;
            _ActionCalculateHolidays.Text = Resources.CalculateHolidaysButtonName;
            _ActionCalculateHolidays.Image = Resources.CalendarAction;
            _ActionCalculateHolidays.Perform += new EventHandler(_ActionCalculateHolidays_Perform);

            _ActionManager.AppendAction(_ActionCalculateHolidays);

            _ActionAddEvent = new Dravodor.FUIS.Action();

            _ActionAddEvent.Name = Resources.CreateEvent;
            _ActionAddEvent.Text = Resources.CreateEvent;
            _ActionAddEvent.Image = Resources.CalendarActionAddEvent;
            _ActionAddEvent.Perform += new EventHandler(_ActionAddEvent_Perform);

            _ActionManager.AppendAction(_ActionAddEvent);

            _ActionEditEvent = new Dravodor.FUIS.Action();

            _ActionEditEvent.Name = Resources.EditEvent;
            _ActionEditEvent.Text = Resources.EditEvent;
            _ActionEditEvent.Image = Resources.CalendarActionEditEvent;
            _ActionEditEvent.Perform += new EventHandler(_ActionEditEvent_Perform);

            _ActionManager.AppendAction(_ActionEditEvent);

            _ActionDeleteEvent = new Dravodor.FUIS.Action();

            _ActionDeleteEvent.Name = Resources.DeleteEvent;
            _ActionDeleteEvent.Text = Resources.DeleteEvent;
            _ActionDeleteEvent.Image = Resources.CalendarActionDeleteEvent;
            _ActionDeleteEvent.Perform += new EventHandler(_ActionDeleteEvent_Perform);

            _ActionManager.AppendAction(_ActionDeleteEvent);

            InitializeContextMenuStrip();

            ww_monthcal._ContextMenuStrip = _ContextMenuStrip;

        }

        private void _ActionEditEvent_Perform(object sender, EventArgs e)
        {
            ShowDateEventForm();
        }

        private void _ActionDeleteEvent_Perform(object sender, EventArgs e)
        {
            DeleteEvent();
        }

        /// <summary>
        /// Throws before touching anything when no date is selected. Otherwise it marks the form
        /// dirty, removes the event through the wrapper, and refreshes so the date loses its
        /// colour.
        /// </summary>
        private void DeleteEvent()
        {
            if (_SelectedDate == new DateTime())
                throw new System.ApplicationException(Resources.NotChosenDateText);

            _Dirty = true;
            _Calendar.DeleteEvent(_SelectedDate);

            RefreshCalendar();

            RaiseDirtyChanged(System.EventArgs.Empty);
        }

        private void _ActionAddEvent_Perform(object sender, EventArgs e)
        {
            ShowDateEventForm();
        }

        /// <summary>
        /// Returns silently when the wrapper holds no calendar or the user cancels the
        /// confirmation. _Dirty is set before CalculationDayOff runs, so the form stays dirty even
        /// if the calculation does not finish.
        /// </summary>
        private void _ActionCalculateHolidays_Perform(object sender, EventArgs e)
        {
            if (_Calendar._Calendar == null)
                return;

            if (DialogResult.OK != MessageBox.Show(Resources.QuestionCalculateText, _ActionCalculateHolidays.Text, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question))
                return;

            _Dirty = true;

            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                _Calendar.CalculationDayOff();
            }

            MessageBox.Show(Resources.CompletedCalculateHolidaysText, _ActionCalculateHolidays.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

            RefreshCalendar();
            RaiseDirtyChanged(EventArgs.Empty);
        }

        private string _NameCalendar = string.Empty;
        /// <summary>
        /// Baseline handed to ProcessValueChanged for the DisplayName property. It stays empty for
        /// a new object, so any generated name counts as a change.
        /// </summary>
        private string _InitialDisplayName = string.Empty;

        /// <summary>
        /// Resets all dirty and checkbox state, then configures the view from the parent's
        /// DefaultCalendar property and loads the events.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _WarningControlHelper = new AdditionalInformationControlHelper (this.Parent);
            _Calendar = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.Calendar(ObjectHolder);
            _Dirty = false;
            _DirtyCheckedDefaulCalendar = false;
            _CheckedState = false;

            // Assigning Checked can fire _DefaultCalendarCheckBox_CheckedChanged, which is wired
            // in InitializeComponent, but only when the value actually changes.
            _DefaultCalendarCheckBox.Checked = false;

            DS.OID parent = ObjectHolder.Parent.Id;

            // Asks the parent object for its DefaultCalendar property. The result's first entry is
            // used as this calendar's default marker.
            DS.ObjectProperty[] op = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(parent, new DS.TPropertyTag[] { CalendarObject.Attributes.DefaultCalendar.Tag });

            bool Find = false;
            // Find becomes true only when the first returned property carries the DefaultCalendar
            // tag, so a result with any other tag counts as no default being set.
            if (op != null)
                if (PropertyTag.Equals(op[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.CalendarObject.Attributes.DefaultCalendar.Tag))
                    Find = true;

            _DefaultCalendarCheckBox.Visible = true;
            
            _WarningControlHelper.Hide();

            // A new object starts dirty. The name handler is called by hand because it is not
            // subscribed until later in this method. When the parent has no default yet, the
            // checkbox is hidden and a message is shown in its place.
            if (IsNew)
            {
                _Dirty = true;
                _NameTextBox.Text = NameOfCalendar;
                _NameTextBox_TextChanged(_NameTextBox, EventArgs.Empty);
                if (!Find)
                {
                    _EstablishStateCheckAndLabel(Resources.UsedCalendarDefaultText); 
                }
            }
            else
            {
                // For an existing object, the stored display name becomes the baseline for later
                // change reports.
                _NameTextBox.Text = ObjectHolder.DisplayName;
                _InitialDisplayName = _NameTextBox.Text;

                // When the parent's default points at this object, the checkbox is replaced by the
                // "in use" message.
                if (Find)
                {
                    DS.OID curr = op[0].Value.GetoidVal();
                    if (ObjectHolder.Id.Equals(curr))
                    {
                        _CheckedState = true;
                        _EstablishStateCheckAndLabel(Resources.CalendarWhichIsUsedText);
                    }
                }
            }

            // Subscribed only after the initial text is set, so loading an existing name does not
            // report a change.
            _NameTextBox.TextChanged += new System.EventHandler(_NameTextBox_TextChanged);

            ObjectHolder.AfterSave += new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
            // The Disposing handler removes both subscriptions from the holder that raised it.
            ObjectHolder.Disposing += new EventHandler(ObjectHolder_Disposing);

            LoadValuesInCalendarConrol();

            _CheckedState = _DefaultCalendarCheckBox.Checked;
            _NameCalendar = _NameTextBox.Text;
  
        }

        private void _ShowInformation (string message)
        {
            // This does nothing until ActivateRoutine has created the helper.
            if (_WarningControlHelper == null) return;
         
            _WarningControlHelper.Show(message, AdditionalInformationImageType.Information );
      }

        private void _EstablishStateCheckAndLabel(string text)
        {
            // Hides the checkbox and shows the text in its place, so the user cannot toggle it
            // while the message is shown.
            _DefaultCalendarCheckBox.Visible = false;
            _ShowInformation(text);
        }

        private string NameOfCalendar
        {
            get
            {
                // Without a holder this returns the WithoutName placeholder, which CanSave rejects
                // as a name.
                if (ObjectHolder == null)
                    return Resources.WithoutName;
                else 
                return string.Format(Resources.NameCalendar, ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetObjectDisplayName(ObjectHolder.Parent.Id));
            }
        }

        /// <summary>
        /// Updates the error icon and reports the DisplayName change against _InitialDisplayName.
        /// </summary>
        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateErrorProvider(_NameTextBox.Text);
            ProcessValueChanged<string>(PropertyTags.DisplayName, _InitialDisplayName, _NameTextBox.Text);
        }

        private void UpdateErrorProvider(string text)
        {
            // The negative padding draws the icon over the text box's own area instead of beside
            // it.
            _ErrorProvider.SetIconPadding(_NameTextBox, -20);
            _ErrorProvider.SetError(_NameTextBox, string.IsNullOrEmpty(text) ? Resources.NameIsEmpty : string.Empty);
        }

        /// <summary>
        /// Reloads the events from storage, then recolours the month control.
        /// </summary>
        private void LoadValuesInCalendarConrol()
        {
            _Calendar.Load();
            RefreshCalendar();
        }

        /// <summary>
        /// Index into Events of the event on the selected date, or -1 when there is none.
        /// </summary>
        private int _PositionEditEvent = -1;
        private string _SummaryTextBoxText = string.Empty;

        /// <summary>
        /// Records the event on the newly selected date. Edit and delete are enabled first and then
        /// reversed at the end if no event matches.
        /// </summary>
        private void ww_monthcal_SELCHANGE(DateTime seldate)
        {

            _SelectedDate = seldate;
            _SummaryTextBoxText = string.Empty;
            _NotWorkCheckBoxChecked = false;
            _PositionEditEvent = -1;

            _ActionEditEvent.Enabled = true;
            _ToolStripItemEdit.Enabled = true;
            _ActionDeleteEvent.Enabled = true;
            _ToolStripItemDelete.Enabled = true;

            _ActionAddEvent.Enabled = false;
            _ToolStripItemCreate.Enabled = false; 

            if (_SelectedDate == new DateTime())
                throw new System.ApplicationException(Resources.NotChosenDateText);

            // Scans events in order and stops at the first match. A match on the start date alone
            // breaks only when the event has HOLIDAYSTATUS. Otherwise the same event is checked
            // again through its occurrences, and the loop continues.
            for (int i = 0; i < _Calendar._Calendar.Events.Count; i++)
            {
                if (DateTime.Equals(_Calendar._Calendar.Events[i].Start.Date, _SelectedDate))
                {
                    _SummaryTextBoxText = _Calendar._Calendar.Events[i].Summary.Value;

                    if (_Calendar._Calendar.Events[i].Properties.ContainsKey("HOLIDAYSTATUS"))
                    {
                        _NotWorkCheckBoxChecked = true;
                        if (string.Compare(_Calendar._Calendar.Events[i].Properties["HOLIDAYSTATUS"].Value, "FALSE") == 0)
                            _NotWorkCheckBoxChecked = false;

                        _PositionEditEvent = i;
                        break;
                    }
                }

                // Only the first occurrence inside the current-year window is compared. For
                // example, a yearly event that started in an earlier year has a Start.Date that
                // differs from the selection, but its first occurrence this year matches it.
                System.Collections.Generic.List<DDay.iCal.Components.Occurrence> ToList = _Calendar._Calendar.Events[i].GetOccurrences(_StartDate, _EndDate);
                if (ToList.Count > 0)
                {
                    if (DateTime.Equals(ToList[0].Period.StartTime.Date, _SelectedDate))
                    {
                        _SummaryTextBoxText = ToList[0].Component.Summary.Value;
                        // On an occurrence match, the day counts as non-working unless
                        // HOLIDAYSTATUS is present with the value "FALSE".
                        _NotWorkCheckBoxChecked = true;
                        if (_Calendar._Calendar.Events[i].Properties.ContainsKey("HOLIDAYSTATUS"))
                        {
                            if (string.Compare(_Calendar._Calendar.Events[i].Properties["HOLIDAYSTATUS"].Value, "FALSE") == 0)
                                _NotWorkCheckBoxChecked = false;
                        }

                        _PositionEditEvent = i;
                        break;

                    }
                }
            }

            // When no event is on the date, only creation is offered.
            if (_PositionEditEvent == -1)
            {
                _ActionDeleteEvent.Enabled = false;
                _ToolStripItemDelete.Enabled = false;
                _ActionEditEvent.Enabled = false;
                _ToolStripItemEdit.Enabled = false;
                _ActionAddEvent.Enabled = true;
                _ToolStripItemCreate.Enabled = true;
            }

        }

        private void ShowDateEventForm()
        {
            // The dialog receives the selection state recorded by ww_monthcal_SELCHANGE.
            using (DateEventForm DEDForm = new DateEventForm(_SelectedDate, _Calendar, _SummaryTextBoxText, _NotWorkCheckBoxChecked, _PositionEditEvent))
            {
                // NeedSave is folded into _Dirty only when the dialog returns OK, and it can never
                // clear an existing dirty flag.
                if (DEDForm.ShowDialog() == DialogResult.OK)
                    _Dirty = _Dirty || DEDForm.NeedSave;
            }

            // The refresh and the DirtyChanged event run whatever the dialog returned.
            RefreshCalendar();
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Each event contributes exactly one date. An event whose HOLIDAYSTATUS is "FALSE" adds
        /// its Start.Date to the working days. Any other event adds its first occurrence in the
        /// current year to the holidays, or its Start.Date when it has no occurrence in that
        /// window.
        /// </summary>
        private void RefreshCalendar()
        {
            List<DateTime> _ListholidaysDate = new List<DateTime>();
            List<DateTime> _ListWorkingDate = new List<DateTime>(); 

            for (int i = 0; i < _Calendar._Calendar.Events.Count; i++)
            {
                if (_Calendar._Calendar.Events[i].Properties.ContainsKey("HOLIDAYSTATUS"))
                {
                    if (string.Compare(_Calendar._Calendar.Events[i].Properties["HOLIDAYSTATUS"].Value, "FALSE") == 0)
                    {
                        _ListWorkingDate.Add(_Calendar._Calendar.Events[i].Start.Date);
                        continue;
                    }
                }

                List<DDay.iCal.Components.Occurrence> ListEventPeriod = _Calendar._Calendar.Events[i].GetOccurrences(_StartDate, _EndDate);
                if (ListEventPeriod.Count > 0)
                {
                    _ListholidaysDate.Add(ListEventPeriod[0].Period.StartTime.Date);
                }
                else
                     _ListholidaysDate.Add(_Calendar._Calendar.Events[i].Start.Date);

                  

            }

            ww_monthcal.Holidays = new DateTime[_ListholidaysDate.Count];
            ww_monthcal.Holidays = _ListholidaysDate.ToArray();

            ww_monthcal.EventWorkingDay = new DateTime[_ListWorkingDate.Count];
            ww_monthcal.EventWorkingDay = _ListWorkingDate.ToArray();

            // Restores the previous selection after recolouring, or falls back to the control's
            // default selection when nothing was selected.
            if (_SelectedDate == new DateTime())
                ww_monthcal.Selection();
            else
                ww_monthcal.CREATESELECTION(_SelectedDate);

        }

        /// <summary>
        /// Right-button double-clicks are ignored. Any other button opens the dialog for the
        /// current _SelectedDate.
        /// </summary>
        private void ww_monthcal_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                return;

            ShowDateEventForm();
        }

        protected override bool SaveAllowed
        {
            get
            {
                // An empty name blocks the save and shows the error icon. Otherwise the base
                // control decides.
                if (string.IsNullOrEmpty(_NameTextBox.Text))
                {
                    UpdateErrorProvider(_NameTextBox.Text);
                    return false;
                }
                else
                    return base.SaveAllowed;
            }
        }

        protected override void SaveRoutine()
        {
            // The base properties are saved first, then the calendar's events.
            base.SaveRoutine();
            _Calendar.Save();
        }

        /// <summary>
        /// Runs only after a successful save to the server.
        /// </summary>
        private void ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            if (!e.SavingToServer || !e.Succeeded)
                return;

            // The parent's property is rewritten only when the checkbox moved away from its
            // baseline.
            if (!_CheckedState.Equals(_DefaultCalendarCheckBox.Checked))
            {
                DS.OID parent = ObjectHolder.Parent.Id;
                DS.OID curr = OID.Unspecified;

                // Finds the parent's current default calendar. curr stays Unspecified when the
                // returned property carries another tag.
                DS.ObjectProperty op = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(parent, new DS.TPropertyTag[] { CalendarObject.Attributes.DefaultCalendar.Tag })[0];

                if (PropertyTag.Equals(op.PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.CalendarObject.Attributes.DefaultCalendar.Tag))
                {
                    curr = op.Value.GetoidVal();
                }

                ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.DeleteProperties(new DS.OID[] { parent }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { CalendarObject.Attributes.DefaultCalendar.Tag } });

                // After the old value is deleted, this object becomes the default unless it
                // already was, in whichever direction the checkbox moved. If this calendar was the
                // default, the delete alone leaves the parent with no default. If another calendar
                // was the default, it is replaced by this one.
                if (!curr.Equals(ObjectHolder.Id))
                {
                    op = ObjectPropertyBuilder.Create(ObjectHolder.Id, CalendarObject.Attributes.DefaultCalendar.Tag);
                    ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.SetProperties(parent, new DS.ObjectProperty[] { op });
                }

            }

            // The baselines are updated after every successful server save, even when the checkbox
            // did not change.
            _CheckedState = _DefaultCalendarCheckBox.Checked;
            _NameCalendar = _NameTextBox.Text;

        }

        public override bool Dirty
        {
            // The non-short-circuit | means base.Dirty is evaluated on every read.
            get { return _Dirty | _DirtyCheckedDefaulCalendar | base.Dirty; }
        }

        /// <summary>
        /// Clears the local dirty flags, reloads the events, and shows the "in use" message again
        /// if this calendar is now the parent's default. The parent is found through
        /// AccessControlManager here, rather than ObjectHolder.Parent.
        /// </summary>
        public override void SaveCompleted()
        {
            UpdateErrorProvider(_NameTextBox.Text);
            _Dirty = false;
            _DirtyCheckedDefaulCalendar = false;
            LoadValuesInCalendarConrol();

            DS.OID parent = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.AccessControlManager.GetParent(ObjectHolder.Id);
           
            // As in ActivateRoutine, only the first returned property is examined, and it counts
            // only if it carries the DefaultCalendar tag.
            DS.ObjectProperty op = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(parent, new DS.TPropertyTag[] { CalendarObject.Attributes.DefaultCalendar.Tag })[0];
            bool Find = false;
            if (PropertyTag.Equals(op.PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.CalendarObject.Attributes.DefaultCalendar.Tag))
                Find = true;
            if (Find)
            {
                DS.OID curr = op.Value.GetoidVal();
                if (ObjectHolder.Id.Equals(curr))
                {
                    _EstablishStateCheckAndLabel(Resources.CalendarWhichIsUsedText);
                }
            }

            base.SaveCompleted();
        }

        /// <summary>
        /// Removes the handlers added by this control and resets the selection and dirty flags
        /// before the base shutdown. Removing with new delegate instances still works because
        /// delegates compare equal by target and method.
        /// </summary>
        public override void Shutdown()
        {
            _ActionCalculateHolidays.Perform -= _ActionCalculateHolidays_Perform;
            _ActionAddEvent.Perform -= _ActionAddEvent_Perform;
            _NameTextBox.TextChanged -= _NameTextBox_TextChanged;
            _ActionDeleteEvent.Perform -= _ActionDeleteEvent_Perform;
        
            if (ObjectHolder != null)
            {
                // These subscriptions exist only after ActivateRoutine, hence the null check.
                ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
                ObjectHolder.Disposing -= new EventHandler(ObjectHolder_Disposing);
            }

            _SelectedDate = new DateTime();
            _Dirty = false;
            _DirtyCheckedDefaulCalendar = false;
            base.Shutdown();
        }

        #region CanSave

        /// <summary>
        /// Recomputed on every CanSave read, so it holds only the result of the last check.
        /// </summary>
        private bool _CanSave = true;
        /// <summary>
        /// An inactive control always allows saving. When active, a trimmed name that is empty or
        /// equal to the WithoutName placeholder shows a message box and returns false, so each read
        /// can pop up a message.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                    if (!Activated)
                        return true;
                    else
                    {
                        _CanSave = true;

                        string s = _NameTextBox.Text.Trim();

                        if (string.IsNullOrEmpty(s) || string.Equals(s, Resources.WithoutName))
                        {
                            _CanSave = false;
                        }

                        if (!_CanSave)
                        {
                            MessageBox.Show(Resources.MessageContent, Resources.MessageCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        }

                        return _CanSave;
                    }
            }
        }

        #endregion

        /// <summary>
        /// The checkbox counts as dirty only while it differs from _CheckedState, so toggling it
        /// back clears the flag.
        /// </summary>
        private void _DefaultCalendarCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _DirtyCheckedDefaulCalendar = true;

            if (_CheckedState.Equals(_DefaultCalendarCheckBox.Checked))
                _DirtyCheckedDefaulCalendar = false;

            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Unhooks from the holder that raised the event, so the form does not keep that holder's
        /// events attached after disposal.
        /// </summary>
        private void ObjectHolder_Disposing(object sender, EventArgs e)
        {
            ((IObjectHolder)sender).AfterSave -= new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
            ((IObjectHolder)sender).Disposing -= new EventHandler(ObjectHolder_Disposing);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns _ErrorProvider.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. It wires the month control's SELCHANGE and MouseDoubleClick events and
        /// the checkbox's CheckedChanged event, and starts both date arrays empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarInplaceForm));
            this.ww_monthcal = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.ww_monthcal();
            this.panel1 = new System.Windows.Forms.Panel();
            this._DefaultCalendarCheckBox = new System.Windows.Forms.CheckBox();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this._LabelName = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            this.ww_monthcal._ContextMenuStrip = null;
            resources.ApplyResources(this.ww_monthcal, "ww_monthcal");
            this.ww_monthcal.BackCalDates = System.Drawing.Color.White;
            this.ww_monthcal.BackSelDates = System.Drawing.Color.Gray;
            this.ww_monthcal.EventWorkingDay = new System.DateTime[0];
            this.ww_monthcal.Holid = System.Drawing.Color.Red;
            this.ww_monthcal.Holidays = new System.DateTime[0];
            this.ww_monthcal.HolidEvent = System.Drawing.Color.Lime;
            this.ww_monthcal.MinimumSize = new System.Drawing.Size(126, 106);
            this.ww_monthcal.Name = "ww_monthcal";
            this.ww_monthcal.SelectionMode = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.ww_monthcal.SMode.Day;
            this.ww_monthcal.Start = new System.DateTime(2011, 9, 28, 16, 23, 31, 680);
            this.ww_monthcal.SELCHANGE += new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.ww_monthcal.SELECTION_CHANGE(this.ww_monthcal_SELCHANGE);
            this.ww_monthcal.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ww_monthcal_MouseDoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._DefaultCalendarCheckBox);
            this.panel1.Controls.Add(this._NameTextBox);
            this.panel1.Controls.Add(this._LabelName);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // _DefaultCalendarCheckBox
            // 
            resources.ApplyResources(this._DefaultCalendarCheckBox, "_DefaultCalendarCheckBox");
            this._DefaultCalendarCheckBox.Name = "_DefaultCalendarCheckBox";
            this._DefaultCalendarCheckBox.UseVisualStyleBackColor = true;
            this._DefaultCalendarCheckBox.CheckedChanged += new System.EventHandler(this._DefaultCalendarCheckBox_CheckedChanged);
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._NameTextBox.Name = "_NameTextBox";
            // 
            // _LabelName
            // 
            resources.ApplyResources(this._LabelName, "_LabelName");
            this._LabelName.Name = "_LabelName";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // CalendarInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ww_monthcal);
            this.Name = "CalendarInplaceForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        // Define the identification string for when adding a calendar inplace form.
        public static string UniqueName = typeof(CalendarInplaceForm).FullName;
    }
}
