/*
 * Registers documents by creating registration records in a registry, optionally numbering them
 * from a numerator object. RegisterDocument checks group membership and picks a numerator: an
 * additional one named for the document, or else the one for the department and category. It locks
 * that numerator for up to a minute, draws the next number and formats it through the numerator's
 * script or the Formatter helper, then writes the record through _Registration in a transaction.
 * GetReservedNumber draws a number ahead of time and stores it, and a later RegisterDocument for
 * that document reuses it. ChangeDocumentRegistration edits a record and rebuilds its display
 * name.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Scripting;
using static Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema.ObjectWithScript;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Script;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    /// <summary>
    /// Works with two sessions. Numerator locks, counter updates and transactions go through
    /// _UserSession. Script lookups, helpers, display names and record creation go through
    /// _AdminSession. Every public operation acts for the user and department given to the
    /// constructor.
    /// </summary>
    internal class Registration : IDisposable
    {
        /// <summary>
        /// The user session is the one whose object locks and transactions guard numbering; the
        /// admin session backs every lazily built helper below.
        /// </summary>
        private ISession _UserSession;
        private ISession _AdminSession;
        private INumeratorsCache _Numerators;
        /// <summary>
        /// Built on first read from the admin session's object data manager and reused afterwards.
        /// Dispose clears the backing field, so a later read builds a new one.
        /// </summary>
        private Helpers.Formatter _Formatter
        {
            get
            {
                if (__Formatter == null)
                {
                    __Formatter = new Helpers.Formatter(_AdminSession.ObjectDataManager);
                }
                return __Formatter;
            }
        }
        private Helpers.Formatter __Formatter;
        /// <summary>
        /// Lazily built on the admin session; used to find a document's record in
        /// ChangeDocumentRegistration and to decide in _Registration whether values are copied onto
        /// the document.
        /// </summary>
        private Helpers.CheckRegNumber _CheckRegNumberHelper
        {
            get
            {
                if (__CheckRegNumberHelper == null)
                {
                    __CheckRegNumberHelper = new Helpers.CheckRegNumber(_AdminSession);
                }
                return __CheckRegNumberHelper;
            }
        }
        private Helpers.CheckRegNumber __CheckRegNumberHelper;
        /// <summary>
        /// Lazily built on the admin session; consulted by _GetNextNumber before the numerator
        /// counter is read.
        /// </summary>
        private Helpers.PriorityNumber _PriorityNumber
        {
            get
            {
                if (__PriorityNumber == null)
                {
                    __PriorityNumber = new Helpers.PriorityNumber(_AdminSession);
                }
                return __PriorityNumber;
            }
        }
        private Helpers.PriorityNumber __PriorityNumber;

        /// <summary>
        /// Lazily built on the admin session; stores reservations in GetReservedNumber, returns
        /// them in _GetNextNumber and removes them in CancelReservedNumber.
        /// </summary>
        private Helpers.ReservedNumber _ReservedNumber
        {
            get
            {
                if (__ReservedNumber == null)
                {
                    __ReservedNumber = new Helpers.ReservedNumber(_AdminSession);
                }
                return __ReservedNumber;
            }
        }
        private Helpers.ReservedNumber __ReservedNumber;
        
        /// <summary>
        /// _UserID is the default registrator, the user checked for group membership and the
        /// RegistratorOID passed to numerator scripts. _DepartmentID selects numerators and is used
        /// for the record lookup in ChangeDocumentRegistration.
        /// </summary>
        private OID _UserID;
        private OID _DepartmentID;
        private INumeratorFinder _NumeratorFinder;
        private INumeratorAlterInfo _NumeratorAlterInfo;
        private INumeratorACLValidator _NumeratorACLValidator;
        // объект для ожидания лока обьекта реализации сквозной нумерации
        // нужно для обеспечения монопольного доступа к объекту в пределах одного проекса
        // на данный момент, сделано для организаций ДСП
        private object _ObjectLock = new object();

        /// <summary>
        /// Group checked by RegisterDocument. A user outside it gets a JalmeZoException before any
        /// lock or transaction is taken.
        /// </summary>
        private static readonly OID Registers = Converters.OID.FromString("000000006A5CC072C96A4B689929D3D956180E82");

        /// <summary>
        /// Only the numerator finder, alter-info and ACL validator are checked for null here. The
        /// sessions, numerator cache and IDs are stored as given, so a bad value surfaces only when
        /// an operation uses it.
        /// </summary>
        public Registration(ISession userSession, ISession adminSession, INumeratorsCache numerators, OID departmentID,
            OID userID, INumeratorFinder numeratorFinder, INumeratorAlterInfo numeratorAlterInfo,
            INumeratorACLValidator numeratorACLValidator)
        {
            this._UserSession = userSession;
            this._AdminSession = adminSession;
            this._DepartmentID = departmentID;
            this._UserID = userID;
            this._Numerators = numerators;
            this._NumeratorFinder = numeratorFinder ?? throw new ArgumentNullException("numeratorFinder");
            this._NumeratorAlterInfo = numeratorAlterInfo ?? throw new ArgumentNullException("numeratorAlterInfo");
            this._NumeratorACLValidator = numeratorACLValidator ??
                                         throw new ArgumentNullException("numeratorACLValidator");
        }

        /// <summary>
        /// Производит регистрацию документа.
        /// </summary>
        /// <param name="docOID">ID документа, для которого будет производитсь регистрация.</param>
        /// <param name="categoryOID">ID категории, которая будет указывать на нумератор.</param>
        /// <param name="useNumeratorIfPossible">Если true - то производится операция непосредственно нумерации, в противном случае - регистрация заносится просто как запись, с пустым значенем номера.
        /// Пример использования: для данного документа уже была произведена регистрация, но номер был удален. Тогда данный метод вызывается для того, чтобы произвести перерегистрацию, только без операции нумерации (которая уже ведь сделана).</param>
        /// <returns>Информация о регистрации.</returns>
        public RegistrationInfo RegisterDocument(OID docOID, OID categoryOID, bool useNumeratorIfPossible)
        {
            // Passes a newly constructed RegistrationInfo as oldInfo. Any field it leaves
            // unflagged falls back to the current user, _DepartmentID, the document's stored
            // number and date, or a newly generated record OID.
            return RegisterDocument(docOID, categoryOID, new RegistrationInfo(), useNumeratorIfPossible);
        }

        /// <summary>
        /// Производит регистрацию документа.
        /// Данный метод используется только внутри модуля.
        /// </summary>
        /// <param name="documentID">ID регистрируемого документа.</param>
        /// <param name="categoryID">ID категории документа.</param>
        /// <param name="oldInfo">Ранее известная информация о регистрации.</param>
        /// <param name="useNumeratorIfPossible">Если true - производится нумерация документа.</param>
        /// <returns>Информация о регистрации.</returns>
        public RegistrationInfo RegisterDocument(OID documentID, OID categoryID, RegistrationInfo oldInfo, bool useNumeratorIfPossible)
        {
            // Membership of _UserID is checked through the admin session, not through the user
            // session.
            if (!_AdminSession.AccessControlManager.UserManagment.IsUserInGroup(_UserID, Registers))
            {
                throw new JalmeZoException(Resources.NotRegistrator);
            }

            // Serializes registrations made through this instance, so two calls on the same object
            // cannot interleave numerator reads and increments. Calls through other instances rely
            // on the object lock taken on the numerator below.
            lock (_ObjectLock)
            {
                // resultInfo is built up step by step and returned; oldInfo is only read, never
                // changed.
                RegistrationInfo resultInfo = new RegistrationInfo();
                bool needToFormatOriginalNumber = false;
                bool documentIDisLocked = false;
                var lockID = Converters.OID.Unspecified;

                // With useNumeratorIfPossible false, lockID stays Unspecified. No numerator is
                // then locked or incremented, and the number comes from oldInfo or from the
                // document.
                if (useNumeratorIfPossible)
                {
                    // этап первый, поиск и нумерация документа.
                    var additionalNumeratorID = Converters.OID.Unspecified;
                    // An additional numerator name, when the document has one, overrides the
                    // category numerator. It is resolved within _DepartmentID, and its ACL is
                    // validated before any lock is taken.
                    var additionalNumerator = _NumeratorAlterInfo.GetAdditionalNumeratorUniqueName(documentID);
                    if (additionalNumerator != null)
                    {
                        additionalNumeratorID =
                            _NumeratorFinder.FindNumeratorByUniqueName(_DepartmentID, additionalNumerator);
                        _NumeratorACLValidator.ValidateACL(additionalNumeratorID);
                    }
                    // If the name was null or resolved to an empty OID, the numerator cached for
                    // the department and category is used instead. An empty result there means
                    // registration without numbering.
                    if (!additionalNumeratorID.IsEmptyOrUnspecified())
                    {
                        lockID = additionalNumeratorID;
                    }
                    else
                    {
                        // нумератор, таким образом: оидДепа + категория(RegistrationRecord.Category) в главной программе
                        lockID =
                            _Numerators.GetNumeratorOID(_DepartmentID, categoryID);
                    }
                    if (!lockID.IsEmptyOrUnspecified())
                    {
                        needToFormatOriginalNumber = true;
                    }
                }

                // нужна ли нумерация: если ниче не найдено - просто регистрация, без нумерации.
                if (needToFormatOriginalNumber)
                {
                    // Locks the numerator object itself for up to one minute, so concurrent
                    // registrations cannot read the same counter value. If the lock is not
                    // obtained, NumeratorIsLocked is thrown before the try block and nothing is
                    // written.
                    OID temp;
                    documentIDisLocked = _UserSession.ObjectDataManager.TryLockObject2(lockID, out temp,
                        TimeSpan.FromMinutes(1));
                    if (!documentIDisLocked)
                    {
                        throw new NumeratorIsLocked(Resources.NumeratorLockedForever);
                    }
                }

                // The finally block releases the numerator lock only when it was acquired, whether
                // the transaction commits or an exception escapes.
                try
                {
                    // Commit at the end is skipped when BeginTransactionIfNotExist returns null,
                    // which leaves the decision to the enclosing transaction.
                    using (var transaction = _UserSession.TransactionManager.BeginTransactionIfNotExist())
                    {
                        #region clip

                        // определяю кто регистрирует
                        if ((oldInfo.Fields & RegistrationInfoFields.RegistratorOID) != 0)
                        {
                            resultInfo.RegistratorOID = oldInfo.RegistratorOID;
                        }
                        else
                        {
                            resultInfo.RegistratorOID = _UserID;
                        }
                        // определяю подразделение регистрации
                        if ((oldInfo.Fields & RegistrationInfoFields.DepartmentOID) != 0)
                        {
                            resultInfo.DepartmentOID = oldInfo.DepartmentOID;
                        }
                        else
                        {
                            resultInfo.DepartmentOID = _DepartmentID;
                        }

                        // определяю OID регистрационной записи
                        if ((oldInfo.Fields & RegistrationInfoFields.OID) != 0)
                        {
                            resultInfo.OID = oldInfo.OID;
                        }

                        // определяю номер
                        if (needToFormatOriginalNumber)
                        {
                            // нумерую
                            ObjectProperty lockObject = _AdminSession.ObjectDataManager.GetProperties(lockID, new DS.TPropertyTag[] { ApplicationServer.Scripting.ServerSide.Schema.ObjectWithScript.Attributes.Script.Tag })[0];
                            OID scriptOID = Converters.OID.Unspecified;
                            // The tag check guards the case where the returned entry is not the
                            // Script property. scriptOID then stays Unspecified, and both the
                            // increment check and formatting take their no-script paths.
                            if (Converters.PropertyTag.Equals(lockObject.PropertyTag, ApplicationServer.Scripting.ServerSide.Schema.ObjectWithScript.Attributes.Script.Tag))
                            {
                                scriptOID = lockObject.Value.GetoidVal();
                            }

                            // A script can veto the increment. No number is then taken from a
                            // reservation, the priority list or the counter, and resultInfo.Number
                            // is formatted as it stands.
                            if (_NeedNumeratorIncrement(_UserID, documentID, lockID, scriptOID))
                            {
                                resultInfo.Number = _GetNextNumber(lockID, documentID);
                            }
                            string formattedNumber;
                            // When _TryFormat reports failure, the formatted number falls back to
                            // the bare integer: for example, number 42 becomes "42".
                            if (_TryFormat(_UserID, documentID, lockID, resultInfo.Number, scriptOID, out formattedNumber))
                            {
                                resultInfo.FormattedNumber = formattedNumber;
                            }
                            else
                            {
                                resultInfo.FormattedNumber = resultInfo.Number.ToString();
                            }
                        }
                        else if ((oldInfo.Fields & RegistrationInfoFields.FormattedNumber) != 0)
                        {
                            resultInfo.FormattedNumber = oldInfo.FormattedNumber;
                        }
                        else
                        {
                            resultInfo.FormattedNumber = _GetRegNumber(documentID);
                        }

                        // определяю дату
                        if ((oldInfo.Fields & RegistrationInfoFields.Date) != 0)
                        {
                            resultInfo.Date = oldInfo.Date;
                        }
                        else
                        {
                            resultInfo.Date = _GetDate(documentID);
                        }

                        TraceSources.Main.Instance.TraceInformation("RegisterDocument: {0} before call _Registration",
                            new object[] { documentID.ToStringRepresentation() });

                        // регистрирую
                        using (var sessionWrapper = new SessionUserSwitcher(new ApplicationServer.Utilities.SessionHolder(_AdminSession), _UserID, true))
                        {
                            resultInfo.OID = _Registration(sessionWrapper.Session.Session, documentID, resultInfo);
                        }

                        if (transaction != null)
                            transaction.Commit();

                        TraceSources.Main.Instance.TraceInformation(
                            "RegisterDocument: success {0} formatted number: {1}",
                            new object[] { documentID.ToStringRepresentation(), resultInfo.FormattedNumber });

                        #endregion clip
                    }
                }
                finally
                {
                    if (documentIDisLocked)
                    {
                        _UserSession.ObjectDataManager.UnlockObject(lockID);
                    }
                }

                return resultInfo;
            }
        }

        /// <summary>
        /// Производит отмену зарезервированного номера
        /// </summary>
        /// <param name="documentOID">OID документа, для которого был зарезервирован номер</param>
        public void CancelReservedNumber(OID documentOID)
        {
            // The trace is written only when the helper reports that a reservation was cancelled;
            // a document without one passes silently.
            if (_ReservedNumber.CancelReservedNumber(documentOID))
            {
                TraceSources.Main.Instance.TraceInformation("Reserved number cancelled for document: "
                    + documentOID.ToStringRepresentation() + ", user: " + _UserID.ToStringRepresentation());
            }
        }

        /// <summary>
        /// Получить информаци о резервном номере(при наличии) и нового номера
        /// </summary>
        /// <param name="documentOID">OID документа для которого надо запросить номер</param>
        /// <param name="departmentOID">OID департамента документа, для которого надо запросить номер</param>
        public ReservedNumberInfo GetReservedNumber(OID documentOID, OID departmentOID)
        {
            ReservedNumberInfo result = new ReservedNumberInfo();
            // The numerator is chosen from the document's own category and the departmentOID
            // argument, not _DepartmentID. Unlike RegisterDocument, no additional numerator name
            // is consulted. If no numerator is found, JalmeZoException is thrown before anything
            // is locked.
            OID categoryOID = _AdminSession.ObjectDataManager.CategoriesManager.GetObjectCategory(documentOID);
            NumeratorInfo numInfo = _Numerators.GetNumeratorForDocumentType(departmentOID, categoryOID);
            if (numInfo == null)
            {
                throw new JalmeZoException(Resources.ISNT_NUMERATOR);
            }
            OID numeratorOID = numInfo.ID;
            OID temp;
            // Locks the numerator object for up to one minute, as RegisterDocument does, so a
            // reservation and a registration cannot draw the same counter value concurrently.
            bool documentIsLocked = _UserSession.ObjectDataManager.TryLockObject2(numeratorOID, out temp,
                TimeSpan.FromMinutes(1));
            if (!documentIsLocked)
            {
                throw new NumeratorIsLocked(Resources.NumeratorLockedForever);
            }

            try
            {
                using (var transaction = _UserSession.TransactionManager.BeginTransactionIfNotExist())
                {
                    // определеяем номер, который может быть, мы зарезервюируем его, на будущее, при следующем использовании GetReservedNumber
                    // для реализации будем получать новый номер и его сохранять в другом месте иначе в следующих вызовах могут быть проблемы
                    int realNumber =
                        _GetNextNumber(numeratorOID);
                    // The number comes from _GetNextNumber(numeratorOID), which ignores any
                    // existing reservation for this document and takes a priority number or
                    // advances the counter. For example, a counter at 17 reserves 17 and is left
                    // at 18.
                    result.Number = realNumber;
                    result.FormattedNumber = realNumber.ToString();
                    // при наличии патерна мы его все же испoльзуем
                    if (!String.IsNullOrWhiteSpace(numInfo.Pattern))
                    {
                        // A non-blank Pattern is applied through a new Formatter; otherwise the
                        // formatted number is the plain integer text. No numerator script runs on
                        // this path.
                        var formatter = new Formatter(_AdminSession.ObjectDataManager);
                        result.FormattedNumber = formatter.Format(numInfo.Pattern, documentOID, realNumber);
                    }
                    // The reservation is stored in the same transaction as the counter update. A
                    // later RegisterDocument for this document finds it through
                    // CheckAndGetReservedNumber and reuses the number instead of drawing a new
                    // one.
                    _ReservedNumber.CreateReservedNumber(numeratorOID, documentOID, realNumber);
                    if (transaction != null)
                        transaction.Commit();
                    TraceSources.Main.Instance.TraceInformation("Reserved number: "
                        + result.FormattedNumber
                        + " (numerator: " + numeratorOID.ToStringRepresentation()
                        + ", user: " + _UserID.ToStringRepresentation() + ") for document: "
                        + documentOID.ToStringRepresentation());
                }
            }
            finally
            {
                if (documentIsLocked)
                {
                    _UserSession.ObjectDataManager.UnlockObject(numeratorOID);
                }
            }

            return result;
        }

        public void ChangeDocumentRegistration(OID docOID, RegistrationInfo regInfos)
        {
            // The record is looked up by document and this instance's _DepartmentID. If none
            // exists, an ApplicationException naming both OIDs is thrown and nothing is changed.
            OID regOID = _CheckRegNumberHelper.SearchRecordByDocument(docOID, _DepartmentID);
            if (regOID.IsEmptyOrUnspecified())
            {
                throw new ApplicationException(
                    "Registration record not found in storage: for document " + docOID.ToStringRepresentation() + ", department: " + _DepartmentID.ToStringRepresentation());
            }

            // Only the number and the date can be edited here, each written only when its flag is
            // set in regInfos.Fields; other flagged fields are ignored.
            List<ObjectProperty> props = new List<ObjectProperty>();
            if ((regInfos.Fields & RegistrationInfoFields.FormattedNumber) != 0)
            {
                props.Add(ObjectPropertyBuilder.Create(regInfos.FormattedNumber, RegistrationRecord.Attributes.RegNumber.Tag));
            }
            if ((regInfos.Fields & RegistrationInfoFields.Date) != 0)
            {
                props.Add(ObjectPropertyBuilder.Create(regInfos.Date, RegistrationRecord.Attributes.RegDate.Tag));
            }

            // устанавливаем свойства записи
            _AdminSession.ObjectDataManager.SetProperties(
                regOID,
                props.ToArray()
                );

            // The display name embeds number, date and department, so it is rebuilt after every
            // change.
            _UpdateNameRecord(regOID);
        }

        /// <summary>
        /// Обновляет DisplayName записи для элемента справочника
        /// </summary>
        /// <param name="regOID">ID записи для обновления</param>
        private void _UpdateNameRecord(OID regOID)
        {
            // Reads three properties at once and expects one entry per requested tag, in request
            // order: 0 is the number, 1 the date, 2 the department. Each tag is checked, so a
            // missing property keeps its default of empty string, DateTime.MinValue or
            // Unspecified.
            ObjectProperty[] _Props = _AdminSession.ObjectDataManager.GetProperties(
                regOID,
                RegistrationRecord.Attributes.RegNumber.Tag,
                RegistrationRecord.Attributes.RegDate.Tag,
                RegistrationRecord.Attributes.RegDepartment.Tag
            );

            if (_Props != null && _Props.Length > 0)
            {
                OID departmentRegistrator = Converters.OID.Unspecified;
                string formattedNumberRegistrator = String.Empty;
                DateTime dateRegistrator = DateTime.MinValue;

                if (_Props[2].PropertyTag.IsEquals(RegistrationRecord.Attributes.RegDepartment.Tag))
                    departmentRegistrator = _Props[2].Value.GetoidVal();

                // The stored value is a file time converted to a DateTime; only its Date part goes
                // into the display name.
                if (_Props[1].PropertyTag.IsEquals(RegistrationRecord.Attributes.RegDate.Tag))
                    dateRegistrator = DateTime.FromFileTime(_Props[1].Value.GettVal()).ToLocalTime();

                if (_Props[0].PropertyTag.IsEquals(RegistrationRecord.Attributes.RegNumber.Tag))
                    formattedNumberRegistrator = _Props[0].Value.GetstrVal();

                // An unset department gives an empty name in the formatted display string.
                string departmentRegistratorName = departmentRegistrator.IsEmptyOrUnspecified()
                    ? String.Empty
                    : _AdminSession.ObjectDataManager.GetObjectDisplayName(departmentRegistrator);

                string regRecordDisplayName = String.Format(
                    Resources.RegRecordDisplayName,
                    formattedNumberRegistrator,
                    dateRegistrator.Date.ToString(),
                    departmentRegistratorName
                    );

                // The display name is written through a clone of the admin session with object
                // locks ignored, so a lock held on the record does not block the update. The clone
                // is disposed afterwards.
                using (var session = _AdminSession.Clone())
                {
                    using (session.ObjectDataManager.BeginIgnoreObjectLocks())
                    {
                        session.ObjectDataManager.SetProperties(
                            regOID,
                            ObjectPropertyBuilder.Create(regRecordDisplayName,
                                ObjectDataManagment.Schema.PropertyTags.DisplayName)
                            );
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает следующий номер по указанному OID-у нумератора, с учетом зарезервированного для документа номера.
        /// </summary>
        /// <param name="numeratorOID">ID нумератора.</param>
        /// <param name="documentOID">ID документа.</param>
        /// <returns>Номер.</returns>
        private Int32 _GetNextNumber(OID numeratorOID, OID documentOID)
        {
            // A reservation for the document takes precedence: its number is returned, and neither
            // the priority list nor the counter is touched.
            Int32 reservedNumber;
            if (_ReservedNumber.CheckAndGetReservedNumber(out reservedNumber, documentOID))
            {
                // к нам пришел зарезервированый номер
                TraceSources.Main.Instance.TraceInformation(String.Format("RegisterDocument: found reserved number {0} in document {1}",
                    reservedNumber, documentOID.ToStringRepresentation()));
                return reservedNumber;
            }
            return _GetNextNumber(numeratorOID);
        }

        /// <summary>
        /// Priority numbers come before the counter. Otherwise the numerator's Number property is
        /// read, incremented and written back through the user session, and the value before the
        /// increment is returned: a stored 41 yields 41 and leaves 42.
        /// </summary>
        private Int32 _GetNextNumber(OID numeratorOID)
        {
            Int32 priorityNumber;
            if (_PriorityNumber.GetPriorityNumber(out priorityNumber, numeratorOID))
            {
                return priorityNumber;
            }

            var props = _UserSession.ObjectDataManager.GetProperties(
                    numeratorOID,
                    Numerator.Attributes.Number.Tag);

            // A null property array throws ObjectNotExist. An entry with another tag throws an
            // exception whose message names the numerator OID.
            if (props == null)
            {
                throw new ObjectNotExist();
            }

            if (!props[0].PropertyTag.IsEquals(Numerator.Attributes.Number.Tag))
            {
                throw new Exception(
                    String.Format(Resources.NOT_EXIST_PROP_NUMBER, Converters.OID.ToString(numeratorOID)));
            }

            // Read, increment and write take no lock of their own. Both callers here lock the
            // numerator object first, so two calls cannot return the same value.
            Int32 num = props[0].Value.GetlVal();
            props[0].Value.SetlVal(num + 1);
            _UserSession.ObjectDataManager.SetProperties(numeratorOID, props[0]);

            return num;
        }

        /// <summary>
        /// Возвращает рег. номер документа.
        /// Текущий документ, должен быть уже зарегистрирован.
        /// </summary>
        /// <param name="docOID">ID текущего документа.</param>
        /// <returns>Рег. номер документа.</returns>
        private string _GetRegNumber(OID docOID)
        {
            // Reads the number stored on the document itself under the RegistrationRecord number
            // tag, which _Registration writes for a document's first record. Returns an empty
            // string when it is absent.
            ObjectProperty[] prop = _AdminSession.ObjectDataManager.GetProperties(
                docOID,
                RegistrationRecord.Attributes.RegNumber.Tag
            );

            if (prop != null && prop.Length > 0 && prop[0].PropertyTag.IsEquals(RegistrationRecord.Attributes.RegNumber.Tag))
            {
                return prop[0].Value.GetstrVal();
            }

            return String.Empty;
        }

        /// <summary>
        /// Возвращает дату регистрации документа.
        /// Текущий документ, должен быть уже зарегистрирован.
        /// </summary>
        /// <param name="docOID">ID текущего документа.</param>
        /// <returns>Дата.</returns>
        private DateTime _GetDate(OID docOID)
        {
            ObjectProperty[] prop = _AdminSession.ObjectDataManager.GetProperties(
                docOID,
                RegistrationRecord.Attributes.RegDate.Tag
            );

            if (prop != null && prop.Length > 0 && prop[0].PropertyTag.IsEquals(RegistrationRecord.Attributes.RegDate.Tag))
            {
                var datea = DateTime.FromFileTime(prop[0].Value.GettVal());
                return datea.ToLocalTime();
            }

            // Without a stored date, the server's UTC time converted to local time is used, so a
            // registration still gets a date.
            return _AdminSession.UTCTime.ToLocalTime();
        }

        /// <summary>
        /// Собственно процедура регистрации в Реестре, как бы - создание регистрационной записи.
        /// </summary>
        /// <param name="session">Сессия администратора.</param>
        /// <param name="docOID">OID регистрирующегося документа.</param>
        /// <param name="registrationInfo">Информация о регистрации документа.</param>
        /// <returns>OID регистрационной записи в Реестре.</returns>
        private OID _Registration(ISession session, OID docOID, RegistrationInfo registrationInfo)
        {
            // props build the registry record. secondaryProperties copy date, department, number
            // and registrator onto the document itself.
            var props = new List<ObjectProperty>();
            var secondaryProperties = new List<ObjectProperty>();

            // A new OID based on EntryStorage is generated only when none is flagged. It is
            // written into registrationInfo, which RegisterDocument passes as resultInfo.
            if ((registrationInfo.Fields & RegistrationInfoFields.OID) == 0)
            {
                registrationInfo.OID = Converters.OID.NewOID(EntryStorage.OID._base);
            }

            // The date stored on the record and on the document falls back to DateTime.Now when no
            // Date flag is set.
            DateTime date = (registrationInfo.Fields & RegistrationInfoFields.Date) != 0
                ? registrationInfo.Date
                : DateTime.Now;


            // The department name is resolved only when a department is flagged and non-empty.
            var regDepartment = (registrationInfo.Fields & RegistrationInfoFields.DepartmentOID) != 0
                ? registrationInfo.DepartmentOID
                : Converters.OID.Unspecified;
            var regDepartmentName = regDepartment.IsEmptyOrUnspecified()
                ? String.Empty
                : session.ObjectDataManager.GetObjectDisplayName(regDepartment);
            // Uses the same resource format as _UpdateNameRecord, filled with formatted number,
            // registration date and department name.
            var displayName = string.Format(
                Resources.RegRecordDisplayName,
                registrationInfo.FormattedNumber,
                registrationInfo.Date.ToString(),
                regDepartmentName
            );
            props.Add(
                ObjectPropertyBuilder.Create(RegistrationRecord.Category.OID,
                    ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
            props.Add(
                ObjectPropertyBuilder.Create(displayName,
                    ObjectDataManagment.Schema.PropertyTags.DisplayName));
            props.Add(
                ObjectPropertyBuilder.Create(docOID,
                    RegistrationRecord.Attributes.LinkedDocument.Tag));
            props.Add(
                ObjectPropertyBuilder.Create(date,
                    RegistrationRecord.Attributes.RegDate.Tag));
            secondaryProperties.Add(
                ObjectPropertyBuilder.Create(date,
                    RegistrationRecord.Attributes.RegDate.Tag));
            if (!regDepartment.IsEmptyOrUnspecified())
            {
                props.Add(
                    ObjectPropertyBuilder.Create(regDepartment,
                        RegistrationRecord.Attributes.RegDepartment.Tag));
                // On the document, the department goes under the Document schema's RegDepartment
                // tag. Number, date and registrator reuse RegistrationRecord tags, which
                // _GetRegNumber and _GetDate read back.
                secondaryProperties.Add(
                ObjectPropertyBuilder.Create(regDepartment,
                    Schema.Document.Attributes.RegDepartment.Tag));
            }
            
            if ((registrationInfo.Fields & RegistrationInfoFields.FormattedNumber) != 0)
            {
                props.Add(
                    ObjectPropertyBuilder.Create(registrationInfo.FormattedNumber,
                        RegistrationRecord.Attributes.RegNumber.Tag));
                secondaryProperties.Add(
                    ObjectPropertyBuilder.Create(registrationInfo.FormattedNumber,
                        RegistrationRecord.Attributes.RegNumber.Tag));
            }
            if ((registrationInfo.Fields & RegistrationInfoFields.Number) != 0)
            {
                props.Add(
                    ObjectPropertyBuilder.Create(registrationInfo.Number,
                        RegistrationRecord.Attributes.RegNumberInt.Tag));
                secondaryProperties.Add(
                     ObjectPropertyBuilder.Create(registrationInfo.Number,
                        RegistrationRecord.Attributes.RegNumberInt.Tag));
            }
            if ((registrationInfo.Fields & RegistrationInfoFields.RegistratorOID) != 0)
            {
                props.Add(
                    ObjectPropertyBuilder.Create(registrationInfo.RegistratorOID,
                        RegistrationRecord.Attributes.Registrator.Tag));
                secondaryProperties.Add(
                    ObjectPropertyBuilder.Create(registrationInfo.RegistratorOID,
                        RegistrationRecord.Attributes.Registrator.Tag));
            }
            
            // Creates the record under EntryStorage's Entries attribute with the chosen OID and
            // all collected properties.
            session.ObjectDataManager.CreateObjectWithOID(
                EntryStorage.OID,
                EntryStorage.Attributes.Entries.Tag,
                registrationInfo.OID,
                props.ToArray()
                );
            // Values are copied onto the document only when IsFirstRecord reports true for this
            // document and record; otherwise the document's existing values stay.
            if (_CheckRegNumberHelper.IsFirstRecord(docOID, registrationInfo.OID))
            {
                session.ObjectDataManager.SetProperties(docOID, secondaryProperties.ToArray());
            }
            // The record is linked to the document under its RegistrationRecords attribute on
            // every call.
            session.ObjectDataManager.AddChild(docOID,
                Schema.Document.Attributes.RegistrationRecords.Tag,
                registrationInfo.OID
            );

            return registrationInfo.OID;
        }


        /// <summary>
        /// With no script, the counter is always advanced. Otherwise the numerator script runs with
        /// IntNumber 0 and an Analyzer, and a script that sets DoNotIncrementNumerator makes this
        /// return false. The NumeratorFormatted placed in the context is disposed without its
        /// output being read.
        /// </summary>
        private Boolean _NeedNumeratorIncrement(OID currentUserOID, OID documentOID, OID numeratorOID, OID scriptOID)
        {
            if (scriptOID.IsEmptyOrUnspecified())
            {
                return true;
            }

            var scriptContext = new ScriptContext();
            scriptContext["ISession"] = _AdminSession;
            scriptContext["NumeratorOID"] = numeratorOID;
            scriptContext["DocumentOID"] = documentOID;
            scriptContext["IntNumber"] = 0;
            scriptContext["RegistratorOID"] = currentUserOID;
            bool result;
            using (NumeratorFormatted numeratorFormatted = new NumeratorFormatted())
            {
                scriptContext["INumeratorFormatted"] = numeratorFormatted;
                Analyzer analyzer = new Analyzer();
                scriptContext["IAnalyzer"] = analyzer;
                _AdminSession.ScriptingManager.ServerSide.Execute(scriptOID, scriptContext);
                result = !analyzer.DoNotIncrementNumerator;
                analyzer = null;
            }

            return result;
        }

        /// <summary>
        /// A script numerator always reports success, even if it left FormattedNumber null, and
        /// this time it receives the real number. Without a script, the Formatter helper formats by
        /// numerator, document and number; any exception is swallowed and reported as false, so
        /// RegisterDocument falls back to the plain integer.
        /// </summary>
        private Boolean _TryFormat(OID currentUserOID, OID documentOID, OID numeratorOID, int number, OID scriptOID, out string formattedNumber)
        {
            formattedNumber = null;

            if (!scriptOID.IsEmptyOrUnspecified())
            {
                var scriptContext = new ScriptContext();
                scriptContext["ISession"] = _AdminSession;
                scriptContext["NumeratorOID"] = numeratorOID;
                scriptContext["DocumentOID"] = documentOID;
                scriptContext["IntNumber"] = number;
                scriptContext["RegistratorOID"] = currentUserOID;

                using (var numeratorFormatted = new NumeratorFormatted())
                {
                    scriptContext["INumeratorFormatted"] = numeratorFormatted;
                    _AdminSession.ScriptingManager.ServerSide.Execute(scriptOID, scriptContext);
                    formattedNumber = numeratorFormatted.FormattedNumber;
                }

                return true;
            }
            else
            {
                try
                {
                    formattedNumber = _Formatter.Format(numeratorOID, documentOID, number);

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Only drops the lazily built helpers. Sessions and injected services are left as they
        /// are, and a later call rebuilds helpers on demand.
        /// </summary>
        public void Dispose()
        {
            __Formatter = null;
            __CheckRegNumberHelper = null;
            __PriorityNumber = null;
            __ReservedNumber = null;
        }
    }
}
