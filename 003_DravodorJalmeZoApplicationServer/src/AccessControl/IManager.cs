using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
	/// <summary>
	/// Представляет менеджер управления доступом
	/// </summary>
	[ComVisible(true)]
	public interface IManager
	{
		/// <summary>
		/// Возвращает идентификатор текущего пользователя
		/// </summary>
		DS.OID CurrentUserOID{get;}
        
		/// <summary>
		/// Возвращает менеджер пользователей
		/// </summary>
		IUserManagment UserManagment { get;}
        
		/// <summary>
		/// Возвращает менеджер групп
		/// </summary>
		IGroupManagment GroupManagment { get;}
        
		/// <summary>
		/// Возвращает менеджер ролей
		/// </summary>
        Roles.IManager RoleManager { get; }

		/// <summary>
		/// Определяет, что является участниками - пользователем или группой - по указанным объектам
		/// </summary>
		/// <param name="contentOIDs">Проверяемые объекты</param>		
		ActorIdentity[] WhatAre(params DS.OID[] contentOIDs);

		/// <summary>
		/// Определяет, что является участником - пользователем или группой - по указанному объектам.
		/// </summary>
		/// <param name="contentOID">Проверяемый объект</param>		
		ActorIdentity WhatIs(DS.OID contentOID);
		
		/// <summary>
		/// Возвращает список единичных пользователей всех переданных групп.
		/// </summary>
		/// <param name="actorOIDs">Коллекция участников</param>
		/// <returns>Список списков единичных пользователей для каждого участника переданной колекции.</returns>
		DS.OID[][] SplitActorsToUsers(DS.OID[] actorOIDs);

        /// <summary>
        /// Возвращает менеджер сессий пользователей
        /// </summary>
        IUserSessionManagment UserSessionManagment { get; }
	}
}
