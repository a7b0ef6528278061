/*
 * Begins transactions on one user connection: when Context reports the calling method as marked, a
 * RemoteTransaction is created and initialized, otherwise a LocalTransaction is returned. Starting
 * a second transaction while one is active throws, while BeginTransactionIfNotExist returns null
 * instead, so its caller must accept a null result.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Security.Policy;
using System.Runtime.CompilerServices;

using FUA = Dravodor.JalmeZo.ApplicationServer;
using FUAC_ODM_DPG = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using FUAT = Dravodor.JalmeZo.ApplicationServer.TransactionsManagment;
using FUAVC = Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.Remoting.Marker;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.TransactionsManagment
{
    using BaseType = DisposableMarshalByRefObject;

    internal class TransactionManager : BaseType, ITransactionManager
    {
        FUAC_ODM_DPG.IUserConnection _UserConnection;

        public TransactionManager(FUAC_ODM_DPG.IUserConnection userConnection)
        {
            _UserConnection = userConnection;
        }

        /// <summary>
        /// NoInlining keeps each of these methods as its own stack frame, so the fixed offset given
        /// to IsCurrentMethodMarked keeps pointing at the same caller frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        ITransaction _InternalBeginTransaction(int stackTraceOffset)
        {
            if (InTransaction)
                throw new InvalidOperationException(Resource.ParallelTransactionsImpossible);

            if (Context.IsCurrentMethodMarked(stackTraceOffset))
            {
                var result = new RemoteTransaction(_UserConnection);
                // Initialize blocks until the dispatcher thread has created the locker and
                // rethrows any error from doing so.
                result.Initialize();

                return result;
            }
            else
            {
                return new LocalTransaction(_UserConnection);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ITransaction BeginTransaction()
        {
            return _InternalBeginTransaction(1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ITransaction BeginTransactionIfNotExist()
        {
            if (InTransaction)
                return null;
            else
                return _InternalBeginTransaction(1);
        }

        /// <summary>
        /// Both properties read the static UserConnection.InTransaction, not anything on
        /// _UserConnection.
        /// </summary>
        static public bool InTransactionStatic
        {
            get { return FUAC_ODM_DPG.UserConnection.InTransaction; }
        }

        public bool InTransaction
        {
            get { return FUAC_ODM_DPG.UserConnection.InTransaction; }
        }
    }
}
