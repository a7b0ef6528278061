/*
 * Pairs a subscription name with the time of the last client activity. That time starts at
 * construction and is read and written under a private lock. ToString gives an empty string for a
 * null name.
 */
using System;
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
	class NotificatableData
	{
		public NotificatableData(String subcriptionName)
		{
			this.SubcriptionName = subcriptionName;
			_LastClientActivityTime = DateTime.Now;
		}

		public String SubcriptionName { get; private set; }

		private System.DateTime _LastClientActivityTime;
		public System.DateTime LastClientActivityTime
		{
			get { lock (_LockRoot) { return _LastClientActivityTime; } }
			set { lock (_LockRoot) { _LastClientActivityTime = value; } }
		}

		private Object _LockRoot = new Object();

		public override String ToString()
		{
			return (SubcriptionName != null) ? SubcriptionName : "";
		}
	}
}
