using DS;
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
	/// <summary>
	/// Интерфейс управления группами
	/// </summary>
	public interface IGroupManagment
	{
		/// <summary>
		/// Возвращает идентификаторы групп, в которых указанное имя входит как подстрока
		/// </summary>
		/// <param name="name">Подстрока для поиска</param>
		/// <returns>Идентификаторы групп</returns>
		OID[] FindGroups(string name);

		/// <summary>
		/// Возвращает идентфиикаторы всех групп
		/// </summary>
		OID[] Groups{get;}

		/// <summary>
		/// Извлекает информацию о группах
		/// </summary>
		/// <param name="groupOIDs">Идентификаторы групп</param>
		/// <returns>Информация о группах</returns>
		GroupInfo[] GetGroupInfos(params OID[] groupOIDs);
		
		/// <summary>
		/// Информация о всех группах
		/// </summary>
		GroupInfo[] GroupInfos{get;}

		/// <summary>
		/// Имена всех групп
		/// </summary>
		string[] GroupNames{get;}

        /// <summary>
        /// Создает новую группу
        /// </summary>
        /// <param name="name">Имя новой группы</param>
        /// <param name="description">Описание новой группы</param>
        /// <returns>Идентификатор новой группы</returns>
		OID Create(string name, string description);

        /// <summary>
        /// Создает новую группу
        /// </summary>
        /// <param name="newGroupOID">Идентификатор новой группы</param>
        /// <param name="name">Имя новой группы</param>
        /// <param name="description">Описание новой группы</param>
        void CreateEx(OID newGroupOID, string name, string description);

		/// <summary>
		/// Удаляет группу
		/// </summary>
		/// <param name="groupOID">Удаляемая группа</param>
		void Delete(OID groupOID);

		/// <summary>
		/// Возвращает идентификторы пользователей группы
		/// </summary>
		/// <param name="groupOID">Идентификатор группы</param>
		/// <returns>Идентификаторы пользователей</returns>
		OID[] GetUsers(OID groupOID);
		
		/// <summary>
		/// Добавляет пользователей в группу
		/// </summary>
		/// <param name="groupOID">Группы</param>
		/// <param name="userOIDs">Пользователи</param>
		/// <returns>
		/// TRUE для пользователей, которые были добавлены в группу и FALSE для пользователей, которые УЖЕ были в группе
		/// </returns>
		bool[] AddUsers(OID groupOID, params OID[] userOIDs);
		
		/// <summary>
		/// Исключает пользователей из группы
		/// </summary>
		/// <param name="groupOID">Группы</param>
		/// <param name="userOIDs">Пользователи</param>
		/// <returns>
		/// TRUE для пользователей, которые были исключены из группы и FALSE для пользователей, которые НЕ были в группе
		/// </returns>
		bool[] RemoveUsers(OID groupOID, params OID[] userOIDs);
		
		/// <summary>
		/// Возвращает идентфикаторы групп, входящих в указанную группу
		/// </summary>
		/// <param name="groupOID">Группа.</param>
		/// <returns>идентификаторы групп, входящих в указанную группу</returns>
		OID[] GetGroups(OID groupOID);

		/// <summary>
		/// Добавляет в группу другие группы
		/// </summary>
		/// <param name="groupOID">Добавляемая группа</param>
		/// <param name="groupOIDs">Входящие в нее группы</param>
		/// <returns>Добавлена ли каждая из групп</returns>
		bool[] AddGroups(OID groupOID, params OID[] groupOIDs);

		/// <summary>
		/// Исключает из группы другие группы
		/// </summary>
		/// <param name="groupOID">Исключаемая группа</param>
		/// <param name="groupOIDs">Включающие в нее группы</param>
		/// <returns>Исключена ли каждая из групп</returns>
		bool[] RemoveGroups(OID groupOID, OID[] groupOIDs);

		/// <summary>
		/// Возвращает идентификаторы пользователей и групп, входящих в группу.
		/// </summary>
		/// <param name="groupOID">Группа</param>
		/// <returns>идентификаторы пользователей</returns>
		OID[] GetActors(OID groupOID);

		/// <summary>
		/// Добавляет в группу других участников (пользователей и групп)
		/// </summary>
		/// <param name="groupOID">Добавляемая группа</param>
		/// <param name="usersAndGroupsOIDs">Идентификаторы пользователей и групп, входящих в группу</param>
		/// <returns>Добавлен ли каждый из участников</returns>
		bool[] AddActors(OID groupOID, params OID[] usersAndGroupsOIDs);

		/// <summary>
		/// Исключает из группы участников (пользователей и другие группы)
		/// </summary>
		/// <param name="groupOID">Исключаемая группа</param>
		/// <param name="usersAndGroupsOIDs">Идентификаторы пользователей и групп, входующих в группу</param>
		/// <returns>Исключен ли каждый из участников</returns>
		bool[] RemoveActors(OID groupOID, params OID[] usersAndGroupsOIDs);

		/// <summary>
		/// Исключить из группы участника (группу или пользователя)
		/// </summary>
		/// <param name="groupOID">Исключаемая группа</param>
		/// <param name="actorOID">Идентификатор участника</param>
		void RemoveActor(OID groupOID, OID actorOID);
		
		/// <summary>
		/// Изменяет информацию о группе
		/// </summary>
		/// <param name="groupOID">Группа</param>
		/// <param name="name">Новое имя группы</param>
		/// <param name="description">Новое описание группы</param>
		void ChangeInfo(OID groupOID, string name, string description);

		/// <summary>
		/// Возвращает идентификаторы пользователей, входящих в группу, и всех их подгрупп, вплоть до последних ловушек.
		/// Ловушки - это группы в составе которых другие группы не встречаются.
		/// </summary>
		/// <param name="groupOID">Группа</param>
		/// <returns>идентификаторы пользователей, входящих в группу, и всех их подгрупп, вплоть до последних ловушек.</returns>
		OID[] GetAllUsers(OID groupOID);
		
		/// <summary>
		/// Возвращает идентификаторы групп, входящих в состав данной и всех вложенных в нее групп.
		/// </summary>
		/// <param name="groupOID">Группа</param>
		/// <returns>идентификаторы групп, входящих в указанную группу и её подгруппы</returns>
		OID[] GetAllGroup(OID groupOID);
	}

}
