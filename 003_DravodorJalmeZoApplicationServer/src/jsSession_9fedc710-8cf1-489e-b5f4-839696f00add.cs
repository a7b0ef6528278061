using System;
using Dravodor.JalmeZo.ApplicationServer.Remoting;
using Ch.Elca.Iiop.Services;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Scripting;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.VersionsManagement;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring;
using Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater;

namespace Dravodor.JalmeZo.ApplicationServer
{
    /// <summary>
    /// A session is bound to one user and gives access to every per-user manager. Dispose it to
    /// release its server-side resources.
    /// </summary>
    public interface ISession : IDisposable
	{
		//Общее. Начало.
		DS.OID USID{get;}//Уникальный сессионный идентификатор.
		DateTime CreationTime { get;}//Время создания сессии.
		string Origin { get; set;}//Строка, описывающая источник или требователя сессии.
		/// <summary>
		/// The features collection can change what the managers below are able to do.
		/// </summary>
		Features Features{get;}//Коллекция объектов обеспечивающих функциональность. Элементы коллекции могут имет свойства изменяющие состав этой функциональности. 
		//Общее. Окончание.

		//Объекты обеспечивающие функциональность. Начало.
		AccessControl.IManager AccessControlManager{get;}//Управление доступом.
		ObjectDataManagment.IObjectDataManager ObjectDataManager{get;}
		Events.IManager EventsManager{get;}//Управление событиями (расширенное).
		Events.IEventManager EventsManagerSimple{get;}//Управление событиями (простое).
		Managment.TaskManager.IReccurentTaskManager ReccurentTaskManager{get;}
		ExternalModules.IManager ExternalModulesManager{get;}
		/// <summary>
		/// This duplicates IServerTime.UTCTime at the session level.
		/// </summary>
		DateTime UTCTime{get;}
		//Объекты обеспечивающие функциональность. Окончание.

		//Операции. Начало.
		IO.StreamEx CreateStream(StreamKind streamKind);
		ApplicationServer.ITransactionManager TransactionManager{get;}
		Messaging.IManager MessagingManager { get; }
		Localization.IManager LocalizationManager { get; }
		/// <summary>
		/// Создание клона текущей сессии, принадлежащего тому же пользователю, не истекает по таймауту
		/// </summary>
		/// <returns></returns>
		ISession Clone();
		VersionsManagement.IVersionsManager VersionsManager { get; }
		Managment.TaskManager.ITaskManager TaskManager { get; }
		Licensing.IManager LicensingManager { get; }
		Scripting.IManager ScriptingManager { get; }
		/// <summary>
		/// Метод возвращает данные о том, какой профиль пользователя является текущим.
		/// </summary>
		/// <param name="profileOID">Идентификатор текущего профиля.</param>
		/// <param name="modificationTime">Время изменения профиля.</param>
		void GetCurrentUserProfile(out DS.OID profileOID, out DateTime modificationTime);
		//Операции. Окончание.

		Remoting.IRemotingManager RemotingManager { get; }
		ServerSettings.IServerSettings ServerSettings { get; }
		UserSettings.IUserSettings UserSettings { get; }
		IApplicationUpdater ApplicationUpdater { get; }
		IWorkablingMonitoring WorkablingMonitoring { get; }
	}

	/// <summary>
	/// The _internal flag and the administrative flag are passed straight to the implementation.
	/// Administrative sessions should only be created by server-side code.
	/// </summary>
	public interface ISessionFactory
	{
		ISession CreateInternalAdministrativeSession();//Правильней это создавать в AccessControlManager
		ISession CreateAdministrativeSession(bool _internal);
		/// <summary>
		/// The session is created for userOID without a password check, so callers must already
		/// have authenticated that user.
		/// </summary>
		ISession CreateSession(DS.OID userOID, bool administrative, bool _internal);
	}
}
