/*
 * Batches modification-time stamps for objects. AddObjects records each OID with the current UTC
 * FILETIME, and a one-shot timer pass takes up to 999 pending entries and writes them as
 * ObjectModificationTime. The write runs under a write-locked transaction of an internal
 * administrative session. A failed batch is queued again unless a newer stamp for the same object
 * arrived in the meantime. The pending map and the timer are only touched under lock(this), and
 * Dispose stops the timer so no further pass is armed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Time;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
  class LastModificationTimeManager : IDisposable
  {
    /// <summary>
    /// Milliseconds between passes. The period is Infinite and each pass re-arms the timer itself,
    /// so passes never overlap.
    /// </summary>
    const int SleepTime = 888;
    const int BulkObjectCount = 200;

    ISessionFactory _SessionFactory;

    Timer _Timer;
    /// <summary>
    /// Maps each pending object to its FILETIME stamp. Repeated adds for the same OID keep only the
    /// latest time.
    /// </summary>
    readonly Dictionary<DS.OID, long> _AffectedObjects = new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);

    internal LastModificationTimeManager(ISessionFactory sessionFactory)
    {
      _SessionFactory = sessionFactory;
      // The timer is created without a due time and then armed for the first pass only.
      _Timer = new Timer(_ThreadEntryPoint);

      _Timer.Change(SleepTime, Timeout.Infinite);

      TraceSource.Instance.TraceVerbose("LastModificationTimeManager: Started.");
    }


    private void _ThreadEntryPoint(object state)
    {
      Dictionary<DS.OID, long> affectedObjects;

      try
      {
        lock (this)
        {
          if (_Timer != null)
          {
            // Disarms the timer while a pass runs. The finally re-arms it, so each pass starts
            // SleepTime ms after the previous one ends, including when the map was empty and the
            // pass returned early.
            _Timer.Change(Timeout.Infinite, Timeout.Infinite);
          }
          if (_AffectedObjects.Count <= 0)
          {
            return;
          }
        }

        TraceSource.Instance.TraceVerbose("LastModificationTimeManager: Thread. Started.");

        affectedObjects = new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);
        lock (this)
        {
          if (_AffectedObjects.Count > 0)
          {
            foreach (KeyValuePair<DS.OID, long> pair in _AffectedObjects)
            {
              affectedObjects[pair.Key] = pair.Value;
              // Caps a batch at 999 entries. Example: 2500 pending objects take three passes of
              // 999, 999 and 502. The entries are removed in a second loop because removing while
              // enumerating the same dictionary would throw.
              if (affectedObjects.Count >= 999)
              {
                break;
              }
            }
            foreach (KeyValuePair<DS.OID, long> pair2 in affectedObjects)
            {
              _AffectedObjects.Remove(pair2.Key);
            }
          }
        }

        // The database write runs outside the lock, so AddObjects is not blocked while it runs.
        try
        {
          if (affectedObjects.Count > 0)
          {
            StampLastModificationTime(affectedObjects);
          }
        }
        catch (ThreadAbortException)
        {
          throw;
        }
        catch (Exception exception)
        {
          TraceSource.Instance.TraceError(string.Format("LastModificationTimeManager: Thread. StampLastModificationTime exception! affectedObjects.Count = {0}", affectedObjects.Count));
          TraceSource.Instance.TraceError(exception.ToString());
          lock (this)
          {
            foreach (KeyValuePair<DS.OID, long> pair3 in affectedObjects)
            {
              // Only missing keys are restored, so a stamp added during the failed write is newer
              // and takes precedence.
              if (!_AffectedObjects.ContainsKey(pair3.Key))
              {
                _AffectedObjects[pair3.Key] = pair3.Value;
              }
            }
          }
        }
      }
      catch (ThreadAbortException)
      {
        TraceSource.Instance.TraceWarning("LastModificationTimeManager: Thread. Thread was aborted.");
        throw;
      }
      catch (Exception exception2)
      {
        TraceSource.Instance.TraceError(exception2.ToString());
      }
      finally
      {
        // After Dispose, _Timer is null and no further pass is armed. Errors while re-arming are
        // ignored.
        try
        {
          lock (this)
          {
            if (_Timer != null)
            {
              _Timer.Change(SleepTime, Timeout.Infinite);
            }
          }
        }
        catch
        {
        }
      }
    }

    private void StampLastModificationTime(Dictionary<DS.OID, long> affectedObjects)
    {
      if ((affectedObjects.Count == 0) || (_SessionFactory == null))
      {
        return;
      }

      DS.OID[] olidsArray = Sets.GetKeyArray(affectedObjects);

      // Each of up to three attempts uses a fresh session and lock. The third failure is rethrown
      // to the timer pass, which queues the batch again.
      int retryCount = 3;
      
      while (retryCount > 0)
      {
        try
        {
          using (var iSession = this._SessionFactory.CreateInternalAdministrativeSession())
          {
            Manager accessControlManager = iSession.AccessControlManager as Manager;
            using (TransactionLocker locker = new TransactionLocker(accessControlManager.Connection, LockType.Write))
            {
              // Objects that no longer exist are skipped, and a retry works on the filtered array.
              // If none exist, the loop ends without writing.
              bool[] existenceArray = locker.Connection.GetObjectsExistance(olidsArray);
              List<DS.OID> oidList = new List<DS.OID>();
              for (int i = 0; i < olidsArray.Length; i++)
              {
                if (existenceArray[i])
                {
                  oidList.Add(olidsArray[i]);
                }
              }
              if (oidList.Count == 0)
              {
                break;
              }

              olidsArray = oidList.ToArray();

              UserProperty[][] propertiesArray = new UserProperty[olidsArray.Length][];
              for (int j = 0; j < olidsArray.Length; j++)
              {
                UserProperty prop = new UserProperty();
                prop.UserTag = new UserPropertyTag(PropertyTags.ObjectModificationTime);
                // Each object gets its own one-element property array holding its queued time.
                prop.Value.SettVal(affectedObjects[olidsArray[j]]);
                propertiesArray[j] = new UserProperty[] { prop };
              }
              locker.Connection.WriteObjectProperties(olidsArray, propertiesArray, false);
              locker.CommitTransaction();
            }
            break;
          }
        }
        catch
        {
          --retryCount;
          if (retryCount <= 0)
          {
            throw;
          }
        }
      }
    }

    /// <summary>
    /// Null or empty input is ignored. Every OID in one call gets the same stamp.
    /// </summary>
    internal void AddObjects(ICollection<DS.OID> objectOIDs)
    {
      if (objectOIDs == null || objectOIDs.Count==0)
      {
        return;
      }
      lock (this)
      {
        long num = ContinualTimeSource.GetTime().ToFileTimeUtc();

        foreach (DS.OID oid in objectOIDs)
        {
          this._AffectedObjects[oid] = num;
        }
      }
    }

    #region IDisposable Members
    /// <summary>
    /// The timer is disposed under the lock, so a running pass sees null and does not re-arm it.
    /// With the factory cleared, StampLastModificationTime returns without writing.
    /// </summary>
    public void Dispose()
    {
      lock (this)
      {
        if (_Timer != null)
        {
          _Timer.Dispose();
          _Timer = null;
        }
      }

      _SessionFactory = null;
    }
    #endregion
  }
}
