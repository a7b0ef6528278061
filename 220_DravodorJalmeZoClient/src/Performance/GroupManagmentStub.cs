/*
 * Forwards every group-management call to an inner IGroupManagment, passing each one through
 * IFunctionStats.DoStat with a label of the form "GroupManagment.<member>". Most methods build a
 * list of argument strings with ArgumentLogger before the call. FindGroups formats its one
 * argument by hand. Groups, GroupInfos, GroupNames, Create, CreateEx and Delete use the overload
 * without a list, so their arguments are not recorded. Results travel out of the delegate through
 * a captured local that starts as null or OID.Unspecified, and that starting value is returned if
 * the delegate never assigns it.
 */
namespace Dravodor.JalmeZo.Client.Performance
{
    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Logging;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class GroupManagmentStub : IGroupManagment
    {
        /// <summary>
        /// Target of every forwarded call; set once in the constructor and never replaced.
        /// </summary>
        private IGroupManagment _Manager;
        private IFunctionStats _Stats;

        /// <summary>
        /// A null manager is accepted here and only fails when a member forwards to it. A null
        /// stats throws ArgumentNullException at once.
        /// </summary>
        public GroupManagmentStub(IGroupManagment manager, IFunctionStats stats)
        {
            this._Manager = manager;
            this._Stats = stats ?? throw new ArgumentNullException("stats");
        }

        public DS.OID[] FindGroups(string name)
        {
            List<string> o = new List<string>();
            // Formatted directly rather than with ArgumentLogger. A null name yields the entry
            // "name: " because string concatenation treats null as empty.
            o.Add("name: " + name);
            DS.OID[] result = null;
            this._Stats.DoStat("GroupManagment.FindGroups", o, delegate {
                result = this._Manager.FindGroups(name);
            });
            return result;
        }

        public DS.OID[] Groups
        {
            get
            {
                // Stays null if the delegate does not run, so callers can receive null instead of
                // an empty array.
                DS.OID[] gr = null;
                this._Stats.DoStat("GroupManagment.Groups", delegate {
                    gr = this._Manager.Groups;
                });
                return gr;
            }
        }

        public GroupInfo[] GetGroupInfos(params DS.OID[] groupOIDs)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOIDs, "groupOIDs", o);
            GroupInfo[] grInfo = null;
            this._Stats.DoStat("GroupManagment.GetGroupInfos", o, delegate {
                grInfo = this._Manager.GetGroupInfos(groupOIDs);
            });
            return grInfo;
        }

        public GroupInfo[] GroupInfos
        {
            get
            {
                GroupInfo[] grInfo = null;
                this._Stats.DoStat("GroupManagment.GroupInfos", delegate {
                    grInfo = this._Manager.GroupInfos;
                });
                return grInfo;
            }
        }

        public string[] GroupNames
        {
            get
            {
                string[] names = null;
                this._Stats.DoStat("GroupManagment.GroupNames", delegate {
                    names = this._Manager.GroupNames;
                });
                return names;
            }
        }

        public DS.OID Create(string name, string description)
        {
            // Preset to OID.Unspecified, which is the returned id when the delegate leaves it
            // unassigned. name and description are not recorded.
            DS.OID id = OID.Unspecified;
            this._Stats.DoStat("GroupManagment.Create", delegate {
                id = this._Manager.Create(name, description);
            });
            return id;
        }

        public void CreateEx(DS.OID newGroupOID, string name, string description)
        {
            // No argument list is passed, so the supplied OID, name and description do not appear
            // in the stats entry.
            this._Stats.DoStat("GroupManagment.CreateEx", delegate {
                this._Manager.CreateEx(newGroupOID, name, description);
            });
        }

        public void Delete(DS.OID groupOID)
        {
            // The group OID is not recorded for this call.
            this._Stats.DoStat("GroupManagment.Delete", delegate {
                this._Manager.Delete(groupOID);
            });
        }

        public DS.OID[] GetUsers(DS.OID groupOID)
        {
            List<string> o = new List<string>();
            // The single group OID becomes the argument record. The array from the inner manager
            // is passed back as is.
            ArgumentLogger.Log(groupOID, "groupOID", o);
            DS.OID[] ids = null;
            this._Stats.DoStat("GroupManagment.GetUsers", o, delegate {
                ids = this._Manager.GetUsers(groupOID);
            });
            return ids;
        }

        public bool[] AddUsers(DS.OID groupOID, params DS.OID[] userOIDs)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOID, "groupOID", o);
            // The target group and the user list are both logged into the same list, in parameter
            // order.
            ArgumentLogger.Log(userOIDs, "userOIDs", o);
            bool[] res = null;
            this._Stats.DoStat("GroupManagment.AddUsers", o, delegate {
                res = this._Manager.AddUsers(groupOID, userOIDs);
            });
            return res;
        }

        public bool[] RemoveUsers(DS.OID groupOID, params DS.OID[] userOIDs)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOID, "groupOID", o);
            ArgumentLogger.Log(userOIDs, "userOIDs", o);
            bool[] res = null;
            this._Stats.DoStat("GroupManagment.RemoveUsers", o, delegate {
                res = this._Manager.RemoveUsers(groupOID, userOIDs);
            });
            return res;
        }

        public DS.OID[] GetGroups(DS.OID groupOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOID, "groupOID", o);
            DS.OID[] ids = null;
            this._Stats.DoStat("GroupManagment.GetGroups", o, delegate {
                // Returns the groups tied to groupOID exactly as the inner manager reports them;
                // the stub adds no filtering.
                ids = this._Manager.GetGroups(groupOID);
            });
            return ids;
        }

        public bool[] AddGroups(DS.OID groupOID, params DS.OID[] groupOIDs)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOID, "groupOID", o);
            ArgumentLogger.Log(groupOIDs, "groupOIDs", o);
            bool[] res = null;
            this._Stats.DoStat("GroupManagment.AddGroups", o, delegate {
                res = this._Manager.AddGroups(groupOID, groupOIDs);
            });
            return res;
        }

        /// <summary>
        /// Unlike AddGroups, groupOIDs here is not a params array, so callers must pass an array
        /// explicitly.
        /// </summary>
        public bool[] RemoveGroups(DS.OID groupOID, DS.OID[] groupOIDs)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOID, "groupOID", o);
            ArgumentLogger.Log(groupOIDs, "groupOIDs", o);
            bool[] res = null;
            this._Stats.DoStat("GroupManagment.RemoveGroups", o, delegate {
                res = this._Manager.RemoveGroups(groupOID, groupOIDs);
            });
            return res;
        }

        public DS.OID[] GetActors(DS.OID groupOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOID, "groupOID", o);
            DS.OID[] ids = null;
            this._Stats.DoStat("GroupManagment.GetActors", o, delegate {
                ids = this._Manager.GetActors(groupOID);
            });
            return ids;
        }

        /// <summary>
        /// The whole array is logged and forwarded as one argument.
        /// </summary>
        public bool[] AddActors(DS.OID groupOID, params DS.OID[] usersAndGroupsOIDs)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOID, "groupOID", o);
            ArgumentLogger.Log(usersAndGroupsOIDs, "usersAndGroupsOIDs", o);
            bool[] res = null;
            this._Stats.DoStat("GroupManagment.AddActors", o, delegate {
                res = this._Manager.AddActors(groupOID, usersAndGroupsOIDs);
            });
            return res;
        }

        public bool[] RemoveActors(DS.OID groupOID, params DS.OID[] usersAndGroupsOIDs)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOID, "groupOID", o);
            ArgumentLogger.Log(usersAndGroupsOIDs, "usersAndGroupsOIDs", o);
            bool[] res = null;
            this._Stats.DoStat("GroupManagment.RemoveActors", o, delegate {
                res = this._Manager.RemoveActors(groupOID, usersAndGroupsOIDs);
            });
            return res;
        }

        /// <summary>
        /// Single-actor form with no result. The two OIDs are recorded in the order group, then
        /// actor.
        /// </summary>
        public void RemoveActor(DS.OID groupOID, DS.OID actorOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOID, "groupOID", o);
            ArgumentLogger.Log(actorOID, "actorOID", o);
            this._Stats.DoStat("GroupManagment.RemoveActor", o, delegate {
                this._Manager.RemoveActor(groupOID, actorOID);
            });
        }

        public void ChangeInfo(DS.OID groupOID, string name, string description)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOID, "groupOID", o);
            // name and description are logged as strings alongside the OID, unlike Create and
            // CreateEx, which record no arguments.
            ArgumentLogger.Log(name, "name", o);
            ArgumentLogger.Log(description, "description", o);
            this._Stats.DoStat("GroupManagment.ChangeInfo", o, delegate {
                this._Manager.ChangeInfo(groupOID, name, description);
            });
        }

        public DS.OID[] GetAllUsers(DS.OID groupOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOID, "groupOID", o);
            DS.OID[] ids = null;
            // Forwards under its own label, so its stats stay separate from GetUsers.
            this._Stats.DoStat("GroupManagment.GetAllUsers", o, delegate {
                ids = this._Manager.GetAllUsers(groupOID);
            });
            return ids;
        }

        public DS.OID[] GetAllGroup(DS.OID groupOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(groupOID, "groupOID", o);
            DS.OID[] ids = null;
            // Same pattern as GetAllUsers, recorded under the GetAllGroup label.
            this._Stats.DoStat("GroupManagment.GetAllGroup", o, delegate {
                ids = this._Manager.GetAllGroup(groupOID);
            });
            return ids;
        }
    }
}
