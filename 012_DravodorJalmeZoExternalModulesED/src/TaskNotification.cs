namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks
{
	/// <summary>
	/// Служба уведомлений о исполнении напоминаний.
	/// </summary>
	public interface IRecurrentTaskNotification
	{
		/// <summary>
		/// Подписка на уведомления об исполнении напоминаний.
		/// </summary>
		void Advise(IRecurrentTaskNotificable notificatable);

		/// <summary>
		/// Отписка от уведомлений об исполнении напоминаний.
		/// </summary>
		void Unadvise(IRecurrentTaskNotificable notificatable);
	}

	/// <summary>
	/// Обработчик уведомлений о запуске напоминаний.
	/// </summary>
	public interface IRecurrentTaskNotificable
	{
		/// <summary>
		/// Обработчик события запуска напоминания.
		/// </summary>
		/// <param name="taskID">Идентификатор напоминания.</param>
		/// <param name="routePointsIDs">Идентификаторы экземпляров порождённых маршрутов документов.</param>
		void TaskStarted(DS.OID taskID, DS.OID[] routePointsIDs);
	}
}
