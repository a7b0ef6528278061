/*
 * Holds the state of one document's work session: start time and object size, accumulated review
 * time, the open active interval, the next activity check, the authors and the parent. Every
 * property access locks on the instance. Time builds up in activation intervals: Activate opens
 * one, Deactivate adds its length to ReviewTime and closes it, and Restart zeroes the total. A new
 * instance starts out active.
 */
namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics
{
	using System;

	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

	internal class WorkInformation
	{
		#region Private data members
		DateTime		_StartTime = DateTime.MinValue;
		long			_StartObjectSize;	// object size on Begin

		DateTime		_LastActivationTime = DateTime.MinValue;	// min value when not active
		DS.OID			_StatisticsEntryOID = Objects.UnspecifiedObjectOID;
		public readonly DS.OID			DocumentOID;
		TimeSpan		_ReviewTime;
		DateTime		_NextCheckActivityTime;

		DS.OID			_AuthorOID = Objects.UnspecifiedObjectOID;
		DS.OID			_ActingAuthorOID = Objects.UnspecifiedObjectOID;

		DS.OID			_ParentOID;
		bool			_CheckLinkedDocumentAtEnd;

		bool			_Stopped;
		#endregion // Private data members


		#region Public properties
		public long StartObjectSize
		{
			get { lock (this) return _StartObjectSize; }
			set { lock (this) _StartObjectSize = value; }
		}

		public		DateTime		StartTime
		{
			get { lock (this) return _StartTime; }
			set { lock (this) _StartTime = value; }
		}

		public DateTime LastActivationTime
		{
			get { lock (this) return _LastActivationTime; }
			set { lock (this) _LastActivationTime = value; }
		}

		public DS.OID StatisticsEntryOID
		{
			get { lock (this) return _StatisticsEntryOID; }
			set { lock (this) _StatisticsEntryOID = value; }
		}

		public TimeSpan ReviewTime
		{
			get { lock (this) return _ReviewTime; }
			set { lock (this) _ReviewTime = value; }
		}

		public	DateTime	NextCheckActivityTime
		{
			get { lock (this) return _NextCheckActivityTime; }
			set { lock (this) _NextCheckActivityTime = value; }
		}

		public DS.OID AuthorOID
		{
			get { lock (this) return _AuthorOID; }
			set { lock (this) _AuthorOID = value; }
		}

		public DS.OID ActingAuthorOID
		{
			get { lock (this) return _ActingAuthorOID; }
			set { lock (this) _ActingAuthorOID = value; }
		}

		public DS.OID ParentOID
		{
			get { lock (this) return _ParentOID; }
			// Setting a parent clears CheckLinkedDocumentAtEnd, which has no setter of its own.
			set { lock (this) { _ParentOID = value; _CheckLinkedDocumentAtEnd = false; } }
		}

		public bool CheckLinkedDocumentAtEnd { get { lock (this) return _CheckLinkedDocumentAtEnd; } }

		public bool Stopped
		{
			get { lock (this) return _Stopped; }
			set
			{
				// Only true is accepted; a stopped session becomes unstopped only through
				// Activate.
				if (!value)
					throw new NotSupportedException();

				lock (this)
				{
					// TimeSpan.MaxValue moves the next activity check to DateTime.MaxValue, so a
					// stopped session never comes due.
					this.Deactivate(TimeSpan.MaxValue);

					_Stopped = true;
				}
			}
		}
		#endregion


		#region Constructors
		public WorkInformation(TimeSpan checkActivityTimeout, DS.OID documentOID, DS.OID parentOID, bool checkLinkedDocumentAtEnd)
		{
			_AdjustNextCheckActivityTime(checkActivityTimeout);

			// Start and activation share one timestamp, so the object is Active from construction.
			this._StartTime = this._LastActivationTime = DateTime.UtcNow;
			this.DocumentOID = documentOID;
			_ParentOID = parentOID;
			_CheckLinkedDocumentAtEnd = checkLinkedDocumentAtEnd;
		}
		#endregion // Constructors

		#region Public methods

		/// <summary>
		/// DateTime.MinValue in LastActivationTime marks an inactive session.
		/// </summary>
		public bool Active { get { return LastActivationTime != DateTime.MinValue; } }

		/// <summary>
		/// Must be called under lock
		/// </summary>
		public void Deactivate(TimeSpan checkActivityTimeout)
		{
			lock (this)
			{
				// The helper and properties lock the same instance again; Monitor locks are
				// re-entrant on one thread, so these nested locks do not block.
				this._AdjustNextCheckActivityTime(checkActivityTimeout);

				// If the session was activated at 10:00:00 and is deactivated at 10:05:00, 5
				// minutes are added; a second Deactivate adds nothing because the session is
				// already inactive.
				if (this.Active)
					this.ReviewTime += (DateTime.UtcNow - this.LastActivationTime);

				this.LastActivationTime = DateTime.MinValue;
			}
		}

		/// <summary>
		/// Must be called under lock
		/// </summary>
		public void Activate(TimeSpan checkActivityTimeout)
		{
			lock (this)
			{
				this._AdjustNextCheckActivityTime(checkActivityTimeout);

				// Re-activating keeps the original activation time, so the open interval is not
				// shortened; only the next check moves.
				if (this.Active)
					return;

				this.LastActivationTime = DateTime.UtcNow;
				_Stopped = false;
			}
		}

		/// <summary>
		/// Leaves the activation state alone, so an open interval still counts from its original
		/// start when it is closed.
		/// </summary>
		public void Restart(DateTime now, long objectSize)
		{
			lock (this)
			{
				this._ReviewTime = TimeSpan.Zero;
				this._StartTime = now;
				this._StartObjectSize = objectSize;
			}
		}
		#endregion

		#region Private methods
		private void _AdjustNextCheckActivityTime(TimeSpan checkActivityTimeout)
		{
			// MaxValue is special-cased because DateTime.UtcNow + TimeSpan.MaxValue would exceed
			// the DateTime range and throw.
			lock (this)
				this._NextCheckActivityTime = checkActivityTimeout == TimeSpan.MaxValue ? DateTime.MaxValue : DateTime.UtcNow + checkActivityTimeout;
		}
		#endregion Private methods
	}
}
