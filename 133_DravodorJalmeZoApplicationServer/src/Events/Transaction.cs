using System;
using System.Runtime.Remoting.Lifetime;
using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
    using FUIS.Localization;
    using ITransaction=Dravodor.JalmeZo.ApplicationServer.ITransaction;

    /// <summary>
    /// Транзакция на получение сообщений по заданной подпиской. Транзакция
    /// заканчивается либо путем вызова метода Commit для подтверждения транзакции,
    /// либо вызовом Rollback для возврата прочитанных сообщений в очередь.
    /// </summary>
    internal class Transaction : MarshalByRefObject, ITransaction, IDisposable
    {
        /// <summary>
        /// Контроллер.
        /// </summary>
        IEventsController _Controller;

        /// <summary>
        /// Уникальное имя подписки.
        /// </summary>
        string _SubscriptionUniqueName;

        /// <summary>
        /// Очередь с временно закрепленными событиями на удаление из постоянной очереди.
        /// </summary>
        PersistentQueue _Queue;


        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="controller">Контроллер.</param>
        /// <param name="subscriptionUniqueName">Уникальное имя подписки.</param>
        public Transaction(IEventsController controller, string subscriptionUniqueName)
        {
            // Yields the rest of the current thread's time slice before the transaction registers
            // with the controller.
            Thread.Sleep(0);
            _Controller = controller;
            _SubscriptionUniqueName = subscriptionUniqueName;
            // The controller refuses a second open transaction on the same subscription. In that
            // case the constructor throws, and no transaction is created.
            if ( !_Controller.StartTransaction(subscriptionUniqueName, this) )
            { // Two transaction for one subscription. I can't be.
                throw new InvalidOperationException(Resource.TransactionWasStartedException);
            }
        }

        /// <summary>
        /// Фиксация транзакции. Считается, что данные были успешно обработаны и операции
        /// над ними должны свершиться.
        /// </summary>
        public void Commit()
        {
            lock( this )
            {
                // A null controller means the transaction has already ended. Calling Commit or
                // Rollback twice therefore throws ObjectDisposedException.
                if ( _Controller == null )
                {
                    throw new ObjectDisposedException(typeof(Transaction).FullName);
                }
                if ( _Queue != null )
                {
                    // Confirms removal of the events taken out of the queue during this
                    // transaction, then releases the queue so it is not committed again.
                    _Queue.CommitDequeue();
                    _Queue = null;
                }
                EndTransaction();
            }
        }

        /// <summary>
        /// Откат транзакции. Отмена всех операций, которые были сделаны в течении транзакции.
        /// </summary>
        public void Rollback()
        {
            lock( this )
            {
                if ( _Controller == null )
                {
                    throw new ObjectDisposedException(typeof(Transaction).FullName);
                }
                // Возвращаются в подписку события из временной очереди.
                if ( _Queue != null )
                {
                    // Returns the dequeued events to the subscription queue, so they can be
                    // received again by a later transaction.
                    _Queue.RollbackDequeue();
                    _Queue = null;
                }
                EndTransaction();
            }
        }


        /// <summary>
        /// Проверяет - была ли завершена транзакция, если нет, то транзакция откатывается.
        /// </summary>
        public void Dispose()
        {
            lock( this )
            {
                // Disposing a transaction that was never finished rolls it back. Disposing one
                // that has already ended does nothing and does not throw.
                if ( _Controller != null )
                {
                    Rollback();
                }
                EndTransaction();
            }
        }

        private void EndTransaction()
        {
            lock( this )
            {
                if ( _Controller != null )
                {
                    // Unregisters the subscription first and then clears _Controller. This lets a
                    // new transaction start on the same subscription, and a second call has no
                    // effect.
                    _Controller.EndTransaction(_SubscriptionUniqueName);
                    _Controller = null;
                }
            }
        }


        /// <summary>
        /// Присоединение временной очереди событий. Проверяет что не закончилась транзакция
        /// и подключают эту очередь для выполнения с ней операций.
        /// </summary>
        /// <param name="queue">Очередь временных заметок о возможных событиях.</param>
        internal void Attach(PersistentQueue queue)
        {
            lock( this )
            {
                // Once the transaction has ended, no queue can be attached to it any more. Events
                // are never left hanging on a finished transaction.
                if ( _Controller == null )
                {
                    throw new ObjectDisposedException(typeof(Transaction).FullName);
                }
                // Only one queue is held. Attaching again replaces the earlier queue without
                // committing or rolling it back.
                _Queue = queue;
            }
        }

        /// <summary>
        /// Данный метод переопределен для замены сроков службы объекта
        /// по умолчанию.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease) base.InitializeLifetimeService();
            // Lease times can only be changed while the lease is still in its initial state. After
            // that the object keeps a 10-minute lease, which is renewed to 10 minutes on each
            // call, and sponsors get 2 minutes to respond.
            if ( lease.CurrentState == LeaseState.Initial )
            {
                lease.InitialLeaseTime = TimeSpan.FromMinutes(10);
                lease.SponsorshipTimeout = TimeSpan.FromMinutes(2);
                lease.RenewOnCallTime = TimeSpan.FromMinutes(10);
            }
            return lease;
        }
    }
}
