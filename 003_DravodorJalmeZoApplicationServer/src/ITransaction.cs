using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer
{
    /// <summary>
    /// <para>
    /// Interface for call management transaction.
    /// The interface has two types - public and private. Private attributes are used to obtain a reference
    /// to the transaction, to complete the transaction and roll back the connection completion
    /// transaction.
    /// </para>
    /// <remarks>
    /// Do not use directly get the link to the transaction is the TransactionManager.BeginTransaction.
    /// If you need access to transaction use TransactionManager.CurrentTransaction.
    /// </remarks>
    /// </summary>
    public interface ITransaction : IDisposable
    {
        /// <summary>
        /// Затверждает транзакцию.
        /// Все выполненные изменения он станет постоянные и видимые для всех.
        /// После подтверждения транзакции он теряет смысл и его больше нельзя пользоваться.
        /// </summary>
        void Commit();
        /// <summary>
        /// Отменяет все изменения, произведенные в рамках транзакции.
        /// После отмены транзакции он теряет смысл и его больше нельзя пользоваться.
        /// </summary>
        void Rollback();
    }
}
