/*
 * Hosts an in-place editor for a calendar object: a name box, a check box that makes this calendar
 * its parent's default, and a month view that marks holidays and working-day events from an
 * iCalendar event list. ActivateRoutine reads the parent's default-calendar property, loads the
 * calendar and paints the month view. Clicks on dates then fill the selection fields that the
 * create, edit and delete commands pass on to the event dialog. The save path runs SaveAllowed,
 * CanSave, SaveRoutine, then AfterSave, which rewrites the parent's default property, and finally
 * SaveCompleted, which reloads the calendar and the default state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using DDay.iCal;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;
using Dravodor.FUIS.Controls.AdditionalInformation;
using DateTime=System.DateTime;

namespace Dravodor.JalmeZo.Calendar.Plugin
{
    /// <summary>
    /// Calendar Inplace Form
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class CalendarInplaceForm : BasePropertiesControl
    {
        #region Static field
        /// <summary>
        /// UniqueName
        /// </summary>
        public static string UniqueName = typeof(CalendarInplaceForm).FullName;

        /// <summary>
        /// Unique name for CalculateHolidaysName command.
        /// </summary>
        public static string ActionCalculateHolidaysName = "ActionCalculateHolidaysName";

        /// <summary>
        /// Unique name for AddEventInCalendar command.
        /// </summary>
        public static string ActionAddEventInCalendarName = "ActionAddEventInCalendar";

        /// <summary>
        /// Unique name for EditEventInCalendar command.
        /// </summary>
        public static string ActionEditEventInCalendarName = "ActionEditEventInCalendar";

        /// <summary>
        /// Unique name for DeleteEventInCalendar command.
        /// </summary>
        public static string ActionDeleteEventInCalendarName = "ActionDeleteEventInCalendar";
        #endregion

        #region Private fields
	    /// <summary>
	    /// Calendar		
	    /// </summary>
        private Calendar _Calendar;

		/// <summary>
		/// SelectedDate		
		/// </summary>
        private DateTime _SelectedDate;

        /// <summary>
        /// CheckedState		
        /// </summary>
        private bool _CheckedState;

        /// <summary>
        /// Context Menu Strip
        /// </summary>
        private ContextMenuStrip _ContextMenuStrip;

        /// <summary>
        /// New Event.
        /// </summary>
        private ToolStripItem _ToolStripItemCreate;

        /// <summary>
        /// Edit Event.
        /// </summary>
        private ToolStripItem _ToolStripItemEdit;

        /// <summary>
        /// Delete Event.
        /// </summary>
        private ToolStripItem _ToolStripItemDelete;

        /// <summary>
        /// Default width of checkbox.
        /// </summary>
        private int _DefaultCalendarCheckBoxWidth;

        /// <summary>
        /// Warning control helper.
        /// </summary>
        private AdditionalInformationControlHelper _WarningControlHelper;

        /// <summary>
        /// Designer components.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Month calendar control.
        /// </summary>
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.ww_monthcal ww_monthcal;

        /// <summary>
        /// Name text box.
        /// </summary>
        private TextBox _NameTextBox;

        /// <summary>
        /// Name label.
        /// </summary>
        private Label _LabelName;

        /// <summary>
        /// Error provider.
        /// </summary>
        private ErrorProvider _ErrorProvider;

        /// <summary>
        /// Default calendar check box.
        /// </summary>
        private CheckBox _DefaultCalendarCheckBox;
        #endregion

        #region Private Feilds and variable
        /// <summary>
        /// StartDateTime		
        /// </summary>
        private iCalDateTime _StartDate = new iCalDateTime(DateTime.Today.Year,1,1);

        /// <summary>
        /// EndDateTime
        /// </summary>
        private iCalDateTime _EndDate = new iCalDateTime(DateTime.Today.Year, 12, 31);

        /// <summary>
        /// NameCalendar		
        /// </summary>
        private string _NameCalendar = string.Empty;

        /// <summary>
        /// InitialDisplayName		
        /// </summary>
        private string _InitialDisplayName = string.Empty;

        /// <summary>
        /// DefaultCalendarCheckBoxVisible		
        /// </summary>
        private bool _DefaultCalendarCheckBoxVisible = true;

        /// <summary>
        /// SummaryTextBoxText		
        /// </summary>
        private string _SummaryTextBoxText = string.Empty;

        /// <summary>
        /// NotWorkCheckBox Checked		
        /// </summary>
        private bool _NotWorkCheckBoxChecked;

        /// <summary>
        /// PositionEditEvent		
        /// </summary>
        private int _PositionEditEvent = -1;

        /// <summary>
        /// Set by event edits, deletions, holiday calculation and new-object activation. Cleared by
        /// SaveCompleted and Shutdown. One of the three parts of Dirty.
        /// </summary>
        private bool _Dirty;
        /// <summary>
        /// True only while the default check box differs from the _CheckedState baseline, so
        /// toggling it twice clears the flag again.
        /// </summary>
        private bool _DirtyCheckedDefaulCalendar;
        /// <summary>
        /// Result of the last CanSave check. It is reset to true on each read before the name is
        /// tested.
        /// </summary>
        private bool _CanSave = true;
        #endregion

        #region Ctor & Init
        /// <summary>
        /// The check-box width is taken once here from the designer width, 50 pixels less than the
        /// control. Later resizes do not change it, though the layout engine uses it.
        /// </summary>
        public CalendarInplaceForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
            _DefaultCalendarCheckBoxWidth = this.Width - 50;
        }

        /// <summary>
        /// A menu item is created only for each command the action manager knows. The item fields
        /// stay null otherwise, which is why every later use of them checks for null first.
        /// </summary>
        private void _InitializeContextMenuStrip()
        {
            _ContextMenuStrip = new ContextMenuStrip();
            FontApplier.ApplyFontToolStrip(_ContextMenuStrip);
            // Create and edit items both open the same event dialog; the selection fields decide
            // whether it adds or edits.
            IAction actionCreate = this._FindActionByName(ActionAddEventInCalendarName);
            if (actionCreate != null)
            {
                _ToolStripItemCreate = _ContextMenuStrip.Items.Add(actionCreate.Text, actionCreate.Image);
                _ToolStripItemCreate.Click += _ToolStripItemCreate_Click;

            }

            IAction actionEdit = this._FindActionByName(ActionEditEventInCalendarName);
            if (actionEdit != null)
            {
                _ToolStripItemEdit = _ContextMenuStrip.Items.Add(actionEdit.Text, actionEdit.Image);
                _ToolStripItemEdit.Click += _ToolStripItemEdit_Click;
            }

            IAction actionDelete = this._FindActionByName(ActionDeleteEventInCalendarName);
            if (actionDelete != null)
            {
                _ToolStripItemDelete = _ContextMenuStrip.Items.Add(actionDelete.Text, actionDelete.Image);
                _ToolStripItemDelete.Click += _ToolStripItemDelete_Click;
            }

        }

        /// <summary>
        /// Returns null when no action manager is set, so callers treat a missing manager like a
        /// missing command.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindAction(name);
        }

        private void _ToolStripItemEdit_Click(object sender, EventArgs e)
        {
            this.ShowDateEventForm();
        }

        private void _ToolStripItemDelete_Click(object sender, EventArgs e)
        {
            this.DeleteEvent();
        }

        private void _ToolStripItemCreate_Click(object sender, EventArgs e)
        {
            this.ShowDateEventForm();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Creation Form Text
        /// </summary>
        protected override string CreationFormText
        {
            // The caption for a new object's creation form is the formatted calendar name built
            // from the parent's display name.
            get
            {
                return this.NameOfCalendar;
            }
        }
        #endregion

        #region Overrides within InitializeActionsButtons 
        /// <summary>
        /// Builds the menu before handing it to the month control, so the control receives the
        /// finished menu and not null.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            _InitializeContextMenuStrip();  
            ww_monthcal._ContextMenuStrip = this._ContextMenuStrip;
        }

        private void _ActionEditEvent_Perform()
        {
            this.ShowDateEventForm();
        }

        private void _ActionDeleteEvent_Perform()
        {
            this.DeleteEvent();
        }
      
        private void DeleteEvent()
        {
            // The default DateTime value means no date has been picked yet. Deleting then throws
            // instead of acting on it.
            if (_SelectedDate == default(DateTime))
            {
                throw new ApplicationException(Resources.NotChosenDateText);
            }

            // The form is marked dirty before the delete, so a later save writes the change even
            // if the refresh fails.
            this._Dirty = true;

            // Removal is keyed only by the selected date.
            _Calendar.DeleteEvent(_SelectedDate);            
            RefreshCalendar();
            RaiseDirtyChanged(EventArgs.Empty);
        }

        private void _ActionAddEvent_Perform()
        {
            this.ShowDateEventForm();
        }
        private void _ActionCalculateHolidays_Perform()
        {
            // With no loaded iCalendar object there is nothing to add holidays to, so the command
            // silently does nothing.
            if (_Calendar._Calendar == null)
                return;

            using (var calculateHolidays = new ApplyHolidayForm())
            {
                // Cancelling the dialog leaves the calendar and the dirty state untouched.
                if (calculateHolidays.ShowDialog(this.Parent) != DialogResult.OK)
                    return;

                _Dirty = true;

                // A wait cursor is shown while the selected holiday days are written into the
                // calendar. It is restored when the using block ends, even on an exception.
                using (new SystemWaitCursor())
                {               
                    _Calendar.CalculationDayOff(calculateHolidays.SelectedItem.Days);
                }
            }
            // The completion message appears only after the dialog is disposed, and the refresh
            // then repaints the new holidays.
            MessageBox.Show(Resources.CompletedCalculateHolidaysText,
                                             Resources.CalculateHolidaysButtonName, MessageBoxButtons.OK,
                                             MessageBoxIcon.Information);
            RefreshCalendar();
            this.RaiseDirtyChanged(EventArgs.Empty);	

        }
        #endregion

        #region Overrides within activate overridable routines
        

        /// <summary>
        /// Order matters here. The calendar wrapper and warning helper must exist before the
        /// default state is read. The text handler is attached only after the name is filled in,
        /// and the check-box baseline is taken last.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _WarningControlHelper = new AdditionalInformationControlHelper(this.Parent);
            FontApplier.ApplyFont(_WarningControlHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Warning));
            // A new wrapper over the object holder is built on each activation, so data from an
            // earlier activation is not reused.
            _Calendar = new Calendar(ObjectHolder);

            _Dirty = false;
            _DirtyCheckedDefaulCalendar = false;

            // init fiald
            this._CheckedState = false;
            // _CheckedState is cleared first, so the CheckedChanged fired by this line sees equal
            // values and leaves the default flag clean.
            this._DefaultCalendarCheckBox.Checked = false;

            // Reads the parent's default-calendar property. A match on the tag means the parent
            // already has some default, not necessarily this calendar.
            DS.OID identifier = ObjectHolder.Parent.Id;
            DS.ObjectProperty[] properties = this.ObjectHolder.Session.ObjectDataManager.GetProperties(
                identifier, new DS.TPropertyTag[] { CalendarObject.Attributes.DefaultCalendar.Tag });
			
            bool isControlCurrentCalendar = false;
            if (properties != null && PropertyTag.Equals(properties[0].PropertyTag, CalendarObject.Attributes.DefaultCalendar.Tag))
            {
                isControlCurrentCalendar = true;
            }            

            // The field mirrors the control's visibility because the layout engine reads the
            // field. The check box starts visible and the notice hidden on every activation.
            this._DefaultCalendarCheckBoxVisible = this._DefaultCalendarCheckBox.Visible = true;
            this._WarningControlHelper.Hide();
         
            // A new calendar counts as changed at once. Its suggested name is passed through the
            // text handler by hand because the handler is not attached yet.
            if (this.IsNew)
            {
                _Dirty = true;
                _NameTextBox.Text = this.NameOfCalendar;
                this._NameTextBox_TextChanged(this._NameTextBox, EventArgs.Empty);

                // When the parent has no default yet, the server makes the new calendar its
                // default, so the check box is hidden behind that notice; otherwise it is offered.
                if (!isControlCurrentCalendar)
                {
                    this._EstablishStateCheckAndLabel(Resources.UsedCalendarDefaultText);
                }
            }
            else
            {
                // The stored display name becomes the baseline that ProcessValueChanged compares
                // later edits against.
                _NameTextBox.Text = ObjectHolder.DisplayName;
                _InitialDisplayName = _NameTextBox.Text;

                if (isControlCurrentCalendar)
                {
                    // The property value is the id of the default calendar. The check box is
                    // hidden only when that id is this calendar.
                    DS.OID parentOid = properties[0].Value.GetoidVal();
                    if ( this.ObjectHolder.Id.Equals(parentOid) )
                    {
                        this._CheckedState = true;
                        this._EstablishStateCheckAndLabel(Resources.CalendarWhichIsUsedText);
                    }
                    
                    
                }
            }

            // Attached after the text was set, so filling the name during activation does not
            // report a change for an existing calendar.
            _NameTextBox.TextChanged += _NameTextBox_TextChanged;           
            this.ObjectHolder.AfterSave += ObjectHolder_AfterSave;
            this.ObjectHolder.Disposing += ObjectHolder_Disposing;

            // Loading and painting the month view happens before the baseline below is taken.
            this.LoadValuesInCalendarConrol();

            // This baseline is what CheckedChanged and AfterSave compare the check box against to
            // tell whether the default must change.
            this._CheckedState = this._DefaultCalendarCheckBox.Checked;
            this._NameCalendar = this._NameTextBox.Text;

        }

        /// <summary>
        /// Shows a warning message.
        /// </summary>
        /// <param name="message">A message.</param>
        private void _ShowInformation(string message)
        {
            // Before activation no helper exists, so the message is dropped.
            if (this._WarningControlHelper == null)
            {
                return;
            }

            this._WarningControlHelper.Show(message, AdditionalInformationImageType.Warning);
        }

        /// <summary>
        /// Hides the default check box and shows the text in its place. Through the mirrored field
        /// it also removes the check box row from the layout.
        /// </summary>
        private void _EstablishStateCheckAndLabel(string text)
        {
            this._DefaultCalendarCheckBoxVisible = this._DefaultCalendarCheckBox.Visible = false;
            this._ShowInformation(text);
        }

        /// <summary>
        /// With no object holder the placeholder name is returned. CanSave rejects that same
        /// placeholder.
        /// </summary>
        private string NameOfCalendar
        {
            get
            {
                if (this.ObjectHolder == null)
                {
                    return Resources.WithoutName;
                }

                return string.Format(Resources.NameCalendar, ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(this.ObjectHolder.Parent.Id));
            }
        }

        /// <summary>
        /// Refreshes the empty-name error and reports the DisplayName change against the initial
        /// name, which is empty for a new calendar.
        /// </summary>
        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            this.UpdateErrorProvider(this._NameTextBox.Text);
            this.ProcessValueChanged(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, _InitialDisplayName, this._NameTextBox.Text);
        }

        private void UpdateErrorProvider(string text)
        {
            // A negative padding draws the error icon 20 pixels over the text box's right edge
            // instead of beside it. An empty error string clears the icon.
            _ErrorProvider.SetIconPadding(this._NameTextBox, -20);
            _ErrorProvider.SetError(this._NameTextBox, string.IsNullOrEmpty(text) ? Resources.NameIsEmpty : string.Empty);
        }
  
        #endregion

        #region Overrides within over functionality for calendar
        /// <summary>
        /// Load Values In CalendarConrol
        /// </summary>
        private void LoadValuesInCalendarConrol()
        {
            // Reloads the calendar data and repaints, so the view shows what was loaded, not
            // earlier marks.
            this._Calendar.Load();
            this.RefreshCalendar();
        }

        /// <summary>
        /// Resets the selection fields, then looks for an event on the new date. The edit and
        /// delete commands are enabled up front and switched back to create-only when no event is
        /// found.
        /// </summary>
        private void ww_monthcal_SELCHANGE(DateTime seldate)
        {
            _SelectedDate = seldate;

            _SummaryTextBoxText = string.Empty;
            _NotWorkCheckBoxChecked = false;
            _PositionEditEvent = -1;

            IAction actionEdit = this._FindActionByName(ActionEditEventInCalendarName);
            if (actionEdit != null)
            {
                actionEdit.Enabled = true;
            }
            if (_ToolStripItemEdit != null)
            {
                _ToolStripItemEdit.Enabled = true;
            }

            IAction actionDelete = this._FindActionByName(ActionDeleteEventInCalendarName);
            if (actionDelete != null)
            {
                actionDelete.Enabled = true;
            }
            if (_ToolStripItemDelete != null)
            {
                _ToolStripItemDelete.Enabled = true;
            }

            IAction actionCreate = this._FindActionByName(ActionAddEventInCalendarName);
            if (actionCreate != null)
            {
                actionCreate.Enabled = false;
            }
            if (_ToolStripItemCreate != null)
            {
                _ToolStripItemCreate.Enabled = false;
            }

            // The throw comes after the commands were already enabled for a date.
            if (_SelectedDate == default(DateTime))
            {
                throw new ApplicationException(Resources.NotChosenDateText);
            }

            // Each event is tested in two ways: its own start date, and its first occurrence in
            // the current-year window. The first match ends the loop.
            for (int j = 0; j < _Calendar._Calendar.Events.Count; j++)
            {
                // A start-date match sets the summary but stops the search only when the event
                // carries HOLIDAYSTATUS. Otherwise the occurrence test below still runs for this
                // event.
                if (DateTime.Equals(_Calendar._Calendar.Events[j].Start.Date, _SelectedDate))
                {
                    _SummaryTextBoxText = _Calendar._Calendar.Events[j].Summary.Value;
                    if (_Calendar._Calendar.Events[j].Properties.ContainsKey("HOLIDAYSTATUS") )
                    {
                        _NotWorkCheckBoxChecked = true;
                        // A HOLIDAYSTATUS value of exactly "FALSE" marks a working-day event, so
                        // the not-working flag is cleared. Any other value keeps it set.
                        if ( string.Compare(_Calendar._Calendar.Events[j].Properties["HOLIDAYSTATUS"].Value, "FALSE") == 0 )
                        {
                            _NotWorkCheckBoxChecked = false;
                        }
                       _PositionEditEvent = j;
                       break;
                    }
                }

                // Only the first occurrence between 1 January and 31 December is compared. For
                // example, a yearly event that started in an earlier year matches the selected
                // date only if this year's first occurrence is that date.
                List<Occurrence> ls = _Calendar._Calendar.Events[j].GetOccurrences(this._StartDate, this._EndDate);
                if (ls.Count > 0)
                {
                    if (DateTime.Equals(ls[0].Period.StartTime.Date, _SelectedDate))
                    {
                        _SummaryTextBoxText = ls[0].Component.Summary.Value;
                        // An occurrence match counts as a non-working day unless the event's
                        // HOLIDAYSTATUS is "FALSE".
                        _NotWorkCheckBoxChecked = true;
                        if (_Calendar._Calendar.Events[j].Properties.ContainsKey("HOLIDAYSTATUS") &&
                            string.Compare(_Calendar._Calendar.Events[j].Properties["HOLIDAYSTATUS"].Value, "FALSE") == 0
                            )
                        {
                            _NotWorkCheckBoxChecked = false;
                        }
                        _PositionEditEvent = j;
                        break;
                    }
                }
            }

            // No event matched, so only creation stays possible. Edit and delete are disabled and
            // create is re-enabled, on both the commands and the menu items.
            if (_PositionEditEvent == -1)
            {
                if (actionDelete != null)
                {
                    actionDelete.Enabled = false;
                }
                if (_ToolStripItemDelete != null)
                {
                    _ToolStripItemDelete.Enabled = false;
                }

                if (actionEdit != null)
                {
                    actionEdit.Enabled = false;
                }
                if (_ToolStripItemEdit != null)
                {
                    _ToolStripItemEdit.Enabled = false;
                }

                if (actionCreate != null)
                {
                    actionCreate.Enabled = true;
                }
                if (_ToolStripItemCreate != null)
                {
                    _ToolStripItemCreate.Enabled = true;
                }
            }

        }

        /// <summary>
        /// Shows Date Event Form.
        /// </summary>
        private void ShowDateEventForm()
        {
            // The dialog gets the date, the calendar and the selection state from the last date
            // change. A position of -1 tells it there is no existing event to edit.
            using (var datesEventsForm = new DateEventForm(_SelectedDate, _Calendar, _SummaryTextBoxText, _NotWorkCheckBoxChecked, _PositionEditEvent))
            {
                if (datesEventsForm.ShowDialog() == DialogResult.OK)
                {
                    // On OK the dialog's NeedSave marks the form dirty; cancel keeps the
                    // previous state.
                    this._Dirty = this._Dirty || datesEventsForm.NeedSave;
                }
            }
		
            // The repaint and the dirty notification run whether the dialog was confirmed or
            // cancelled.
            RefreshCalendar();
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Refresh Calendar.
        /// Separation into work and non-work days.
        /// </summary>
        private void RefreshCalendar()
        {
            // Splits events into two date lists for the month view: working-day events and
            // non-working days.
            var holidays = new List<DateTime>();
            var holidaysEvents = new List<DateTime>();

            for (int j = 0; j < _Calendar._Calendar.Events.Count; j++)
            {
                // Events whose HOLIDAYSTATUS is exactly "FALSE" are shown as working-day events at
                // their own start date, without looking at recurrence.
                if ( _Calendar._Calendar.Events[j].Properties.ContainsKey("HOLIDAYSTATUS") &&
                    string.Compare(_Calendar._Calendar.Events[j].Properties["HOLIDAYSTATUS"].Value, "FALSE") == 0    
                    )
                {
                    holidaysEvents.Add(_Calendar._Calendar.Events[j].Start.Date);
                    continue;
                }
                
                // Other events are placed at their first occurrence in the current-year window. If
                // they have none in this year, they fall back to their start date.
                List<Occurrence> ls = _Calendar._Calendar.Events[j].GetOccurrences(this._StartDate, this._EndDate);
                if (ls.Count > 0)
                {
                    holidays.Add(ls[0].Period.StartTime.Date);
                }
                else
                {
                    holidays.Add(_Calendar._Calendar.Events[j].Start.Date);
                }                
            }

            ww_monthcal.Holidays = new DateTime[holidays.Count];
            ww_monthcal.Holidays = holidays.ToArray(); 

            ww_monthcal.EventWorkingDay = new DateTime[holidaysEvents.Count];
            ww_monthcal.EventWorkingDay = holidaysEvents.ToArray(); 

            // With no selected date, the control gets the parameterless Selection call instead of
            // a selection at a specific date.
            if (_SelectedDate == default(DateTime))
            {
                ww_monthcal.Selection();
                return;
            }

            ww_monthcal.CREATESELECTION(_SelectedDate);
        }

        /// <summary>
        /// Only right double-clicks are ignored; any other double-click opens the event dialog for
        /// the current selection.
        /// </summary>
        private void ww_monthcal_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            this.ShowDateEventForm();
        }
        #endregion

        #region Overrides within save infromation
        /// <summary>
        /// An empty name blocks saving and makes the error icon show even if the text never
        /// changed. Otherwise the base rules decide.
        /// </summary>
        protected override bool SaveAllowed
        {
            get
            {
                if (string.IsNullOrEmpty(this._NameTextBox.Text))
                {
                    UpdateErrorProvider(this._NameTextBox.Text);
                    return false;
                }
                return base.SaveAllowed;
            }
        }

        /// <summary>
        /// The base object is saved first, then the calendar wrapper writes its events.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            this._Calendar.Save();
        }

        /// <summary>
        /// After Save.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArguments.</param>
        private void ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            // The default-calendar property is touched only after a successful save to the server.
            if (!e.SavingToServer || !e.Succeeded)
            {
                return;
            }

            // Acts only when the check box differs from the baseline taken at activation or after
            // the last save.
            if (!this._CheckedState.Equals(this._DefaultCalendarCheckBox.Checked))
            {
                DS.OID parentOid = this.ObjectHolder.Parent.Id;
                // Stays unspecified when the parent has no default-calendar property.
                DS.OID controlID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                DS.ObjectProperty property = this.ObjectHolder.Session.ObjectDataManager.GetProperties(parentOid, new DS.TPropertyTag[] { CalendarObject.Attributes.DefaultCalendar.Tag })[0];
                if (PropertyTag.Equals(property.PropertyTag, CalendarObject.Attributes.DefaultCalendar.Tag))
                {
                    controlID = property.Value.GetoidVal();
                }

                // The parent's default property is always removed first. It is set to this
                // calendar only if this calendar was not already the default. For example,
                // checking the box on a non-default calendar sets it as default, while unchecking
                // it on the current default leaves the parent with none.
                this.ObjectHolder.Session.ObjectDataManager.DeleteProperties(new DS.OID[] { parentOid }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { CalendarObject.Attributes.DefaultCalendar.Tag } });
                if (!controlID.Equals(this.ObjectHolder.Id))
                {
                    DS.ObjectProperty setProperty = ObjectPropertyBuilder.Create(this.ObjectHolder.Id, CalendarObject.Attributes.DefaultCalendar.Tag);
                    this.ObjectHolder.Session.ObjectDataManager.SetProperties(parentOid, new DS.ObjectProperty[] { setProperty });
                }
            }

        	// update fiald to actual state
            this._CheckedState = this._DefaultCalendarCheckBox.Checked;

        	// update fiald enabled the new name
            this._NameCalendar = this._NameTextBox.Text;
        }
        #endregion
        /// <summary>
        /// Dirty
        /// </summary>
        public override bool Dirty
        {
            get
            {
                // Uses the non-short-circuit OR, so base.Dirty is read every time even when a
                // local flag is already true.
                return this._Dirty | this._DirtyCheckedDefaulCalendar | base.Dirty;
            }
        }

        /// <summary>
        /// Save Completed.
        /// </summary>
        public override void SaveCompleted()
        {
            // Clears local dirty state and reloads the calendar from the saved data before reading
            // the default again.
            this.UpdateErrorProvider(this._NameTextBox.Text);
            _Dirty = false;
            _DirtyCheckedDefaulCalendar = false;

            this.LoadValuesInCalendarConrol();
            // The parent is looked up through the access control manager here, not through
            // ObjectHolder.Parent as during activation.
            DS.OID parentOid = this.ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetParent(
                this.ObjectHolder.Id);
            DS.ObjectProperty property = this.ObjectHolder.Session.ObjectDataManager.GetProperties(parentOid,
                                                                   new DS.TPropertyTag[] {
                                                                       CalendarObject.Attributes.
                                                                           DefaultCalendar.Tag
                                                                   })[0];

            bool isControlCurrentCalendar = false;
            if (PropertyTag.Equals(property.PropertyTag, CalendarObject.Attributes.DefaultCalendar.Tag))
            {
                isControlCurrentCalendar = true;            
            }

            // If the save made this calendar the default, the check box is replaced by the notice.
            // Nothing here shows the check box again when it is no longer the default.
            if (isControlCurrentCalendar)
            {
                DS.OID parentOid1 = property.Value.GetoidVal();
                if (this.ObjectHolder.Id.Equals(parentOid1))
                {
                    this._EstablishStateCheckAndLabel(Resources.CalendarWhichIsUsedText);
                }
            }
            
            base.SaveCompleted();
        }

        /// <summary>
        /// Shutting Down.
        /// </summary>
        public override void Shutdown()
        {
            // Detaches handlers so a later activation does not attach them a second time. The
            // holder handlers are removed only if a holder still exists.
            this._NameTextBox.TextChanged -= _NameTextBox_TextChanged;
            
            if (this.ObjectHolder != null)
            {
                this.ObjectHolder.AfterSave -= ObjectHolder_AfterSave;
                this.ObjectHolder.Disposing -= ObjectHolder_Disposing;
            }

            // The selection is cleared so the next activation starts with no date chosen.
            _SelectedDate = default(DateTime);
            _Dirty = false;
            _DirtyCheckedDefaulCalendar = false;
            base.Shutdown();
        }

        /// <summary>
        /// Can Save.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                // An inactive form never blocks saving.
                if (!this.Activated)
                {
                    return true;
                }

                _CanSave = true;
                // The trimmed name must be non-empty and differ from the placeholder name. Each
                // read that fails shows a message box.
                var name = _NameTextBox.Text.Trim();
                if (string.IsNullOrEmpty(name) || string.Equals(name, Resources.WithoutName))
                    _CanSave = false;

                if (!_CanSave)
                {
                    MessageBox.Show(Resources.MessageContent, Resources.MessageCaption, MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                }
                return _CanSave;
            }
        }
        
        /// <summary>
        /// Updates the dirty state of the default calendar flag.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArguments.</param>        
        private void _DefaultCalendarCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the default flag dirty only while the box differs from the baseline, then
            // always notifies listeners.
            _DirtyCheckedDefaulCalendar = true;
            if ( this._CheckedState.Equals(this._DefaultCalendarCheckBox.Checked) )
            {
                _DirtyCheckedDefaulCalendar = false;
            }

           RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Unsubscribes from the object holder events.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>     
        private void ObjectHolder_Disposing(object sender, EventArgs e)
        {
            ((IObjectHolder)sender).AfterSave -= ObjectHolder_AfterSave;
            ((IObjectHolder)sender).Disposing -= ObjectHolder_Disposing;
        }

        /// <summary>
        /// Update Actions Buttons.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            // The report print command is shown only when reporting is available for this object.
            base.UpdateActionsButtons();
            var command = _FindActionByName(BasePropertiesControl.ActionReportPrintName);
            if (command != null)
                command.Visible = this.IsReportingAvalible;
        }

        /// <summary>
        /// Same overridden method.
        /// If given to Command have UniqueName instead of defined values, realizes Action.
        /// </summary>
        /// <param name="actionUniqueName">Action unique name</param>        
        public override void ActionPerform(string actionUniqueName)
        {
            // The base handler runs first for every name. Only the four calendar command names are
            // then sent to local handlers, and any other name goes to the base alone.
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == CalendarInplaceForm.ActionCalculateHolidaysName)
            {
                this._ActionCalculateHolidays_Perform();
            }
            else
            if (actionUniqueName == CalendarInplaceForm.ActionAddEventInCalendarName)
            {
                this._ActionAddEvent_Perform();
            }
            else
            if (actionUniqueName == CalendarInplaceForm.ActionEditEventInCalendarName)
            {
                this._ActionEditEvent_Perform();
            }
            else if (actionUniqueName == CalendarInplaceForm.ActionDeleteEventInCalendarName)
            {
                this._ActionDeleteEvent_Perform();
            }
        }

        /// <summary>
        /// Layout Engine.
        /// </summary>
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
        {
            // Every instance of this form shares the single layout engine below.
            get { return CalendarInplaceFormLayoutEngine.Instance; }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed designer components are disposed here; the rest is left to the base
            // class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarInplaceForm));
            this._DefaultCalendarCheckBox = new System.Windows.Forms.CheckBox();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this._LabelName = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.ww_monthcal = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.ww_monthcal();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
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
            // ww_monthcal
            // 
            this.ww_monthcal._ContextMenuStrip = null;
            resources.ApplyResources(this.ww_monthcal, "ww_monthcal");
            this.ww_monthcal.BackCalDates = System.Drawing.Color.White;
            this.ww_monthcal.BackSelDates = System.Drawing.Color.Gray;
            this.ww_monthcal.EventWorkingDay = new System.DateTime[0];
            this.ww_monthcal.Holid = System.Drawing.Color.Red;
            this.ww_monthcal.Holidays = new System.DateTime[0];
            this.ww_monthcal.HolidEvent = System.Drawing.Color.Lime;
            this.ww_monthcal.Name = "ww_monthcal";
            this.ww_monthcal.SelectionMode = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.ww_monthcal.SMode.Day;
            this.ww_monthcal.Start = new System.DateTime(2011, 9, 28, 16, 23, 31, 680);
            this.ww_monthcal.SELCHANGE += new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.ww_monthcal.SELECTION_CHANGE(this.ww_monthcal_SELCHANGE);
            this.ww_monthcal.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ww_monthcal_MouseDoubleClick);
            // 
            // CalendarInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LabelName);
            this.Controls.Add(this._DefaultCalendarCheckBox);
            this.Controls.Add(this._NameTextBox);
            this.Controls.Add(this.ww_monthcal);
            this.Name = "CalendarInplaceForm";
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Layout Engine for Calendar Inplace Form.
        /// </summary>
        private class CalendarInplaceFormLayoutEngine : System.Windows.Forms.Layout.LayoutEngine
        {
            /// <summary>
            /// Instance.
            /// </summary>
            private static CalendarInplaceFormLayoutEngine _Instance;

            /// <summary>
            /// Instance.
            /// </summary>
            public static CalendarInplaceFormLayoutEngine Instance
            {
                // Created on first read and reused afterwards.
                get
                {
                    if (_Instance == null)
                    {
                        _Instance = new CalendarInplaceFormLayoutEngine();
                    }
                    return _Instance;
                }
            }

            /// <summary>
            /// Layout.
            /// </summary>
            /// <param name="container">Container.</param>
            /// <param name="layoutEventArgs">LayoutEventArgs.</param>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                // Returning false does no layout when the container is not this form or is hidden.
                var calendarInplaceForm = container as CalendarInplaceForm;
                if (calendarInplaceForm == null || !calendarInplaceForm.Visible)
                {
                    return false;
                }

                const int deltaX = 5;
                int deltaY = 3;
                // Lays out top to bottom: label and name box on one row, the optional default
                // check box, then the month view filling the rest.
                calendarInplaceForm._LabelName.SetBounds(deltaX, 5, calendarInplaceForm._LabelName.Width,
                                         calendarInplaceForm._LabelName.Height);
                // The name box starts 10 pixels right of the label and is 20 pixels narrower than
                // the form minus the label. For example, a 400-pixel form with a 60-pixel label
                // gives x = 75 and width = 320.
                int width = calendarInplaceForm.Width - calendarInplaceForm._LabelName.Width - 20;
                int deltaX1 = deltaX + calendarInplaceForm._LabelName.Width + 10;
                calendarInplaceForm._NameTextBox.SetBounds(deltaX1, deltaY, width, calendarInplaceForm._NameTextBox.Height);
                deltaY += calendarInplaceForm._NameTextBox.Height +10;

                // The mirrored field decides the row, so a check box hidden by the notice takes no
                // vertical space.
                if (calendarInplaceForm._DefaultCalendarCheckBoxVisible)
                {
                    calendarInplaceForm._DefaultCalendarCheckBox.SetBounds(deltaX, deltaY,
                                                           calendarInplaceForm._DefaultCalendarCheckBoxWidth, calendarInplaceForm._DefaultCalendarCheckBox.Height);
                    deltaY += calendarInplaceForm._DefaultCalendarCheckBox.Height + 10;   
                }

                // The month view gets the full width less 6 and all the height left below the
                // rows, less 5. For example, a 20-pixel name box and a 17-pixel check box bring
                // deltaY to 60, so a 300-pixel form gives a 235-pixel calendar.
                int widthCalendar = calendarInplaceForm.Width - 6;
                int heightCalendar = calendarInplaceForm.Height - deltaY - 5;

                calendarInplaceForm.ww_monthcal.SetBounds(deltaX, deltaY, widthCalendar, heightCalendar);
                return true;
            }
        }
    }

}
