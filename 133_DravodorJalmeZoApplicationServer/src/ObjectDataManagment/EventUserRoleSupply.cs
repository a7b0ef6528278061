/*
 * Creates event objects stamped with the acting identity. The author is the user the role manager
 * acts as, the acting author is the actual acting user, and the session OID is the one fixed at
 * construction.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
using DS.Events;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
  internal class EventUserRoleSupply : IEventUserRoleSupply {
    private DS.OID _USID;
    private IManager _RoleManager;
    public EventUserRoleSupply(IManager roleManager, DS.OID usid) {
      if (roleManager == null)
        throw new ArgumentNullException("roleManager");
      _RoleManager = roleManager;
      _USID = usid;
    }
    public DS.Events._Event CreateNewEventWithActingInfo() {
      _Event ev;
      ev = new _Event();
      ev.AuthorInfo.AgentId = _RoleManager.ActAsUserOID;
      ev.ActingAuthorInfo.AgentId = _RoleManager.ActingUserOID;
      ev.AuthorSessionID = _USID;
      return ev;
    }
  }
}
