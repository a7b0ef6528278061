/*
 * Tracks user activity to decide when the UI should be locked. The constructor fixes from the
 * settings whether the policy applies at all, and RenewUserActivityStatus stamps the current local
 * time. LockRequired combines an explicit Locked flag with the idle time, measured against the
 * settings timeout. The activity time and the lock flag are read and written under one shared lock
 * object.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.LockUI
{
	using System;

	public class LockUIManager : ILockUIManager
	{
	    private DateTime _LastUserActivityTime;
        private ILockUISettings _Settings;
        private Boolean _Locked;

        /// <summary>
        /// Guards only the activity time and the Locked flag; LockPolicyEnabled needs no guard
        /// because it is assigned only in the constructor.
        /// </summary>
        private Object _LockRoot = new Object();

        public LockUIManager( ILockUISettings settings )
		{
            if (settings == null)
                throw new ArgumentNullException("settings");
            _Settings = settings;
            this.LockPolicyEnabled = settings.Enabled;
            // Starting the clock at construction means a new manager does not count as idle until
            // a full timeout has passed.
            _LastUserActivityTime = System.DateTime.Now;
		}

        public DateTime LastUserActivityTime
        {
            get
            {
                lock (_LockRoot)
                    return _LastUserActivityTime;
            }
            private set
            {
                lock (_LockRoot)
                    _LastUserActivityTime = value;
            }
        }

        public Boolean LockPolicyEnabled
        {
            get;
            private set;
        }

        public Boolean LockRequired
        {
            get
            {
                // A disabled policy wins over everything else, so this returns false even when
                // Locked has been set.
                if (this.LockPolicyEnabled == false)
                    return false;
                if (this.Locked == true)
                    return true;

                TimeSpan timeout = _Settings.Timeout;

                // The comparison is strictly greater: with a 10 minute timeout, 10.5 idle minutes
                // gives true and exactly 10 gives false. The timeout is read from the settings on
                // every call.
                if ((DateTime.Now - this.LastUserActivityTime).TotalMinutes > timeout.TotalMinutes)
                    return true;

                return false;
            }
         }

        public Boolean Locked
        {
            get
            {
                lock (_LockRoot)
                    return _Locked;
            }
            set
            {
                lock (_LockRoot)
                    _Locked = value;
            }
        }

		public void RenewUserActivityStatus()
		{
            // With the policy off, the timestamp stays at construction time, and LockRequired
            // returns false before it looks at that timestamp.
            if (this.LockPolicyEnabled == false)
                return;
            this.LastUserActivityTime = System.DateTime.Now;
		}

        public override string ToString()
        {
            return String.Format("{0}", LastUserActivityTime);
        }

   }
}
