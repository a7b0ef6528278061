/*
 * Tracks a group of sessions through weak references, so the group does not keep its sessions
 * alive, and keeps the first session's creation time. Adding and removing are synchronized on the
 * instance, and the snapshot in _GetAllSessions locks the same instance, so they do not
 * interleave. CloseGroup takes that snapshot under the lock, then kicks or disposes each live
 * session outside it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.ControllableSession;


namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment
{
	internal class LogicalSessionGroupDescriptor : IDisposable
	{
		private DateTime _CreationTime;
		/// <summary>
		/// Entries whose session has been collected stay here until a removal or a snapshot prunes
		/// them.
		/// </summary>
		private List<WeakReference> _Sessions;


		public LogicalSessionGroupDescriptor(ISession session)
		{
			_CreationTime = session.CreationTime;
			_Sessions = new List<WeakReference>();
			AddSession(session);
		}

		public DateTime CreationTime { get { return _CreationTime; } }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddSession(ISession session)
		{
			_Sessions.Add(new WeakReference(session));
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool RemoveSession(ISession sessionToRemove)
		{
			// Returns true when the list is empty afterwards; references to collected sessions are
			// dropped in the same pass.
			return Utilities.RemoveSession(_Sessions, sessionToRemove);
		}

		public void CloseGroup()
		{
			ISession[] allSessions = _GetAllSessions();
			foreach (ISession session in allSessions)
			{
				IKickable kickable = session as IKickable;
				if (kickable != null)
					kickable.KickByServer(UserKickByServerReason.ServerShutdown);
				else
					((IDisposable)session).Dispose();
			}
		}

		private ISession[] _GetAllSessions()
		{
			List<ISession> sessions;
			lock (this)
			{
				sessions = new List<ISession>();
				for (int i = 0; i < _Sessions.Count; i++)
				{
					ISession session = (ISession)_Sessions[i].Target;
					if (session == null)
					{
						// The index steps back so the entry shifted into slot i is checked too and
						// not skipped.
						_Sessions.RemoveAt(i);
						--i;
						continue;
					}
					sessions.Add(session);
				}
			}
			return sessions.ToArray();
		}

		public void Dispose()
		{
			_Sessions = null;
		}
	}
}
