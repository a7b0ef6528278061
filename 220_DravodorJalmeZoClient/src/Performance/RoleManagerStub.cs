/*
 * Forwards role calls, including acting as another user, to an inner roles IManager. Each call
 * passes through IFunctionStats.DoStat under a label starting with "RoleManager.". Where a method
 * takes parameters, argument strings are gathered with ArgumentLogger. Results come out through a
 * captured local whose preset value is returned if the delegate does not assign it. BeginActAs and
 * EndActAs are forwarded independently, and the stub keeps no record of whether acting is in
 * progress.
 */
namespace Dravodor.JalmeZo.Client.Performance
{
    using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Logging;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class RoleManagerStub : IManager
    {
        private IManager _Manager;
        private IFunctionStats _Stats;

        /// <summary>
        /// stats must be non-null. manager is not checked and is first used when a member forwards
        /// a call.
        /// </summary>
        public RoleManagerStub(IManager manager, IFunctionStats stats)
        {
            this._Manager = manager;
            this._Stats = stats ?? throw new ArgumentNullException("stats");
        }

        public DS.OID[] GetUsersCurrentUserCanActAs()
        {
            DS.OID[] res = null;
            this._Stats.DoStat("RoleManager.GetUsersCurrentUserCanActAs", delegate {
                res = this._Manager.GetUsersCurrentUserCanActAs();
            });
            return res;
        }

        public bool[] CanCurrentUserActAsUsers(params DS.OID[] users)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(users, "users", o);
            bool[] res = null;
            this._Stats.DoStat("RoleManager.CanCurrentUserActAsUsers", o, delegate {
                res = this._Manager.CanCurrentUserActAsUsers(users);
            });
            return res;
        }

        public bool CanCurrentUserActAsUser(DS.OID user)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(user, "user", o);
            // false is the fallback answer if the delegate never runs.
            bool res = false;
            this._Stats.DoStat("RoleManager.CanCurrentUserActAsUser", o, delegate {
                res = this._Manager.CanCurrentUserActAsUser(user);
            });
            return res;
        }

        public DS.OID ActingUserOID
        {
            get
            {
                // Starts at OID.Unspecified, so an unassigned result still returns a defined
                // value.
                DS.OID res = OID.Unspecified;
                this._Stats.DoStat("RoleManager.ActingUserOID", delegate {
                    res = this._Manager.ActingUserOID;
                });
                return res;
            }
        }

        public DS.OID ActAsUserOID
        {
            get
            {
                DS.OID res = OID.Unspecified;
                this._Stats.DoStat("RoleManager.ActAsUserOID", delegate {
                    res = this._Manager.ActAsUserOID;
                });
                return res;
            }
        }

        public void BeginActAs(string userLogin)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(userLogin, "userLogin", o);
            this._Stats.DoStat("RoleManager.BeginActAs", o, delegate {
                this._Manager.BeginActAs(userLogin);
            });
        }

        public void BeginActAs(DS.OID userOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(userOID, "userOID", o);
            // The " v2" suffix keeps the stats for the OID overload apart from those for the login
            // overload.
            this._Stats.DoStat("RoleManager.BeginActAs v2", o, delegate {
                this._Manager.BeginActAs(userOID);
            });
        }

        public void EndActAs()
        {
            // Takes no arguments, so the DoStat overload without a list is used.
            this._Stats.DoStat("RoleManager.EndActAs", delegate {
                this._Manager.EndActAs();
            });
        }
    }
}
