/*
 * Wraps an access-control manager so that each member goes through the shared IFunctionStats
 * object under a fixed label, with argument text gathered by ArgumentLogger where a member takes
 * arguments. Calls that return a value run inside a delegate that writes into a captured local,
 * and that local is returned once DoStat comes back. The user, group and role sub-managers are
 * wrapped on first access and then cached, so later calls through them report to the same stats
 * object. The session manager is handed back unwrapped.
 */
namespace Dravodor.JalmeZo.Client.Performance
{
    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.Logging;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class AccessControlManagerStub : IManager
    {
        private IManager _Manager;
        /// <summary>
        /// Cached wrappers, null until the matching property is first read. Each one is built
        /// around the inner manager's sub-manager as it was at that moment.
        /// </summary>
        private UserManagmentStub _UserManager;
        private RoleManagerStub _RoleManager;
        private GroupManagmentStub _GroupManager;
        private IFunctionStats _Stats;

        /// <summary>
        /// manager is stored without a check and is first dereferenced when a member runs. stats
        /// must be non-null, or construction throws ArgumentNullException.
        /// </summary>
        public AccessControlManagerStub(IManager manager, IFunctionStats stats)
        {
            this._Manager = manager;
            this._Stats = stats ?? throw new ArgumentNullException("stats");
        }

        public DS.OID CurrentUserOID
        {
            get
            {
                DS.OID result;
                List<string> o = new List<string>();
                result = default(DS.OID);
                // The empty list means no arguments are recorded. result keeps its default if the
                // delegate never assigns it.
                this._Stats.DoStat("CurrentUserOID", o, () => result = this._Manager.CurrentUserOID);
                return result;
            }
        }

        public IUserManagment UserManagment
        {
            get
            {
                // Only the label is recorded here; building the wrapper is not passed to DoStat.
                this._Stats.DoStat("UserManagment");
                if (this._UserManager == null)
                {
                    this._UserManager = new UserManagmentStub(this._Manager.UserManagment, this._Stats);
                }
                return this._UserManager;
            }
        }

        public IGroupManagment GroupManagment
        {
            get
            {
                this._Stats.DoStat("GroupManagment");
                if (this._GroupManager == null)
                {
                    this._GroupManager = new GroupManagmentStub(this._Manager.GroupManagment, this._Stats);
                }
                return this._GroupManager;
            }
        }

        public ApplicationServer.AccessControl.Roles.IManager RoleManager
        {
            get
            {
                if (this._RoleManager == null)
                {
                    this._RoleManager = new RoleManagerStub(this._Manager.RoleManager, this._Stats);
                }
                // Unlike the other sub-manager properties, the label is recorded after the wrapper
                // may have been created.
                this._Stats.DoStat("RoleManager");
                return this._RoleManager;
            }
        }

        public ActorIdentity[] WhatAre(params DS.OID[] contentOIDs)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(contentOIDs, "contentOIDs", o);
            ActorIdentity[] result = null;
            this._Stats.DoStat("WhatAre", o, () => result = this._Manager.WhatAre(contentOIDs));
            return result;
        }

        public ActorIdentity WhatIs(DS.OID contentOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(contentOID, "contentOID", o);
            // This preset value comes back unchanged if the delegate never assigns result.
            ActorIdentity result = (ActorIdentity)(-2);
            this._Stats.DoStat("WhatIs", o, () => result = this._Manager.WhatIs(contentOID));
            return result;
        }

        public DS.OID[][] SplitActorsToUsers(DS.OID[] actorOIDs)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(actorOIDs, "actorOIDs", o);
            DS.OID[][] result = null;
            this._Stats.DoStat("SplitActorsToUsers", o, () => result = this._Manager.SplitActorsToUsers(actorOIDs));
            return result;
        }

        public ApplicationServer.AccessControl.IUserSessionManagment UserSessionManagment
        {
            get
            {
                this._Stats.DoStat("UserSessionManagment");
                // Returned as is, so calls made on the session manager are not reported to stats.
                return this._Manager.UserSessionManagment;
            }
        }
    }
}
