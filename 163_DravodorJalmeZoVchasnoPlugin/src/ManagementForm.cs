/*
 * Edits one optional date attribute of a library object in place: a checkbox decides whether the
 * attribute exists, and a date picker holds its value. ActivateRoutine loads the stored value and
 * only then subscribes the two change handlers. Those handlers set per-control dirty flags and
 * report them through RaiseDirtyChanged. CanSave rejects a checked date that is not before the
 * current moment. SaveRoutine writes or deletes the attribute on the server when either flag is
 * set, SaveCompleted makes the saved state the new baseline, and Shutdown removes the handlers
 * that ActivateRoutine added.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using static Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Library;
namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    /// <summary>
    /// Форма управления объектом.
    /// </summary>
    [Browsable(false), ToolboxItem(false)]
    public partial class ManagementForm : BasePropertiesControl
    {
        #region Fields

        /// <summary>
        /// _InitCheck is the baseline the checkbox is compared with: true when the attribute
        /// existed at activation or the box was checked at the last save. The two dirty flags are
        /// reported by Dirty and decide whether SaveRoutine touches the server at all.
        /// </summary>
        private bool _InitCheck = false, _DateFromUploadDocumentsPickerDirty = false, _DateFromUploadDocumentsCheckBoxDirty = false;

        /// <summary>
        /// Shows the date error that CanSave sets next to the picker; both change handlers clear it
        /// through _ClearError.
        /// </summary>
        private ErrorProvider _ErrorProvider = new ErrorProvider();

        private DateTime _InitDateFromUploadDocuments = DateTime.MinValue;

        #endregion

        #region Constructors
        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        public ManagementForm()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Получить уникальное имя формы
        /// </summary>
        protected override string FormUniqueName
        {
            // Uses the same constant that ManagementFormInfo reports as its unique name.
            get { return ManagementFormInfo.UniqueName; }
        }

        /// <summary>
        /// Предварительные действия перед установкой на экран.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Инициализация объекта
            if (ObjectHolder[ExternalModules.Vchasno.Schema.Library.Attributes.DateFromWhichToUploadDocuments.Tag].Exists)
            {
                // When the attribute is absent, _InitCheck stays false and the picker keeps its
                // default value, so an unchecked box becomes the baseline.
                this._InitCheck = true;
                this._DateFromUploadDocumentsPicker.Value = this._InitDateFromUploadDocuments =
                    ObjectHolder[ExternalModules.Vchasno.Schema.Library.Attributes.DateFromWhichToUploadDocuments.Tag].DateValue;
            }

            this._DateFromUploadDocumentsCheckBox.Checked = this._InitCheck;

            this._DateFromUploadDocumentsPicker.Enabled = this._InitCheck;

            // Handlers are attached only after the checkbox and picker hold their stored values,
            // so loading neither sets the dirty flags nor raises DirtyChanged.
            this._DateFromUploadDocumentsCheckBox.CheckedChanged += this._DateFromUploadDocumentsCheckBox_CheckedChanged;

            this._DateFromUploadDocumentsPicker.ValueChanged += this._DateFromUploadDocumentsPicker_ValueChanged;

        }

        /// <summary>
        /// Событие ValueChanged _DateFromUploadDocumentsPicker.
        /// </summary>
        private void _DateFromUploadDocumentsPicker_ValueChanged(object sender, EventArgs e)
        {
            // Сбросить ошибку.
            _ClearError();

            // Any value change marks the picker dirty, even a change back to the loaded date; only
            // SaveCompleted clears this flag.
            this._DateFromUploadDocumentsPickerDirty = true;

            RaiseDirtyChanged(EventArgs.Empty);
        }
        /// <summary>
        /// Событие от флага на DateFromUploadCheckCheckBox
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы события</param>
        private void _DateFromUploadDocumentsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _ClearError();

            this._DateFromUploadDocumentsCheckBoxDirty = false;

            // Unlike the picker flag, this one is recomputed against the baseline on every toggle,
            // so checking and then unchecking an originally unchecked box leaves it clean.
            if (!this._DateFromUploadDocumentsCheckBox.Checked.Equals(_InitCheck))
            {
                this._DateFromUploadDocumentsCheckBoxDirty = true;
            }

            // An unchecked box disables the picker, because SaveRoutine then deletes the attribute
            // and ignores the date.
            this._DateFromUploadDocumentsPicker.Enabled = this._DateFromUploadDocumentsCheckBox.Checked;

            RaiseDirtyChanged(EventArgs.Empty);


        }

        /// <summary>
        /// Сбрасывает сообщение об ошибке.
        /// </summary>
        private void _ClearError()
        {
            _ErrorProvider.SetError(this._DateFromUploadDocumentsPicker, string.Empty);
        }

        /// <summary>
        /// Получить состояние
        /// </summary>
        public override bool Dirty
        {
            get
            {
                // The local flags count only while the form is activated; otherwise the base state
                // alone decides.
                if(Activated)
                {
                    if (_DateFromUploadDocumentsCheckBoxDirty)
                    {
                        return true;
                    }

                    if (_DateFromUploadDocumentsPickerDirty)
                    { 
                        return true;
                    }
                }

                return base.Dirty;
            }
        }

        /// <summary>
        /// Получить, если можно сохранить
        /// </summary>
        public override bool CanSave
        {
            get
            {
                // The comparison is against the current moment including its time, so any value
                // from now on, such as tomorrow, is rejected and yesterday passes. An unchecked
                // box skips the check because no date will be stored.
                if ((_DateFromUploadDocumentsCheckBox.Checked) &&
                    (_DateFromUploadDocumentsPicker.Value >= DateTime.Now))
                {
                    _ErrorProvider.SetIconAlignment(this._DateFromUploadDocumentsPicker, ErrorIconAlignment.MiddleRight);
                    // Reading CanSave therefore leaves an error icon on the picker as a side
                    // effect. It stays until a change handler calls _ClearError.
                    _ErrorProvider.SetError(this._DateFromUploadDocumentsPicker, Resource.SpecifiedDateErrorText);

                    return false;
                }
                else
                {
                    return base.CanSave;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Изменения при сохранении.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();

            // Base saving runs first. The attribute is written only for an activated form, since
            // the flags are set only by handlers attached in ActivateRoutine.
            if (!Activated)
            {
                return;
            }

            // When the box is checked, the picker value is written even if only the checkbox
            // changed; when it is unchecked, the attribute tag is deleted from this one object.
            if (_DateFromUploadDocumentsPickerDirty || _DateFromUploadDocumentsCheckBoxDirty)
            {
                if (_DateFromUploadDocumentsCheckBox.Checked)
                {
                    ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.SetProperties(
                        ObjectHolder.Id,
                        new DS.ObjectProperty[]
						{
							ObjectPropertyBuilder.Create(_DateFromUploadDocumentsPicker.Value, ExternalModules.Vchasno.Schema.Library.Attributes.DateFromWhichToUploadDocuments.Tag)
						}
                    );
                }
                else
                {
                    ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.DeleteProperties(
                        new DS.OID[] { ObjectHolder.Id },
                        new DS.TPropertyTag[][]
						{
							new DS.TPropertyTag[] { ExternalModules.Vchasno.Schema.Library.Attributes.DateFromWhichToUploadDocuments.Tag }
						}
                    );
                }
            }

        }

        /// <summary>
        /// Перезаписанный метод для установки флагов "грязности"
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // The saved state becomes the baseline, so the next toggle is compared with what was
            // just written. Clearing both flags lets Dirty fall back to base.Dirty.
            this._InitCheck = this._DateFromUploadDocumentsCheckBox.Checked;
            this._InitDateFromUploadDocuments = this._DateFromUploadDocumentsPicker.Value;


            this._DateFromUploadDocumentsPickerDirty = _DateFromUploadDocumentsCheckBoxDirty = false;
        }
        public override void Shutdown()
        {
            base.Shutdown();

            // Detaches the two handlers subscribed in ActivateRoutine, so control changes after
            // shutdown no longer mark the form dirty.
            this._DateFromUploadDocumentsCheckBox.CheckedChanged -= this._DateFromUploadDocumentsCheckBox_CheckedChanged;

            this._DateFromUploadDocumentsPicker.ValueChanged -= this._DateFromUploadDocumentsPicker_ValueChanged;
        }

        /// <summary>
        /// Действия над свойствами объекта.
        /// </summary>
        /// <param name="actionUniqueName">Уникальное имя действия.</param>
        public override void ActionPerform(string actionUniqueName)
        {
            // No extra actions are handled here; ManagementFormInfo lists only the base control
            // actions.
            base.ActionPerform(actionUniqueName);
        }



        #endregion
    }
}
