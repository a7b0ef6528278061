/*
 * Edits a documents-transfer journal entry held in ObjectHolder. On activation it copies the
 * entry's attributes into the pickers, text boxes and reference editors, then subscribes to their
 * change events, and each handler passes the edit to the base class's ProcessValueChanged-family
 * methods. Picking a receiving employee opens that employee's object to fill the department and,
 * when the entry has no sender yet, fills the sender from the session's acting user. SaveAllowed
 * checks the receiver and the date order and shows errors through the error provider, SaveRoutine
 * can rebuild the "Display name" attribute, and Shutdown drops the subscriptions.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using N = System.Text.RegularExpressions;


using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using IData = Dravodor.JalmeZo.ObjectModel.Data;
using DataRepresentation = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using ObjectModelInterfaces = Dravodor.JalmeZo.ObjectModel;
using InAppData = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Exts = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using OSIS = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects;
using FUIS = Dravodor.FUIS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentsTransferJournal
{
    using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsTransferJournal.Schema;

    /// <summary>
    /// 	Представляет элемент управления для редактирования свойств объекта
    /// 	<see cref='Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsTransferJournal.Schema.Entry'/>.
    /// </summary>
    /// <remarks>
    /// 	Класс-потомок
    /// 	<see cref='DataRepresentation.View.BasePropertiesControl'/>.
    /// </remarks>
    public partial class EntryInplaceControl :
        DataRepresentation.View.BasePropertiesControl
    {
        #region Private fields.

        /// <summary>
        /// OIDs read from the entry during loading, passed as the previous value to
        /// ProcessValueChanged; they stay OID.Unspecified when the entry lacks the attribute.
        /// </summary>
        DS.OID _Employee_InitialValueOID = OID.Unspecified;
        DS.OID _Department_InitialValueOID = OID.Unspecified;
        DS.OID _DocumentsType_InitialValueOID = OID.Unspecified;

        /// <summary>
        /// Defaults to true, so SaveRoutine overwrites the display name unless the host sets
        /// CreateNewDisplayName to false.
        /// </summary>
        private bool _CreateNewDisplayName = true;
        #endregion

        #region Constructor.

        public EntryInplaceControl()
        {
            InitializeComponent();

            // Both pickers show the current UI culture's full date-time pattern, so the time is
            // visible too; the values set to now here are only defaults, set before any handler is
            // attached, and _LoadRecordValues replaces or unchecks them.
            _DateTimePicker_AcquireDate.Format = DateTimePickerFormat.Custom;
            _DateTimePicker_AcquireDate.CustomFormat = CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern;
            _DateTimePicker_AcquireDate.Value = DateTime.Now;

            _DateTimePicker_ReturnDate.Format = DateTimePickerFormat.Custom;
            _DateTimePicker_ReturnDate.CustomFormat = CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern;
            _DateTimePicker_ReturnDate.Value = DateTime.Now;
        }

        #endregion

        #region Private methods.

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Runs after the base activation on each activation, reading values from ObjectHolder.
            _LoadRecordValues();
        }

        protected override bool SaveAllowed
        {
            get
            {
                // An inactive control checks nothing and lets saving go ahead.
                if (!Activated)
                    return true;

                // The && chain short-circuits: if the base refuses, neither check runs and error
                // icons are not refreshed; if the receiver check fails, the date check is skipped.
                return
                    base.SaveAllowed &&
                    _UpdateStatusObjectReferenceValueEditor_Emploee() &&
                    _ValidateDateTimeValue();


            }
        }

        protected override void SaveRoutine()
        {
            base.SaveRoutine();

            // Builds the name as the quoted receiver text, then Resources.Got plus the acquire
            // date if checked, Resources.Returned plus the return date if checked, then "; " plus
            // the document type if any; e.g. receiver R with only the acquire date checked gives
            // "\"R\"" followed by Got and that date. Dates use DateTime.ToString(), not the
            // pickers' custom format.
            if (CreateNewDisplayName)
                ObjectHolder["Display name"].StringValue = String.Format("\"{0}\"{1}{2}{3}",
                    RecieverEmployee,
                    _DateTimePicker_AcquireDate.Checked ? (Resources.Got + _DateTimePicker_AcquireDate.Value.ToString()) : String.Empty,
                    _DateTimePicker_ReturnDate.Checked ? (Resources.Returned + _DateTimePicker_ReturnDate.Value.ToString()) : String.Empty,
                    _ObjectReferenceValueEditor_DocumentsType.FormattedValue != String.Empty ? ("; " + _ObjectReferenceValueEditor_DocumentsType.FormattedValue) : String.Empty);
        }

        public override void Shutdown()
        {
            base.Shutdown();

            // Unsubscribes after the base shutdown so later control changes are no longer
            // forwarded.
            _UnadviseOnValuesChanged();
        }

        private void _LoadRecordValues()
        {
            // For a new entry the handlers are attached before loading, so values set below, such
            // as the default acquire date, pass through the handlers; for an existing entry they
            // are attached only at the end, so loading itself is not forwarded as edits.
            if (IsNew)
                _AdviseOnValuesChanged();
            // Each reference editor gets its Attribute and FormManager before any Value is
            // assigned to it.
            _ObjectReferenceValueEditor_Employee.Attribute =
                ObjectHolder.Category[Schema.Entry.Attributes.RecieverEmployee.Tag];

            _ObjectReferenceValueEditor_Employee.FormManager = FormManager;

            _ObjectReferenceValueEditor_DocumentsType.Attribute =
                ObjectHolder.Category[Schema.Entry.Attributes.DocumentType.Tag];

            _ObjectReferenceValueEditor_DocumentsType.FormManager = FormManager;

            var attr = ObjectHolder[Schema.Entry.Attributes.RecieverEmployee.Tag];

            // The chained assignment puts the same OID into the editor and into the initial-value
            // field.
            if (attr != null && attr.Exists)
                _ObjectReferenceValueEditor_Employee.Value =
                    _Employee_InitialValueOID = attr.OID;

            attr = ObjectHolder[Schema.Entry.Attributes.Department.Tag];

            if (attr != null && attr.Exists)
            {
                _Department_InitialValueOID = attr.OID;

                var val = attr.ObjectDisplayValue;

                // Department and sender are shown only as display text in read-only boxes; a
                // missing attribute or display value leaves the box empty.
                if (val != null && val.Exists)
                    _TextBox_Department.Text = val.Property.GetstrVal();

                else
                    _TextBox_Department.Text = String.Empty;
            }

            else
                _TextBox_Department.Text = String.Empty;

            attr = ObjectHolder[Schema.Entry.Attributes.SenderEmployee.Tag];

            if (attr != null && attr.Exists)
            {
                var val = attr.ObjectDisplayValue;

                if (val != null && val.Exists)
                    _TextBox_SenderEmployee.Text = val.Property.GetstrVal();

                else
                    _TextBox_SenderEmployee.Text = String.Empty;
            }

            else
                _TextBox_SenderEmployee.Text = String.Empty;

            attr = ObjectHolder[Schema.Entry.Attributes.DocumentType.Tag];

            if (attr != null && attr.Exists)
                _ObjectReferenceValueEditor_DocumentsType.Value =
                    _DocumentsType_InitialValueOID = attr.OID;

            attr = ObjectHolder[Schema.Entry.Attributes.AcquireDate.Tag];

            if (attr != null && attr.Exists)
            {
                _DateTimePicker_AcquireDate.Checked = true;
                _DateTimePicker_AcquireDate.Value = attr.DateValue;
            }

            else if (IsNew)
            {
                _DateTimePicker_AcquireDate.Checked = true;
                // A new entry without an acquire date gets the session's UTC time converted to
                // local time, not the machine clock.
                _DateTimePicker_AcquireDate.Value = ObjectHolder.Session.Session.UTCTime.ToLocalTime();
            }

            else
                _DateTimePicker_AcquireDate.Checked = false;

            attr = ObjectHolder[Schema.Entry.Attributes.ReturnDate.Tag];

            // The return date has no default, even for new entries; without the attribute it is
            // left unchecked.
            if (attr != null && attr.Exists)
            {
                _DateTimePicker_ReturnDate.Checked = true;
                _DateTimePicker_ReturnDate.Value = attr.DateValue;
            }

            else
                _DateTimePicker_ReturnDate.Checked = false;

            attr = ObjectHolder[Schema.Entry.Attributes.Note.Tag];

            if (attr != null && attr.Exists)
                _TextBox_Note.Text = attr.StringValue;

            else
                _TextBox_Note.Text = String.Empty;

            // Existing entries are subscribed only now, after every control holds the stored
            // value.
            if (!IsNew)
                _AdviseOnValuesChanged();

            // Runs after the subscriptions, for new and existing entries alike.
            TypicalTextResolver.AppendTextBox(_TextBox_Note, OID.FromString("00000000F52BE6C2246742DF9A935BBD7B045ED9"));
        }

        private void _AdviseOnValuesChanged()
        {
            // Unsubscribing first keeps repeated calls from adding the same handler twice;
            // removing a handler that is not attached has no effect.
            _UnadviseOnValuesChanged();

            _ObjectReferenceValueEditor_Employee.OnValueChanged += new EventHandler(_ObjectReferenceValueEditor_Employee_OnValueChanged);
            _ObjectReferenceValueEditor_DocumentsType.OnValueChanged += new EventHandler(_ObjectReferenceValueEditor_DocumentsType_OnValueChanged);
            _DateTimePicker_AcquireDate.ValueChanged += _DateTimePicker_AcquireDate_ValueChanged;
            _DateTimePicker_ReturnDate.ValueChanged += _DateTimePicker_ReturnDate_ValueChanged;
            _TextBox_Note.TextChanged += _TextBox_Note_TextChanged;
        }

        private void _UnadviseOnValuesChanged()
        {
            _ObjectReferenceValueEditor_Employee.OnValueChanged -= new EventHandler(_ObjectReferenceValueEditor_Employee_OnValueChanged);
            _ObjectReferenceValueEditor_DocumentsType.OnValueChanged -= new EventHandler(_ObjectReferenceValueEditor_DocumentsType_OnValueChanged);
            _DateTimePicker_AcquireDate.ValueChanged -= _DateTimePicker_AcquireDate_ValueChanged;
            _DateTimePicker_ReturnDate.ValueChanged -= _DateTimePicker_ReturnDate_ValueChanged;
            _TextBox_Note.TextChanged -= _TextBox_Note_TextChanged;
        }

        private bool _UpdateStatusObjectReferenceValueEditor_Emploee()
        {
            // The receiver is required only while it is editable; when missing, the error icon is
            // placed to the right of the receiver label.
            if (!EditOnlyDocumentTypeNoteAndDate && _ObjectReferenceValueEditor_Employee.Value == null)
            {
                _ErrorProvider.SetIconAlignment(_Label_RecieverEmployee, ErrorIconAlignment.MiddleRight);
                _ErrorProvider.SetError(_Label_RecieverEmployee, Resources.NeedChoeseEmployee);
                return false;
            }

            // An empty string clears the error icon set by an earlier failed check.
            _ErrorProvider.SetError(_Label_RecieverEmployee, String.Empty);
            return true;
        }

        private bool _ValidateDateTimeValue()
        {
            // Fails only when both dates are checked and acquire is not strictly earlier: acquire
            // 10:00 with return 10:00 fails, acquire 09:00 with return 10:00 passes.
            if (_DateTimePicker_AcquireDate.Checked && _DateTimePicker_ReturnDate.Checked &&
                _DateTimePicker_AcquireDate.Value >= _DateTimePicker_ReturnDate.Value)
            {
                _ErrorProvider.SetIconAlignment(_DateTimePicker_AcquireDate, ErrorIconAlignment.MiddleLeft);
                _ErrorProvider.SetError(_DateTimePicker_AcquireDate, Resources.DateTimePicker_AcquireDateValueNotCorrect);
                return false;
            }

            _ErrorProvider.SetError(_DateTimePicker_AcquireDate, String.Empty);
            return true;
        }

        private void _ObjectReferenceValueEditor_Employee_OnValueChanged(object sender, EventArgs e)
        {
            // A cleared selection is ignored, so department and sender keep their previous values
            // and nothing is forwarded.
            if (_ObjectReferenceValueEditor_Employee.Value == null)
                return;

            var val = (DS.OID)_ObjectReferenceValueEditor_Employee.Value;

            // Refreshes the receiver error icon at once, since a value is now present.
            _UpdateStatusObjectReferenceValueEditor_Emploee();

            ProcessValueChanged(Schema.Entry.Attributes.RecieverEmployee.Name, _Employee_InitialValueOID, val);

            using (new FUIS.SystemWaitCursor())
            {
                // Starts from the unspecified OID and empty text, so an employee with no
                // department sets the entry's department to unspecified.
                DS.OID depVal = OSIS.UnspecifiedObjectOID;
                _TextBox_Department.Text = String.Empty;

                using (var obj = ObjectHolder.Session.OpenObject(val))
                {
                    obj.ReSetFetchedAttributes(Exts.Schema.Employee.Attributes.Department.Tag);

                    // The department object is opened only to read its Id and DisplayName, and the
                    // using blocks dispose both opened objects.
                    if (obj[Exts.Schema.Employee.Attributes.Department.Tag].Exists)
                        using (var dep = obj[Exts.Schema.Employee.Attributes.Department.Tag].OpenObject())
                        {
                            depVal = dep.Id;
                            _TextBox_Department.Text = dep.DisplayName;
                        }
                }

                ProcessValueChanged(Schema.Entry.Attributes.Department.Tag, _Department_InitialValueOID, depVal);

                var attr = ObjectHolder[Schema.Entry.Attributes.SenderEmployee.Tag];


                // The sender is filled only while the entry has none, taking the session's
                // ActAsUserOID and passing the unspecified OID as the previous value.
                if (attr == null || !attr.Exists)
                {
                    using (var obj = ObjectHolder.Session.OpenObject(ObjectHolder.Session.ActAsUserOID))
                    {

                        _TextBox_SenderEmployee.Text = obj.DisplayName;
                        ProcessValueChanged(Schema.Entry.Attributes.SenderEmployee.Name, OSIS.UnspecifiedObjectOID, obj.Id);

                    }


                }

            }
        }

        private void _ObjectReferenceValueEditor_DocumentsType_OnValueChanged(object sender, EventArgs e)
        {
            if (_ObjectReferenceValueEditor_DocumentsType.Value == null)
                return;

            // Only Value is changed here, not Checked; the assignment raises the picker's
            // ValueChanged, so the acquire-date handler runs too.
            if (!_DateTimePicker_AcquireDate.Checked)
                _DateTimePicker_AcquireDate.Value = DateTime.Now;

            ProcessValueChanged(Schema.Entry.Attributes.DocumentType.Tag, _DocumentsType_InitialValueOID,
                (DS.OID)_ObjectReferenceValueEditor_DocumentsType.Value);
        }

        private void _DateTimePicker_AcquireDate_ValueChanged(object sender, EventArgs e)
        {
            // Each date change is forwarded and then the date order is checked again, so the error
            // icon follows the edit.
            ProcessDateTimeValueChanged(_DateTimePicker_AcquireDate,
                Schema.Entry.Attributes.AcquireDate.Tag);

            _ValidateDateTimeValue();

        }

        private void _DateTimePicker_ReturnDate_ValueChanged(object sender, EventArgs e)
        {

            ProcessDateTimeValueChanged(_DateTimePicker_ReturnDate,
                Schema.Entry.Attributes.ReturnDate.Tag);

            _ValidateDateTimeValue();
        }

        private void _TextBox_Note_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(_TextBox_Note, Schema.Entry.Attributes.Note.Tag);
        }

        #endregion

        #region Internal properties.

        public string TextSender
        {
            // Gets or sets the caption of the sender label.
            get { return _Label_SenderEmployee.Text; }
            set { _Label_SenderEmployee.Text = value; }
        }

        public bool ShowReciver
        {
            // Each Show property is the inverse of a split panel's collapsed flag; here Panel1
            // holds the receiver editor.
            get { return !_SplitContainer_Employees.Panel1Collapsed; }
            set { _SplitContainer_Employees.Panel1Collapsed = !value; }
        }

        public bool ShowDepartment
        {
            get { return !_SplitContainer_DepartmentAndTypeOfDocument.Panel1Collapsed; }
            set { _SplitContainer_DepartmentAndTypeOfDocument.Panel1Collapsed = !value; }
        }

        public bool ShowRetunedData
        {
            // Panel2 of the dates split holds the return-date picker and its label.
            get { return !_SplitContainer_Dates.Panel2Collapsed; }
            set { _SplitContainer_Dates.Panel2Collapsed = !value; }
        }

        public bool EditOnlyDocumentTypeNoteAndDate
        {
            // The getter reads only the receiver editor's ReadOnly while the setter changes it and
            // the department box; a true value also lifts the receiver requirement in validation.
            get { return _ObjectReferenceValueEditor_Employee.ReadOnly; }
            set
            {
                _ObjectReferenceValueEditor_Employee.ReadOnly = value;
                _TextBox_Department.ReadOnly = value;
            }
        }

        public bool CreateNewDisplayName
        {
            get { return _CreateNewDisplayName; }
            set { _CreateNewDisplayName = value; }
        }

        /// <summary>
        /// Text of the chosen receiver as the editor formats it, used as the first part of the
        /// generated display name.
        /// </summary>
        public string RecieverEmployee { get { return _ObjectReferenceValueEditor_Employee.FormattedValue; } }

        public string SenderEmployee { get { return _TextBox_SenderEmployee.Text; } }

        public string Department { get { return _TextBox_Department.Text; } }



        #endregion






    }
}
