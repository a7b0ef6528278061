/*
 * Tracks digital-signature check results for one session, keyed by signature OID. Checks run on a
 * background queue and their results go into a cache, which also supplies status image names and
 * descriptions. AddSignaturesOIDsToCheking and ReCheckingDigitalSignature put fresh entries into
 * the cache and then call _RequestToCheck. That method enqueues a job which calls the server
 * provider's Check, writes Valid or Invalid into the cached entries and raises
 * SignatureOIDsChecked with them. The cache dictionary is the state shared between callers and
 * that job. GetOrCreateSignatureVerifier keeps one instance per session objects manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.DigitalSignature;
using JalmeZo.Web.Modules.SessionObjects;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;


namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature.Verify
{
    public class SignatureVerifier : IDisposable
    {
        /// <summary>
        /// SessionObjectsManager ключ для SignatureVerifier 
        /// </summary>
        public const string SignatureVerifierKey = "SignatureVerifier";

        /// <summary>
        /// JalmeZo ObjectModel.Data Session.
        /// </summary>
        private IJalmeZoSession _JalmeZoSession;

        /// <summary>
        /// Серверный провайдер для проверки ЭЦП.
        /// </summary>
        private InterfaceHolder<ISignatureVerifier> _SignatureVerifier;

        /// <summary>
        /// Обработка запросов на проверку.
        /// </summary>
        private ThreadPoolQueueWorker _ThreadPoolQueueWorker = new ThreadPoolQueueWorker();

        /// <summary>
        /// Кэш для результатов проверки ЭЦП.
        /// </summary>
        private readonly Dictionary<DS.OID, SignatureVerifierInfo> _SignatureVerifierCache =
            new Dictionary<DS.OID, SignatureVerifierInfo>(OID.EqualityComparer.Instance);


        /// <summary>
        /// Генератор провайдеров для проверки ЭЦП.
        /// </summary>
        /// <param name="jalmeZoSession">JalmeZo ObjectModel.Data Session.</param>
        public SignatureVerifier(IJalmeZoSession jalmeZoSession)
        {
            _JalmeZoSession = jalmeZoSession;
            // The holder gets a display name, the interface's full type name and the session; the
            // provider itself is read only through its Interface property in
            // ServerSignatureVerifier.
            _SignatureVerifier = new InterfaceHolder<ISignatureVerifier>(
                "Digital signature",
                typeof(ISignatureVerifier).FullName);
            _SignatureVerifier.Session = jalmeZoSession;
        }



        /// <summary>
        /// Серверный провайдер для проверки ЭЦП.
        /// </summary>
        public ISignatureVerifier ServerSignatureVerifier
        {
            get
            {
                // A null holder is taken as disposed; Dispose passes this field by reference to
                // TryDisposeAndClear.
                if (_SignatureVerifier == null)
                {
                    throw new ObjectDisposedException("ISignatureVerifier");
                }
                return _SignatureVerifier.Interface;
            }
        }


        /// <summary>
        /// Добавить ЭЦП для проверки.
        /// </summary>
        /// <param name="documentOID">OID документа которому принадлежат ЭЦП.</param>
        /// <param name="signatureOIDs">Коллекция с ЭЦП которые необходимо проверить.</param>
        public void AddSignaturesOIDsToCheking(DS.OID documentOID, params DS.OID[] signatureOIDs)
        {
            // An empty or unspecified document OID, a null array or no signatures means nothing is
            // cached and nothing is queued.
            if (OID.IsEmptyOrUnspecified(documentOID) || 
                signatureOIDs == null || signatureOIDs.Length == 0)
            {
                return;
            }

            // Gathers only OIDs not yet cached, using the cache's own comparer. Example: called
            // with A, B, A while B is cached: the first A is added, B is skipped, the second A is
            // already cached, and the request is [A].
            HashSet<DS.OID> requestOIDs = new HashSet<DS.OID>(OID.EqualityComparer.Instance);

            foreach (DS.OID signatureOID in signatureOIDs)
            {
                if (!_SignatureVerifierCache.ContainsKey(signatureOID))
                {
                    // The entry goes into the cache before the job is queued, so later calls for
                    // the same OID don't queue it again and lookups find an entry at once.
                    _SignatureVerifierCache[signatureOID] = new SignatureVerifierInfo(signatureOID);
                    requestOIDs.Add(signatureOID);
                }
            }

            // When every OID was already cached, no request is sent.
            if (requestOIDs.Count > 0)
            {
                _RequestToCheck(documentOID, requestOIDs.ToArray());
            }
        }


        /// <summary>
        /// Событие отправляющее статус проверки ЭЦП.
        /// </summary>
        internal event EventHandler<SignatureVerifyEventArgs> SignatureOIDsChecked;


        /// <summary>
        /// Отправить запрос для проверки ЭЦП.
        /// </summary>
        /// <param name="documentOID">OID документа которому принадлежат ЭЦП.</param>
        /// <param name="signatureOIDs">Коллекция с ЭЦП которые необходимо проверить.</param>
        private void _RequestToCheck(DS.OID documentOID, DS.OID[] signatureOIDs)
        {
            if (signatureOIDs == null || signatureOIDs.Length == 0)
            {
                return;
            }

            // The check runs on the queue worker, so this method returns before the server
            // answers; results reach callers only through the cache and the SignatureOIDsChecked
            // event.
            _ThreadPoolQueueWorker.EnqueueAction(() =>
            {
                // Collects the entries this job changed, for the event.
                HashSet<SignatureVerifierInfo> signatureVerifierInfos = new HashSet<SignatureVerifierInfo>();

                try
                {
                    // status is read in parallel with signatureOIDs: status[i] is the result for
                    // signatureOIDs[i]. If status is shorter, the indexing throws and the catch
                    // below handles it.
                    bool[] status = ServerSignatureVerifier.Check(signatureOIDs);

                    for (int index = 0; index < signatureOIDs.Length; index++)
                    {
                        SignatureVerifierInfo signatureVerifierInfo;
                        // The entry is looked up when the job finishes, so if
                        // ReCheckingDigitalSignature has replaced it in the meantime, this job
                        // writes into the replacement; an OID missing from the cache is left out
                        // of the event.
                        if (_SignatureVerifierCache.TryGetValue(signatureOIDs[index], out signatureVerifierInfo))
                        {
                            signatureVerifierInfo.State = status[index]
                                ? SignatureState.Valid
                                : SignatureState.Invalid;
                            signatureVerifierInfos.Add(signatureVerifierInfo);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Any failure, whether from the provider or while applying results, marks
                    // every cached OID of this request Invalid and stores the exception message,
                    // which Description then returns instead of the state text. Entries already
                    // set Valid in the try block are overwritten, and the HashSet keeps them from
                    // appearing twice in the event.
                    for (int index = 0; index < signatureOIDs.Length; index++)
                    {
                        SignatureVerifierInfo signatureVerifierInfo;
                        if (_SignatureVerifierCache.TryGetValue(signatureOIDs[index], out signatureVerifierInfo))
                        {
                            signatureVerifierInfo.State = SignatureState.Invalid;
                            signatureVerifierInfo.Description = ex.Message;
                            signatureVerifierInfos.Add(signatureVerifierInfo);
                        }
                    }
                }

                try
                {
                    // Fires once per job with the collected entries, which may be an empty array.
                    // Any exception thrown by a handler is swallowed, so it does not escape the
                    // worker action.
                    if (SignatureOIDsChecked != null)
                    {
                        SignatureOIDsChecked(this, new SignatureVerifyEventArgs()
                        {
                            DocumentOID = documentOID,
                            SignatureInfos = signatureVerifierInfos.ToArray()
                        });
                    }
                }
                catch (Exception) { }


            }, "SignatureVerifier._RequestToCheck");
        }


        /// <summary>
        /// Имя файла с ожидаемым результатом проверки ЭЦП. Если результата нет то на сервер будет отправлен запрос
        /// на проверку ЭЦП(Будет файл по умолчанию) и возвращено его имя файла.
        /// </summary>
        /// <param name="documentOID">OID документа которому принадлежат ЭЦП.</param>
        /// <param name="signatureOID">ЭЦП которой нужно проверить.</param>
        /// <returns>Имя файла.</returns>
        public string GetSignatureStateImageFileName(DS.OID documentOID, DS.OID signatureOID)
        {
            // An OID seen for the first time is queued, and the image for its fresh entry is
            // returned rather than a result. If documentOID is empty or unspecified, nothing gets
            // cached and the fallback below is used.
            if (!_SignatureVerifierCache.ContainsKey(signatureOID))
            {
                AddSignaturesOIDsToCheking(documentOID, signatureOID);
            }

            SignatureVerifierInfo signatureVerifierInfo;
            if (_SignatureVerifierCache.TryGetValue(signatureOID, out signatureVerifierInfo) && signatureVerifierInfo != null)
            {
                return signatureVerifierInfo.ImegeState;
            }
            return "Unknown.png";
        }


        /// <summary>
        /// Описание ЭЦП.
        /// </summary>
        /// <param name="signatureOID">ЭЦП которой нужно проверить.</param>
        /// <returns>Описание.</returns>
        public string GetSignatureDescription(DS.OID signatureOID)
        {
            // Queues no check; an OID that was never added yields the not-checked resource text.
            SignatureVerifierInfo signatureVerifierInfo;
            if (_SignatureVerifierCache.TryGetValue(signatureOID, out signatureVerifierInfo) && signatureVerifierInfo != null)
            {
                return signatureVerifierInfo.Description;
            }
            return Resource.SignatureNotChecked;
        }

        public void Dispose()
        {
            // Releases the provider holder only; cache entries stay as they are.
            Disposable.TryDisposeAndClear(ref _SignatureVerifier);
        }
        #region Получение объекта.
        /// <summary>
        /// Получает объект из менеджера сессии если нету создает.
        /// </summary>
        /// <param name="jalmeZoSession">JalmeZo Session.</param>
        /// <param name="sessionObjectsManager">Менеджер сессии.</param>
        /// <returns>Объект.</returns>
        public static SignatureVerifier GetOrCreateSignatureVerifier(
            IJalmeZoSession jalmeZoSession, ISessionObjectsManager sessionObjectsManager)
        {
            // Returns null rather than throwing when either argument is missing.
            if (jalmeZoSession == null || sessionObjectsManager == null)
            {
                return null;
            }

            SignatureVerifier signatureVerifier = null;
            // Locking on the manager makes the lookup-and-add one step for callers that lock on
            // the same object, so concurrent requests get a single shared instance.
            lock (sessionObjectsManager)
            {
                // Because of the as cast, an object of another type under this key counts as
                // absent, and a new verifier is added under the key.
                signatureVerifier = sessionObjectsManager.GetSessionObject(SignatureVerifierKey) as SignatureVerifier;
                if (signatureVerifier == null)
                {
                    signatureVerifier = new SignatureVerifier(jalmeZoSession);
                    sessionObjectsManager.AddSessionObject(SignatureVerifierKey, signatureVerifier); // Dispose вызывается менеджером сессии.
                }
            }

            return signatureVerifier;
        }
        #endregion

        /// <summary>
        /// Проверяет закончилась ли проверка.
        /// </summary>
        /// <param name="signatureOIDs">Коллекция ЭЦП.</param>
        /// <returns>Закончилась ли проверка.</returns>
        public bool CheckingDigitalSignatureComplite(DS.OID[] signatureOIDs)
        {
            // A null array throws here, while an empty array returns true. Example: A Valid and B
            // CheckProcessing gives false at B; an OID missing from the cache also gives false.
            foreach (DS.OID signatureOID in signatureOIDs)
            {
                SignatureVerifierInfo signatureVerifierInfo;
                if (!_SignatureVerifierCache.TryGetValue(signatureOID, out signatureVerifierInfo) || signatureVerifierInfo == null)
                {
                    return false;
                }

                if (signatureVerifierInfo.State == SignatureState.CheckProcessing ||
                    signatureVerifierInfo.State == SignatureState.None)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Повторная проверка ЭЦП.
        /// </summary>
        /// <param name="documentOID">Идентификатор документа.</param>
        /// <param name="signatureOIDs">Идентификаторы ЭЦП.</param>
        public void ReCheckingDigitalSignature(DS.OID documentOID, params DS.OID[] signatureOIDs)
        {
            // Unlike AddSignaturesOIDsToCheking, this does not check documentOID. It replaces
            // entries whether or not they are cached and sends every given OID, duplicates
            // included.
            if (signatureOIDs == null || signatureOIDs.Length == 0)
            {
                return;
            }

            foreach (DS.OID signatureOID in signatureOIDs)
            {
                // The new entry drops any earlier state and description, so readers see a fresh
                // entry until the new job writes into it.
                _SignatureVerifierCache[signatureOID] = new SignatureVerifierInfo(signatureOID);
            }

            _RequestToCheck(documentOID, signatureOIDs);
        }

    }
}
