using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer
{
    /// <summary>
    /// <para>
    /// The interface management transaction.
    /// </para>
    /// For example, it can be used to perform several operations as a single unit.
    /// </summary>
	public interface ITransactionManager
	{
		/// <summary>
        /// <para>
		/// Начинает новую транзакцию и возвращает ссылку на нее.
		/// Если транзакция уже была запущена, выполняется исключение.
        /// </para>
		/// </summary>
		/// <returns>Интерфейс транзакции</returns>
		ITransaction BeginTransaction();
		/// <summary>
		/// Начинает новую транзакцию и возвращает ссылку на нее. 
		/// Если транзакция уже запущена, то вернет ссылку на уже запущенную.
        /// <para>
        /// BeginTransactionIfNotExist blocks the object and does not unlock it until
        /// to the completion of the current completion configuration of the object from the database.Transaction.
        /// During this process, the second client needs to derive their settings
        /// they will wait until the lock is released and only when the data are available.
        /// </para>
        /// <para>
        /// Когда после окончания текущей транзакции произойдет освобождение блокировки 
        /// зависит от того был или нет установлен признак bSameTransaction при вызове 
        /// метода IManagerObject_BeginAction и использован последующий вызов EndAction с
        /// bWithoutCommit.Если признак bSameTransaction не был установлен то блокировка 
        /// объекта ообеспечивается до тех пор, пока транзакция не будет завершена вызовом 
        /// Commit().Если признак bSameTransaction был установлен то блокировка объекта 
        /// обеспечивается до тех пор, пока не будет выполнен вызов Commit() для транзакции 
        /// и все вызовы EndAction с bWithoutCommit.
        /// </para>
		/// </summary>
        /// <returns>Интерфейс транзакции</returns>
		ITransaction BeginTransactionIfNotExist();

		/// <summary>Есть ли у клиента начатые, но не завершенные транзакции?</summary>
		bool InTransaction { get;}
	}
}
