/*
 * Edits one correspondent record of a multi-party document: which counterparty it goes to, whether
 * it signs in parallel, and its signing order. ActivateRoutine reads the sibling records under the
 * parent document, ordered by creation time, and derives defaults for a new record from them. It
 * also collects the correspondents already used by other records, and only then attaches the
 * change handlers. The defaults and handlers report edits through ProcessValueChanged and
 * ProcessValueDeleted, with the _Initial fields as old values. CanSave rejects an empty, already
 * used or incompletely filled correspondent, and SaveCompleted moves the baselines to the saved
 * values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside;
using Kontragent = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    /// <summary>
    /// Форма записи корреспондента многостороннего документа
    /// </summary>
    [Browsable(false), ToolboxItem(false)]
    public partial class MultisideRecordForm : BasePropertiesControl
    {
        #region Fields

        /// <summary>
        /// Признак предыдущей параллельности записи.
        /// </summary>
        private bool _InitialIsParallel = false;
        /// <summary>
        /// Изначальный корреспондент.
        /// </summary>
        private OID _InitialCorrespondent = ApplicationServer.Converters.OID.Unspecified;

        /// <summary>
        /// Shows the correspondent error that CanSave sets; the correspondent handler clears it
        /// when a new choice is made.
        /// </summary>
        private ErrorProvider _ErrorProvider = new ErrorProvider();

        /// <summary>
        /// Выбранные контрагенты
        /// </summary>
        private List<OID> _SelectedOIDs;

        /// <summary>
        /// Текущее имя объекта записи.
        /// </summary>
        private string _CurrentName;
        #endregion

        #region Constructors
        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        public MultisideRecordForm()
            : base()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so the controls it is given already exist.
            FontApplier.ApplyFont(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Предварительные действия перед установкой на экран.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Reset on each activation. It holds the activation-time display name, or stays empty
            // when the object has none, and is passed as the old name whenever the correspondent
            // handler renames the record.
            _CurrentName = string.Empty;
            // Получить текущие имя объекта.
            IObjectPropertyHolder displayName = ObjectHolder[PropertyTags.DisplayName];
            if (displayName != null && 
                displayName.Exists)
            {
                _CurrentName = displayName.StringValue;
            }

            // Rebuilt on each activation from the records read below. _CheckSelectedCorrespondent
            // consults it to refuse a correspondent that another record already uses.
            _SelectedOIDs = new List<OID>();

            // Инициализируем значениями.
            IAttributeDescriptionHolder Attribute = ObjectHolder.Category[CorrespondentRecord.Attributes.Correspondent.Tag];

            // The editor is bound to the Correspondent attribute only when the category describes
            // it.
            if (Attribute != null)
                _Correspondent.Attribute = Attribute;
            

            // A single sort key on creation time makes _recordOIDs[0] the earliest record and the
            // last element the latest one. The new-record defaults below rely on this order.
            SortOrderSet sos = new SortOrderSet();
            sos.SortOrders = new DS.SortOrder[1];
            sos.SortOrders[0].Order = 0; // По возрастанию.
            // По времени создания.
            sos.SortOrders[0].SortProperty.SetPropertyTag(PropertyTags.ObjectCreationTime);

            // Дочерние объекты текущего документа.
            OID[] _recordOIDs =
                ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(
                new OID[] { ObjectHolder.Parent.Id },
                new TPropertyTag[] { Document.Attributes.Records.Tag },
                new TableRestriction(),
                sos);

            // Параметры нового объекта.
            if (IsNew)
            {
                // Нет записей.
                if (_recordOIDs == null ||
                    _recordOIDs.Length == 0)
                {
                    // The first record defaults to sequential signing at position 1. -1 is passed
                    // as the previous order in every place where an order is introduced.
                    _OrderTextBox.Text = "1";
                    ProcessValueChanged<int>(CorrespondentRecord.Attributes.Order.Tag, -1, 1);
                }
                else
                {
                    // Once records exist, parallelism is inherited from the earliest one and
                    // cannot be changed on the new record.
                    _ParallelSignatureCheckBox.Enabled = false;

                    // Письмо должно быть отправлено последнему подписанту. 
                    // Если предыдущий подписант подписывает параллельно, нужно взять значения из его записи

                    // Получить информацию о параллельности.
                    DS.ObjectProperty[] isParallelProps =
                        ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(
                            _recordOIDs[0],
                            new DS.TPropertyTag[] { CorrespondentRecord.Attributes.IsParallel.Tag });
                    // A missing or differently tagged property leaves isParallel false, so the new
                    // record falls back to sequential signing.
                    bool isParallel = false;
                    if (isParallelProps != null &&
                        isParallelProps.Length > 0 &&
                        isParallelProps[0].PropertyTag.IsEquals(CorrespondentRecord.Attributes.IsParallel.Tag))
                    {
                        isParallel = isParallelProps[0].Value.GetbVal();
                    }

                    // При параллельности новая запись тоже параллельная.
                    if (isParallel)
                    {
                        // The property is reported explicitly because the handlers are not
                        // attached yet. Setting Checked on the next line therefore does not run
                        // _ParallelSignatureCheckBox_CheckedChanged.
                        ProcessValueChanged<bool>(CorrespondentRecord.Attributes.IsParallel.Tag, false, true );
                        _ParallelSignatureCheckBox.Checked = true;
                    }
                    else
                    {
                        // Иначе получаем порядок последней записи, добавляем единицу и присваем новой. 
                        DS.ObjectProperty[] orderProps =
                            ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(
                                _recordOIDs[_recordOIDs.Length - 1],
                                new DS.TPropertyTag[] { CorrespondentRecord.Attributes.Order.Tag });
                        // Only the latest record's order is read: if it has order 2, the new
                        // record gets 3. When that order is absent, no order is set and the text
                        // box stays empty.
                        if (orderProps != null &&
                            orderProps.Length > 0 &&
                            orderProps[0].PropertyTag.IsEquals(CorrespondentRecord.Attributes.Order.Tag))
                        {
                            int order = orderProps[0].Value.GetlVal();
                            order++;
                            ProcessValueChanged<int>(CorrespondentRecord.Attributes.Order.Tag, -1, order );
                            _OrderTextBox.Text = order.ToString();
                        }
                    }
                }
            }
            else
            {
                // An existing record's stored values are loaded into the controls before the
                // handlers are attached, so loading reports no changes.
                _ParallelSignatureCheckBox.Enabled = false;
                // Настройка с учетом корреспондента.
                IObjectPropertyHolder Correspondent =
                    ObjectHolder[CorrespondentRecord.Attributes.Correspondent.Tag];
                if(Correspondent.Exists)
                {
                    // This OID serves as the old value for later correspondent changes and as the
                    // one excluded from _SelectedOIDs below.
                    _InitialCorrespondent = Correspondent.OID;

                    _Correspondent.Value = _InitialCorrespondent;
                }

                IObjectPropertyHolder IsParallel =
                    ObjectHolder[CorrespondentRecord.Attributes.IsParallel.Tag];
                if (IsParallel.Exists)
                {
                    _InitialIsParallel = IsParallel.BoolValue;
                    _ParallelSignatureCheckBox.Checked = _InitialIsParallel;
                }

                IObjectPropertyHolder Order = ObjectHolder[CorrespondentRecord.Attributes.Order.Tag];
                if (Order.Exists)
                {
                    _OrderTextBox.Text = Order.IntValue.ToString();
                }

                // До последнего можно менять параллельность.
                if (_recordOIDs != null && _recordOIDs.Length == 1)
                {
                    // The checkbox is enabled only when the parent holds exactly one record, so
                    // parallelism can be changed only while there is a single signer.
                    _ParallelSignatureCheckBox.Enabled = true;
                }
            }

            // Получить информацию о корреспоедентах из всех записей.
            if(_recordOIDs != null && _recordOIDs.Length > 0)
            {
                // One property is requested per record. The results are used only when their count
                // matches _recordOIDs, so index i refers to the same record in both arrays.
                DS.ObjectProperty[][] recordProps =
                    ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(_recordOIDs, new DS.TPropertyTag[] { ExternalModules.Vchasno.Schema.Multiside.CorrespondentRecord.Attributes.Correspondent.Tag });
                if (recordProps != null && 
                    recordProps.Length == _recordOIDs.Length)
                {
                    for (int i = 0 ; i < _recordOIDs.Length; i++)
                    {
                        if (recordProps[i] != null &&
                            recordProps[i].Length > 0 &&
                            recordProps[i][0].PropertyTag.IsEquals(CorrespondentRecord.Attributes.Correspondent.Tag))
                        {
                            OID corOID =
                                recordProps[i][0].Value.GetoidVal();

                            // Если это не наша запись - добавляем в отмеченные.
                            if (!corOID.IsEquals(_InitialCorrespondent))
                            {
                                // For a new record _InitialCorrespondent is unspecified, so every
                                // correspondent found is added. For an existing record, any record
                                // with the same correspondent as this one is skipped, so keeping
                                // the current choice passes the duplicate check.
                                _SelectedOIDs.Add(corOID);
                            }
                        }
                    }
                }
            }

            // Attached last so that none of the values set above trigger the handlers.
            _AdviseOnEvents();
        }

        /// <summary>
        /// Регистрация на события.
        /// </summary>
        private void _AdviseOnEvents()
        {
            // Параллельность - добавляем грязности.
            this._ParallelSignatureCheckBox.CheckedChanged += this._ParallelSignatureCheckBox_CheckedChanged;

            this._Correspondent.OnValueChanged += _Correspondent_OnValueChanged;
        }

        /// <summary>
        /// Событие выбора нового корреспондента.
        /// </summary>
        private void _Correspondent_OnValueChanged(object sender, EventArgs e)
        {
            // Clears the error left by CanSave before the new choice is validated again on the
            // next save attempt.
            this._ErrorProvider.SetError(this._Correspondent, string.Empty);

            // Если ничего не выбранно - удаляем свойство корреспондента.
            if (this._Correspondent.Value == null)
            { 
                // Clearing the editor deletes the correspondent attribute but leaves the display
                // name as it was last set.
                this.ProcessValueDeleted(CorrespondentRecord.Attributes.Correspondent.Tag);
            }
            else
            {
                // The old value passed below is the correspondent loaded at activation or at the
                // last save, not the previous pick in this session.
                OID _correspondentOID = (OID)this._Correspondent.Value;
                // Добавляем новый выбранный объект.
                this.ProcessValueChanged<OID>(
                    CorrespondentRecord.Attributes.Correspondent.Tag,
                    this._InitialCorrespondent,
                    _correspondentOID);

                // Формируем и устанавливаем новое имя объекта в соответствием с корреспондентом.
                string newName =
                    string.Format(
                        Resource.SendingToText,
                        ((ISessionHolder)ObjectHolder).Session.GetObjectDisplayName(_correspondentOID));

                // The record is renamed from SendingToText and the chosen object's display name.
                // _CurrentName is never updated here, so repeated choices all report the
                // activation-time name as the old value.
                this.ProcessValueChanged<string>(
                    PropertyTags.DisplayName,
                    _CurrentName,
                    newName);
            }
        }
        /// <summary>
        /// Обработка события чек бокса.
        /// </summary>
        private void _ParallelSignatureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // В случае параллельности - удаляем порядковый номер, ставим признак. 
            this.ProcessValueChanged<bool>(CorrespondentRecord.Attributes.IsParallel.Tag, _InitialIsParallel, _ParallelSignatureCheckBox.Checked);
            // Parallel signing drops the order attribute and empties the box, while sequential
            // signing restores order 1. ActivateRoutine disables the checkbox for a new record
            // when records already exist, and for an existing one unless it is the only record, so
            // order 1 applies to a first or sole record.
            if (_ParallelSignatureCheckBox.Checked)
            {
                this.ProcessValueDeleted(CorrespondentRecord.Attributes.Order.Tag);

                this._OrderTextBox.Text = string.Empty;
            }
            else
            {
                this._OrderTextBox.Text = "1";

                // В случае последовательного подписания - ставим порядковый 1.
                this.ProcessValueChanged<int>(CorrespondentRecord.Attributes.Order.Tag, -1, 1);
            }
        }

        /// <summary>
        /// Получить, если можно сохранить
        /// </summary>
        public override bool CanSave
        {
            get
            {
                string RequiredFieldError = string.Empty;

                // Поле обязательно для заполнения
                if (this._Correspondent.Value == null)
                {
                    RequiredFieldError = Resource.RequiredField;
                }
                else
                {
                    //Проверка на выбранный корреспонедент, его кода и почтового ящика.
                    RequiredFieldError = _CheckSelectedCorrespondent();
                }

                // An empty string means the correspondent passed every check. Any other text is
                // shown next to the editor and blocks the save before the base check runs.
                if (!string.IsNullOrEmpty(RequiredFieldError))
                {
                    this._ErrorProvider.SetError(this._Correspondent, RequiredFieldError);
                    this._ErrorProvider.SetIconPadding(this._Correspondent, -58);
                    return false;
                }
                else
                {
                    return base.CanSave;
                }
            }
        }

        /// <summary>
        /// Проверка на выбранный корреспонедент, его кода и почтового ящика.
        /// </summary>
        private string _CheckSelectedCorrespondent()
        {
            // Called only when the editor holds a value, so the cast receives a non-null value.
            OID _correspondentOID = (OID)this._Correspondent.Value;

            // The duplicate check needs no server call, so it runs before the properties are
            // fetched.
            if (_SelectedOIDs.Contains(_correspondentOID))
            {
                return Resource.CannotSelectCorrText;
            }

            DS.ObjectProperty[] _correspondentProps =
                ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(
                _correspondentOID,
                new DS.TPropertyTag[] { 
                    Kontragent.EDMS_FIELD_PERSONAL_ID_CODE, 
                    ExternalModules.Vchasno.Schema.Kontragent.Attributes.MailboxForVchasno.Tag ,
                    Kontragent.PR_EMAIL_ADDRESS
                });

            // The three tags are requested in a fixed order, and the result must have exactly one
            // entry per tag; otherwise the error names the correspondent.
            if (_correspondentProps == null ||
                _correspondentProps.Length != 3)
            {
                return string.Format(
                    Resource.FailedGetPropsCorrError,
                    ((ISessionHolder)ObjectHolder).Session.GetObjectDisplayName(_correspondentOID));
            }

            // Проверяем код выбранного корреспондента.
            if (!_correspondentProps[0].PropertyTag.IsEquals(Kontragent.EDMS_FIELD_PERSONAL_ID_CODE))
            {
                // A slot whose tag differs from the requested one is treated as not filled. The
                // identification code is required on its own.
                return Resource.NotFilledCodeInCorrError;
            }

            // Должен быть задан почтовый ящик или адрес электронной почты.
            if (!_correspondentProps[1].PropertyTag.IsEquals(ExternalModules.Vchasno.Schema.Kontragent.Attributes.MailboxForVchasno.Tag) &&
                !_correspondentProps[2].PropertyTag.IsEquals(Kontragent.PR_EMAIL_ADDRESS))
            {
                // Either delivery route is enough: a correspondent with an email address but no
                // mailbox passes, and one with neither fails.
                return Resource.MailboxNotFilledError;
            }

            // An empty string signals success to CanSave.
            return string.Empty;
        }

        /// <summary>
        /// Перезаписанный метод для установки флагов "грязности"
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // The saved correspondent and parallel flag become the old values for later
            // ProcessValueChanged calls, so further edits are measured from what was saved.
            this._InitialCorrespondent = (OID)this._Correspondent.Value;
            this._InitialIsParallel = this._ParallelSignatureCheckBox.Checked;

        }

        #endregion
    }
}
