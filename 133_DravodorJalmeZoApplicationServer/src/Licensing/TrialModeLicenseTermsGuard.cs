/*
 * Enforces the terms of one loaded License for a running server. The constructor rejects licenses
 * that are expired, limited to older server builds, or combine trial mode with trial signatures.
 * It copies the license's info values, plus user-account limits, into LicenseValues and may write
 * an encrypted trial marker into the database. In trial mode, a serialized marker stored in the
 * SolutionDataStorage property moves from a virgin state to Started and then to Finished. That
 * state is re-evaluated at most once per 20 minutes when object creation is queried. ServerStarted
 * checks the license owner and expiry against the values ExpDate keeps in the database. The guard
 * owns the module and user controllers and an administrative session, and Dispose releases all
 * three.
 */
using System;
using String = System.String;
using System.Collections.Generic;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Time;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataSerialization;
using Dravodor.TemplateLibrary;
using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using System.Threading;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using System.Globalization;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.Licensing.Modules;

namespace Dravodor.JalmeZo.ApplicationServer.Licensing
{
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false, Feature = "renaming")]
    internal class TrialModeLicenseTermsGuard : IServerLicense, IDisposable
    {
        /// <summary>
        /// Child trace source named "Licensing.TrialModeLicenseTermsGuard"; its methods are
        /// conditional like those of the base licensing source.
        /// </summary>
        private sealed class TraceSource : Licensing.TraceSource
        {
            private TraceSource()
                : base("TrialModeLicenseTermsGuard")
            {
            }

            public static readonly TraceSource Instance = new TraceSource();
        }

        /// <summary>
        /// Minimum spacing between two trial re-evaluations; within it TrialExpired returns the
        /// cached _TrialExpired without reading the database.
        /// </summary>
        private static readonly TimeSpan _TrialityUpdatePeriod = TimeSpan.FromMinutes
                                                                 (
                                                                     20.0
                                                                 );

        private const string _MAX_USER_ACCOUNTS = "MaxUserAccounts";
        private const string _TRIAL_USER_ACCOUNTS = "TrialUserAccounts";
        private Guid _LicenseID;
        private string _LicenseType;
        private string _LicenseErrorMessage;
        private ISession _Session;
        /// <summary>
        /// Named license values read by TryGetValue; the constructor fills it from license.Info and
        /// adds the MaxUserAccounts and TrialUserAccounts entries.
        /// </summary>
        internal Dictionary<string, LicenseModule> LicenseValues;
        private const string EXPIRE_DATE = "ExpireDate";
        private const string _COMMERCIAL = "Commercial";
        private bool _Commercial;
        private const string _NOT_PROLONGABLE = "ExpireDateNotProlongable";
        private bool _ExpireDateNotProlongable;
        private ModulesLicenseController _ModulesLicenseController;
        private UsersLicenseController _UsersLicenseController;
        private bool _TrialSolutionSignatureAllowed;
        /// <summary>
        /// Process-wide DES key and IV, built lazily by TrialSecretKey and shared by all instances.
        /// </summary>
        private static DESCryptoServiceProvider _TrialSecretKey;

        /// <summary>
        /// The concrete subtype stored in SolutionDataStorage is the trial state; _UpdateTriality
        /// chooses its branch by type test.
        /// </summary>
        [Serializable]
        private abstract class TrialPeriodSolutionMarker
        {
            protected TrialPeriodSolutionMarker()
            {
            }
        }

        /// <summary>
        /// Written when trial signatures are allowed; it records the user OIDs present at signing,
        /// and Valid accepts only the same set in any order, so the trial starts only if the users
        /// have not changed.
        /// </summary>
        [Serializable]
        private class TrialPeriodVirgin : TrialPeriodSolutionMarker
        {
            public readonly DS.OID[] UserOIDs;

            public TrialPeriodVirgin(ISession session)
            {
                UserOIDs = session.AccessControlManager.UserManagment.Users;
            }

            public bool Valid(ISession session)
            {
                return OID.UnorderedEquals(session.AccessControlManager.UserManagment.Users, UserOIDs);
            }
        }

        /// <summary>
        /// Written for a database that was empty at startup; it lets the trial start with no user
        /// check.
        /// </summary>
        [Serializable]
        private class TrialPeriodVirginFmr : TrialPeriodSolutionMarker
        {
            public TrialPeriodVirginFmr()
            {
            }
        }

        /// <summary>
        /// StartTime stays fixed while CheckpointTime is advanced and stored again on each
        /// re-evaluation; the trial lasts while their difference is within the allowed days.
        /// </summary>
        [Serializable]
        private class TrialPeriodStarted : TrialPeriodSolutionMarker
        {
            public readonly DateTime StartTime;
            public DateTime CheckpointTime;

            public TrialPeriodStarted()
            {
                StartTime = CheckpointTime = UnhackableTimeSource.Time;
            }
        }

        /// <summary>
        /// Final state; once stored, every later re-evaluation keeps the trial expired and writes
        /// nothing.
        /// </summary>
        [Serializable]
        private class TrialPeriodFinished : TrialPeriodSolutionMarker
        {
            public readonly DateTime FinishTime;

            public TrialPeriodFinished()
            {
                FinishTime = UnhackableTimeSource.Time;
            }
        }

        /// <summary>
        /// MinValue means the license had no parsable ExpireDate, and ServerStarted and
        /// EnsureObjectCreationAllowed then skip their expiry checks.
        /// </summary>
        private DateTime _ExpireDate = DateTime.MinValue;
        /// <summary>
        /// MinValue makes the first _UpdateTriality call always pass the 20-minute gate.
        /// </summary>
        private DateTime _LastTrialityUpdateTime = DateTime.MinValue;

        public TrialModeLicenseTermsGuard
        (
            License license,
            ISessionFactory administrativeSessionFactory,
            bool databaseWasEmpty,
            IUserConnection userConnection
        )
        {
            // Construction from any other assembly is refused by throwing.
            if (Assembly.GetCallingAssembly().FullName != typeof(TrialModeLicenseTermsGuard).Assembly.FullName)
                throw new NullReferenceException();

            // Administrative session held for the guard's lifetime; trial storage and ExpDate use
            // it, and Dispose releases it last.
            _Session = administrativeSessionFactory.CreateInternalAdministrativeSession();

            // ************************ register modules ************************
            _ModulesLicenseController = new ModulesLicenseController(_Session);
            // ************************ register modules ************************

            _UsersLicenseController = new UsersLicenseController(userConnection, license);

            _LicenseType = license.Type;
            _LicenseErrorMessage = license.ErrorMessage;

            this._MaxTrialDays = license.MaxTrialDays;
            // MaxTrialDays of 0 means no trial mode: _UpdateTriality returns at once and
            // _TrialExpired keeps its default false, so object creation stays allowed.
            _InTrialMode = _MaxTrialDays != 0;
            _TrialSolutionSignatureAllowed = license.TrialSolutionSignatureAllowed;
            // Trial mode and trial signatures together are refused before anything is written.
            if (_InTrialMode && _TrialSolutionSignatureAllowed)
                throw new TermsViolatedException(Resource.InadmissibleLicenseCombination);

            string maxServerTimestampString;
            // MaxServerTimestamp is accepted as an integer Windows file time or as date text read
            // in the invariant culture as UTC and converted to file time; text that parses as
            // neither gives 0, which skips the check.
            license.TryGetInfoValue("MaxServerTimestamp", out maxServerTimestampString);
            if (!string.IsNullOrEmpty(maxServerTimestampString))
            {
                long maxServerTimestamp;
                if (!Int64.TryParse(maxServerTimestampString, out maxServerTimestamp))
                {
                    maxServerTimestamp = 0;
                    DateTime dateTime;
                    if (DateTime.TryParse
                    (
                        maxServerTimestampString,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.AssumeUniversal,
                        out dateTime
                    ))
                        maxServerTimestamp = dateTime.ToFileTimeUtc();
                }
                // A nonzero limit below the fixed constant stops construction, and the message
                // shows the limit in local time.
                if (maxServerTimestamp != 0 && maxServerTimestamp < 133549747050429118L)
                    throw new TermsViolatedException
                              (
                                String.Format
                                (
                                  Resource.ServerVersionIsNotAllowedByLicense,
                                  DateTime.FromFileTimeUtc(maxServerTimestamp).ToLocalTime()
                                )
                              );
            }

            string expireDateString;
            DateTime expireDate;
            if
            (
              license.TryGetInfoValue(EXPIRE_DATE, out expireDateString) &&
              DateTime.TryParse
              (
                expireDateString,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal,
                out expireDate
              )
            )
            {
                // The date is kept for later checks even when not yet reached; a missing or
                // unparsable ExpireDate leaves _ExpireDate at MinValue.
                _ExpireDate = expireDate;
                DateTime currentTime = UnhackableTimeSource.Time;
                if (currentTime.ToLocalTime() > expireDate)
                    throw new TermsViolatedException(String.Format(Resource.LicenseExpired, expireDate));
            }

            string expireDateNotProlongableString;
            bool expireDateNotProlongable;
            // This flag and Commercial stay false when absent or not parsable as "true"/"false".
            if
            (
              license.TryGetInfoValue(_NOT_PROLONGABLE, out expireDateNotProlongableString) &&
              Boolean.TryParse
              (
                expireDateNotProlongableString,
                out expireDateNotProlongable
              )
            )
                _ExpireDateNotProlongable = expireDateNotProlongable;

            string commercialString;
            bool commercial;
            if
            (
              license.TryGetInfoValue(_COMMERCIAL, out commercialString) &&
              Boolean.TryParse
              (
                commercialString,
                out commercial
              )
            )
                _Commercial = commercial;

            LicenseValues = license.Info;

            int maxUserAccounts = license.MaxUserAccounts;
            // Added only for a positive count, stored as text: 25 becomes "25", replacing any
            // entry of that name.
            if (maxUserAccounts > 0)
            {
                LicenseModule licenseModule = new LicenseModule();
                licenseModule.Name = _MAX_USER_ACCOUNTS;
                licenseModule.Value = maxUserAccounts.ToString();
                LicenseValues[_MAX_USER_ACCOUNTS] = licenseModule;
            }

            int trialUserAccounts = license.TrialUserAccounts;
            DateTime trialUserAccountsExpDate = license.TrialUserAccountsExpDate;
            // Needs both a positive count and a real expiry date; TryGetValue then stops returning
            // the entry once that date has passed.
            if (trialUserAccounts > 0 && trialUserAccountsExpDate != DateTime.MinValue)
            {
                LicenseModule licenseModule = new LicenseModule();
                licenseModule.Name = _TRIAL_USER_ACCOUNTS;
                licenseModule.Value = trialUserAccounts.ToString();
                licenseModule.ExpireDate = trialUserAccountsExpDate;
                LicenseValues[_TRIAL_USER_ACCOUNTS] = licenseModule;
            }

            // Any failure while writing the marker aborts construction.
            _MakeTrialSolutionSignatureIfNecessary(databaseWasEmpty);

            _LicenseID = license.ID;
        }

        private readonly int _MaxTrialDays;
        private readonly bool _InTrialMode;
        private bool _TrialExpired;

        /// <summary>
        /// Reading this may hit the database through TrialExpired, at most once per update period.
        /// </summary>
        public bool ObjectCreationAllowed
        {
            get
            {
                return !TrialExpired;
            }
        }

        /// <summary>
        /// Built once under a lock on the type: a fixed buffer is decrypted with a fixed DES key
        /// and IV, the first 8 bytes become the key and the next 8 the IV. Callers from other
        /// assemblies are refused.
        /// </summary>
        internal static DESCryptoServiceProvider TrialSecretKey
        {
            get
            {
                if (Assembly.GetCallingAssembly().FullName != typeof(TrialModeLicenseTermsGuard).Assembly.FullName)
                    throw new NullReferenceException();
                lock (typeof(TrialModeLicenseTermsGuard))
                    if (_TrialSecretKey == null)
                    {
                        byte[] data = new byte[24];
                        byte[] key = new byte[8], iv = new byte[8];
                        using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                        {
                            des.Key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
                            des.IV = new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 };
                            using (ICryptoTransform decryptor = des.CreateDecryptor())
                            using (CryptoStream decryptStream = new CryptoStream(new MemoryStream(data), decryptor, CryptoStreamMode.Read))
                            {
                                decryptStream.Read(key, 0, key.Length);
                                decryptStream.Read(iv, 0, iv.Length);
                            }
                        }
                        _TrialSecretKey = new DESCryptoServiceProvider();
                        _TrialSecretKey.Key = key;
                        _TrialSecretKey.IV = iv;
                    }
                return _TrialSecretKey;
            }
        }

        /// <summary>
        /// The getter decrypts the SolutionDataStorage binary stream with TrialSecretKey and
        /// deserializes one marker object. The setter serializes, encrypts and overwrites it. Both
        /// use a transaction that is begun only when none exists.
        /// </summary>
        private object _SolutionTrialDataStorage
        {
            get
            {
                // Read only, so the transaction begun here is disposed without a commit.
                using (_Session.TransactionManager.BeginTransactionIfNotExist())
                using (ICryptoTransform decryptor = TrialSecretKey.CreateDecryptor())
                using
                (
                  CryptoStream decryptStream = new CryptoStream
                  (
                    _Session.ObjectDataManager.UpdateBinaryStream
                    (
                      Schema.Objects.SolutionDataStorage,
                      Schema.PropertyTags.SolutionDataStorage,
                      ObjectDataManagment.BinaryStreamAccessMode.Read
                    ),
                    decryptor,
                    CryptoStreamMode.Read
                  )
                )
                    return
                      DeserializationFormatter.CreateInstance().
                        Deserialize(new BufferedStream(decryptStream));
            }
            set
            {
                using (ITransaction transaction = _Session.TransactionManager.BeginTransactionIfNotExist())
                {
                    using
                    (
                      Stream underlyingStream = _Session.ObjectDataManager.UpdateBinaryStream
                      (
                        Schema.Objects.SolutionDataStorage,
                        Schema.PropertyTags.SolutionDataStorage,
                        ObjectDataManagment.BinaryStreamAccessMode.CreateAndReadWrite
                      )
                    )
                    using (ICryptoTransform encryptor = TrialSecretKey.CreateEncryptor())
                    {
                        using (CryptoStream encryptStream = new CryptoStream(underlyingStream, encryptor, CryptoStreamMode.Write))
                        {
                            IFormatter formatter = SerializationFormatter.CreateInstance();
                            BufferedStream bufferedStream = new BufferedStream(encryptStream);
                            formatter.Serialize(bufferedStream, value);
                            bufferedStream.Flush();
                            // FlushFinalBlock writes the padded last DES block; SetLength then
                            // cuts the stream at that point so bytes of a longer earlier value do
                            // not remain after the new data.
                            encryptStream.FlushFinalBlock();
                            encryptStream.Flush();
                            underlyingStream.SetLength(underlyingStream.Position);
                        }
                    }
                    // When BeginTransactionIfNotExist returned null, no commit is made here.
                    if (transaction != null)
                        transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Licenses that allow trial signatures always store a fresh Virgin marker with the current
        /// users; otherwise only an empty database gets a VirginFmr marker, and an existing marker
        /// is left as it is.
        /// </summary>
        private void _MakeTrialSolutionSignatureIfNecessary(bool databaseWasEmpty)
        {
            if (_TrialSolutionSignatureAllowed)
                try
                {
                    _SolutionTrialDataStorage = new TrialPeriodVirgin(_Session);
                }
                catch (Exception)
                {
                    throw;
                }
            else if (databaseWasEmpty)
                try
                {
                    _SolutionTrialDataStorage = new TrialPeriodVirginFmr();
                }
                catch (Exception)
                {
                    throw;
                }
        }

        private bool TrialExpired
        {
            get
            {
                // Refreshes the cached state first, subject to the 20-minute gate.
                _UpdateTriality();
                return _TrialExpired;
            }
        }

        /// <summary>
        /// Synchronized, so concurrent callers on one guard run the read-modify-write of the marker
        /// one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void _UpdateTriality()
        {
            if (!_InTrialMode)
                return;
            if (UnhackableTimeSource.Time - _LastTrialityUpdateTime < _TrialityUpdatePeriod)
                return;
            // The state starts as expired and only a valid branch clears it, so a missing or
            // unknown marker counts as expired; the old value is restored on thread abort.
            bool initialTrialExpired = _TrialExpired;
            _TrialExpired = true;
            bool trialPeriodInProceed = false;
            try
            {
                using (ITransaction transaction = _Session.TransactionManager.BeginTransactionIfNotExist())
                {
                    object solutionMarker = _SolutionTrialDataStorage;
                    if (solutionMarker is TrialPeriodVirgin)
                    {
                        // A Virgin marker whose user set has changed leaves the trial expired and
                        // is replaced by Finished below.
                        if (((TrialPeriodVirgin)solutionMarker).Valid(_Session))
                        {
                            _SolutionTrialDataStorage = new TrialPeriodStarted();
                            _TrialExpired = false;
                        }
                    }
                    else if (solutionMarker is TrialPeriodVirginFmr)
                    {
                        _SolutionTrialDataStorage = new TrialPeriodStarted();
                        _TrialExpired = false;
                    }
                    else if (solutionMarker is TrialPeriodStarted)
                    {
                        TrialPeriodStarted trialPeriodStarted = (TrialPeriodStarted)solutionMarker;
                        // The checkpoint is advanced from the start and previous checkpoint and
                        // then compared: with MaxTrialDays 30, exactly 30 days elapsed still
                        // passes because of <=, while 30 days and one second expires.
                        trialPeriodStarted.CheckpointTime = UnhackableTimeSource.GetTime
                        (
                            trialPeriodStarted.StartTime,
                            trialPeriodStarted.CheckpointTime
                        );
                        if
                        (
                          (trialPeriodStarted.CheckpointTime - trialPeriodStarted.StartTime) <=
                          TimeSpan.FromDays(_MaxTrialDays)
                        )
                        {
                            // Stored again so that the advanced checkpoint survives a restart.
                            _SolutionTrialDataStorage = trialPeriodStarted;
                            _TrialExpired = false;
                        }
                    }
                    else if (solutionMarker is TrialPeriodFinished)
                    {
                        // Already finished, so nothing is rewritten; the flag only suppresses the
                        // write below.
                        trialPeriodInProceed = true;
                    }

                    // Records the end of the trial. If that write fails, the transaction is still
                    // committed on a best-effort basis and the error goes to the outer catch,
                    // which keeps the trial expired.
                    if (_TrialExpired && !trialPeriodInProceed)
                        try
                        {
                            _SolutionTrialDataStorage = new TrialPeriodFinished();
                        }
                        catch (ThreadAbortException)
                        {
                            throw;
                        }
                        catch
                        {
                            try
                            {
                                if (transaction != null)
                                    transaction.Commit();
                            }
                            catch (ThreadAbortException)
                            {
                                throw;
                            }
                            catch
                            {
                            }
                            throw;
                        }

                    if (transaction != null)
                        transaction.Commit();
                }
            }
            catch (ThreadAbortException)
            {
                // On thread abort the previous state is restored and the update time is not set,
                // so the next call evaluates again.
                _TrialExpired = initialTrialExpired;
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure counts as expired and is traced; the update time below is
                // still set, so the next attempt comes after the update period.
                _TrialExpired = true;
                string
                  s = String.Format(Resource.DemoSignProcessingError, ex);
                MainTraceSource.Instance.TraceError(s);
            }
            _LastTrialityUpdateTime = UnhackableTimeSource.Time;
        }

        /// <summary>
        /// The controllers go first because ModulesLicenseController was built on _Session, which
        /// is released last.
        /// </summary>
        public void Dispose()
        {
            Disposable.TryDisposeAndClear(ref _ModulesLicenseController);
            Disposable.TryDisposeAndClear(ref _UsersLicenseController);

            Disposable.TryDisposeAndClear(ref _Session);
        }

        /// <summary>
        /// Needs both a LicenseOwner value and a license expire date, otherwise it does nothing.
        /// The owner and date stored by ExpDate are read before anything is written. An unset
        /// stored date takes the license date, and an unset owner takes the license owner. A
        /// different stored owner is refused unless the license is commercial.
        /// </summary>
        public void ServerStarted()
        {
            if (LicenseValues == null)
                return;

            LicenseModule owner;
            if (!LicenseValues.TryGetValue("LicenseOwner", out owner))
                return;
            string fL_Owner = owner.Value;

            if (_ExpireDate == DateTime.MinValue)
                return;

            ExpDate expDate = new ExpDate(ObjectDataManagment.Categories.Schema.Categories.CategoryObjectOID, _Session);

            string owner_FD = expDate.Owner;
            DateTime date_FD = expDate.Date;
            if (date_FD == DateTime.MinValue)
                expDate.Date = _ExpireDate;
            if (owner_FD != null)
            {
                if (fL_Owner != owner_FD)
                {
                    if (!_Commercial)
                        throw new TermsViolatedException
                                     (
                                       String.Format(Resource.LicenseExpired, ApplicationServer.Resource.UsedAnotherTrialLicense)
                                     );
                }
                else if (_ExpireDateNotProlongable)
                {
                    DateTime now = UnhackableTimeSource.Time.ToLocalTime();
                    if (date_FD != DateTime.MinValue && date_FD < _ExpireDate && date_FD < now)
                        throw new TermsViolatedException
                                     (
                                       String.Format(Resource.LicenseExpired, ApplicationServer.Resource.UsedAnotherTrialLicense)
                                     );
                }
            }
            else
                expDate.Owner = fL_Owner;
        }

        #region IServerLicense Members

        public string LicenseID
        {
            get { return _LicenseID.ToString(); }
        }

        /// <summary>
        /// An entry with an ExpireDate that has passed reports false with a null value; ExpireDate
        /// MinValue means the entry never expires.
        /// </summary>
        public bool TryGetValue(string key, out string value)
        {
            value = null;
            LicenseModule licenseModule;
            if (LicenseValues.TryGetValue(key, out licenseModule))
            {
                value = licenseModule.Value;
                if (licenseModule.ExpireDate != DateTime.MinValue)
                {
                    if (UnhackableTimeSource.Time.ToLocalTime() > licenseModule.ExpireDate)
                    {
                        value = null;
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        public void CheckLicenseInvalid()
        {
            // A license loaded with type "LicenseInvalid" surfaces its own error message here.
            if (_LicenseType == "LicenseInvalid")
                throw new ApplicationException(_LicenseErrorMessage);
        }

        /// <summary>
        /// The trial state is checked on every call. The license expiry is checked only when
        /// Next(10) returns 0 to 6, which is 7 of its 10 values, from a Random seeded with the tick
        /// count.
        /// </summary>
        public void EnsureObjectCreationAllowed()
        {
            if (!ObjectCreationAllowed)
                throw new TermsViolatedException(Resource.DemoPeriodFinished);
            if (_ExpireDate != DateTime.MinValue && new Random(Environment.TickCount).Next(10) < 7)
            {
                if (UnhackableTimeSource.Time.ToLocalTime() > _ExpireDate)
                    throw new TermsViolatedException(Resource.DemoPeriodFinished);
            }
        }

        #endregion
    }
}
