using System;
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment
{
	/// <summary>
	/// Удаляет предыдущие пользовательские сессии после внесения изменений в УЗ и изменения роли.
	/// </summary>
	internal class RemoveSessionsAfterModification : IRemoveSessionsAfterModification
	{
		private IUserSessionsInternal _SessionsController;

		/// <summary>
		/// Разрушает старые сессии после изменения роли или удаления записи учетной записи пользователя или осуществления входа с конца введенного пароля.
		/// </summary>
		/// <param name="sessionsController">Менеджер коллекции управляемых сессий <see cref="IUserSessionsInternal"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="sessionsController"/> is <b>null</b>.</exception>
		public RemoveSessionsAfterModification(IUserSessionsInternal sessionsController)
		{
            _SessionsController = sessionsController ?? throw new ArgumentNullException("sessionsController");
		}

		public void RemoveUserSessions(OID userID, OID connectedUserID)
		{
			// An empty or unspecified user ID is rejected before any sessions are looked up.
			if (userID.IsEmptyOrUnspecified())
				throw new ArgumentException("userID.IsEmptyOrUnspecified", "userID");
			// Переподключающемуся пользователю ничего не делаем.
			if (userID.IsEquals(connectedUserID)) return;

			UserSessionInfo[] sessions = _SessionsController.GetUserSessions(userID);
			// A null or empty result means the user has no sessions, so nothing is disconnected.
			if (sessions == null || sessions.Length == 0)
				return;

			foreach (UserSessionInfo session in sessions)
			{
				OID usid = session.USID;
				// Each session is disconnected separately; if one call throws, the sessions after
				// it stay open.
				_SessionsController.DisconnectUserSession(usid, UserKickByServerReason.SecurityIntrusion);
			}
		}
	}
}
