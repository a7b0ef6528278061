/*
 * Turns off object-lock checks in the access control manager for as long as this object is alive.
 * The constructor sets IgnoreObjectLocks to true, and Dispose sets it back to false, so it is
 * meant to be used in a using block.
 */
using System;
using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
  /// <summary>
  /// Отключает проверку блокировок объектов на время своего существования.
  /// </summary>
  internal class ObjectLocksIgnorer : DisposableMarshalByRefObject {
    private IAccessControlManagerInternal _AccessControlManager;
    public ObjectLocksIgnorer(IAccessControlManagerInternal accessControlManager) {
      if (accessControlManager == null)
        throw new ArgumentNullException("accessControlManager");
      _AccessControlManager = accessControlManager;
      _AccessControlManager.IgnoreObjectLocks = true;
    }
    protected override void Dispose(bool disposing) {
      base.Dispose(disposing);
      // The flag is reset only on explicit disposal. A finalizer-driven call with disposing false
      // leaves locks ignored.
      if (disposing)
        _AccessControlManager.IgnoreObjectLocks = false;
    }
  }
}
