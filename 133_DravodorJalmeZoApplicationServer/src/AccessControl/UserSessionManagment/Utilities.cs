using System;
using System.Collections.Generic;


namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment
{
	internal static class Utilities
	{
		/// <summary>
		/// Удаляет сессию из переданного списка ссылок
		/// </summary>
		/// <param name="list">список ссылок из которого надо удалить сессию</param>
		/// <param name="sessionToRemove">удаляемая сессия</param>
		/// <returns>true - если после удаления список оказался пустым</returns>
		public static bool RemoveSession(IList<WeakReference> list, ISession sessionToRemove)
		{
			// Entries for collected sessions are removed along the way, and the index steps back
			// after each removal.
			for (int i = 0; i < list.Count; i++)
			{
				ISession session = (ISession)list[i].Target;
				if (session == null || session == sessionToRemove)
				{
					list.RemoveAt(i);
					--i;
				}
			}
			// Returns true when the list is empty afterwards, even if the session was never in it.
			return list.Count == 0;
		}
	}
}
