using DS;
using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
	/// <summary>
	/// Интерфейс управления пользователями
	/// </summary>
	[ComVisible(true)]
	public interface IUserManagment
	{
		/// <summary>
		/// The user ID for the specified login
		/// </summary>
		/// <param name="login">User login</param>
		/// <returns>User Identifier</returns>
		OID FindUser(string login);

		/// <summary>
		/// User ID
		/// </summary>
		OID[] Users{get;}

		/// <summary>
		/// "Getting a description of users"
		/// </summary>
		/// <param name="userOIDs">Идентификаторы пользователей</param>
		/// <returns>Описание пользователей</returns>
		UserInfo[] GetUserInfos(params OID[] userOIDs);
		
		/// <summary>
		/// Описание всех пользователей
		/// </summary>
		UserInfo[] UserInfos{get;}		
		
		/// <summary>
		/// Имена "log-in" for all users
		/// </summary>
		string[] UserLogins{get;}
		
		/// <summary>
		/// Создает нового пользователя
		/// </summary>
		/// <param name="userInfo">Параметры создаваемого пользователя</param>
		/// <returns>Идентификатор созданного пользователя</returns>
		OID Create(UserInfo userInfo);

		/// <summary>
		/// Проверяет актуальность учетных записей переданных пользователей,
		/// а также является ли учетная запись неустаревшей (не применения нового формата хранения пароля)
		/// </summary>
		/// <param name="userOIDs">Коллекция OID пользователей</param>
		/// <returns>Истекли ли сроки действия их учетных записей</returns>
		bool[] AreAccountsExpired(params OID[] userOIDs);
		
		/// <summary>
		/// Удаляет пользователя
		/// </summary>
		/// <param name="userOID">OID удаляемого пользователя</param>
		void Delete(OID userOID);
		
		/// <summary>
		/// Позволяет получить интерфейс смены пароля пользователя
		/// </summary>
		/// <param name="userOID">Идентификатор пользователя</param>
		/// <returns>Интерфейс смены пароля пользователя</returns>
		IPasswordChanger ChangePassword(OID userOID);		
		/// <summary>
		/// Позволяет получить интерфейс смены пароля пользователя с указанием старого пароля
		/// </summary>
		/// <param name="userOID">Идентификатор пользователя</param>
		/// <returns>Интерфейс смены пароля пользователя</returns>
		IPasswordChanger2 ChangePassword2(OID userOID);
		
		/// <summary>
		/// Позволяет менять пароль текущего пользователя
		/// </summary>
		/// <returns>Интерфейс смены пароля пользователя</returns>
		IPasswordChanger ChangeMyPassword();
		/// <summary>
		/// This returns a changer with OldScrambledPassword, so the current user's old password can
		/// be verified.
		/// </summary>
		IPasswordChanger2 CheckMyPassword();
		
		/// <summary>
		/// Изменяет информацию о пользователе
		/// </summary>
		/// <param name="userInfo">Информация о пользователе</param>
		/// <param name="changeFlags">
		/// Изменяемые поля. Если соответствующий флаг не указан, соответствующее значение из userInfo
		/// игнорируется (при необходимости в userInfo можно получить текущие значения функцией GetUserInfos)
		/// </param>
		void ChangeInfo(UserInfo userInfo, ChangeUserInfo changeFlags);
		
		/// <summary>
		/// Включает пользователя в указанные группы
		/// </summary>
		/// <param name="userOID">ИД пользователя</param>
		/// <param name="groupOIDs">ИД групп</param>
		/// <returns>
		/// TRUE для добавленных к пользователю групп и FALSE для уже добавленных к пользователю групп
		/// </returns>
		bool[] AddToGroups(OID userOID, params OID[] groupOIDs);
		
		/// <summary>
		/// Исключает пользователя из указанных групп
		/// </summary>
		/// <param name="userOID">ИД пользователя</param>
		/// <param name="groupOIDs">ИД групп</param>
		/// <returns>
		/// TRUE для исключенных из группы пользователей и FALSE для предварительно отсутствовавших в группе пользователей
		/// </returns>
		bool[] RemoveFromGroups(OID userOID, params OID[] groupOIDs);
		
		/// <summary>
		/// Определяет, включен ли указанный пользователь в указанные группы
		/// </summary>
		/// <param name="userOID">Идентификатор пользователя</param>
		/// <param name="groupOIDs">Идентификаторы групп для проверки</param>
		/// <returns>
		/// True - если пользователь входит в соответствующую по индексу группу, False - если не входит.
		/// </returns>
		/// <remarks>
		/// Существует упрощенный вариант функции
		/// </remarks>
		bool[] IsUserInGroups(OID userOID, params OID[] groupOIDs);
		
		/// <summary>
		/// Определяет, включен ли пользователь в указанную группу
		/// </summary>
		/// <param name="userOID">Идентификатор пользователя</param>
		/// <param name="groupOID">Группа</param>
		/// <returns>
		/// True - если пользователь входит в группу, False - если не входит.
		/// </returns>
		/// <remarks>
		/// Существует более тяжелый вариант функции
		/// </remarks>
		bool IsUserInGroup(OID userOID, OID groupOID);
		
		/// <summary>
		/// Определяет, в какие группы входит пользователь
		/// </summary>
		/// <param name="userOID">ИД пользователя</param>
		/// <returns>Список групп, в которые входит пользователь</returns>
		OID[] GetUserGroups(OID userOID);

		/// <summary>
		/// Get the user's login by UserID
		/// </summary>
		/// <param name="userOID">UserID</param>
		/// <returns>User login</returns>
		string GetUserLogin(OID userOID);

		/// <summary>
		/// Get the user's password hash
		/// </summary>
		/// <param name="userID">User ID</param>
		/// <returns>User password hash</returns>
		byte[] GetUserHash(OID userID);
	}
}
