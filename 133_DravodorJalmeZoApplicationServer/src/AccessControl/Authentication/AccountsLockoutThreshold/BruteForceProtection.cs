/*
 * Counts failed logins per user and disables an account through user management once its count
 * reaches the configured threshold, then re-enables it later from a timer. ReportAttempt creates
 * or updates a ConnectAttempt entry in a shared dictionary. The timer callback first runs one
 * second after construction and then every minute; it walks the same dictionary and drops entries
 * whose counter has aged out or whose account it has just re-enabled. Both paths take the same
 * lock, so the dictionary is never changed by two threads at once. ConnectAttempt holds the
 * per-user count, last attempt time and enabled flag, and writes the Disabled option whenever that
 * flag changes.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using System.Net;
using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.AccountsLockoutThreshold
{
    /// <summary>
    /// Thresholds are read from ISettings on every report and every timer tick, so a settings
    /// reload takes effect without rebuilding this object.
    /// </summary>
    class BruteForceProtection : IBruteForceProtection, IDisposable
    {

        const int TIMER_INTERVAL_MINUTES = 1;

        /// <summary>
        /// Keyed by user OID with the OID equality comparer. It is null while nothing is tracked;
        /// ReportAttempt creates it on demand and the timer sets it back to null once it is empty.
        /// </summary>
        Dictionary<OID, ConnectAttempt> _Attempts;
        Timer _Timer;
        ISettings _Settings;
        IUserManagment _UserManagement;

        /// <summary>
        /// Serialises access to _Attempts, _Timer and _UserManagement between login threads, the
        /// timer thread and Dispose.
        /// </summary>
        object _LockRoot = new object();

        public BruteForceProtection(IUserManagment userManagement, ISettings settings)
        {
            _Settings = settings ?? throw new ArgumentNullException("settings");
            _UserManagement = userManagement ?? throw new ArgumentNullException("userManagement");
            _Timer = new Timer(this._TimerProc, null, TimeSpan.FromSeconds(1), TimeSpan.FromMinutes(TIMER_INTERVAL_MINUTES));
        }

        public void Dispose()
        {
            try
            {
                lock (_LockRoot)
                {
                    // Entries already created keep their own IUserManagment reference. Any
                    // ReportAttempt after this that needs a new entry passes null to
                    // ConnectAttempt, which throws ArgumentNullException.
                    _UserManagement = null;
                    
                    if (_Timer != null)
                    {
                        _Timer.Dispose();
                        _Timer = null;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread under the shared lock, so it never overlaps ReportAttempt
        /// or another tick.
        /// </summary>
        void _TimerProc(object state)
        {
            lock (_LockRoot)
            {
                if (_Attempts == null || _Attempts.Count == 0)
                {
                    return;
                }

                // User IDs are only collected during the loop and removed afterwards, because
                // removing from a Dictionary while enumerating it throws.
                List<OID> _List = null;

                foreach (var _ in _Attempts)
                {
                    var value = _.Value;

                    // An enabled entry is only a counter. Once ResetCounterInMinutes have passed
                    // since its last attempt it is dropped, and the next failure starts again at
                    // one. For example, with 360 and a last failure 400 minutes ago, the entry is
                    // removed.
                    if (value.AccountEnabled)
                    {
                        if (value.Expired(_Settings.ResetCounterInMinutes))
                        {
                            if (_List == null)
                            {
                                _List = new List<OID>();
                            }

                            _List.Add(value.UserID);

                            var info = string.Format("BruteForceProtection counter reset for userID={0}", value.UserID.ToStringRepresentation());

                            TraceSourcePolicy.Instance.TraceInformation(info);
                        }
                    }
                    else if (value.Expired(_Settings.DisableIntervalInMinutes))
                    {
                        // A disabled entry waits DisableIntervalInMinutes from its last attempt.
                        // Every further failure refreshes LastAttemptTime, so attempts against a
                        // locked account push its re-enable time back. For example, with 5 and a
                        // last attempt at 10:00, the account is re-enabled on the first tick at or
                        // after 10:05.
                        try
                        {
                            // This writes the cleared Disabled option through user management. If
                            // that throws, the cached flag stays false and the entry is not listed
                            // for removal, so the next tick tries again.
                            value.AccountEnabled = true;//enable account

                            var info = string.Format("BruteForceProtection (account ENABLED) userID={0}", value.UserID.ToStringRepresentation());

                            TraceSourcePolicy.Instance.TraceInformation(info);

                            if (_List == null)
                            {
                                _List = new List<OID>();
                            }

                            _List.Add(value.UserID);
                        }
                        catch (Exception exception)
                        {
                            var info = string.Format("BruteForceProtection re-enable account failed: userID={0}, {1}", value.UserID.ToStringRepresentation(), exception.ToString());

                            TraceSourcePolicy.Instance.TraceInformation(info);
                        }
                    }
                }
                // After the re-enable, the entry is removed rather than reset, so the user's count
                // restarts from zero.
                if (_List != null && _List.Count > 0)
                {
                    foreach (var _ in _List)
                    {
                        _Attempts.Remove(_);
                    }
                    if (_Attempts.Count == 0)
                    {
                        // Going back to null lets the next tick return at the top without walking
                        // an empty dictionary.
                        _Attempts = null;
                    }
                }
            }
        }

        /// <summary>
        /// Records one failed login for userID and disables the account when the threshold is
        /// reached. The trace message is built and written after the lock is released, so tracing
        /// does not hold up other logins or the timer.
        /// </summary>
        public void ReportAttempt(OID userID, string login, string userName, string password, IPAddress address)
        {
            bool account_disabled = false;
            string message;
            lock (_LockRoot)
            {
                var count = _Settings.BlockAfterAttempts;
                // With BlockAfterAttempts 0, nothing is counted and nothing is traced.
                if (count == 0)
                {
                    return;//brute force protection is disabled
                }

                if (_Attempts == null)
                {
                    _Attempts = new Dictionary<OID, ConnectAttempt>(Converters.OID.EqualityComparer.Instance);
                }

                if (!userID.IsEquals(Schema.Objects.AdministratorUserOID))//administrator account has no lockout
                {
                    ConnectAttempt value;
                    if (!_Attempts.TryGetValue(userID, out value))
                    {
                        value = new ConnectAttempt(userID, _UserManagement);
                        _Attempts[userID] = value;
                    }
                    // For example, with BlockAfterAttempts 3, the third failure inside the reset
                    // window makes Count 3 and disables the account. Later failures keep raising
                    // Count and assign false again, which the setter ignores because the value is
                    // unchanged. If disabling throws, the exception leaves this method and no
                    // trace is written.
                    value.IncrementAttempts();
                    if (value.Count >= count)
                    {
                        value.AccountEnabled = false;
                        account_disabled = true;
                    }
                }
            }

            if (account_disabled)
            {
                message = string.Format("BruteForceProtection attempt: (account DISABLED) login={0} ({1}) userID={2}, address={3}",
                login, userName, userID.ToStringRepresentation(), address);
            }
            else
            {
                message = string.Format("BruteForceProtection attempt: login={0} ({1}) userID={2}, address={3}",
                login, userName, userID.ToStringRepresentation(), address);
            }


            TraceSourcePolicy.Instance.TraceInformation(message);
        }
    }
    /// <summary>
    /// Per-user lockout state. Its own lock guards Count and LastAttemptTime. AccountEnabled takes
    /// no lock here and depends on callers holding BruteForceProtection's lock.
    /// </summary>
    class ConnectAttempt
    {
        object _LockRoot = new object();
        IUserManagment _UserManagement;
        bool _AccountEnabled;

        public ConnectAttempt(OID userID, IUserManagment userManagement)
        {
            this.UserID = userID;
            _UserManagement = userManagement ?? throw new ArgumentNullException("userManagement");
            // The entry starts as enabled whatever the user's stored options are, so the first
            // change to false always reaches user management.
            _AccountEnabled = true;
        }
        public OID UserID { get; protected set; }
        public int Count { get; protected set; }
        public DateTime LastAttemptTime { get; protected set; }
        public bool AccountEnabled
        {
            get
            {
                return _AccountEnabled;
            }
            set
            {
                // Only real changes reach user management. The cached flag is updated only after
                // _EnableAccount returns, so a failed write leaves the old value in place.
                if (value == _AccountEnabled) return;

                _EnableAccount(value);

                _AccountEnabled = value;
            }
        }
        public void IncrementAttempts()
        {
            lock (_LockRoot)
            {
                this.Count++;
                // Local time; Expired measures elapsed minutes against this value.
                this.LastAttemptTime = DateTime.Now;
            }
        }
        public void ClearAttempts()
        {
            lock (_LockRoot)
            {
                Count = 0;
            }
        }

        /// <summary>
        /// Returns true when at least intervalInMinutes have passed since the last increment.
        /// Before any increment, LastAttemptTime is DateTime.MinValue, so the result is true. For
        /// example, with interval 5, a last attempt at 10:00 and now 10:04:59, the elapsed time is
        /// about 4.98 minutes and the result is false.
        /// </summary>
        public bool Expired(int intervalInMinutes)
        {
            lock (_LockRoot)
            {
                if ((DateTime.Now - this.LastAttemptTime).TotalMinutes >= intervalInMinutes)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Reads the user's current info, changes only the Disabled bit and writes back only the
        /// AccountOptions field, so other options are kept. It throws ApplicationException when no
        /// info comes back for the user.
        /// </summary>
        private void _EnableAccount(bool enable)
        {
            var infos = _UserManagement.GetUserInfos(new[] { this.UserID });
            if (infos == null || infos.Length == 0 || infos[0] == null)
            {
                throw new ApplicationException(string.Format("GetUserInfos for user={0} failed", this.UserID.ToStringRepresentation()));
            }

            var info = infos[0];
            if (!enable)
            {
                info.AccountOptions |= AccountOptions.Disabled;
            }
            else
            {
                info.AccountOptions &= ~AccountOptions.Disabled;
            }

            _UserManagement.ChangeInfo(info, ChangeUserInfo.AccountOptions);
        }
    }
}
