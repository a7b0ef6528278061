using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
	/// <summary>
	///  Task manager interface
	/// </summary>
	public interface ITaskManager
	{
		/// <summary>
		///  Run the handler events by calling "Execute" method for each time event
		/// </summary>
		void UpdateNow();
		/// <summary>
		///  Sets the interval by which, the server will will check timing events 
		/// </summary>
		/// <param name="interval">interval</param>
		/// <returns></returns>
		bool SetIntervalOfQuestioning(System.TimeSpan interval);
		
        /// <summary>
        /// Выполянет событие (рассылку)
        /// </summary>
        /// <param name="taskOID">Идентификатор рассылки</param>
        void ExecuteTask(DS.OID taskOID);
	}

	/// <summary>
	/// Task's executor
    /// The methods of this interface will be called in two cases:
    /// 1) If the client of the server has permission to override those methods in a previous session.
    /// 2) всегда в момент выполнения события в Менеджере времени событий.
    /// Для атрибута ExecutorClassName указывается CLSID класса.
    /// Класс должен реализовывать интерфейс Managment::TaskManager::ITaskExecutor или Managment::TaskManager::ITaskExecutor2
	/// </summary>
	public interface ITaskExecutor : System.IDisposable
	{
		/// <summary>
		/// Executes the specified time event
		/// </summary>
		/// <param name="taskOID">Идентификатор события</param>
		void Execute(DS.OID taskOID);
	}

	/// <summary>
	/// Интерфейс ITaskExecutor2 содержит дополнительные возможности по контролю выполнения процесса обработки события
    /// Для атрибута ExecutorClassName указывается CLSID класса.
    /// Класс должен реализовывать интерфейс Managment::TaskManager::ITaskExecutor или Managment::TaskManager::ITaskExecutor2
	/// </summary>
	public interface ITaskExecutor2 : ITaskExecutor
	{
		/// <summary>
		/// Свойство Session позволет получить доступ к атрибутам (параметрам) рассылки
		/// в обработчики сеанса работы текущего пользователя и, таким образом, к время
		/// событиям в DS для проведения обработки.
		/// Последовательность обращений к Session:
		/// 1. Get("Similar to"), 2. Set("Similar to"), 3. Execute, 4. Set(null)
		/// </summary>
		ISession Session{set; get;}
	}

	/// <summary>
	/// Интерфейс ITaskExecutorStoppable доступен к  необходимости присутствия метода, с помощью которого работа обработчика рассылок
    /// может быть прервана.
    /// Для атрибута ExecutorClassName указывается CLSID класса.
    /// Класс должен реализовывать интерфейс Managment::TaskManager::ITaskExecutor2 или Managment::TaskManager::ITaskExecutorStoppable
	/// </summary>
	public interface ITaskExecutorStoppable
	{
		/// <summary>
		/// Метод, осуществляющий остановку обработки события.
		/// </summary>
		void Stop();
	}

	/// <summary>
	/// Интерфейс управления транзакцией при обработке события.
    /// Для атрибута ExecutorClassName указывается CLSID класса.
    /// Класс должен реализовывать интерфейс Managment::TaskManager::ITaskExecutor или Managment::TaskManager::ITaskExecutor2
	/// </summary>
	public interface ITaskExecutorTransactionControl
	{
		/// <summary>
		/// Определяет будет ли обработка событий выполняться в рамках транзакции.
        /// Внимание!!! Выполнение обработки события внутри транзакции в подавляющем большинстве случаев
        /// является неверной логикой, так как запись данных обработки транзакционно связано с следующим
        /// пунктом задачи.
        /// Это означает что выполнение выполненного пункта не будет записано в БД (будет откачано)
        /// если выполнение очередного пункта привело к ошибке.
        /// Поэтому раздувание транзакции объемом записи данных может привести к огромному количеству
        /// неликвидных записей в БД и сильному замедлению работы системы или даже полному останову.
		/// </summary>
		bool ExecuteTaskInTransaction {get;}
	}
}
