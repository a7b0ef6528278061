
namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules
{
	public interface IManager
	{
		DS.OID RegisterExternalModule(ExternalModuleInformation information);
		void UnregisterExternalModule(DS.OID externalModuleOID);
		DS.OID[] ExternalModuleOIDs {get;}

		ExternalModuleInformation[] GetExternalModules(params DS.OID[] oids);
		ExternalModuleInformation GetExternalModuleByName(string name);
		ExternalModuleInformation GetExternalModuleByURL(string url);

		void ChangeExternalModule(ExternalModuleInformation information);
		void StartExternalModule(DS.OID oid);
		void StopExternalModule(DS.OID oid);
        /// <summary>
        /// Oneway returns without waiting for the module to stop, so failures are not reported to
        /// the caller.
        /// </summary>
        void OnewayStopExternalModule(DS.OID oid);
		void RestartExternalModule(DS.OID oid);

		/// <summary>
		/// The result is untyped. Cast it to the interface named by interfaceName.
		/// </summary>
		object GetExternalModuleInterface(string name, string interfaceName);
		object GetExternalModuleInterfaceByOID(DS.OID oid, string interfaceName);

		/// <summary>
		/// Сообщает о (потенциально) существующих проблемах соединения с ВП.
		/// </summary>
		/// <param name="oid">Идентификатор ВП</param>
		void ReportExternalModulePotentialConnectivityProblem(DS.OID oid);
	}

    /// <summary>
    /// Служит для обновления локации ВП, включая обновление имени этого файла в ExternalModulesURL, если имя файла в ней было прописано.
    /// Не следует использовать локальный адрес на 'localhost' или относительный локальный адрес, т.к. при не локальном подключении к серверу
    /// приложений такая локальная локация не актуальна.
    /// Данный интерфейс доступен только для объектов коллекции external modules, созданных из файлов внутренней файловой структуры сервера приложений.
    /// </summary>
    public interface ILocalModulesURLUpdater
    {
        /// <summary>
        /// Обновляет новую локацию ВП. Не следует использовать локальный адрес на 'localhost' или 
        /// относительный локальный адрес, т.к. при не локальном подключении к серверу приложений
        /// такая локальная локация не актуальна.
        /// </summary>
        /// <param name="moduleOID">OID ВП</param>
        /// <param name="newURL">Новая локация</param>
        void UpdateURL(DS.OID moduleOID, string newURL);
    }

    /// <summary>
    /// This extends IManager with registration of modules found in the server's ExternalModules
    /// folder.
    /// </summary>
    public interface IManager2 :  IManager
    {

        /// <summary>
        /// Возвращает массив структур с описанием тех ВП, которые расположены в папке ExternalModules файловой структуры сервера приложений, 
        /// но ещё не зарегистрированы в каталоге по причине отсутствия обновлений.  
        /// </summary>
        /// <returns>Массив структур с описанием незарегистрированных файловых ВП</returns>
        ExternalModuleInformation2[] GetUnregisteredExternalModulesFromFileSystem();

        /// <summary>
        /// Регистрирует внешний модуль. Этот метод будет доступен только для ВП, расположенных в папке ExternalModules серверного приложения. 
        /// Перед вызовом метода рекоммендуется использовать метод GetUnregisteredExternalModulesFromFileSystem, 
        /// который вернет коллекцию структур с описанием элементов.
        /// </summary>
        /// <param name="information">Описание внешнего модуля</param>
        /// <returns>Идентификатор добавленного внешнего модуля</returns>
        DS.OID RegisterExternalModule2(ExternalModuleInformation2 information);
        
    }

    /// <summary>
    /// Modules list the interface names they accept here, for use with GetExternalModuleInterface.
    /// </summary>
    public interface ISupportedInterfaceNamesProvider
    {
        string[] SupportedInterfaceNames { get; }
    }

}
