/*
 * Shows and edits a document registration record: its number, date, registrator and department.
 * The number is either typed by the user or left to the numerator. ActivateRoutine attaches the
 * change handlers, builds the record helper over ObjectHolder, sets which controls are enabled and
 * loads values; Shutdown releases the helper, resets the baseline and detaches the handlers. A
 * save runs SaveAllowed, then SaveRoutine, which keeps the helper's result in _RegistrationInfo,
 * then SaveCompleted, which copies that result into the controls and into
 * _OldRegNumber/_OldRegDate and raises DocumentRegistered. EnableNumerator has to be set before
 * activation, because ActivateRoutine reads it to decide how the number box starts.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
    /// <summary>
    /// Managing document registration control.
    /// <para id="NlsSummary">Управление карточкой регистрации документа.</para>
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class DocumentRegistrationForm : BasePropertiesControl, IDocumentRegistrationForm
    {
        /// <summary>
        /// Constructor
        /// <para id="NlsSummary">Конструктор</para>
        /// </summary>
        public DocumentRegistrationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is the full type name held in UniqueName, the same string
        /// DocumentRegistrationFormInfo reports, so the form and its declaration share one
        /// identity.
        /// </summary>
        protected override string FormUniqueName { get { return UniqueName; } }
        protected override string MessageBoxCaption { get { return Resources.DocumentRegistrationContainerForm_Name; } }
        protected override string CreationFormText { get { return Resources.DocumentRegistrationContainerForm_Name; } }

        protected override string CurrentDisplayName
        {
            get
            {
                // With no holder, or no DisplayName property on the held object, the card falls
                // back to its resource name instead of asking the base class.
                if (ObjectHolder != null &&
                   ObjectHolder[PropertyTags.DisplayName].Exists)
                    return base.CurrentDisplayName;
                return Resources.DocumentRegistrationContainerForm_Name;
            }
        }

        /// <summary>
        /// Indicates whether the registration number is assigned by the numerator.
        /// <para id="NlsSummary">Указывает, присваивается ли регистрационный номер нумератором.</para>
        /// </summary>
        public bool EnableNumerator
        {
            // Only a setter exists; the value is read on activation, in SaveAllowed, in
            // SaveRoutine, in validation and in the number text handler.
            set
            {
                _EnableNumerator = value;
            }
        }

        /// <summary>
        /// Activating document registration card content.
        /// <para id="NlsSummary">Активация содержимого карточки регистрации документа.</para>
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            try
            {
                // Clears any earlier save result so that SaveCompleted cannot reuse it for this
                // activation.
                _RegistrationInfo = null;
                // Shutdown detaches these handlers, so each activation must be matched by a
                // shutdown or every change would be reported twice.
                _DateTimePicker_RegistrationDate.ValueChanged += _DateTimePicker_RegistrationDate_ValueChanged;
                _TextBox_RegistrationNumber.TextChanged += _TextBox_RegistrationNumber_TextChanged;

                // The helper must exist before _UpdateControlsStates and _LoadControlValues,
                // because both of them read from it.
                _DocumentRegistrationRecordHelper = new Data.DocumentRegistration.DocumentRegistrationRecordHelper(ObjectHolder);

                _UpdateControlsStates();

                _LoadControlValues();

                // The handlers are already attached, so the default date and the placeholder text
                // set below are reported as changes. The number handler passes an empty string
                // while the numerator is on, so the placeholder never counts as a number.
                if (IsNew)
                {
                    _DateTimePicker_RegistrationDate.Value = ObjectHolder.Session.Session.UTCTime.ToLocalTime();
                    if (_EnableNumerator)
                    {
                        _TextBox_RegistrationNumber.Text = Resources.NumeratorConnectedText;
                        _TextBox_RegistrationNumber.Enabled = false;
                    }
                    else
                        _TextBox_RegistrationNumber.Enabled = true;
                }
            }
            catch (Exception e)
            {
                // Activation failures are shown in a dialog captioned with the card's text rather
                // than passed to the caller.
                ExceptionForm.ShowException(e, Text);
            }
        }

        /// <summary>
        /// Completing installation of the control in a container.
        /// <para id="NlsSummary">Завершение установки карточки в контейнер.</para>
        /// </summary>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);
        }

        /// <summary>
        /// Shutting down control content.
        /// <para id="NlsSummary">Закрытие содержимого карточки.</para>
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();

            // ActivateRoutine builds a new helper each time, so the one from this activation is
            // released here.
            Disposable.TryDisposeAndClear(ref _DocumentRegistrationRecordHelper);

            _ErrorProvider.Clear();
            // Resets the baseline so that a later activation of a new record does not compare
            // against values from the previous record.
            _OldRegDate = DateTime.MinValue;
            _OldRegNumber = string.Empty;

            _DateTimePicker_RegistrationDate.ValueChanged -= _DateTimePicker_RegistrationDate_ValueChanged;
            _TextBox_RegistrationNumber.TextChanged -= _TextBox_RegistrationNumber_TextChanged;

            _RegistrationInfo = null;
        }

        protected override bool SaveAllowed
        {
            get
            {
                // A card that was never activated has nothing to check, so it never blocks saving.
                if (!Activated)
                    return true;

                if (!_EnableNumerator)
                {
                    // Writing the trimmed text back fires TextChanged. A number of only spaces,
                    // such as "  ", becomes "" and is rejected, with the error icon placed on the
                    // box.
                    _TextBox_RegistrationNumber.Text = _TextBox_RegistrationNumber.Text.Trim();

                    if (String.IsNullOrEmpty(_TextBox_RegistrationNumber.Text))
                    {
                        _ErrorProvider.SetIconPadding(_TextBox_RegistrationNumber, -18);
                        _ErrorProvider.SetError(_TextBox_RegistrationNumber, Resources.YouMustEnterRegNumber_Msg);

                        return false;
                    }
                }

                // Because && short-circuits, the helper's number check and its dialogs run only
                // when the base class already allows the save.
                return base.SaveAllowed && _ValidateRegNumber();
            }
        }

        /// <summary>
        /// Saving document registration.
        /// <para id="NlsSummary">Сохранение регистрации документа.</para>
        /// </summary>
        protected override void SaveRoutine()
        {
            // An existing record passes both the loaded date and number and the edited ones, so
            // the helper gets old and new values together. A new record is registered with the
            // numerator flag, and the enabled states are refreshed afterwards.
            if (!IsNew)
            {
                _RegistrationInfo = _DocumentRegistrationRecordHelper.ChangeDocumentRegistration(_OldRegDate, _DateTimePicker_RegistrationDate.Value,
                    _OldRegNumber, _TextBox_RegistrationNumber.Text);
            }
            else
            {
                _RegistrationInfo = _DocumentRegistrationRecordHelper.Register(_DateTimePicker_RegistrationDate.Value, _TextBox_RegistrationNumber.Text, _EnableNumerator);
                _UpdateControlsStates();
            }
        }

        /// <summary>
        /// Completion of document registration saving.
        /// <para id="NlsSummary">Завершение сохранения регистрации документа.</para>
        /// </summary>
        public override void SaveCompleted()
        {
            // The result is null when SaveRoutine did not set it, and then the controls keep what
            // the user entered.
            if (_RegistrationInfo != null)
            {
                // The control is assigned before the baseline field, so the change handler fired
                // by this assignment still compares against the previous baseline. The formatted
                // number replaces the typed text or the numerator placeholder.
                _OldRegNumber = _TextBox_RegistrationNumber.Text = _RegistrationInfo.FormattedNumber;
                _OldRegDate = _DateTimePicker_RegistrationDate.Value = _RegistrationInfo.Date;
            }

            // The linked document is opened only for the duration of the event call and disposed
            // right after it, so handlers must not keep DocumentHolder. The date and number passed
            // are the new baseline.
            if (DocumentRegistered != null)
            {

                RegistrationEventArgs registrationEventArgs = new RegistrationEventArgs();
                using (IObjectHolder docHolder = ObjectHolder.Session.OpenObject(_DocumentRegistrationRecordHelper.LinkedDocumentId))
                {
                    registrationEventArgs.DocumentHolder = docHolder;
                    registrationEventArgs.RegistrationDate = _OldRegDate;
                    registrationEventArgs.RegistrationNumber = _OldRegNumber;
                    DocumentRegistered(this, registrationEventArgs);
                }
            }

            // The base completion runs last, after the baseline has been updated and subscribers
            // have been notified.
            base.SaveCompleted();
        }

        /// <summary>
        /// Registration number text changed eventhandler.
        /// <para id="NlsSummary">Обработчик события изменения текста бокса с регистрационным номером.</para>
        /// </summary>
        /// <param name="sender">
        /// <paramref name="Object"/>
        /// </param>
        /// <param name="e">
        /// <paramref name="EventArgs"/>
        /// </param>
        private void _TextBox_RegistrationNumber_TextChanged(object sender, EventArgs e)
        {
            // While the numerator is on, the reported number is always empty, whatever the box
            // shows.
            string regNumber = String.Empty;
            if (!_EnableNumerator)
                regNumber = _TextBox_RegistrationNumber.Text;

            ProcessValueChanged(RegistrationRecord.Attributes.RegNumber.Tag, _OldRegNumber, regNumber);
            // Any edit clears the "number required" error set by SaveAllowed.
            _ErrorProvider.SetError(_TextBox_RegistrationNumber, string.Empty);
        }

        /// <summary>
        /// Registration date changed eventhandler.
        /// <para id="NlsSummary">Обработчик события изменения даты регистрации.</para>
        /// </summary>
        /// <param name="sender">
        /// <paramref name="Object"/>
        /// </param>
        /// <param name="e">
        /// <paramref name="EventArgs"/>
        /// </param>
        private void _DateTimePicker_RegistrationDate_ValueChanged(object sender, EventArgs e)
        {
            // Each date change is reported against the date loaded or last saved, or
            // DateTime.MinValue if none.
            ProcessValueChanged(RegistrationRecord.Attributes.RegDate.Tag, _OldRegDate, _DateTimePicker_RegistrationDate.Value);
        }

        /// <summary>
        /// Loading control values function.
        /// <para id="NlsSummary">Функция загрузки значений элементов контроллера.</para>
        /// </summary>
        protected void _LoadControlValues()
        {
            // The editors are bound to their category attributes before any value is assigned to
            // them.
            _Registrator.Attribute = ObjectHolder.Category[RegistrationRecord.Attributes.Registrator.Tag];
            _Department.Attribute = ObjectHolder.Category[RegistrationRecord.Attributes.RegDepartment.Tag];

            // A new record takes the current user as registrator, and the current department only
            // when it is neither empty nor unspecified. An existing record loads each field only
            // when its property exists, so missing properties leave the controls as they are.
            if (IsNew)
            {
                _Registrator.Value = _DocumentRegistrationRecordHelper.CurrentUserOID;
                DS.OID currentDepartment = _DocumentRegistrationRecordHelper.CurrentDepartmentOID;
                if (!DS.OIDExtensions.IsEmptyOrUnspecified(currentDepartment))
                    _Department.Value = currentDepartment;
            }
            else
            {
                IObjectPropertyHolder regDepartmentProperty = ObjectHolder[RegistrationRecord.Attributes.RegDepartment.Tag];
                if (regDepartmentProperty != null)
                    if (regDepartmentProperty.Exists)
                        _Department.Value = regDepartmentProperty.OID;

                IObjectPropertyHolder registrator = ObjectHolder[RegistrationRecord.Attributes.Registrator.Tag];
                if (registrator != null)
                    if (registrator.Exists)
                        _Registrator.Value = registrator.OID;

                IObjectPropertyHolder regDate = ObjectHolder[RegistrationRecord.Attributes.RegDate.Tag];
                if (regDate != null)
                    if (regDate.Exists)
                    {
                        // The baseline is stored before the control is set, so the handler fired
                        // by that assignment compares the value against itself.
                        _OldRegDate = regDate.DateValue;
                        _DateTimePicker_RegistrationDate.Value = regDate.DateValue;
                    }

                IObjectPropertyHolder regNumber = ObjectHolder[RegistrationRecord.Attributes.RegNumber.Tag];
                if (regNumber != null)
                    if (regNumber.Exists)
                    {
                        _OldRegNumber = regNumber.StringValue;
                        _TextBox_RegistrationNumber.Text = regNumber.StringValue;
                    }
            }
        }

        /// <summary>
        /// A new record enables the number only without the numerator, and the date always. An
        /// existing record enables both exactly when the helper reports UserCanEdit.
        /// </summary>
        private void _UpdateControlsStates()
        {
            if (IsNew)
            {
                _TextBox_RegistrationNumber.Enabled = !_EnableNumerator;
                _DateTimePicker_RegistrationDate.Enabled = true;
            }
            else
            {
                _DateTimePicker_RegistrationDate.Enabled
                    = _TextBox_RegistrationNumber.Enabled
                    = _DocumentRegistrationRecordHelper.UserCanEdit;
            }
        }

        /// <summary>
        /// Set by SaveRoutine and read by SaveCompleted; cleared on activation and on shutdown.
        /// </summary>
        private Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.RegistrationInfo _RegistrationInfo;

        private bool _EnableNumerator;

        /// <summary>
        /// The number loaded or last saved. It is the old value given to ProcessValueChanged and to
        /// ChangeDocumentRegistration; empty means none has been loaded.
        /// </summary>
        private string _OldRegNumber = string.Empty;

        /// <summary>
        /// The date counterpart of _OldRegNumber; DateTime.MinValue means no date has been loaded.
        /// </summary>
        private DateTime _OldRegDate = DateTime.MinValue;
        
        private Data.DocumentRegistration.DocumentRegistrationRecordHelper _DocumentRegistrationRecordHelper;


        /// <summary>
        /// Raised from SaveCompleted after a save, but only if there are subscribers.
        /// </summary>
        public event DocumentRegisteredEventHandler DocumentRegistered;

        /// <summary>
        /// Validates registration number and date.
        /// <para id="NlsSummary">Проверяет регистрационный номер и дату.</para>
        /// </summary>
        /// <returns>
        /// true - if they are valid
        /// <para id="NlsReturns">true - если они верные</para>
        /// </returns>
        private bool _ValidateRegNumber()
        {
            // When the numerator assigns the number there is no typed number to check, so
            // validation passes.
            if (_EnableNumerator)
                return true;

            string regNumberToAssign = _TextBox_RegistrationNumber.Text;
            DateTime dateToAssign = _DateTimePicker_RegistrationDate.Value;
            string errorMessage;
            bool confirmExceptionMessage;
            // The wait cursor covers the helper's check and any message box that follows.
            using (new SystemWaitCursor())
            {
                bool isValid = _DocumentRegistrationRecordHelper.ValidateRegNumber(regNumberToAssign, 
                    dateToAssign, out errorMessage, out confirmExceptionMessage);
                if (!isValid)
                {
                    // If the helper asks for confirmation, OK in the question dialog accepts the
                    // number anyway. Otherwise a warning is shown and the save stays blocked.
                    if (confirmExceptionMessage)
                    {
                        if (MessageBox.Show(this, errorMessage, Resources.DialogCaption_Text, MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            isValid = true;
                        }
                    }
                    else
                        MessageBox.Show(this, errorMessage, Resources.DialogCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return isValid;
            }
        }

        /// <summary>
        /// Action performing function.
        /// <para id="NlsSummary">Функция выполнения действия.</para>
        /// </summary>
        /// <seealso cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IDocumentPropertiesForm"/>
        /// <param name="actionUniqueName">
        /// Unique name of action
        /// <para id="NlsActionUniqueName">уникальное имя действия</para>
        /// </param>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        /// <summary>
        /// Освобождает все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">
        /// <para id="NlsParameter">{0} - истинно, если управляемые ресурсы должны 
        /// быть освобождены; в противном случае - ложно.</para>
        /// <paramref name="true" />
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentRegistrationForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._TextBox_RegistrationNumber = new System.Windows.Forms.TextBox();
            this._Registrator = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._Department = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._DateTimePicker_RegistrationDate = new System.Windows.Forms.DateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this._ErrorProvider.SetError(this.label1, resources.GetString("label1.Error"));
            this.label1.Font = null;
            this._ErrorProvider.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this._ErrorProvider.SetError(this.label2, resources.GetString("label2.Error"));
            this.label2.Font = null;
            this._ErrorProvider.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.label2, ((int)(resources.GetObject("label2.IconPadding"))));
            this.label2.Name = "label2";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this._ErrorProvider.SetError(this.label3, resources.GetString("label3.Error"));
            this.label3.Font = null;
            this._ErrorProvider.SetIconAlignment(this.label3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label3.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.label3, ((int)(resources.GetObject("label3.IconPadding"))));
            this.label3.Name = "label3";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this._ErrorProvider.SetError(this.label4, resources.GetString("label4.Error"));
            this.label4.Font = null;
            this._ErrorProvider.SetIconAlignment(this.label4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label4.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.label4, ((int)(resources.GetObject("label4.IconPadding"))));
            this.label4.Name = "label4";
            // 
            // _TextBox_RegistrationNumber
            // 
            this._TextBox_RegistrationNumber.AccessibleDescription = null;
            this._TextBox_RegistrationNumber.AccessibleName = null;
            resources.ApplyResources(this._TextBox_RegistrationNumber, "_TextBox_RegistrationNumber");
            this._TextBox_RegistrationNumber.BackgroundImage = null;
            this._ErrorProvider.SetError(this._TextBox_RegistrationNumber, resources.GetString("_TextBox_RegistrationNumber.Error"));
            this._TextBox_RegistrationNumber.Font = null;
            this._ErrorProvider.SetIconAlignment(this._TextBox_RegistrationNumber, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_RegistrationNumber.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBox_RegistrationNumber, ((int)(resources.GetObject("_TextBox_RegistrationNumber.IconPadding"))));
            this._TextBox_RegistrationNumber.Name = "_TextBox_RegistrationNumber";
            // 
            // _Registrator
            // 
            this._Registrator.AccessibleDescription = null;
            this._Registrator.AccessibleName = null;
            this._Registrator.AdditionalContentsItemOIDs = null;
            resources.ApplyResources(this._Registrator, "_Registrator");
            this._Registrator.BackgroundImage = null;
            this._Registrator.ContentsRestriction = null;
            this._ErrorProvider.SetError(this._Registrator, resources.GetString("_Registrator.Error"));
            this._Registrator.Font = null;
            this._ErrorProvider.SetIconAlignment(this._Registrator, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Registrator.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Registrator, ((int)(resources.GetObject("_Registrator.IconPadding"))));
            this._Registrator.MinimumSize = new System.Drawing.Size(4, 21);
            this._Registrator.Name = "_Registrator";
            // 
            // _Department
            // 
            this._Department.AccessibleDescription = null;
            this._Department.AccessibleName = null;
            this._Department.AdditionalContentsItemOIDs = null;
            resources.ApplyResources(this._Department, "_Department");
            this._Department.BackgroundImage = null;
            this._Department.ContentsRestriction = null;
            this._ErrorProvider.SetError(this._Department, resources.GetString("_Department.Error"));
            this._Department.Font = null;
            this._ErrorProvider.SetIconAlignment(this._Department, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Department.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Department, ((int)(resources.GetObject("_Department.IconPadding"))));
            this._Department.MinimumSize = new System.Drawing.Size(4, 21);
            this._Department.Name = "_Department";
            // 
            // _DateTimePicker_RegistrationDate
            // 
            this._DateTimePicker_RegistrationDate.AccessibleDescription = null;
            this._DateTimePicker_RegistrationDate.AccessibleName = null;
            resources.ApplyResources(this._DateTimePicker_RegistrationDate, "_DateTimePicker_RegistrationDate");
            this._DateTimePicker_RegistrationDate.BackgroundImage = null;
            this._DateTimePicker_RegistrationDate.CalendarFont = null;
            this._DateTimePicker_RegistrationDate.CustomFormat = null;
            this._ErrorProvider.SetError(this._DateTimePicker_RegistrationDate, resources.GetString("_DateTimePicker_RegistrationDate.Error"));
            this._DateTimePicker_RegistrationDate.Font = null;
            this._ErrorProvider.SetIconAlignment(this._DateTimePicker_RegistrationDate, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DateTimePicker_RegistrationDate.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._DateTimePicker_RegistrationDate, ((int)(resources.GetObject("_DateTimePicker_RegistrationDate.IconPadding"))));
            this._DateTimePicker_RegistrationDate.Name = "_DateTimePicker_RegistrationDate";
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this._DateTimePicker_RegistrationDate);
            this.groupBox1.Controls.Add(this._Department);
            this.groupBox1.Controls.Add(this._Registrator);
            this.groupBox1.Controls.Add(this._TextBox_RegistrationNumber);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this._ErrorProvider.SetError(this.groupBox1, resources.GetString("groupBox1.Error"));
            this.groupBox1.Font = null;
            this._ErrorProvider.SetIconAlignment(this.groupBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.groupBox1, ((int)(resources.GetObject("groupBox1.IconPadding"))));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // DocumentRegistrationForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBox1);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this.Font = null;
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.MinimumSize = new System.Drawing.Size(244, 136);
            this.Name = "DocumentRegistrationForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


        Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _Registrator;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _Department;
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _TextBox_RegistrationNumber;
        private System.Windows.Forms.DateTimePicker _DateTimePicker_RegistrationDate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;

        /// <summary>
        /// The full type name; it serves as FormUniqueName and as the UniqueName reported by
        /// DocumentRegistrationFormInfo.
        /// </summary>
        public static readonly string UniqueName = typeof(DocumentRegistrationForm).ToString();
    }
}
