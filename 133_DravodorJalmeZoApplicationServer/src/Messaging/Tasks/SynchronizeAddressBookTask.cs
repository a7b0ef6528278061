/*
 * Task executor that runs a full address book synchronization through its session's messaging
 * manager. The task framework is expected to set Session before calling Execute, and Execute
 * refuses any task OID except the synchronize-address-book task.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Tasks;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Tasks
{
  internal class SynchronizeAddressBookTask : ITaskExecutor2
  {
    #region [ ISynchronizeAddressBookTask Members ]

    /// <summary>
    /// Any OID other than the schema's synchronize-address-book task raises
    /// TaskNotSupportedException before any work is done.
    /// </summary>
    public void Execute(DS.OID taskOID)
    {
      if (!DS.OIDExtensions.IsEquals(taskOID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Tasks.SynchronizeAddressBookTask.OID))
        throw new TaskNotSupportedException(taskOID);

      // Runs synchronously on the caller's thread through the session assigned to this executor.
      Session.MessagingManager.AddressBook.SynchronizeAllAddressBook();
    }
    #endregion [ ISynchronizeAddressBookTask Members ]

    #region [ ITaskExecutor2 Members ]

          /// <summary>
          /// Gets or sets session.
          /// </summary>
    public ISession Session
    {
      get;
      set;
    }

    #endregion

    #region [ IDisposable Members ]

    /// <summary>
    /// Holds no resources of its own; the session is not disposed here.
    /// </summary>
    public void Dispose()
    {
    }

    #endregion
  }
}
