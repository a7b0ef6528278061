/*
 * Enforces license terms on object creation: the license's expiry date, and a trial period whose
 * state is kept in the database as an encrypted, serialized marker object. The constructor checks
 * the license and may write an initial marker. `_UpdateTriality` then moves that marker from an
 * unstarted state to `TrialPeriodStarted` and finally to `TrialPeriodFinished`, re-reading it at
 * most once per 20 minutes. `EnsureObjectCreationAllowed` combines that trial state with the
 * expiry date. `ServerStarted` ties the license owner to an encrypted string stored on a category
 * object. A single static DES key, built lazily, encrypts every stored value.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer;
using System.Reflection;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Time;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataSerialization;


#endregion

namespace Dravodor.JalmeZo.ApplicationServer
  {
  /// <summary>
  /// Implements ITermsGuard over an internal administrative session that the constructor creates
  /// and Dispose releases.
  /// </summary>
  [global::System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
  class TrialModeLicenseTermsGuard : ITermsGuard, IDisposable
    {
    #region Nested types

    /// <summary>
    /// Single shared trace source for this guard, reachable only through Instance because the
    /// constructor is private.
    /// </summary>
    private sealed class TraceSource: Licensing.TraceSource
      {
      private TraceSource(): base("TrialModeLicenseTermsGuard") {}

      public static readonly TraceSource Instance= new TraceSource();
      }

    /// <summary>
    /// Base of the persisted trial markers; `_UpdateTriality` decides what to do by the runtime
    /// type of the deserialized marker.
    /// </summary>
    [SerializableAttribute()]
    abstract class TrialPeriodSolutionMarker
      {
      protected TrialPeriodSolutionMarker() {}
      }

    [SerializableAttribute()]
    class TrialPeriodVirgin: TrialPeriodSolutionMarker
      {
      /// <summary>
      /// Snapshots the user OIDs that exist when the marker is written.
      /// </summary>
      public TrialPeriodVirgin(ISession session)
        {
        UserOIDs= session.AccessControlManager.UserManagment.Users;
        }

      /// <summary>
      /// True only if the current users equal the snapshot in any order; if users were added or
      /// removed, `_UpdateTriality` writes TrialPeriodFinished instead of starting the trial.
      /// </summary>
      public bool Valid(ISession session)
        {
        DS.OID[] userOIDs= session.AccessControlManager.UserManagment.Users;
        return Converters.OID.UnorderedEquals(userOIDs, UserOIDs);
        }

      public readonly DS.OID[] UserOIDs;
      }

    /// <summary>
    /// Data-free marker written when the database was empty and solution signatures are not
    /// allowed; the next update starts the trial from it without any check.
    /// </summary>
    [SerializableAttribute()]
    class TrialPeriodVirginFmr: TrialPeriodSolutionMarker
      {
      public TrialPeriodVirginFmr(){}
      }

    [SerializableAttribute()]
    class TrialPeriodStarted: TrialPeriodSolutionMarker
      {
      /// <summary>
      /// Both times come from one reading, so a new trial starts with zero elapsed days.
      /// </summary>
      public TrialPeriodStarted()
        {
        CheckpointTime= StartTime= UnhackableTimeSource.Time;
        }

      // this time can be forged to continue trial from initial time
      // if system clock was moved back.
      public readonly DateTime StartTime;

      // this time is never goes back - we will detect any clock move back and
      // appropriately update checkpoint time.
      public DateTime CheckpointTime;
      }

    [SerializableAttribute()]
    class TrialPeriodFinished: TrialPeriodSolutionMarker
      {
      /// <summary>
      /// Terminal marker: once stored, `_UpdateTriality` never rewrites it and the trial stays
      /// expired.
      /// </summary>
      public TrialPeriodFinished()
        {
        FinishTime= UnhackableTimeSource.Time;
        }

      public readonly DateTime FinishTime;
      }

    // ---------------------------
    public static class Schema
    {
    public static class Objects
    {
    /// <summary>
    /// The trial marker lives on the root object.
    /// </summary>
    public static readonly DS.OID SolutionDataStorage= ObjectDataManagment.Schema.Objects.RootObjectOID; // 010100000000
    }


    public static class PropertyTags
      {
      /// <summary>
      /// Non-sealed, robust in time data
      /// </summary>
      public static readonly DS.TPropertyTag SolutionDataStorage= new DS.TPropertyTag((short)0x102, (short)0x5F40);
      }
    }

    // data manipulation "TO THE HACKER - PLEASE DON'T STEAL ME"
    internal class ExpDate
      {
      DS.OID       _ObjectID;
      ISession      _Session;
      /// <summary>
      /// Fixed tag of the binary property that holds the encrypted owner string.
      /// </summary>
      private DS.TPropertyTag _Tag = Converters.PropertyTag.FromUInt32(0x99260102);

      public ExpDate(DS.OID objectID, ISession session)
        {
        _ObjectID = objectID;
        _Session= session;
        }

      /// <summary>
      /// Reads the whole property into memory, decrypts it and decodes it as UTF-8. Any failure,
      /// such as an absent property or bad padding, yields null, which `ServerStarted` treats as
      /// "no owner stored yet".
      /// </summary>
      public string Owner
        {
        get 
          {
          using (ISession anotherSession= _Session.Clone())
            {
            using (anotherSession.TransactionManager.BeginTransactionIfNotExist())
              {
              using (ICryptoTransform decryptor= TrialSecretKey.CreateDecryptor())
                {
                try
                  {
                  using (MemoryStream tempDataStorage= new MemoryStream())
                    {
                    using (Stream stream= anotherSession.ObjectDataManager.UpdateBinaryStream(_ObjectID, _Tag, BinaryStreamAccessMode.Read))
                      {
                      StreamCopy.Copy(stream, tempDataStorage);
                      tempDataStorage.Seek(0, SeekOrigin.Begin);
                      using (CryptoStream cryptoStream= new CryptoStream(tempDataStorage, decryptor, CryptoStreamMode.Read))
                        {
                        using (MemoryStream tempDataStorage1= new MemoryStream())
                          {
                          // copy the stream
                          StreamCopy.Copy(cryptoStream, tempDataStorage1);

                          byte[] buffer= tempDataStorage1.ToArray();
                          string result= System.Text.Encoding.UTF8.GetString(buffer);
                          return result;
                          }
                        }
                      }
                    }
                  }
                catch (Exception)
                  {
                  return null;
                  }
                }
              }
            }
          }
        // Encrypts the UTF-8 bytes over the existing property while object locks are ignored. It
        // commits only when a transaction object was returned to it here.
        set
          {
          using (ISession anotherSession= _Session.Clone())
            {
            using (anotherSession.ObjectDataManager.BeginIgnoreObjectLocks())
              {
              using (ITransaction transaction= anotherSession.TransactionManager.BeginTransactionIfNotExist())
                {
                using (Stream stream= _Session.ObjectDataManager.UpdateBinaryStream(_ObjectID, _Tag, BinaryStreamAccessMode.ReadAndWrite))
                  {
                  using (ICryptoTransform cryptoTransform= TrialSecretKey.CreateEncryptor())
                    {
                    using (CryptoStream cryptoStream= new CryptoStream(stream, cryptoTransform, CryptoStreamMode.Write))
                      {
                      byte[] bytes= System.Text.Encoding.UTF8.GetBytes(value);
                      cryptoStream.Write(bytes, 0, bytes.Length);

                      // Make sure the "padding" characters are written by calling FlushFinalBlock on the write pass.
                      cryptoStream.FlushFinalBlock();
                      cryptoStream.Flush();
                      // When adding the Rijndael managed serially back we still got random padding at the end
                      stream.SetLength(stream.Position);
                      }
                    }
                  }
                if (transaction != null)
                  {
                  transaction.Commit();
                  }
                }
              }
            }
          }
        }
      }
    // end data manipulation

    #endregion

    #region Fields
    #region Const

    private const string EXPIRE_DATE= @"ExpireDate";

    /// <summary>
    /// Throttle: trial state is read from and written to storage at most once per this period.
    /// </summary>
    private static readonly TimeSpan _TrialityUpdatePeriod= TimeSpan.FromMinutes(20);

    #endregion
    internal Guid LicenseID;

    string _LicenseType;
    string _LicenseErrorMessage;
    ISession _Session;
    /// <summary>
    /// The license's own Info dictionary, not a copy; the MaxUserAccounts override is written into
    /// it.
    /// </summary>
    internal Dictionary<string, string> LicenseValues;

    private readonly int _MaxTrialDays;
    /// <summary>
    /// Fixed at construction; when false, `_TrialExpired` is never set and object creation is never
    /// blocked by triality.
    /// </summary>
    private readonly bool _InTrialMode;
    private bool _TrialExpired;
    private bool _TrialSolutionSignatureAllowed;

    /// <summary>
    /// MinValue means the license has no parseable expiry date, and the periodic date check is
    /// skipped.
    /// </summary>
    private DateTime _ExpireDate= DateTime.MinValue;
    /// <summary>
    /// Cached once per process and shared by all instances; built under a lock in TrialSecretKey.
    /// </summary>
    private static DESCryptoServiceProvider _TrialSecretKey= null;
    /// <summary>
    /// MinValue makes the first `_UpdateTriality` call run at once instead of waiting for the
    /// period.
    /// </summary>
    private DateTime _LastTrialityUpdateTime= DateTime.MinValue;

    #endregion

    #region Interface
    #region Construction and destruction

    public TrialModeLicenseTermsGuard(License license, ISessionFactory administrativeSessionFactory, 
      bool databaseWasEmpty)
      {
      // Construction from any other assembly is refused by throwing NullReferenceException.
      if (Assembly.GetCallingAssembly().FullName!=typeof(TrialModeLicenseTermsGuard).Assembly.FullName)
        throw new NullReferenceException();

      // The session must exist before `_MakeTrialSolutionSignatureIfNecessary` writes the marker
      // at the end.
      _Session= administrativeSessionFactory.CreateInternalAdministrativeSession();
      _LicenseType= license.Type;
      _LicenseErrorMessage= license.ErrorMessage;

      _MaxTrialDays= license.MaxTrialDays;
      // For example, MaxTrialDays 30 gives trial mode with a 30-day limit, and 0 disables trial
      // tracking.
      _InTrialMode= _MaxTrialDays!=0; // zero denotes no limit on trial days
      _TrialSolutionSignatureAllowed= license.TrialSolutionSignatureAllowed;
      // A day-limited trial combined with allowed solution signatures is rejected outright.
      if (_InTrialMode && _TrialSolutionSignatureAllowed) // since DeploymentSettings.MaxTrialDays is decreasing limiting too
        {
        throw new TermsViolatedException(Resource.InadmissibleLicenseCombination);
        }

      string s;
      // MaxServerTimestamp may be a file-time integer or a date string; a missing or unparseable
      // value leaves fileTime 0, which skips the check.
      license.Info.TryGetValue("MaxServerTimestamp", out s);
      long fileTime;
      DateTime date;
      if (!String.IsNullOrEmpty(s))
        {
        if (!long.TryParse(s, out fileTime))
          {
          fileTime= 0;
          // A date string is read in the invariant culture as UTC and converted to file time so
          // that both forms are compared alike.
          if (DateTime.TryParse(s, System.Globalization.CultureInfo.InvariantCulture, 
            DateTimeStyles.AssumeUniversal, out date)) fileTime= date.ToFileTimeUtc();
          }
        // A nonzero timestamp below this fixed threshold is rejected; the message shows it in
        // local time.
        if (fileTime!=0 && fileTime<130850670755829514L) throw new TermsViolatedException(
          String.Format(Resource.ServerVersionIsNotAllowedByLicense, DateTime.FromFileTimeUtc(fileTime).ToLocalTime()));
        }

      string expDate;
      DateTime d;
      DateTime currentTime;
      // An expiry date is honoured only if it parses; an unparseable value means no expiry, and a
      // date already in the past fails construction.
      if (license.Info.TryGetValue(EXPIRE_DATE, out expDate) &&
          DateTime.TryParse(expDate, System.Globalization.CultureInfo.InvariantCulture, 
            DateTimeStyles.AssumeUniversal, out d))
        {
        _ExpireDate= d;
        currentTime= UnhackableTimeSource.Time.ToLocalTime();
        if (currentTime>d)
          {
          throw new TermsViolatedException(String.Format(Resource.LicenseExpired, d));
          }
        }

      LicenseValues= license.Info;
      // override from license
      int maxUserAccounts= license.MaxUserAccounts;
      // Only a positive MaxUserAccounts replaces the dictionary entry; zero or negative keeps
      // whatever Info already had.
      if (maxUserAccounts>0)
        LicenseValues[@"MaxUserAccounts"]= maxUserAccounts.ToString();

      // Marker errors propagate out of the constructor, so no guard is produced and LicenseID is
      // never assigned.
      _MakeTrialSolutionSignatureIfNecessary(databaseWasEmpty);

      LicenseID = license.ID;
      }
    #endregion

    #region IDisposable Members
    /// <summary>
    /// The session is dropping...
    /// </summary>
    public void Dispose()
      {
      // Releases the session and clears the field, so a second Dispose finds nothing to release.
      Disposable.TryDisposeAndClear(ref _Session);
      }
    #endregion
    #endregion

    #region Service

    #region ITermsGuard Members

    public bool ObjectCreationAllowed
      {
      // Reading this may hit storage, because TrialExpired runs `_UpdateTriality` first.
      get { return !TrialExpired; }
      }

    public void EnsureObjectCreationAllowed()
      {
      // Trial expiry is checked on every call, subject only to the throttle inside
      // `_UpdateTriality`.
      if (!ObjectCreationAllowed) 
        throw new TermsViolatedException(Resource.DemoPeriodFinished);

      // check through (using server clock) - for expire date
      if (_ExpireDate!=DateTime.MinValue)
        {
        // The clock check runs on a random subset of calls: Next(10) yields 0 to 9, and only 0 to
        // 6 lead to the comparison, so about 7 calls in 10 check the date and the rest pass
        // without it.
        Random r = new Random(Environment.TickCount);
        var i = r.Next(10);
        if (i < 7)
          {
          var currentTime= UnhackableTimeSource.Time.ToLocalTime();
          if (currentTime>_ExpireDate)
            {
            throw new TermsViolatedException(Resource.DemoPeriodFinished);
            }
          }
        }
      // end
      }
    #endregion

    #region protected

    /// <summary>
    /// Returns the shared DES provider, refusing callers from other assemblies just as the
    /// constructor does.
    /// </summary>
    private static DESCryptoServiceProvider TrialSecretKey
      {
      get
        {
        if (Assembly.GetCallingAssembly().FullName!=typeof(TrialModeLicenseTermsGuard).Assembly.FullName)
          throw new NullReferenceException();

        // The lock on the type object makes concurrent first callers build the key only once.
        lock (typeof(TrialModeLicenseTermsGuard))
          {
          if (_TrialSecretKey==null) 
            {
            byte[] encryptedKey= // hard secret
              {
              0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
              0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
              0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
              };
            // The embedded array is decrypted with a fixed DES key and IV; the first 8 plaintext
            // bytes become the key and the next 8 the IV.
            byte[] key= new byte[8];
            byte[] iv= new byte[8];
            using (DESCryptoServiceProvider algorithm= new DESCryptoServiceProvider())
              {
              // Create a DES decryptor from the DESCryptoServiceProvider instance.
              algorithm.Key= new byte[] {0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF};
              algorithm.IV= new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
              using (ICryptoTransform decryptor= algorithm.CreateDecryptor())
                {

                using (CryptoStream s= new CryptoStream(new MemoryStream(encryptedKey), decryptor, CryptoStreamMode.Read))
                  {
                  s.Read(key, 0, key.Length);
                  s.Read(iv, 0, iv.Length);
                  }
                }
              }
            // One provider is kept and reused to create every encryptor and decryptor for stored
            // values.
            _TrialSecretKey= new DESCryptoServiceProvider();
            _TrialSecretKey.Key= key;
            _TrialSecretKey.IV= iv;
            }
          return _TrialSecretKey;
          }
        }
      }


    /// <summary>
    /// Marker stored on the root object: the getter decrypts and deserializes it as a plain object,
    /// and the setter serializes, encrypts, truncates and commits.
    /// </summary>
    private object _SolutionTrialDataStorage
      {
      get
        {
        using (_Session.TransactionManager.BeginTransactionIfNotExist())
          {
          using (ICryptoTransform decryptor= TrialSecretKey.CreateDecryptor())
            {
            using (CryptoStream cryptoStream = new CryptoStream(
              _Session.ObjectDataManager.UpdateBinaryStream(Schema.Objects.SolutionDataStorage, 
                                                            Schema.PropertyTags.SolutionDataStorage, 
                                                            BinaryStreamAccessMode.Read), 
              decryptor, CryptoStreamMode.Read))
              {
              IFormatter desFormatter= DeserializationFormatter.CreateInstance();
              // The buffer wraps the crypto stream so the formatter's small reads do not each go
              // through decryption.
              return desFormatter.Deserialize(new BufferedStream(cryptoStream));
              }
            }
          }
        }
      set
        {
        using (ITransaction tr = _Session.TransactionManager.BeginTransactionIfNotExist())
          {
          using (Stream stream= 
             _Session.ObjectDataManager.UpdateBinaryStream(Schema.Objects.SolutionDataStorage, 
                                                           Schema.PropertyTags.SolutionDataStorage, 
                                                           BinaryStreamAccessMode.ReadAndWrite))
            {
            using (ICryptoTransform cryptoTransform= TrialSecretKey.CreateEncryptor())
              {
              using (CryptoStream cryptoStream = new CryptoStream(
                                                       stream, cryptoTransform, CryptoStreamMode.Write))
                {
                IFormatter desencoder= SerializationFormatter.CreateInstance();
                BufferedStream cryptoStreamB= new BufferedStream(cryptoStream);
                desencoder.Serialize(cryptoStreamB, value);
                // The buffer must be flushed before FlushFinalBlock, or serialized bytes still
                // held in it would land after the padding or be lost.
                cryptoStreamB.Flush();
                // Make sure the "padding" characters are written by calling FlushFinalBlock on the write pass.
                cryptoStream.FlushFinalBlock();
                cryptoStream.Flush();
                // When adding the Rijndael managed serially back we still got random padding at the end
                stream.SetLength(stream.Position);
                }
              }
            }

          // Commits only when this call began the transaction; otherwise the caller's transaction
          // decides.
          if (tr!=null)
            {
            tr.Commit();
            }
          }
        }
      }

    /// <summary>
    /// With signatures allowed, every construction overwrites the marker with a fresh user
    /// snapshot. Otherwise a marker is written only into an empty database, and an existing one is
    /// left as it is.
    /// </summary>
    void _MakeTrialSolutionSignatureIfNecessary(bool databaseWasEmpty)
      {
      if (_TrialSolutionSignatureAllowed)
        {
        try
          {
          _SolutionTrialDataStorage= new TrialPeriodVirgin(_Session);
          }
        catch (Exception x)
          {
          // Traced, then rethrown so the constructor fails.
          TraceSource.Instance.TraceException(x);
          throw;
          }
        }
      else
        {
        if (databaseWasEmpty)
          {
          try
            {
            _SolutionTrialDataStorage= new TrialPeriodVirginFmr();
            }
          catch (Exception x)
            {
            TraceSource.Instance.TraceException(x);
            throw;
            }
          }
        }
      }

    private bool InTrialMode
      {
      get { return _InTrialMode; }
      }

    private bool TrialExpired
      {
      get
        {
        _UpdateTriality();
        return _TrialExpired;
        }
      }

    public void CheckLicenseInvalid()
      {
      // Only the exact type string "LicenseInvalid" throws, carrying the license's own error
      // message.
      if (_LicenseType== "LicenseInvalid")
        {
        throw new ApplicationException(_LicenseErrorMessage);
        }
      }

    /// <summary>
    /// Synchronized so that concurrent callers cannot interleave read, decide and write on the
    /// stored marker.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    void _UpdateTriality()
      {
      if (!_InTrialMode) return;
      // At most one storage round per period; within it, callers get the cached `_TrialExpired`.
      if (UnhackableTimeSource.Time-_LastTrialityUpdateTime<_TrialityUpdatePeriod) return;

      var lastTrialExpired= _TrialExpired;
      // Pessimistic default: any path that does not confirm a valid trial, including a null or
      // unknown marker, leaves the trial expired.
      _TrialExpired= true;
      bool trialAlreadyFinished= false;

      try
        {
        using (var recreatedTransaction = _Session.TransactionManager.BeginTransactionIfNotExist())
          {
          object solutionTrialDataStorage= _SolutionTrialDataStorage;

          if (solutionTrialDataStorage is TrialPeriodVirgin)
            {
            var v= (TrialPeriodVirgin)solutionTrialDataStorage;
            if (v.Valid(_Session))
              {
              _SolutionTrialDataStorage= new TrialPeriodStarted();
              _TrialExpired= false;
              }
            }
          else if (solutionTrialDataStorage is TrialPeriodVirginFmr)
            {
            _SolutionTrialDataStorage= new TrialPeriodStarted();
            _TrialExpired= false;
            }
          else if (solutionTrialDataStorage is TrialPeriodStarted)
            {
            TrialPeriodStarted started= (TrialPeriodStarted)solutionTrialDataStorage;

            // The checkpoint is recomputed from the stored start and checkpoint by the time
            // source, and elapsed trial time is measured from it.
            started.CheckpointTime= UnhackableTimeSource.GetTime(started.StartTime, started.CheckpointTime);

            // With 30 days, start at day 0 and checkpoint at exactly day 30 is still valid because
            // the test is <=; one minute later the trial expires and TrialPeriodFinished is
            // written.
            if (started.CheckpointTime-started.StartTime<=TimeSpan.FromDays(_MaxTrialDays))
              {
              // Rewriting the same marker persists the new checkpoint for later rounds.
              _SolutionTrialDataStorage= started; // update checkpoint
              _TrialExpired= false;
              }
            }
          else if (solutionTrialDataStorage is TrialPeriodFinished)
            {
            trialAlreadyFinished= true; // no action
            }

          // Finished is written once, on the first round that finds the trial invalid; an already
          // finished marker is not rewritten.
          if (_TrialExpired && !trialAlreadyFinished)
            {
            try
              {
              _SolutionTrialDataStorage= new TrialPeriodFinished();
              }
            catch (ThreadAbortException)
              {
              throw; // --->
              }
            catch (Exception x)
              {
              TraceSource.Instance.TraceException(x);
              // Before rethrowing, the work already done in this transaction is committed; errors
              // from that commit, other than a thread abort, are swallowed so the original
              // exception propagates.
              if (recreatedTransaction!=null) 
                {
                // Log result of inner database manipulations (of scheme damage checking procedure) and 
                // continue termination (BTS:87720 - Stack trace on termination)
                try
                  {
                  recreatedTransaction.Commit();
                  }
                catch (ThreadAbortException)
                  {
                  throw; // --->
                  }
                catch
                  {}
                }
              // Passes to the outer handler, which keeps the trial expired and logs the error.
              throw;
              }
            }

          if (recreatedTransaction!=null) 
            recreatedTransaction.Commit();
          }
        }
      catch (ThreadAbortException)
        {
        // A thread abort restores the previous state and skips the timestamp update, so the next
        // call evaluates again.
        _TrialExpired= lastTrialExpired;
        throw; // scheme damage checking procedure was terminated
        }
      catch (Exception x)
        {
        // Any other failure counts as expired. The timestamp below is still set, so the next
        // evaluation comes one period later.
        this._TrialExpired= true; // all triality exceptions interpret as trial expired permanently
        string message= String.Format(Resource.DemoSignProcessingError, x);
        MainTraceSource.Instance.TraceError(message);
        }
      // Starts the throttle window after a completed or handled round.
      _LastTrialityUpdateTime= UnhackableTimeSource.Time;
      }

    internal void ServerStarted()
      {
      // Owner binding applies only when the license has both LicenseOwner and ExpireDate entries.
      if (LicenseValues == null)
        return;

      string owner;
      if (!LicenseValues.TryGetValue("LicenseOwner", out owner))
        return;

      string expDate;
      if (!LicenseValues.TryGetValue(EXPIRE_DATE, out expDate)) // "ExpireDate"
        return;

      // The owner string is kept on the category object, apart from the trial marker on the root
      // object.
      var expDateReed = new ExpDate(Categories.Schema.Categories.CategoryObjectOID, _Session);
      string owner2= expDateReed.Owner;

      // The first start stores the license owner; later starts with a different owner fail with
      // the expiry message.
      if (owner2 != null)
        {
        if (owner != owner2)
          throw new TermsViolatedException(String.Format(Resource.LicenseExpired, @"owner invalid"));
        }
      else // remember in
        expDateReed.Owner= owner; 
      }
    #endregion
    #endregion


    }
  }
