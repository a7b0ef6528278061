/*
 * Registers documents and keeps their registration number and date in step with the
 * RegistrationRecord objects attached to them. Registration calls first read each document's
 * current registration. They skip documents already registered in the user's department and draw
 * numbers from the department's numerator for the document's category under a NumeratorsLocker.
 * Then they hand paired old and new RegistrationInfo arrays to UpdateRegistrationInfos, which
 * creates records and writes properties in one transaction. Object-change notifications work the
 * other way: number edits on a document's first record are copied to the document, and number or
 * date edits on a document are pushed to its records as the editing user. A numerator cache keyed
 * by department and category serves all these paths and is dropped whenever a department or
 * numerator object changes.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using OID = DS.OID;
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PT = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using OP = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema;
using Dravodor.JalmeZo.ApplicationServer.Scripting;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Script;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    /// <summary>
    /// Receives server row notifications through IObjectContainerNotifierEx2 and offers the
    /// registration entry points used by the module. OnRowsAdded and OnRowsModified trace and
    /// swallow exceptions, while OnRowsDeleted lets them reach the notifier caller. Dispose drops
    /// the session and department cache references under the same lock the property getters use.
    /// </summary>
    class Controller : IObjectContainerNotifierEx2, IDisposable
    {
        /// <summary>
        /// Type value compared with PropertyTag.Type or Value.Discriminator to treat a returned
        /// property as absent; most reads in this class check it before calling a typed getter such
        /// as GetstrVal or GetoidVal.
        /// </summary>
        private const Int32 NullPropertyType = 10;

        /// <summary>
        /// Server-level session. It is used by the notification paths, by TryFormat for the
        /// numerator's script and properties, and as the base of every SessionUserSwitcher. Dispose
        /// sets it to null.
        /// </summary>
        private SessionHolder _SSH;
        /// <summary>
        /// Maps users to departments; every department lookup in this class goes through it except
        /// CheckRegNumberInSpecifiedFolder, which reads the user's Department property directly.
        /// </summary>
        private IDepartmentCache _DepartmentCache;
        private EventsFilter _EventsFilter;
        /// <summary>
        /// Numerator cache: department OID, then category OID, then numerator OID. Null is stored
        /// when the department has no numerator for the category, so misses are remembered too.
        /// Both levels use OIDHelper's comparer, and locking the outer dictionary guards every read
        /// and write of it.
        /// </summary>
        private Dictionary<OID, Dictionary<OID, OID?>> _CacheNumerator = new Dictionary<OID, Dictionary<OID, OID?>>(OIDHelper.EqualityComparer.Instance);
        /// <summary>
        /// Fallback number formatter used by TryFormat when the numerator has no script; its cache
        /// is cleared together with the numerator cache.
        /// </summary>
        private Formatter _Formatter;
        /// <summary>
        /// Only the keys matter, since every value is null. OnRowsModified forwards an object for
        /// detailed processing only when one of its modified tags is the RegistrationRecord RegDate
        /// or RegNumber tag, compared with PT.EqualityComparer.
        /// </summary>
        private static Dictionary<TPropertyTag, Object> _MonitoredProperties = new Dictionary<TPropertyTag, Object>
            (PT.EqualityComparer.Instance)
                {
                    { RegistrationRecord.Attributes.RegDate.Tag, null },
                    { RegistrationRecord.Attributes.RegNumber.Tag, null }
                }; 

        /// <summary>
        /// Read under the lock Dispose takes, so a read racing with Dispose returns either the
        /// filter or its last value.
        /// </summary>
        internal EventsFilter EventsFilter
        {
            get
            {
                lock (this)
                    return _EventsFilter;
            }
        }

        /// <summary>
        /// Read under the lock Dispose takes, so a read racing with Dispose yields either the live
        /// session or null.
        /// </summary>
        public SessionHolder ServerSession
        {
            get
            {
                SessionHolder res = null;
                lock (this)
                    res = _SSH;

                return res;
            }
        }

        /// <summary>
        /// Same locking as ServerSession; after Dispose this returns null.
        /// </summary>
        public IDepartmentCache DepartmentCache
        {
            get 
            {
                IDepartmentCache res = null;
                lock (this)
                    res = _DepartmentCache;

                return res;            
            }
        }

        /// <summary>
        /// The Formatter and EventsFilter are built here from the same session and this controller;
        /// no numerator data is loaded until first use.
        /// </summary>
        public Controller(SessionHolder serverSessionHolder, IDepartmentCache departmentCache)
        {
            _SSH = serverSessionHolder;
            _Formatter = new Formatter(serverSessionHolder);
            _DepartmentCache = departmentCache;
            _EventsFilter = new EventsFilter(this);
        }

        /// <summary>
        /// Returns the single turned-on numerator the department uses for the category, or null
        /// when there is none. Results, null included, stay cached until _ClearCache; more than one
        /// match throws with the category's display name.
        /// </summary>
        internal OID? GetNumeratorOID(OID depOID, OID categoryOID)
        {
            OID? res = null;
            Dictionary<OID, OID?> resByDep = null;

            //Попробуем получить информацию по кешу о OID нумератора, если его тут не окажется, то получим от сервера 
            //и пополним кеш.
            lock (_CacheNumerator)
            {
                // The inner dictionary for the department is created on first access, even if the
                // server query below later throws, so an empty inner dictionary can remain.
                if (!_CacheNumerator.TryGetValue(depOID, out resByDep))
                    resByDep = _CacheNumerator[depOID] = new Dictionary<OID, OID?>(OIDHelper.EqualityComparer.Instance);

                // A cached null counts as a hit: TryGetValue returns true and the method returns
                // null without asking the server.
                if (resByDep.TryGetValue(categoryOID, out res))
                    return res;
            }

            // The server query runs outside the lock, so concurrent misses for the same pair may
            // each query and each store, and the last store wins. The restriction keeps only
            // UsedNumerators children that are turned on and whose DocumentsTypes equals the
            // category.
            var numerators = ServerSession.ObjectDataManager.GetChildren(new OID[] { depOID }, new TPropertyTag[] { Schema.Department.Attributes.UsedNumerators.Tag },
                new TableRestrictionHelper(
                        TURN.Transaction_ReadOnly,
                        new IRestrictionHelper[]
                        {
                            new PropertyRestrictionHelper(NumeratorForDocumentsTypes.Attributes.TurnedOn.Tag,
                                                         true,
                                                         TDS.relopEQ.ConstVal),
                            new PropertyRestrictionHelper(NumeratorForDocumentsTypes.Attributes.DocumentsTypes.Tag,
                                                         categoryOID,
                                                         TDS.relopEQ.ConstVal)
                        }).GetTableRestriction(), true, true);

            // Two or more matches are an error instead of a silent choice of one.
            if (numerators.Length > 1)
                throw new Exception(String.Format(Resources.MORE_NUMERATORS_THEN_ONE, ServerSession.ObjectDataManager.GetObjectDisplayName(categoryOID)));

            if (numerators.Length != 0)
                res = numerators[0];

            // resByDep is the instance taken under the first lock; if _ClearCache ran in between,
            // this write goes to a dictionary no longer held by _CacheNumerator, so the value is
            // returned but not cached.
            lock (_CacheNumerator)
                resByDep[categoryOID] = res;

            return res;
        }

        /// <summary>
        /// Gives the next number of the numerator for the user's department and category, or -1
        /// when there is no numerator. The locker and the events marker named by
        /// EventsFilter.ContextName wrap the read, and the locker is disposed before the marker.
        /// </summary>
        internal Int32 GetNewRegistrationInfo(SessionHolder session, OID userOID, OID categoryOID, Boolean lockNumerator)
        {
            Int32 res = -1;
            OID? numeratorOID = GetNumeratorOID(DepartmentCache.GetUserDepartment(userOID), categoryOID);
            if (numeratorOID != null)
                using (var marker = session.EventManager.CreateEventsMarker(EventsFilter.ContextName))
                using (var sl = new NumeratorsLocker(session, DepartmentCache, false))
                {
                    // Only with lockNumerator true is the numerator locked before the number is
                    // read; otherwise the number is read without taking the lock.
                    if (lockNumerator)
                        sl.Lock(numeratorOID.Value);

                    return sl.GetNextNumber(numeratorOID.Value);
                }

            return res;
        }

        /// <summary>
        /// Releases the numerator lock for the user's department and category, advancing it by 1
        /// when incrementNumerator is true and by 0 otherwise. With no numerator it does nothing
        /// beyond opening and disposing the marker and locker.
        /// </summary>
        internal void UnlockNumerator(SessionHolder session, OID userOID, OID categoryOID, Boolean incrementNumerator)
        {
            using (var marker = session.EventManager.CreateEventsMarker(EventsFilter.ContextName))
            using (var sl = new NumeratorsLocker(session, DepartmentCache, false))
            {
                OID? numeratorOID = GetNumeratorOID(DepartmentCache.GetUserDepartment(userOID), categoryOID);

                if (numeratorOID != null)
                    sl.IncrementalUnlock(numeratorOID.Value, incrementNumerator ? 1 : 0);
            }
        }

        /// <summary>
        /// Appends value to the list under key, creating the list on first use; null values are
        /// stored too, which RegisterDocument uses as placeholders.
        /// </summary>
        private void _AddToDictionary(IDictionary<OID, List<RegistrationInfo>> dictionary, OID key, RegistrationInfo value)
        {
            List<RegistrationInfo> li = null;
            if (!dictionary.TryGetValue(key, out li))
                li = dictionary[key] = new List<RegistrationInfo>();

            li.Add(value);
        }

        /// <summary>
        /// Регистрация документов. Номер созданной записи RegistrationRecord если он не введен вручную
        /// будет получен из нумератора.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="userOID"></param>
        /// <param name="docOIDs"></param>
        /// <returns>Регистрационная информация по каждому из документов.</returns>
        internal RegistrationInfo[] RegisterDocument(SessionHolder session, OID userOID, OID[] docOIDs)
        {
            // Every document is read with AllRegInfo first, so the choices below use its current
            // number, date and records.
            using (var ett = new ExecutionTimeTraceEx("Registration.Controller.RegisterDocument"))
            {
                RegistrationInfoFields[] fieldsToSelect = new RegistrationInfoFields[docOIDs.Length];
                for (Int32 i = 0; i < fieldsToSelect.Length; i++)
                    fieldsToSelect[i] = RegistrationInfoFields.AllRegInfo;

                RegistrationInfo[] oldInfos = GetDocumentRegistrationInfo(session, docOIDs, fieldsToSelect);

                // newDocOIDsList and oldInfosList stay parallel: item k of each belongs to the
                // same kept document.
                var newDocOIDsList = new List<OID>();

                var oldInfosList = new List<RegistrationInfo>();

                for (Int32 i = 0; i < oldInfos.Length; i++)
                {
                    // Only documents whose current info has a Date or Number flag go on; the rest
                    // are dropped, so from here on indexes refer to the filtered documents, not to
                    // the caller's docOIDs.
                    if (((oldInfos[i].Fields & RegistrationInfoFields.Date) != 0) || ((oldInfos[i].Fields & RegistrationInfoFields.Number) != 0))
                    {
                        //Автоматическая регистрация объекта.
                        newDocOIDsList.Add(docOIDs[i]);
                        oldInfosList.Add(oldInfos[i]);
                    }
                }

                // With nothing to register, the result still has the caller's length, every slot
                // null.
                if (newDocOIDsList.Count == 0)
                    return new RegistrationInfo[docOIDs.Length];


                docOIDs = newDocOIDsList.ToArray();
                oldInfos = oldInfosList.ToArray();

                // already[i] is true when any existing record of document i belongs to the user's
                // department; such documents are traced and get no new record.
                Boolean[] already = _CheckRegistrationInDepartment(DepartmentCache.GetUserDepartment(userOID), oldInfos);

                OID[] categoryOIDs = session.ObjectDataManager.CategoriesManager.GetObjectsCategory(docOIDs);
                // Server UTC time converted to local time is the default registration date for
                // every document in this call.
                DateTime currentDate = session.Session.UTCTime.ToLocalTime();
                // regRecordByCategory receives the new infos per category in the same order as
                // newWithoutRegRecord, null placeholders included, so the two can be zipped by
                // index; regRecordDict maps each document OID to its new info for the result.
                var regRecordByCategory = new Dictionary<OID, List<RegistrationInfo>>(OIDHelper.EqualityComparer.Instance);
                var newWithoutRegRecord = new Dictionary<OID, List<RegistrationInfo>>(OIDHelper.EqualityComparer.Instance);
                var regRecordDict = new Dictionary<OID, RegistrationInfo>(OIDHelper.EqualityComparer.Instance);

                for (Int32 i = 0; i < docOIDs.Length; i++)
                {
                    if (!already[i])
                    {
                        // Documents not yet registered in the department are grouped by category,
                        // keeping their input order within each group.
                        List<RegistrationInfo> list = null;
                        if (!newWithoutRegRecord.TryGetValue(categoryOIDs[i], out list))
                            list = newWithoutRegRecord[categoryOIDs[i]] = new List<RegistrationInfo>();

                        list.Add(oldInfos[i]);
                    }
                    else
                        TraceSources.Registration.Instance.TraceWarning(String.Format(Resources.DOC_ALREADY_REGISTERED, OIDHelper.ToString(docOIDs[i])));
                }

                RegistrationInfo[] newRes = new RegistrationInfo[docOIDs.Length];
                // The transaction and the NumeratorsLocker span both number allocation and the
                // final UpdateRegistrationInfos call.
                using (var parentTransaction = session.TransactionManager.BeginTransactionIfNotExist())
                {
                    using (var locker = new NumeratorsLocker(session, DepartmentCache))
                    {
                        foreach (var pair in newWithoutRegRecord)
                        {
                            OID? numeratorOID = null;

                            for (Int32 i = 0; i < pair.Value.Count; i++)
                            {
                                var newInfo = new RegistrationInfo();

                                // A document that already has a number but no registration records
                                // keeps its own number; every other document gets the next number
                                // of its category's numerator.
                                if (((pair.Value[i].Fields & RegistrationInfoFields.Number) != 0) &&
                                    (pair.Value[i].RegistrationRecordInfo == null || pair.Value[i].RegistrationRecordInfo.Length == 0))
                                    newInfo.Number = pair.Value[i].Number;
                                else
                                {
                                    // The lookup is cached, so repeating it for each document of
                                    // the category does not query the server again.
                                    numeratorOID = GetNumeratorOID(DepartmentCache.GetUserDepartment(userOID), pair.Key);

                                    // With no numerator, a null placeholder keeps the index
                                    // alignment with newWithoutRegRecord. The document is also
                                    // left out of regRecordDict, so its result slot stays null,
                                    // and UpdateRegistrationInfos skips null new infos.
                                    if (numeratorOID == null)
                                    {
                                        TraceSources.Registration.Instance.TraceError(String.Format(Resources.REG_NUMBER_DOESNT_TAKE, OIDHelper.ToString(pair.Key)));
                                        _AddToDictionary(regRecordByCategory, pair.Key, null);
                                        continue;
                                    }

                                    // The numerator is locked before GetNextNumber, and the number
                                    // is stored as its decimal string; for example 17 becomes
                                    // "17".
                                    locker.Lock(numeratorOID.Value);

                                    newInfo.Number = locker.GetNextNumber(numeratorOID.Value).ToString();
                                }

                                // The document's existing date is kept only when it had a number;
                                // otherwise the current local time is used.
                                if ((pair.Value[i].Fields & RegistrationInfoFields.Number) != 0)
                                    newInfo.Date = pair.Value[i].Date;
                                else
                                    newInfo.Date = currentDate;

                                // Registrator and department are always the calling user and that
                                // user's department for numbers assigned here.
                                newInfo.RegistratorOID = userOID;
                                newInfo.DepartmentOID = DepartmentCache.GetUserDepartment(userOID);

                                _AddToDictionary(regRecordByCategory, pair.Key, newInfo);

                                // Keyed by the document OID taken from the old info, so the result
                                // lookup below can find it.
                                regRecordDict[pair.Value[i].OID] = newInfo;
                            }
                        }

                        var parentCategoryOIDs = new List<OID>();

                        var oldInfosL = new List<RegistrationInfo>();

                        var newInfosL = new List<RegistrationInfo>();

                        // Flattens the groups into three parallel lists. Index k holds the
                        // category, the new info (possibly null) and the document's old info at
                        // the same position, which UpdateRegistrationInfos needs.
                        foreach (var pair in regRecordByCategory)
                            for (Int32 i = 0; i < pair.Value.Count; i++)
                            {
                                parentCategoryOIDs.Add(pair.Key);
                                newInfosL.Add(pair.Value[i]);
                                oldInfosL.Add(newWithoutRegRecord[pair.Key][i]);
                            }

                        // Result slots follow the filtered docOIDs order; documents skipped as
                        // already registered or lacking a numerator stay null.
                        for (Int32 i = 0; i < docOIDs.Length; i++)
                            if (regRecordDict.ContainsKey(docOIDs[i]))
                            {
                                var refKey = docOIDs[i];
                                newRes[i] = regRecordDict[refKey];
                            }
                        // The update runs as userOID through a SessionUserSwitcher built on the
                        // server session rather than the caller's session. needToUpdateNumbers is
                        // false here; UpdateRegistrationInfos turns it on itself once it creates a
                        // record for a document that had none.
                        using (var uswr = new SessionUserSwitcher(ServerSession, userOID, true))
                            UpdateRegistrationInfos(uswr.Session, userOID, parentCategoryOIDs.ToArray(), oldInfosL.ToArray(), newInfosL.ToArray(), false);

                    }

                    // Commit happens only when this call obtained a transaction object; otherwise
                    // committing is left to whoever holds the outer one.
                    if (parentTransaction != null)
                        parentTransaction.Commit();

                    return newRes;
                }
            }
        }

        /// <summary>
        /// Создание регистрационных записей в связи с регистрацией док-в.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="userOID"></param>
        /// <param name="docOIDs"></param>
        /// <param name="newInfos"></param>
        internal void RegisterDocument(SessionHolder session, OID userOID, OID[] docOIDs, RegistrationInfo[] newInfos)
        {
            // Unlike the overload above, the caller supplies the new infos. Any document already
            // registered in the user's department aborts the whole call with ApplicationException
            // before anything is written.
            using (var ett = new ExecutionTimeTraceEx("Registration.Controller.RegisterDocument"))
            {
                OID[] categoryOIDs = session.ObjectDataManager.CategoriesManager.GetObjectsCategory(docOIDs);

                RegistrationInfoFields[] fieldsToSelect = new RegistrationInfoFields[docOIDs.Length];

                // newInfos[i].OID is overwritten with the document OID, which changes the caller's
                // array.
                for (Int32 i = 0; i < docOIDs.Length; i++)
                {
                    fieldsToSelect[i] = RegistrationInfoFields.AllRegInfo;
                    newInfos[i].OID = docOIDs[i];
                }

                RegistrationInfo[] oldInfos = GetDocumentRegistrationInfo(session, docOIDs, fieldsToSelect);

                Boolean[] already = _CheckRegistrationInDepartment(DepartmentCache.GetUserDepartment(userOID), oldInfos);

                DateTime currentDate = session.Session.UTCTime.ToLocalTime();
                // oldStatelyRegisteredList holds the caller's new infos and
                // newsStatelyRegisteredList holds the documents' current infos, both grouped by
                // category in matching order.
                var oldStatelyRegisteredList = new Dictionary<OID, List<RegistrationInfo>>(OIDHelper.EqualityComparer.Instance);
                var newsStatelyRegisteredList = new Dictionary<OID, List<RegistrationInfo>>(OIDHelper.EqualityComparer.Instance);

                for (Int32 i = 0; i < docOIDs.Length; i++)
                    if (!already[i])
                    {
                        // The two lists for a category are always created together, so one lookup
                        // tells whether both exist.
                        if (!newsStatelyRegisteredList.TryGetValue(categoryOIDs[i], out _))
                        {
                            newsStatelyRegisteredList[categoryOIDs[i]] = [];
                            oldStatelyRegisteredList[categoryOIDs[i]] = [];
                        }

                        newsStatelyRegisteredList[categoryOIDs[i]].Add(oldInfos[i]);
                        oldStatelyRegisteredList[categoryOIDs[i]].Add(newInfos[i]);
                    }
                    else
                    {
                        TraceSources.Registration.Instance.TraceWarning(String.Format(Resources.DOC_ALREADY_REGISTERED, OIDHelper.ToString(docOIDs[i])));
                        // The warning trace uses the OID text and the exception uses the display
                        // name; the throw leaves the transaction below unopened.
                        throw new ApplicationException(String.Format(Resources.DOC_ALREADY_REGISTERED, session.Session.ObjectDataManager.GetObjectDisplayName(docOIDs[i])));
                    }

                using (var parentTransaction = session.TransactionManager.BeginTransactionIfNotExist())
                {
                    using (var locker = new NumeratorsLocker(session, DepartmentCache))
                    {
                        foreach (var pair in newsStatelyRegisteredList)
                        {
                            // One numerator lookup per category. It may be null, in which case
                            // documents without a supplied number stay without one, and
                            // UpdateRegistrationInfos later skips those that also have no records.
                            var numeratorOID = GetNumeratorOID(DepartmentCache.GetUserDepartment(userOID), pair.Key);

                            for (Int32 i = 0; i < pair.Value.Count; i++)
                            {
                                // newInfo is the caller's object, so the filled-in values below
                                // are visible to the caller after the call.
                                var newInfo = oldStatelyRegisteredList[pair.Key][i];

                                // Only missing values are filled: the number from the numerator,
                                // the date from the current local time, and the registrator and
                                // department from the user. Values the caller supplied are kept.
                                if (((newInfo.Fields & RegistrationInfoFields.Number) == 0) && (numeratorOID != null))
                                {
                                    locker.Lock(numeratorOID.Value);

                                    newInfo.Number = locker.GetNextNumber(numeratorOID.Value).ToString();
                                }

                                if ((newInfo.Fields & RegistrationInfoFields.Date) == 0)
                                    newInfo.Date = currentDate;

                                if ((newInfo.Fields & RegistrationInfoFields.Registrator) == 0)
                                    newInfo.RegistratorOID = userOID;

                                if ((newInfo.Fields & RegistrationInfoFields.RegistrationDepartment) == 0)
                                    newInfo.DepartmentOID = DepartmentCache.GetUserDepartment(userOID);
                            }
                        }

                        var parentCategoryOIDs = new List<OID>();

                        var oldInfosL = new List<RegistrationInfo>();

                        var newInfosL = new List<RegistrationInfo>();

                        foreach (var pair in oldStatelyRegisteredList)
                            for (Int32 i = 0; i < pair.Value.Count; i++)
                            {
                                parentCategoryOIDs.Add(pair.Key);
                                newInfosL.Add(pair.Value[i]);
                                oldInfosL.Add(newsStatelyRegisteredList[pair.Key][i]);
                            }

                        // ris is an element-by-element copy of newInfosL.
                        RegistrationInfo[] ris = new RegistrationInfo[newInfosL.Count];

                        for (Int32 i = 0; i < newInfosL.Count; i++)
                            ris[i] = newInfosL[i];

                        using (var uswr = new SessionUserSwitcher(ServerSession, userOID, true))
                            UpdateRegistrationInfos(uswr.Session, userOID, parentCategoryOIDs.ToArray(), oldInfosL.ToArray(), ris, false);
                    }
                    if (parentTransaction != null)
                        parentTransaction.Commit();
                }
            }
        }

        /// <summary>
        /// Изменение регистрации уже существующего документа. Если у документа нет регистрационной записи,
        /// то его регистрация не изменяется.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="userOID"></param>
        /// <param name="docOIDs"></param>
        /// <param name="regInfos"></param>
        internal void ChangeDocumentRegistration(SessionHolder session, OID userOID, OID[] docOIDs, RegistrationInfo[] regInfos)
        {
            // Only records of the user's department are changed; the document's own number and
            // date change only when that record is the document's first record (index 0).
            using (var ett = new ExecutionTimeTraceEx("Registration.Controller.ChangeDocumentRegistration"))
            using (var marker = session.EventManager.CreateEventsMarker(EventsFilter.ContextName))
            {
                RegistrationInfoFields[] fields = new RegistrationInfoFields[docOIDs.Length];

                for (Int32 i = 0; i < fields.Length; i++)
                    fields[i] = RegistrationInfoFields.AllRegInfo;

                RegistrationInfo[] docInfos = GetDocumentRegistrationInfo(session, docOIDs, fields);

                var oidsToModify = new Dictionary<OID, ObjectPropertyList>(OIDHelper.EqualityComparer.Instance);
                OID department = DepartmentCache.GetUserDepartment(userOID);

                 OID[] categories = session.ObjectDataManager.CategoriesManager.GetObjectsCategory(docOIDs);

                for (Int32 i = 0; i < docOIDs.Length; i++)
                {
                    // Fields == 0 means the read found no registration value at all; such
                    // documents are traced and skipped.
                    if (docInfos[i].Fields == 0)
                        //Если документ не имеет регистрации (т.е. ни разу не регистрировался), то мы должны подождать пока его
                        //кто-нибудь зарегистрирует.
                    {
                        TraceSources.Registration.Instance.TraceError(String.Format(Resources.RegInfoIsEmpty, OIDHelper.ToString(docOIDs[i])));
                        continue;
                    }

                    // Documents with values but no RegistrationRecords property are also skipped,
                    // with the user's department in the trace.
                    if ((docInfos[i].Fields & RegistrationInfoFields.RegRecord) == 0)
                    //Если документ не имеет регистрационной записи, то мы информируем об этом и пропускаем его.
                    {
                        TraceSources.Registration.Instance.TraceError(String.Format(Resources.DOC_NOT_REGESTERED, OIDHelper.ToString(docOIDs[i]), OIDHelper.ToString(department)));
                        continue;
                    }

                    //Вполне возможно, что документ был зарегистрирован несколько раз сотрудниками из разных департаментов, поэтому может быть
                    //найдено несколько регистрационных записей смотрим что найти среди них нужную. 

                    for (Int32 j = 0; j < docInfos[i].RegistrationRecordInfo.Length; j++)
                        if (OIDHelper.Equals(docInfos[i].RegistrationRecordInfo[j].DepartmentOID, department))
                        {
                            String formattedNumber = String.Empty;

                            // TryFormat replaces regInfos[i].Number in the caller's array when the
                            // department's numerator can format it; a null or non-integer number
                            // fails Int32.TryParse and is left as given.
                            if (TryFormat(userOID, docOIDs[i], categories[i], regInfos[i].Number, out formattedNumber))
                                regInfos[i].Number = formattedNumber;

                            if (j == 0)
                            {
                                //requestedNumber присутствует у самого документа.
                                _AddNumberAndTime(oidsToModify, docOIDs[i], Document.Attributes.RegNumber.Tag, Document.Attributes.RegDate.Tag, regInfos[i]);
                            }

                            // _AddNumberAndTime writes only the values whose flags are set in
                            // regInfos[i], so a date-only info leaves the record's number alone.
                            _AddNumberAndTime(oidsToModify, docInfos[i].RegistrationRecordInfo[j].OID, RegistrationRecord.Attributes.RegNumber.Tag,
                                RegistrationRecord.Attributes.RegDate.Tag, regInfos[i]);
                        }
                }

                // All changes are written in one SetProperties call after the loop; a document
                // with no matching record contributes nothing.
                using (var pw = new PropertyWriter(session))
                    pw.SetProperties(oidsToModify);
            }
        }

        /// <summary>
        /// Устанавливает у регистрационных записей номер и дату регистрации, если они установлены в аргументе info
        /// </summary>
        /// <param name="oidsToModify"></param>
        /// <param name="oid"></param>
        /// <param name="tagNumber">Тег свойства Номер</param>
        /// <param name="tagDate">Тег свойства Дата</param>
        /// <param name="rInfo">Устанавливаемая информация</param>
        private void _AddNumberAndTime(
            Dictionary<OID, ObjectPropertyList> oidsToModify,
            OID oid,
            TPropertyTag tagNumber,
            TPropertyTag tagDate,
            RegistrationInfo rInfo)
        {
            //Если присутствует номер регистрации, то регистрация изменяется на указанный номер.
            if ((rInfo.Fields & RegistrationInfoFields.Number) != 0)
                _AddProp(oidsToModify, oid, OP.Create(((RegistrationRecordInfo)rInfo).Number, tagNumber));

            // The date is handled separately from the number, so an info with only Date set
            // changes just the date.
            if ((rInfo.Fields & RegistrationInfoFields.Date) != 0)
                _AddProp(oidsToModify, oid, OP.Create(((RegistrationRecordInfo)rInfo).Date, tagDate));
        }

        /// <summary>
        /// Any Department or Numerator category in the batch clears the whole numerator cache and
        /// the Formatter cache. The loop does not stop at the first match, so several matches clear
        /// it several times.
        /// </summary>
        private void _CheckClearCache(OID[] categoryOIDs)
        {
            for (int i = 0; i < categoryOIDs.Length; i++)
                if (OIDHelper.EqualityComparer.Instance.Equals(categoryOIDs[i], BusinessLogic.Schema.Department.Category.OID) ||
                    OIDHelper.EqualityComparer.Instance.Equals(categoryOIDs[i], Numerator.Category.OID))
                {
                    _ClearCache();
                }
        }

        /// <summary>
        /// Clearing both under the numerator cache lock serialises this with the cache reads and
        /// writes in GetNumeratorOID.
        /// </summary>
        private void _ClearCache()
        {
            lock (_CacheNumerator)
            {
                _CacheNumerator.Clear();
                _Formatter.ClearCache();
            }
        }

        #region	IObjectContainerNotifierEx2 Members
        /// <summary>
        /// Only the new objects' categories are used; exceptions are traced and swallowed.
        /// </summary>
        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
        {
            using (new ExecutionTimeTraceEx("Registration.Controller.OnRowsAdded"))
            {
                try
                {
                    _CheckClearCache(newObjectCategoryOIDs);
                }
                catch (Exception ex)
                {
                    TraceSources.Registration.Instance.TraceError("Registration.Controller.OnRowsAdded: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Unlike the other handlers there is no try/catch here, so an exception from
        /// _CheckClearCache reaches the notifier caller.
        /// </summary>
        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, DS.Events._Event[] events)
        {
            using (new ExecutionTimeTraceEx("Registration.Controller.OnRowsDeleted"))
            {
                _CheckClearCache(objectCategoryOIDs);
            }
        }

        /// <summary>
        /// The arrays are parallel: modifiedTags[i] and events[i] belong to objectOIDs[i]. Each
        /// object with at least one monitored tag is processed alone through single-element arrays,
        /// and the break prevents a second call for the same object.
        /// </summary>
        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            using (new ExecutionTimeTraceEx("Registration.Controller.OnRowsModified"))
            {
                try
                {
                    _CheckClearCache(objectCategoryOIDs);
                    for (Int32 i = 0; i < modifiedTags.Length; i++)
                        for (Int32 j = 0; j < modifiedTags[i].Length; j++)
                            if (_MonitoredProperties.ContainsKey(modifiedTags[i][j]))
                            {
                                _InternalOnRowsModified([objectOIDs[i]], [objectCategoryOIDs[i]], [modifiedTags[i]], [events[i]]);
                                break;
                            }
                }
                catch (Exception ex)
                {
                    TraceSources.Registration.Instance.TraceError("Registration.Controller.OnRowsModified: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Handles registration records first, through _RecordsModification, and then documents.
        /// For documents whose registration number or date was changed by a session other than this
        /// controller's server session, the change is replayed into the registration records as the
        /// editing agent.
        /// </summary>
        private void _InternalOnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            try
            {
                _RecordsModification(objectOIDs, objectCategoryOIDs, events);

                Boolean[] categoryArray = _ValidateCategory(objectCategoryOIDs, Document.Category.OID);

                // With single-element input, as OnRowsModified passes, this returns unless that
                // one object is a document.
                if (Array.IndexOf(categoryArray, true) < 0)
                    //Если нет документов, интересующих нас, то возвращаемся обратно.
                    //Никаких изменений у регистрационных записей, при изменении свойств регистрации у самого документа,
                    //не делаем.
                    return;

                // The four dictionaries are keyed by the event author's AgentId and hold, per
                // author, parallel lists of document OIDs, their categories and fields, plus each
                // document's ObjectModified event.
                var whatToUpdateProgressively = new Dictionary<OID, List<OID>>(OIDHelper.EqualityComparer.Instance);
                var whatCategoryUpdateProgressively = new Dictionary<OID, List<OID>>(OIDHelper.EqualityComparer.Instance);
                var progressiveFields = new Dictionary<OID, List<RegistrationInfoFields>>(OIDHelper.EqualityComparer.Instance);

                var authorsURIDEventsUpdateProgressively = new Dictionary<OID, Dictionary<OID, DS.Events.ObjectModified>>(OIDHelper.EqualityComparer.Instance);

                for (int i = 0; i < categoryArray.Length; i++)
                {
                    // Skipped: objects that are not documents, events whose AuthorSessionID equals
                    // this controller's server session, events that are not ObjectModified, and
                    // hierarchy changes.
                    if (!categoryArray[i] || OIDHelper.Equals(this.ServerSession.USID, events[i].AuthorSessionID) || events[i].Info.Discriminator != DS.Events.EventTypeEnum.ObjectModified)
                        continue;

                    var evMod = events[i].Info.GetaObjectModified();

                    if (evMod.ModificationInfo == DS.Events.ObjectModificationInfo.HierarchyChange)
                        continue;

                    // Before this object is queued, any author batch that already holds it is
                    // processed and emptied, so two events for the same object are never merged in
                    // one batch. Only the lists are cleared, not the dictionary entries, so the
                    // enumeration stays valid.
                    foreach (var pair in whatToUpdateProgressively)
                    {
                        if (!authorsURIDEventsUpdateProgressively[pair.Key].ContainsKey(objectOIDs[i]) || authorsURIDEventsUpdateProgressively[pair.Key].Count == 0)
                            continue;

                        using (var swick = new SessionUserSwitcher(this.ServerSession, pair.Key, true))
                        using (var marker = swick.Session.EventManager.CreateEventsMarker(EventsFilter.ContextName))
                            _ProcessDocuments(
                                swick.Session,
                                pair.Key,
                                pair.Value,
                                whatCategoryUpdateProgressively[pair.Key],
                                progressiveFields[pair.Key],
                                authorsURIDEventsUpdateProgressively[pair.Key]);

                        whatToUpdateProgressively[pair.Key].Clear();
                        whatCategoryUpdateProgressively[pair.Key].Clear();
                        progressiveFields[pair.Key].Clear();
                        authorsURIDEventsUpdateProgressively[pair.Key].Clear();
                    }

                    // Only a Document RegDate or RegNumber change queues the object, grouped by
                    // the event's AuthorInfo.AgentId, with AllRegInfo fields and its
                    // ObjectModified event, which carries the old values.
                    for (Int32 j = 0; j < modifiedTags[i].Length; j++)
                        if (PT.Equals(modifiedTags[i][j], Document.Attributes.RegDate.Tag) || PT.Equals(modifiedTags[i][j], Document.Attributes.RegNumber.Tag))
                        {
                            List<OID> li = null;

                            if (!whatToUpdateProgressively.TryGetValue(events[i].AuthorInfo.AgentId, out li))
                            {
                                whatToUpdateProgressively[events[i].AuthorInfo.AgentId] = new List<OID>();
                                whatCategoryUpdateProgressively[events[i].AuthorInfo.AgentId] = new List<OID>();
                                authorsURIDEventsUpdateProgressively[events[i].AuthorInfo.AgentId] = new Dictionary<OID, DS.Events.ObjectModified>(OIDHelper.EqualityComparer.Instance);
                                progressiveFields[events[i].AuthorInfo.AgentId] = [];
                            }

                            whatToUpdateProgressively[events[i].AuthorInfo.AgentId].Add(objectOIDs[i]);
                            whatCategoryUpdateProgressively[events[i].AuthorInfo.AgentId].Add(objectCategoryOIDs[i]);
                            progressiveFields[events[i].AuthorInfo.AgentId].Add(RegistrationInfoFields.AllRegInfo);
                            authorsURIDEventsUpdateProgressively[events[i].AuthorInfo.AgentId][objectOIDs[i]] = evMod;
                            break;
                        }
                }

                // The remaining batches are processed per author under a SessionUserSwitcher for
                // that author and an events marker; empty batches are skipped.
                foreach (var pair in whatToUpdateProgressively)
                {
                    if (pair.Value == null || pair.Value.Count == 0)
                        continue;

                    using (var swick = new SessionUserSwitcher(this.ServerSession, pair.Key, true))
                    using (var marker = swick.Session.EventManager.CreateEventsMarker(EventsFilter.ContextName))
                        _ProcessDocuments(
                            swick.Session,
                            pair.Key,
                            pair.Value,
                            whatCategoryUpdateProgressively[pair.Key],
                            progressiveFields[pair.Key],
                            authorsURIDEventsUpdateProgressively[pair.Key]);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including NullRegRecMustBe from _RecordsModification, is traced
                // here and not rethrown.
                TraceSources.Registration.Instance.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// IsOrInheritedFrom compares pairwise, so the single category is repeated once per object.
        /// For example, three objects yield three booleans, each true when that object's category
        /// is category or derives from it.
        /// </summary>
        private Boolean[] _ValidateCategory(OID[] objectCategoryOIDs, OID category)
        {
            if (objectCategoryOIDs == null)
                throw new ArgumentNullException("objectCategoryOIDs");

            Int32 N = objectCategoryOIDs.Length;

            OID[] categoryArray = new OID[N];

            for (Int32 i = 0; i < N; i++)
                categoryArray[i] = category;

            return ServerSession.CategoryManager.IsOrInheritedFrom(objectCategoryOIDs, categoryArray);
        }

        /// <summary>
        /// Events that are not about containers are ignored.
        /// </summary>
        public void OnNonContainerEvents(DS.Events._Event[] events)
        {

        }

        /// <summary>
        /// Взависимости от того, какой атрибут модифицируется, регистрационная запись снабжается или дополняется свойствами.
        /// </summary>
        /// <param name="objectOIDs"></param>
        /// <param name="objectCategoryOIDs"></param>
        /// <param name="events"></param>
        private void _RecordsModification(OID[] objectOIDs, OID[] objectCategoryOIDs, DS.Events._Event[] events)
        {
            using (new ExecutionTimeTraceEx("Registration.Controller._RecordsModification"))
            using (var marker = this.ServerSession.EventManager.CreateEventsMarker(EventsFilter.ContextName))
            {
                // Only RegistrationRecord objects with ObjectModified events that are not
                // hierarchy changes are collected. Each gets a Number and/or Date flag for the
                // tags that changed; a record whose event names neither tag is still collected,
                // with None.
                Boolean[] rrCategoryArray = _ValidateCategory(objectCategoryOIDs, RegistrationRecord.Category.OID);

                var oidsToModify = new Dictionary<OID, ObjectPropertyList>(OIDHelper.EqualityComparer.Instance);
                var regRecOIDsToModify = new Dictionary<OID, RegistrationInfoFields>(OIDHelper.EqualityComparer.Instance);
                var whoModified = new Dictionary<OID, OID>(OIDHelper.EqualityComparer.Instance);

                for (Int32 i = 0; i < rrCategoryArray.Length; i++)
                {
                    if (!rrCategoryArray[i] || events[i].Info.Discriminator != DS.Events.EventTypeEnum.ObjectModified)
                        continue;

                    var evMod = events[i].Info.GetaObjectModified();

                    if (evMod.ModificationInfo == DS.Events.ObjectModificationInfo.HierarchyChange)
                        continue;

                    RegistrationInfoFields fields = RegistrationInfoFields.None;

                    for (Int32 j = 0; j < evMod.ObjectPropertyTags.Length; j++)
                    {
                        if (PT.Equals(evMod.ObjectPropertyTags[j], RegistrationRecord.Attributes.RegNumber.Tag))
                            fields |= RegistrationInfoFields.Number;

                        if (PT.Equals(evMod.ObjectPropertyTags[j], RegistrationRecord.Attributes.RegDate.Tag))
                            fields |= RegistrationInfoFields.Date;
                    }

                    regRecOIDsToModify[objectOIDs[i]] = fields;
                    // whoModified keeps the event author per record; if a record appears twice in
                    // the batch, the last event wins.
                    whoModified[objectOIDs[i]] = events[i].AuthorInfo.AgentId;
                }

                // Nothing is written, and no display name is computed, when no record qualified.
                if (regRecOIDsToModify.Count == 0)
                    return;

                //Устанавливаем отображаемое имя регистрационных записей,
                //если что-то изменилось в регистрации.
                _ChangeInformationAboutDocument(this.ServerSession, oidsToModify, Sets.GetKeyArray(regRecOIDsToModify));

                //Получили документы для которых менялись регистрационные записи, и видимо они 
                //изменились
                IObjectDataManager manager = this.ServerSession.ObjectDataManager;

                // For each record, GetParents returns the documents holding it in their
                // RegistrationRecords. Each document is paired with the record's author at the
                // same index in parentDocAuthorOIDs.
                ParentAndChildren[] pacs = manager.GetParents(Sets.GetKeyArray(regRecOIDsToModify), [Document.Attributes.RegistrationRecords.Tag], true);

                var parentDocOIDs = new List<OID>();
                var parentDocAuthorOIDs = new List<OID>();
                var regRegOIDs = new List<OID>();
                var parentRegDocOIDsDict = new Dictionary<OID, OID>(OIDHelper.EqualityComparer.Instance);
                var newRegRecs = new List<RegistrationRecordInfo>();

                //Необходимо отобрать те регистрационные записи, которые являются первыми у документа,
                //и те, которые не являются первыми.

                for (Int32 i = 0; i < pacs.Length; i++)
                {
                    if (pacs[i].Children != null && pacs[i].Children.Length != 0)
                    {
                        for (Int32 j = 0; j < pacs[i].Children[0].OIDs.Length; j++)
                        {
                            parentDocOIDs.Add(pacs[i].Children[0].OIDs[j]);
                            parentDocAuthorOIDs.Add(whoModified[pacs[i].ParentOID]);
                        }
                    }
                }

                var parentDocCategoryOIDs = manager.CategoriesManager.GetObjectsCategory(parentDocOIDs.ToArray());
                // Each parent document's full list of record OIDs is read to find where the
                // changed record sits; a document with no records throws NullRegRecMustBe.
                var regRecordOIDs = manager.GetProperties(parentDocOIDs.ToArray(), [Document.Attributes.RegistrationRecords.Tag]);

                for (Int32 i = 0; i < regRecordOIDs.Length; i++)
                {
                    if (regRecordOIDs[i] != null && regRecordOIDs[i][0].PropertyTag.Type != NullPropertyType && regRecordOIDs[i][0].Value.GetMVoidVal().Length > 0)
                    {
                        OID[] docRegRecOIDs = regRecordOIDs[i][0].Value.GetMVoidVal();

                        // Only the first record in the document's list that is in this batch with
                        // a changed number counts. At index 0 it goes to regRegOIDs; at a later
                        // position it is mapped to the document in parentRegDocOIDsDict, for
                        // number formatting only. A record whose date alone changed is selected by
                        // neither.
                        for (Int32 j = 0; j < docRegRecOIDs.Length; j++)
                            if (whoModified.ContainsKey(docRegRecOIDs[j]) && (regRecOIDsToModify[docRegRecOIDs[j]] & RegistrationInfoFields.Number) != 0)
                            {
                                //Или первый или последний RegRecord.
                                if (j == 0)
                                {
                                    regRegOIDs.Add(docRegRecOIDs[j]);
                                    break;
                                }

                                parentRegDocOIDsDict[docRegRecOIDs[j]] = parentDocOIDs[i];
                                break;
                            }
                    }
                    else
                        throw new Exception(String.Format(Resources.NullRegRecMustBe, OIDHelper.ToString(parentDocOIDs[i])));
                }

                // Number, date and department of each first record are read by position 0, 1 and
                // 2, in this tag order.
                var records = manager.GetProperties(
                    regRegOIDs.ToArray(),
                    [RegistrationRecord.Attributes.RegNumber.Tag, RegistrationRecord.Attributes.RegDate.Tag, RegistrationRecord.Attributes.RegDepartment.Tag]);

                for (Int32 i = 0; i < records.Length; i++)
                {
                    var ri = new RegistrationRecordInfo();

                    ri.OID = regRegOIDs[i];

                    if (records[i][0].PropertyTag.Type != NullPropertyType)
                        ri.Number = records[i][0].Value.GetstrVal();

                    // DateTime.FromFileTime already returns local time, so ToLocalTime leaves the
                    // value unchanged.
                    if (records[i][1].PropertyTag.Type != NullPropertyType)
                        ri.Date = DateTime.FromFileTime(records[i][1].Value.GettVal()).ToLocalTime();

                    OID whoModifiedOID = Objects.UnspecifiedObjectOID;

                    // A first record changed by a user whose department differs from the record's,
                    // or whose record has no department, is only traced. newRegRecs then has fewer
                    // items than regRegOIDs, which turns off the copy to documents below for the
                    // whole batch.
                    if (!whoModified.TryGetValue(regRegOIDs[i], out whoModifiedOID) ||
                        records[i][2].PropertyTag.Type == NullPropertyType || !OIDHelper.Equals(records[i][2].Value.GetoidVal(), DepartmentCache.GetUserDepartment(whoModifiedOID)))
                        TraceSources.Registration.Instance.TraceWarning(String.Format(
                            Resources.UserFromAnotheDepartmentChangeRegRec,
                            OIDHelper.ToString(whoModifiedOID),
                            OIDHelper.ToString(DepartmentCache.GetUserDepartment(whoModifiedOID)),
                            OIDHelper.ToString(records[i][2].Value.GetoidVal())));
                    else
                        newRegRecs.Add(ri);
                }

                //Еcли есть регистрационные записи, не являющиеся первыми у документа, то форматируем
                //у них номер.
                if (parentRegDocOIDsDict.Count != 0)
                {
                    // dataOfDocs[j] and parentDocCOIDsOfDataOfDocs[j] are matched to the j-th pair
                    // by position, so this relies on Sets.GetKeyArray, Sets.GetValueArray and the
                    // foreach giving the same order. The tags read are the record's number and
                    // department.
                    var dataOfDocs = manager.GetProperties(Sets.GetKeyArray(parentRegDocOIDsDict), [RegistrationRecord.Attributes.RegNumber.Tag, RegistrationRecord.Attributes.RegDepartment.Tag]);

                    var parentDocCOIDsOfDataOfDocs = manager.CategoriesManager.GetObjectsCategory(Sets.GetValueArray(parentRegDocOIDsDict));

                    Int32 j = 0;
                    foreach (var pair in parentRegDocOIDsDict)
                    {
                        OID whoModifiedOID = Objects.UnspecifiedObjectOID;
                        if (!whoModified.TryGetValue(pair.Key, out whoModifiedOID) ||
                            dataOfDocs[j][1].PropertyTag.Type == NullPropertyType || !OIDHelper.Equals(dataOfDocs[j][1].Value.GetoidVal(), DepartmentCache.GetUserDepartment(whoModifiedOID)))
                        {
                            TraceSources.Registration.Instance.TraceWarning(String.Format(
                                Resources.UserFromAnotheDepartmentChangeRegRec,
                                OIDHelper.ToString(whoModifiedOID),
                                OIDHelper.ToString(DepartmentCache.GetUserDepartment(whoModifiedOID)),
                                OIDHelper.ToString(dataOfDocs[j][1].Value.GetoidVal())));
                            // j is advanced on every path, skipped or not, to keep the positional
                            // match with dataOfDocs.
                            j++;
                            continue;
                        }

                        // A non-first record in the editor's department gets its current number
                        // reformatted with the numerator for the document's category, using the
                        // editor as the user.
                        if (dataOfDocs[j][0].PropertyTag.Type != NullPropertyType)
                        {
                            String formattedNumber = null;

                            if (TryFormat(whoModified[pair.Key], pair.Value, parentDocCOIDsOfDataOfDocs[j], dataOfDocs[j][0].Value.GetstrVal(), out formattedNumber))
                                _AddProp(oidsToModify, pair.Key, OP.Create(formattedNumber, RegistrationRecord.Attributes.RegNumber.Tag));

                        }

                        j++;
                    }
                }

                // Numbers and dates are copied to documents only if every selected first record
                // passed the department check.
                if (regRegOIDs.Count != 0 && newRegRecs.Count == regRegOIDs.Count)
                {
                    //Еcли изменены первые регистрационные записи документов, то переносим
                    //номер и дату регистрации в документ.

                    for (Int32 i = 0; i < parentDocOIDs.Count; i++)
                    {
                        RegistrationInfoFields regInfo = RegistrationInfoFields.None;

                        // regRegOIDs[i], newRegRecs[i], parentDocOIDs[i], parentDocAuthorOIDs[i]
                        // and parentDocCategoryOIDs[i] are all taken at the same index here.
                        if (regRecOIDsToModify.TryGetValue(regRegOIDs[i], out regInfo))
                        {
                            var newInfos = new ObjectPropertyList();

                            // A changed number is reformatted with the author's department
                            // numerator. When TryFormat succeeds the formatted value is also
                            // written back to the record, and the document gets the number either
                            // way.
                            if ((regInfo & RegistrationInfoFields.Number) != 0)
                            {
                                if (!oidsToModify.ContainsKey(regRegOIDs[i]))
                                    oidsToModify[regRegOIDs[i]] = new ObjectPropertyList();

                                String formattedNumber = null;

                                if (TryFormat(parentDocAuthorOIDs[i], parentDocOIDs[i],
                                        parentDocCategoryOIDs[i], newRegRecs[i].Number, out formattedNumber))
                                {
                                    newRegRecs[i].Number = formattedNumber;
                                    oidsToModify[regRegOIDs[i]].Add(OP.Create(newRegRecs[i].Number, RegistrationRecord.Attributes.RegNumber.Tag));
                                }

                                newInfos.Add(OP.Create(newRegRecs[i].Number, Document.Attributes.RegNumber.Tag));
                            }

                            if ((regInfo & RegistrationInfoFields.Date) != 0)
                                newInfos.Add(OP.Create(newRegRecs[i].Date, Document.Attributes.RegDate.Tag));

                            // Assigning replaces any list already queued for the document.
                            if (newInfos.Count > 0)
                                oidsToModify[parentDocOIDs[i]] = newInfos;
                        }
                    }
                }

                // Every collected change, including the display names set earlier, is written
                // through the server session in one call.
                using (var pw = new PropertyWriter(this.ServerSession))
                    pw.SetProperties(oidsToModify);
            }
        }

        /// <summary>
        /// Turns document edits into old/new info pairs for UpdateRegistrationInfos. The current
        /// values are read, then the event's old values are swapped in, so prevRegInfos describes
        /// the state before the edit and nextRegInfos the state after it.
        /// </summary>
        private void _ProcessDocuments(
            SessionHolder session,
            OID userOID,
            List<OID> regDocOIDs,
            List<OID> regDocCategoryOIDs,
            List<RegistrationInfoFields> regFields,
            Dictionary<OID, DS.Events.ObjectModified> regEvents)
        {
            using (new ExecutionTimeTraceEx("Registration.Controller._ProcessDocuments"))
            {
                var regDocOIDsArray = regDocOIDs.ToArray();

                // Read after the edit, so these are the new values; regFields supplies the tag
                // selection, AllRegInfo for every queued document.
                RegistrationInfo[] prevRegInfos = GetDocumentRegistrationInfo(session, regDocOIDsArray, regFields.ToArray());

                RegistrationInfo[] nextRegInfos = new RegistrationInfo[prevRegInfos.Length];

                DateTime currentDateTime = session.Session.UTCTime.ToLocalTime();

                for (Int32 i = 0; i < regDocOIDs.Count; i++)
                {
                    var newInfo = new RegistrationInfo();
                    newInfo.OID = regDocOIDs[i];

                    // Each document is in regEvents, because _InternalOnRowsModified stores the
                    // event whenever it queues a document.
                    var evMod = regEvents[regDocOIDs[i]];

                    nextRegInfos[i] = newInfo;

                    Boolean numberWasFound = false;
                    Boolean dateWasFound = false;
                    for (int j = 0; j < evMod.OldAffectedPropertyValues.Length; j++)
                    {
                        // For example, with a number edited from "5" to "6", the read gives "6",
                        // which moves to newInfo, and the event's old value "5" goes into
                        // prevRegInfos.
                        if (PT.Equals(evMod.OldAffectedPropertyValues[j].PropertyTag, Document.Attributes.RegNumber.Tag))
                        {
                            newInfo.Number = prevRegInfos[i].Number;
                            prevRegInfos[i].Number = evMod.OldAffectedPropertyValues[j].Value.GetstrVal();
                            numberWasFound = true;
                        }

                        if (PT.Equals(evMod.OldAffectedPropertyValues[j].PropertyTag, Document.Attributes.RegDate.Tag))
                        {
                            newInfo.Date = prevRegInfos[i].Date;
                            prevRegInfos[i].Date = DateTime.FromFileTime(evMod.OldAffectedPropertyValues[j].Value.GettVal()).ToLocalTime();
                            dateWasFound = true;
                        }
                    }

                    // If the number didn't change but exists, the new info carries it and the
                    // previous info loses its Number flag, so UpdateRegistrationInfos finds no old
                    // number to match in the other records.
                    if (!numberWasFound && ((prevRegInfos[i].Fields & RegistrationInfoFields.Number) != 0))
                    {
                        nextRegInfos[i].Number = prevRegInfos[i].Number;
                        prevRegInfos[i].Fields &= ~RegistrationInfoFields.Number;
                    }

                    // With no date change and no existing date, the new info gets the current
                    // local time.
                    if (!dateWasFound && ((prevRegInfos[i].Fields & RegistrationInfoFields.Date) == 0))
                    {
                        nextRegInfos[i].Date = currentDateTime;
                        prevRegInfos[i].Fields &= ~RegistrationInfoFields.Date;
                    }
                }

                //Т.е. если номер регистрации был или нет до изменений, то он присвоится одному
                //из регистрационных полей, теоретически номер у этого документа может и не существовать,
                //и регистрационных записей об этом документе не быть, однако в коде мы этого 
                //не обрабатываем.

                UpdateRegistrationInfos(session, userOID, regDocCategoryOIDs.ToArray(), prevRegInfos, nextRegInfos, true);
            }
        }

        /// <summary>
        /// Builds a display name from each record's number, date and department display name and
        /// queues it under PropertyTags.DisplayName. A record missing any of the three gets none,
        /// and the same three tags are requested for every record.
        /// </summary>
        private void _ChangeInformationAboutDocument(SessionHolder session, IDictionary<OID, ObjectPropertyList> oidsToModify, OID[] regOIDs)
        {
            var propListArray = new TPropertyTag[regOIDs.Length][];

            for (Int32 i = 0; i < propListArray.Length; i++)
                propListArray[i] = [RegistrationRecord.Attributes.RegNumber.Tag, RegistrationRecord.Attributes.RegDate.Tag, RegistrationRecord.Attributes.RegDepartment.Tag];

            var properties = session.ObjectDataManager.GetProperties(regOIDs, propListArray);

            for (Int32 i = 0; i < properties.Length; i++)
            {
                var number = String.Empty;
                var date = DateTime.MinValue;
                var department = String.Empty;

                if (properties[i][0].PropertyTag.Type != NullPropertyType)
                    number = properties[i][0].Value.GetstrVal();

                if (properties[i][1].PropertyTag.Type != NullPropertyType)
                    date = DateTime.FromFileTime(properties[i][1].Value.GettVal());

                if (properties[i][2].PropertyTag.Type != NullPropertyType)
                    department = session.ObjectDataManager.GetObjectDisplayName(properties[i][2].Value.GetoidVal());

                if (number != String.Empty && department != String.Empty && !date.Equals(DateTime.MinValue))
                {
                    if (!oidsToModify.ContainsKey(regOIDs[i]))
                        oidsToModify[regOIDs[i]] = new ObjectPropertyList();

                    // date.ToString() uses the current culture's default format, and the string is
                    // built through Resources.RegRecordDisplayName.
                    oidsToModify[regOIDs[i]].Add(OP.Create(String.Format(Resources.RegRecordDisplayName, number, date.ToString(), department),
                        PropertyTags.DisplayName));
                }
            }
        }

        /// <summary>
        /// Property list for a record about to be created, with the OID it will be created under
        /// kept in ID.
        /// </summary>
        private class RegistrationRecordProperties : ObjectPropertyList
        {
            protected OID _ID;

            public OID ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            /// <summary>
            /// Состовление окончательного отображаемого имени
            /// </summary>
            public void ComposeDisplayName(ISession session)
            {
                DateTime date = DateTime.MinValue;
                String number = String.Empty;
                String department = String.Empty;

                DS.ObjectProperty tempProp = base.GetValue(PropertyTags.DisplayName);

                // An existing display name is kept. Otherwise one is composed from number, date
                // and department, as in _ChangeInformationAboutDocument, but only when all three
                // are present.
                if (tempProp.Value.Discriminator != NullPropertyType)
                    return;

                tempProp = base.GetValue(RegistrationRecord.Attributes.RegNumber.Tag);

                if (tempProp.Value.Discriminator != NullPropertyType)
                    number = tempProp.Value.GetstrVal();

                tempProp = base.GetValue(RegistrationRecord.Attributes.RegDate.Tag);

                if (tempProp.Value.Discriminator != NullPropertyType)
                    date = DateTime.FromFileTime(tempProp.Value.GettVal());

                tempProp = base.GetValue(RegistrationRecord.Attributes.RegDepartment.Tag);

                if (tempProp.Value.Discriminator != NullPropertyType)
                    department = session.ObjectDataManager.GetObjectDisplayName(tempProp.Value.GetoidVal());;

                if (number != String.Empty && department != String.Empty && !date.Equals(DateTime.MinValue))
                    base.Add(OP.Create(String.Format(Resources.RegRecordDisplayName, number, date.ToString(), department), PropertyTags.DisplayName));
            }
        }

        /// <summary>
        /// Applies paired infos: oldInfos[i] is document i's current registration, whose OID is the
        /// document, newInfos[i] the target and categoryOIDs[i] its category. New records are
        /// queued in regInfosByOID and property changes in oidsToModify, and both are written at
        /// the end in one transaction.
        /// </summary>
        private void UpdateRegistrationInfos(
            SessionHolder session,
            OID userOID,
            OID[] categoryOIDs,
            RegistrationInfo[] oldInfos,
            RegistrationInfo[] newInfos,
            Boolean needToUpdateNumbers)
        {
            using (var marker = session.EventManager.CreateEventsMarker(EventsFilter.ContextName))
            {
                var oidsToModify = new Dictionary<OID, ObjectPropertyList>(OIDHelper.EqualityComparer.Instance);

                var regInfosByOID = new Dictionary<OID, RegistrationRecordProperties>(OIDHelper.EqualityComparer.Instance);

                // One local time is taken for the whole call, so every defaulted date in it is the
                // same.
                DateTime currentDate = session.Session.UTCTime.ToLocalTime();

                for (Int32 i = 0; i < oldInfos.Length; i++)
                {
                    // Null new infos are placeholders from RegisterDocument and are skipped.
                    if (newInfos[i] == null)
                        continue;

                    // A missing new number takes the old one, so the formatting and writes below
                    // have a number whenever the document had one.
                    if (((oldInfos[i].Fields & RegistrationInfoFields.Number) != 0) &&
                        ((newInfos[i].Fields & RegistrationInfoFields.Number) == 0))
                        ((RegistrationRecordInfo)newInfos[i]).Number = ((RegistrationRecordInfo)oldInfos[i]).Number;

                    if ((newInfos[i].Fields & RegistrationInfoFields.Number) != 0)
                    {
                        String formattedNumber = null;

                        // The number is reformatted with the department's numerator for the
                        // category; on failure it stays as it is.
                        if (TryFormat(userOID, ((RegistrationRecordInfo)oldInfos[i]).OID, categoryOIDs[i], ((RegistrationRecordInfo)newInfos[i]).Number, out formattedNumber))
                            ((RegistrationRecordInfo)newInfos[i]).Number = formattedNumber;
                    }

                    // A document without records gets one only when a number is known. From then
                    // on needToUpdateNumbers is true for this and every later document in the
                    // call, because the parameter itself is changed.
                    if (oldInfos[i].RegistrationRecordInfo == null || oldInfos[i].RegistrationRecordInfo.Length == 0)
                    {
                        if ((newInfos[i].Fields & RegistrationInfoFields.Number) == 0)
                        {
                            TraceSources.Registration.Instance.TraceError(String.Format(Resources.REG_NUMBER_DOESNT_TAKE, OIDHelper.ToString(((RegistrationRecordInfo)oldInfos[i]).OID)));
                            continue;
                        }

                        _CreateRegistrationRecordOnDictionary(regInfosByOID, ((RegistrationRecordInfo)oldInfos[i]).OID, newInfos[i], currentDate, userOID);
                        needToUpdateNumbers = true;
                    }
                    else
                    {
                        //Если у этого документа была и есть регистрация, то произойдет обновление регистрационного номера.
                        if (needToUpdateNumbers)
                        {
                            // The first record takes the new number and date, and any later record
                            // that carried the document's old number takes the new number.
                            if (oldInfos[i].RegistrationRecordInfo != null && oldInfos[i].RegistrationRecordInfo.Length != 0)
                                _AddNumberAndTime(oidsToModify, oldInfos[i].RegistrationRecordInfo[0].OID,
                                    RegistrationRecord.Attributes.RegNumber.Tag,
                                    RegistrationRecord.Attributes.RegDate.Tag, newInfos[i]);

                            //Если присутствует требуемый номер регистрации, то регистрация изменяется на указанный номер.
                            if ((oldInfos[i].Fields & RegistrationInfoFields.Number) != 0)
                                _ChangeNumberInRegRecords(oidsToModify, oldInfos[i], ((RegistrationRecordInfo)newInfos[i]).Number);
                        }

                        Boolean exists = false;
                        for (Int32 j = 0; j < oldInfos[i].RegistrationRecordInfo.Length; j++)
                        {
                            if (OIDHelper.Equals(
                                    oldInfos[i].RegistrationRecordInfo[j].DepartmentOID,
                                    DepartmentCache.GetUserDepartment(userOID)))
                                exists = true;
                        }

                        //Создаем еще одну регистрационную запись, если для департамента данного пользователя нет
                        //регистрационных записей.
                        if (!exists)
                            _CreateRegistrationRecordOnDictionary(regInfosByOID, ((RegistrationRecordInfo)oldInfos[i]).OID, newInfos[i], currentDate, userOID);
                    }

                    // With updates on, the document receives the number and the date, the date
                    // defaulting to now. Registrator and department are set on the document only
                    // when it had none and the new info supplies one.
                    if (needToUpdateNumbers)
                    {
                        ((RegistrationRecordInfo)newInfos[i]).Date =
                            ((newInfos[i].Fields & RegistrationInfoFields.Date) == 0) ? currentDate : ((RegistrationRecordInfo)newInfos[i]).Date;

                        _AddNumberAndTime(oidsToModify, ((RegistrationRecordInfo)oldInfos[i]).OID, Document.Attributes.RegNumber.Tag,
                            Document.Attributes.RegDate.Tag, newInfos[i]);

                        if ((oldInfos[i].Fields & RegistrationInfoFields.Registrator) == 0 &&
                            (newInfos[i].Fields & RegistrationInfoFields.Registrator) != 0)
                            _AddProp(oidsToModify, ((RegistrationRecordInfo)oldInfos[i]).OID, OP.Create(
                                (((newInfos[i].Fields & RegistrationInfoFields.Registrator) == 0) ? userOID : ((RegistrationRecordInfo)newInfos[i]).RegistratorOID),
                                Document.Attributes.Registrator.Tag));

                        if ((oldInfos[i].Fields & RegistrationInfoFields.RegistrationDepartment) == 0 &&
                            (newInfos[i].Fields & RegistrationInfoFields.RegistrationDepartment) != 0)
                            _AddProp(oidsToModify, ((RegistrationRecordInfo)oldInfos[i]).OID, OP.Create(
                                (((newInfos[i].Fields & RegistrationInfoFields.RegistrationDepartment) == 0) ? DepartmentCache.GetUserDepartment(userOID) : ((RegistrationRecordInfo)newInfos[i]).DepartmentOID),
                                Document.Attributes.RegDepartment.Tag));
                    }
                }

                // CreateObjectsAndSetProperties writes the queued property changes; the new
                // records are then created and linked to their documents.
                using (var parentTransaction = session.TransactionManager.BeginTransactionIfNotExist())
                {
                    using (var pw = new PropertyWriter(session))
                        pw.CreateObjectsAndSetProperties(oidsToModify);

                    _CreateRegistrationRecords(session.Session, regInfosByOID);

                    var regRecOIDs = new List<OID>();

                    // Display names are recomputed for each document's first record as it was
                    // before this call; records created here got theirs in ComposeDisplayName.
                    for (int i = 0; i < oldInfos.Length; i++)
                        if (oldInfos[i].RegistrationRecordInfo != null && oldInfos[i].RegistrationRecordInfo.Length != 0)
                            if (oldInfos[i].RegistrationRecordInfo[0] != null)
                                regRecOIDs.Add(oldInfos[i].RegistrationRecordInfo[0].OID);

                    // When no document had a record before this call, display names are not
                    // recomputed; the method commits and returns.
                    if (regRecOIDs.Count == 0)
                    {
                        if (parentTransaction != null)
                            parentTransaction.Commit();
                        return;
                    }

                    // oidsToModify still holds the first pass, so SetProperties writes those
                    // values again together with the new display names.
                    _ChangeInformationAboutDocument(session, oidsToModify, regRecOIDs.ToArray());

                    using (var pw = new PropertyWriter(session))
                        pw.SetProperties(oidsToModify);

                    if (parentTransaction != null)
                        parentTransaction.Commit();
                }
            }
        }

        /// <summary>
        /// Создание объектов RegistrationRecord, ссылающихся на документы, для которых в основном в этом департаменте
        /// регистрационной записи не было.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="oidsToCreate"></param>
        private void _CreateRegistrationRecords(ISession session, IDictionary<OID, RegistrationRecordProperties> oidsToCreate)
        {
            // Each record is created in EntryStorage's Entries container with its prepared OID and
            // then added to its document's RegistrationRecords. oidsToCreate is keyed by document,
            // so each document has one record and parentOIDsMap and propTagArray both have N
            // entries. Creation failures are traced, not thrown, and linking still runs for every
            // record.
            using (new ExecutionTimeTraceEx("Registration.Controller._CreateRegistrationRecords"))
            {
                if (oidsToCreate.Count != 0)
                {
                    Int32 N = oidsToCreate.Count;
                    var tags = new TPropertyTag[N];
                    var parentOIDs = new OID[N];
                    var newOIDs = new OID[N];
                    var propertiesArray = new ObjectProperty[N][];
                    var propTagArray = new TPropertyTag[N][];
                    var parentListProps = new Dictionary<OID, List<OID>>(OIDHelper.EqualityComparer.Instance);

                    Int32 i = 0;
                    foreach (var pair in oidsToCreate)
                    {
                        // The display name is composed before ToArray below, so it is part of the
                        // properties the object is created with.
                        pair.Value.ComposeDisplayName(session);

                        tags[i] = EntryStorage.Attributes.Entries.Tag;
                        propTagArray[i] = [Document.Attributes.RegistrationRecords.Tag];
                        parentOIDs[i] = EntryStorage.OID;

                        OID newObjectOID = pair.Value.ID;

                        // pair.Value.ID is already set by _CreateRegistrationRecordOnDictionary; a
                        // new OID is made only if it is still empty or unspecified.
                        if (OIDHelper.IsEmptyOrUnspecified(newObjectOID))
                            newObjectOID = OIDHelper.NewOID(0);

                        newOIDs[i] = newObjectOID;
                        propertiesArray[i] = pair.Value.ToArray();

                        List<OID> li = null;
                        if (!parentListProps.TryGetValue(pair.Key, out li))
                            li = parentListProps[pair.Key] = new List<OID>();

                        li.Add(newObjectOID);

                        i++;
                    }

                    Boolean[] res = session.ObjectDataManager.CreateObjectsWithOID(parentOIDs, tags, newOIDs, propertiesArray);

                    for (int j = 0; j < res.Length; j++)
                        if (!res[j])
                            TraceSources.Registration.Instance.TraceError(String.Format(Resources.ObjectHasntCreate, OIDHelper.ToString(newOIDs[j]), OIDHelper.ToString(parentOIDs)));

                    var parentOIDsMap = new List<OID>();
                    var childOIDsMap = new List<OID[][]>();
                    foreach (var pair in parentListProps)
                    {
                        parentOIDsMap.Add(pair.Key);
                        // Each document's entry is a jagged array with one row, matching the
                        // single tag in propTagArray for that document.
                        childOIDsMap.Add([pair.Value.ToArray()]);
                    }

                    session.ObjectDataManager.AddChildren(parentOIDsMap.ToArray(), propTagArray, childOIDsMap.ToArray());
                }
            }
        }

        /// <summary>
        /// Record properties from the new info, with defaults for absent values: the current date,
        /// the user's department and the user as registrator. The number is always included, and
        /// the category is set to RegistrationRecord.
        /// </summary>
        private ObjectPropertyList _GetRegistrationRecordProps(RegistrationInfo newInfos, DateTime currentDate, OID userOID)
        {
            var ret = new ObjectPropertyList();

            ret.Add(
                OP.Create(((RegistrationRecordInfo)newInfos).Number, RegistrationRecord.Attributes.RegNumber.Tag),
                OP.Create(((newInfos.Fields & RegistrationInfoFields.Date) == 0) ? currentDate : ((RegistrationRecordInfo)newInfos).Date, RegistrationRecord.Attributes.RegDate.Tag),
                OP.Create(((newInfos.Fields & RegistrationInfoFields.RegistrationDepartment) == 0) ? DepartmentCache.GetUserDepartment(userOID) : ((RegistrationRecordInfo)newInfos).DepartmentOID,
                            RegistrationRecord.Attributes.RegDepartment.Tag),
                OP.Create(((newInfos.Fields & RegistrationInfoFields.Registrator) == 0) ? userOID : ((RegistrationRecordInfo)newInfos).RegistratorOID,
                            RegistrationRecord.Attributes.Registrator.Tag),
                OP.Create(RegistrationRecord.Category.OID, PropertyTags.ObjectCategoryOID));

            return ret;
        }

        /// <summary>
        /// Queues one record per document, keyed by docOID, so a later call for the same document
        /// replaces the earlier one. A record OID supplied in newInfos.RegistrationRecordInfo[0] is
        /// reused, and more than one supplied record throws ApplicationException.
        /// </summary>
        private void _CreateRegistrationRecordOnDictionary(IDictionary<OID, RegistrationRecordProperties> oidsToCreate, OID docOID, RegistrationInfo newInfos, DateTime currentDate, OID userOID)
        {
            ObjectPropertyList props = _GetRegistrationRecordProps(newInfos, currentDate, userOID);

            // LinkedDocument points the record back at its document; the document-to-record link
            // is added later by _CreateRegistrationRecords.
            props.Add(OP.Create(docOID, RegistrationRecord.Attributes.LinkedDocument.Tag));

            var propsR = new RegistrationRecordProperties();

            if (newInfos.RegistrationRecordInfo != null && newInfos.RegistrationRecordInfo.Length > 0)
            {
                if (newInfos.RegistrationRecordInfo.Length > 1)
                {
                    throw new ApplicationException("Unexpected new registration information: newInfos.RegistrationRecordInfo.Length=" + newInfos.RegistrationRecordInfo.Length.ToString());
                }
                propsR.ID = newInfos.RegistrationRecordInfo[0].OID;
            }

            if (OIDHelper.IsEmptyOrUnspecified(propsR.ID))
                propsR.ID = OIDHelper.NewOID(0);

            propsR.Add(props.ToArray());

            oidsToCreate[docOID] = propsR;
        }

        /// <summary>
        /// already[i] is true when any record of regInfos[i] has the given department, and null or
        /// empty record lists give false. For example, records from departments A and B checked
        /// against B give true.
        /// </summary>
        private Boolean[] _CheckRegistrationInDepartment(OID department, RegistrationInfo[] regInfos)
        {
            var already = new Boolean[regInfos.Length];

            for (Int32 i = 0; i < regInfos.Length; i++)
            {
                already[i] = false;

                if (regInfos[i].RegistrationRecordInfo != null && regInfos[i].RegistrationRecordInfo.Length != 0)
                    for (Int32 j = 0; j < regInfos[i].RegistrationRecordInfo.Length; j++)
                        if (OIDHelper.Equals(regInfos[i].RegistrationRecordInfo[j].DepartmentOID, department))
                        {
                            already[i] = true;
                            break;
                        }
            }

            return already;
        }

        /// <summary>
        /// Formats an integer registration number with the numerator for the user's department and
        /// the category. It returns false, with formattedNumber null, when the department lookup
        /// throws, no numerator exists or number is not an integer; "42" parses, "A-42" does not.
        /// </summary>
        internal Boolean TryFormat(OID currentUserOID, OID documentOID, OID categoryOID, String number, out String formattedNumber)
        {
            OID? numerator = null;
            formattedNumber = null;
            OID department;
            try
            {
                department = DepartmentCache.GetUserDepartment(currentUserOID);
            }
            catch
            {
                TraceSources.Registration.Instance.TraceError(Resources.CannotFindDepartmentForUser);
                return false;
            }

            numerator = GetNumeratorOID(department, categoryOID);

            if (numerator == null)
                return false;

            Int32 intNumber = 0;

            if (!Int32.TryParse(number, out intNumber))
                return false;

            // The numerator's Script property decides the path: if it comes back under the Script
            // tag, the server-side script runs with the named context values and its
            // INumeratorFormatted result is used. Otherwise the Formatter formats the number, and
            // any exception it throws gives false.
            var p = _SSH.ObjectDataManager.GetProperties(numerator.Value, [ObjectWithScript.Attributes.Script.Tag])[0];

            if (PT.Equals(p.PropertyTag, ObjectWithScript.Attributes.Script.Tag))
            {
                OID scriptOID = p.Value.GetoidVal();

                ScriptContext ctx = new ScriptContext();

                // Context keys are the names the script reads; the session is the controller's
                // server session, not a caller's.
                ctx["ISession"] = _SSH.Session;
                ctx["NumeratorOID"] = numerator;
                ctx["DocumentOID"] = documentOID;
                ctx["IntNumber"] = intNumber;
                ctx["RegistratorOID"] = currentUserOID;

                using (NumeratorFormatted nf = new NumeratorFormatted())
                {
                    ctx["INumeratorFormatted"] = nf;
                    _SSH.Session.ScriptingManager.ServerSide.Execute(scriptOID, ctx);
                    formattedNumber = nf.FormattedNumber;
                }

                // True is returned once the script has run, whatever nf.FormattedNumber then
                // holds.
                return true;
            }
            else
                try
                {
                    formattedNumber = _Formatter.Format(numerator, documentOID, intNumber);
                    return true;
                }
                catch
                {
                    return false;
                }
        }

        /// <summary>
        /// Records after the first whose number equals the document's old number get the new
        /// number; the caller updates the first record separately. For example, with document
        /// number "15" and records "15", "15" and "7", only the second is changed here.
        /// </summary>
        private void _ChangeNumberInRegRecords(IDictionary<OID, ObjectPropertyList> oidsToModify, RegistrationInfo info, String number)
        {
            if (info.RegistrationRecordInfo == null || info.RegistrationRecordInfo.Length <= 1)
                return;

            for (Int32 i = 1; i < info.RegistrationRecordInfo.Length; i++)
            {
                if (info.RegistrationRecordInfo[i].Number == ((RegistrationRecordInfo)info).Number)
                    _AddProp(oidsToModify, info.RegistrationRecordInfo[i].OID, OP.Create(number, RegistrationRecord.Attributes.RegNumber.Tag));
            }
        }

        /// <summary>
        /// Imports the embedded category schema XML through CategoryDeployer, with the Schema
        /// resource set for localisation, passing true to Import.
        /// </summary>
        public static void DeployCategorySchema(SessionHolder serverSessionHolder)
        {
            TraceSources.Registration.Instance.TraceInformation(Resources.DeployCategorySchema_Start);
            using (StreamEx str = new StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.CategorySchema.xml")))
            using (ResourceManager res = new ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Schema", System.Reflection.Assembly.GetExecutingAssembly()))
                serverSessionHolder.CategoryDeployer.Import(str, res, true);

            TraceSources.Registration.Instance.TraceInformation(Resources.DeployCategorySchema_Finish);
        }

        /// <summary>
        /// Imports two embedded XML files in order, the object schema and then the registration
        /// container view, each with its own resource set.
        /// </summary>
        public static void DeployObjectSchema(SessionHolder serverSessionHolder)
        {
            TraceSources.Registration.Instance.TraceInformation(Resources.DeployObjectSchema_Start);
            using (StreamEx str = new StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.ObjectSchema.xml")))
            using (ResourceManager res = new ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Schema", System.Reflection.Assembly.GetExecutingAssembly()))
                serverSessionHolder.XmlObjectDeployer.LocalizableImport(str, res);

            using (StreamEx str = new StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Object.Registration.ContainerView.xml")))
            using (ResourceManager res = new ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Object.Registration.ContainerView", System.Reflection.Assembly.GetExecutingAssembly()))
                serverSessionHolder.XmlObjectDeployer.LocalizableImport(str, res);

            TraceSources.Registration.Instance.TraceInformation(Resources.DeployObjectSchema_Finish);
        }

        /// <summary>
        /// Вспомогательный метод для добавления всех атрибутов могущих быть полезными нам в процессе регистрации
        /// </summary>
        /// <param name="oidsToProps"></param>
        /// <param name="oid"></param>
        /// <param name="props"></param>
        private void _AddProp(IDictionary<OID, ObjectPropertyList> oidsToProps, OID oid, params ObjectProperty[] props)
        {
            // Properties accumulate: repeated calls for the same oid append, with no check for
            // duplicate tags.
            ObjectPropertyList li = null;
            if (!oidsToProps.TryGetValue(oid, out li))
                li = oidsToProps[oid] = new ObjectPropertyList();

            li.AddRange(props);
        }
        #endregion

        /// <summary>
        /// Возвращает массив свойств регистрации, соответствующих запрашиваемым объектам.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="docOIDs"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        internal RegistrationInfo[] GetDocumentRegistrationInfo(SessionHolder session, OID[] docOIDs, RegistrationInfoFields[] fields)
        {
            // fields must run parallel to docOIDs. Each entry selects which document tags are
            // read, and an entry with no usable flag throws ArgumentException.
            using (new ExecutionTimeTraceEx("Registration.Controller.GetDocumentRegistrationInfo"))
            {
                var propsToGet = new List<TPropertyTag[]>();

                for (Int32 i = 0; i < fields.Length; i++)
                {
                    if (fields[i] == RegistrationInfoFields.None)
                        throw new ArgumentException("fields[" + i + "]");

                    var builder = new List<TPropertyTag>();

                    if ((fields[i] & RegistrationInfoFields.Number) != 0)
                        builder.Add(Document.Attributes.RegNumber.Tag);

                    if ((fields[i] & RegistrationInfoFields.Date) != 0)
                        builder.Add(Document.Attributes.RegDate.Tag);

                    if ((fields[i] & RegistrationInfoFields.RegistrationDepartment) != 0)
                        builder.Add(Document.Attributes.RegDepartment.Tag);

                    if ((fields[i] & RegistrationInfoFields.Registrator) != 0)
                        builder.Add(Document.Attributes.Registrator.Tag);

                    if ((fields[i] & RegistrationInfoFields.RegRecord) != 0)
                        builder.Add(Document.Attributes.RegistrationRecords.Tag);

                    if (builder.Count != 0)
                        propsToGet.Add(builder.ToArray());
                    else
                        throw new ArgumentException("fields[" + i + "]");
                }

                // One GetProperties call with a tag list per document; values are matched back by
                // tag, and those whose type is NullPropertyType are skipped.
                var properties = session.ObjectDataManager.GetProperties(docOIDs, propsToGet.ToArray());

                //Заполняем результирующую часть.
                var ress = new Dictionary<OID, RegistrationInfo>(OIDHelper.EqualityComparer.Instance);

                var recordsOIDs = new Dictionary<OID, OID>(OIDHelper.EqualityComparer.Instance);

                for (Int32 i = 0; i < properties.Length; i++)
                {
                    var ri = new RegistrationInfo();

                    ri.OID = docOIDs[i];

                    for (Int32 j = 0; j < properties[i].Length; j++)
                    {
                        if (properties[i][j].PropertyTag.Type != NullPropertyType)
                        {
                            if (PT.Equals(properties[i][j].PropertyTag, Document.Attributes.RegNumber.Tag))
                                ri.Number = properties[i][j].Value.GetstrVal();

                            if (PT.Equals(properties[i][j].PropertyTag, Document.Attributes.RegDate.Tag))
                                ri.Date = DateTime.FromFileTime(properties[i][j].Value.GettVal()).ToLocalTime();

                            if (PT.Equals(properties[i][j].PropertyTag, Document.Attributes.RegDepartment.Tag))
                                ri.DepartmentOID = properties[i][j].Value.GetoidVal();

                            if (PT.Equals(properties[i][j].PropertyTag, Document.Attributes.Registrator.Tag))
                                ri.RegistratorOID = properties[i][j].Value.GetoidVal();

                            if (PT.Equals(properties[i][j].PropertyTag, Document.Attributes.RegistrationRecords.Tag))
                                //Рег.записи.
                            {

                                // Every record OID is mapped to its document; if two documents
                                // list the same record, the later document owns it here.
                                for (Int32 k = 0; k < properties[i][j].Value.GetMVoidVal().Length; k++)
                                    recordsOIDs[properties[i][j].Value.GetMVoidVal()[k]] = docOIDs[i];

                                // Starts as an array of nulls sized to the record count; it is
                                // replaced with the filled records below, or stays empty when the
                                // list is empty.
                                ri.RegistrationRecordInfo = new RegistrationRecordInfo[properties[i][j].Value.GetMVoidVal().Length];
                            }
                        }
                    }

                    ress[docOIDs[i]] = ri;
                }

                if (recordsOIDs.Count != 0)
                {

                    // Record values are read by fixed position 0 to 3, matching the tag order. The
                    // order of each document's records follows Sets.GetKeyArray(recordsOIDs).
                    var recordsProps = Sets.GetKeyArray(recordsOIDs);
                    var recordsPropsValues = session.ObjectDataManager.GetProperties(recordsProps, [
                        RegistrationRecord.Attributes.RegNumber.Tag,
                        RegistrationRecord.Attributes.RegDate.Tag,
                        RegistrationRecord.Attributes.RegDepartment.Tag,
                        RegistrationRecord.Attributes.Registrator.Tag
                    ]);

                    var regRecInfos = new Dictionary<OID, List<RegistrationRecordInfo>>(OIDHelper.EqualityComparer.Instance);

                    for (Int32 i = 0; i < recordsPropsValues.Length; i++)
                    {
                        var docOID = recordsOIDs[recordsProps[i]];

                        var ri = new RegistrationRecordInfo();

                        ri.OID = recordsProps[i];

                        List<RegistrationRecordInfo> li = null;

                        if (!regRecInfos.TryGetValue(docOID, out li))
                            li = regRecInfos[docOID] = new List<RegistrationRecordInfo>();

                        li.Add(ri);

                        for (Int32 j = 0; j < recordsPropsValues[i].Length; j++)
                        {
                            if (recordsPropsValues[i][0].PropertyTag.Type != NullPropertyType)
                                ri.Number = recordsPropsValues[i][0].Value.GetstrVal();

                            if (recordsPropsValues[i][1].PropertyTag.Type != NullPropertyType)
                                ri.Date = DateTime.FromFileTime(recordsPropsValues[i][1].Value.GettVal()).ToLocalTime();

                            if (recordsPropsValues[i][2].PropertyTag.Type != NullPropertyType)
                                ri.DepartmentOID = recordsPropsValues[i][2].Value.GetoidVal();

                            if (recordsPropsValues[i][3].PropertyTag.Type != NullPropertyType)
                                ri.RegistratorOID = recordsPropsValues[i][3].Value.GetoidVal();
                        }
                    }

                    foreach (var pair in regRecInfos)
                    {
                        var td = ress[pair.Key];
                        td.RegistrationRecordInfo = pair.Value.ToArray();
                    }
                }

                // Results follow the docOIDs order; a repeated document OID gets the same
                // RegistrationInfo instance in each of its slots.
                var res = new RegistrationInfo[docOIDs.Length];

                for (Int32 i = 0; i < docOIDs.Length; i++)
                    ress.TryGetValue(docOIDs[i], out res[i]);

                return res;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// After disposal, ServerSession and DepartmentCache return null; the Formatter,
        /// EventsFilter and numerator cache are left as they are.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
                lock (this)
                {
                    _SSH = null;
                    _DepartmentCache = null;
                }
        }

        #endregion

        /// <summary>
        /// The _SSH parameter hides the field of the same name. Finds documents of the category in
        /// any Documents container that have a record of the acting user's department with exactly
        /// regNumber and a date in regDate's calendar year.
        /// </summary>
        internal OID[] GetRegisteredDocuments(SessionHolder _SSH, OID categoryOID, String regNumber, DateTime regDate)
        {

            OID departmentOID = DepartmentCache.GetUserDepartment(_SSH.ActAsUserOID);

            // The year's upper bound is 23:59:59 on December 31 plus 9999999 ticks, which is the
            // last 100-nanosecond tick of the year, so the whole final second is included.
            return _SSH.ObjectDataManager.GetObjectsInContainers(
                [Folder.Attributes.Documents.Tag],
                new TableRestrictionHelper(
                    TURN.Transaction_ReadOnly,
                    new IRestrictionHelper[]
                    {
                        new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, categoryOID, TDS.relopEQ.ConstVal),
                        new SubRestrictionHelper(
                            Document.Attributes.RegistrationRecords.Tag,
                            new TableRestrictionHelper(
                                TURN.Transaction_ReadOnly,
                                new IRestrictionHelper[]
                                {
                                    new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDepartment.Tag, departmentOID, TDS.relopEQ.ConstVal),

                                    new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegNumber.Tag, regNumber, TDS.relopEQ.ConstVal),

                                    new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDate.Tag, new DateTime(regDate.Year,1,1),
                                                                 TRelOp.GE),

                                    new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDate.Tag,
                                                                 new DateTime(regDate.Year, 12, 31, 23, 59, 59).AddTicks(9999999), TRelOp.LE)
                                }).GetTableRestriction())
                    }).GetTableRestriction(),
                default(DS.SortOrderSet));
        }

        /// <summary>
        /// Same search, limited to folderOID's Documents, but the department comes from the acting
        /// user's Department property instead of DepartmentCache. An empty array is returned when
        /// that property doesn't come back under its tag.
        /// </summary>
        internal OID[] CheckRegNumberInSpecifiedFolder(SessionHolder _SSH, OID categoryOID, String regNumber, DateTime regDate, OID folderOID)
        {
            var dp = _SSH.ObjectDataManager.GetProperties(_SSH.ActAsUserOID, [BusinessLogic.Schema.Department.Attributes.Department.Tag]);

            if (dp == null || !PT.Equals(dp[0].PropertyTag, BusinessLogic.Schema.Department.Attributes.Department.Tag))
                return new DS.OID[0];

            OID departmentOID = dp[0].Value.GetoidVal();

            return _SSH.ObjectDataManager.GetChildren(
                [folderOID], [Folder.Attributes.Documents.Tag],
                new TableRestrictionHelper(
                    TURN.Transaction_ReadOnly,
                    new IRestrictionHelper[]
                    {
                        new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, categoryOID, TDS.relopEQ.ConstVal),
                        new SubRestrictionHelper(
                            Document.Attributes.RegistrationRecords.Tag,
                            new TableRestrictionHelper(
                                TURN.Transaction_ReadOnly,
                                new IRestrictionHelper[]
                                {
                                    new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDepartment.Tag, departmentOID, TDS.relopEQ.ConstVal),

                                    new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegNumber.Tag, regNumber, TDS.relopEQ.ConstVal),

                                    new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDate.Tag, new DateTime(regDate.Year,1,1),
                                                                 TRelOp.GE),

                                    new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDate.Tag,
                                                                 new DateTime(regDate.Year, 12, 31, 23, 59, 59).AddTicks(9999999), TRelOp.LE)
                                }).GetTableRestriction())
                    }).GetTableRestriction(), true, true);
        }
    }
}
