/*
 * Holds the three lockout values read from the password policy object through IObjectDataManager:
 * failed attempts before disabling, minutes until re-enabling, and minutes until the failure
 * counter resets. The constructor loads them once, and Reload can be called again to refresh them.
 * Reload first restores the defaults 0, 5 and 360, then replaces each one with the stored value
 * when it is in range. Out-of-range or missing interval values are written back to the policy
 * object as their defaults, while an invalid attempt count only leaves protection off. The whole
 * reload runs under the lock that every getter also takes.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.AccountsLockoutThreshold
{
    class Settings : ISettings
    {
        IObjectDataManager _Obj;

        object _LockRoot = new object();
        int _DisableIntervalInMinutes;
        int _BlockAfterAttempts;
        int _ResetCounterInMinutes;

        /// <summary>
        /// Reload runs before the constructor returns, so the values are filled as soon as the
        /// object exists; a failure in it propagates out of the constructor.
        /// </summary>
        public Settings(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("IObjectDataManager obj");
            this.Reload();
        }

        public void Reload()
        {
            // The property setters take this same lock again, which a C# lock allows on the thread
            // that already holds it.
            lock (_LockRoot)
            {
            // Defaults are set first, so a null result from GetProperties leaves protection off
            // with the default intervals and writes nothing back.
            this.BlockAfterAttempts = 0;
            this.DisableIntervalInMinutes = 5;
            this.ResetCounterInMinutes = 360;

            // Three tags are requested in a fixed order. The code below reads the results by
            // position and checks each returned tag, so a value at an unexpected position is
            // treated as missing.
            var props = _Obj.GetProperties(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy.Objects.PasswordPolicy.OID, new[] { Attributes.IncorrectLoginAttemptsAfterAccountWillBeDisabled.Tag, Attributes.ReenableAccountTimeInMinutes.Tag, Attributes.ResetIncorrectAttemptsCounterInMinutes.Tag });
            var alist = new List<DS.ObjectProperty>();
            if (props != null)
            {
                if (props[0].PropertyTag.IsEquals(Attributes.IncorrectLoginAttemptsAfterAccountWillBeDisabled.Tag))
                {
                    var sz = props[0].Value.GetlVal();
                    // Values from 0 to 1000 are accepted. Anything else becomes 0, which turns
                    // protection off, and unlike the intervals it is not written back.
                    if (sz < 0 || sz > 1000)
                    {
                        this.BlockAfterAttempts = 0;
                    }
                    else
                    {
                        this.BlockAfterAttempts = sz;
                    }
                }

                // This message is traced only when properties were returned.
                if (this.BlockAfterAttempts == 0)
                {
                    TraceSourcePolicy.Instance.TraceInformation("BruteForceProtection disabled");
                }

                if (props[1].PropertyTag.IsEquals(Attributes.ReenableAccountTimeInMinutes.Tag))
                {
                    var sz = props[1].Value.GetlVal();
                    // For example, a stored 0 becomes 5 and 5 is queued for write-back, while a
                    // stored 30 is kept as is.
                    if (sz < 1 || sz > 525600)
                    {
                        this.DisableIntervalInMinutes = 5;
                        alist.Add(ObjectPropertyBuilder.Create(this.DisableIntervalInMinutes, Attributes.ReenableAccountTimeInMinutes.Tag)); //reset the setting			
                    }
                    else
                    {
                        this.DisableIntervalInMinutes = sz;
                    }

                }
                else
                {
                    // A missing value is handled like an out-of-range one: the default is used and
                    // also stored.
                    this.DisableIntervalInMinutes = 5;
                    alist.Add(ObjectPropertyBuilder.Create(this.DisableIntervalInMinutes, Attributes.ReenableAccountTimeInMinutes.Tag)); //reset the setting				
                }
                if (props[2].PropertyTag.IsEquals(Attributes.ResetIncorrectAttemptsCounterInMinutes.Tag))
                {
                    var sz = props[2].Value.GetlVal();
                    // The lower bound here is 15. For example, a stored 10 becomes 360 and 360 is
                    // queued for write-back.
                    if (sz < 15 || sz > 525600)
                    {
                        this.ResetCounterInMinutes = 360;
                        alist.Add(ObjectPropertyBuilder.Create(this.ResetCounterInMinutes, Attributes.ResetIncorrectAttemptsCounterInMinutes.Tag)); //reset the setting
                    }
                    else
                    {
                        this.ResetCounterInMinutes = sz;
                    }

                }
                else
                {
                    this.ResetCounterInMinutes = 360;
                    alist.Add(ObjectPropertyBuilder.Create(this.ResetCounterInMinutes, Attributes.ResetIncorrectAttemptsCounterInMinutes.Tag)); //reset the setting		
                }
                // Only corrected values are written, in one SetProperties call, and only when at
                // least one value was corrected.
                if (alist.Count > 0)
                {
                    _Obj.SetProperties(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy.Objects.PasswordPolicy.OID, alist.ToArray());
                }

                // When protection is on, the effective values are traced after any corrections.
                if (this.BlockAfterAttempts > 0)
                {
                    TraceSourcePolicy.Instance.TraceInformation(
                        "BruteForceProtection enabled, login attempts:{0}, DisableIntervalInMinutes:{1}, ResetCounterInMinutes:{2}",
                        this.BlockAfterAttempts, this.DisableIntervalInMinutes, this.ResetCounterInMinutes);
                }
            }
            }
        }

        /// <summary>
        /// Each value is read under the shared lock, which Reload holds throughout, so a reader
        /// never sees a partly reloaded set of values.
        /// </summary>
        public int DisableIntervalInMinutes
        {
            get
            {
                lock (_LockRoot)
                {
                    return _DisableIntervalInMinutes;
                }
            }
            protected set
            {
                lock (_LockRoot)
                {
                    _DisableIntervalInMinutes = value;
                }
            }

        }
        public int BlockAfterAttempts
        {
            get
            {
                lock (_LockRoot)
                {
                    return _BlockAfterAttempts;
                }
            }
            protected set
            {
                lock (_LockRoot)
                {
                    _BlockAfterAttempts = value;
                }
            }

        }

        public int ResetCounterInMinutes
        {
            get
            {
                lock (_LockRoot)
                {
                    return _ResetCounterInMinutes;
                }
            }
            protected set
            {
                lock (_LockRoot)
                {
                    _ResetCounterInMinutes = value;
                }
            }

        }
    }
}
