/*
 * Forwards user-management calls to an inner IUserManagment, passing each through
 * IFunctionStats.DoStat with a "UserManagment.<member>" label and a list of argument strings. Only
 * Users uses the overload without a list. UserInfos, UserLogins, Create, ChangeMyPassword,
 * ChangeInfo and CheckMyPassword pass an empty list, and every other member fills it with
 * ArgumentLogger. Results leave the delegate through a captured local preset to null, false or
 * OID.Unspecified, and the caller gets that value if the delegate never assigns it.
 * Password-changer objects from the inner manager are handed back without a wrapper, so calls on
 * them are not reported to stats.
 */
namespace Dravodor.JalmeZo.Client.Performance
{
    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Logging;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class UserManagmentStub : IUserManagment
    {
        private IUserManagment _Manager;
        private IFunctionStats _Stats;

        /// <summary>
        /// stats is required and checked. manager is stored unchecked and first used on the first
        /// forwarded call.
        /// </summary>
        public UserManagmentStub(IUserManagment manager, IFunctionStats stats)
        {
            this._Manager = manager;
            this._Stats = stats ?? throw new ArgumentNullException("stats");
        }

        public DS.OID FindUser(string login)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(login, "login", o);
            // This preset is returned if the delegate never assigns res.
            DS.OID res = OID.Unspecified;
            this._Stats.DoStat("UserManagment.FindUser", o, delegate {
                res = this._Manager.FindUser(login);
            });
            return res;
        }

        public DS.OID[] Users
        {
            get
            {
                DS.OID[] res = null;
                // The only member here that uses the DoStat overload without an argument list.
                this._Stats.DoStat("UserManagment.Users", delegate {
                    res = this._Manager.Users;
                });
                return res;
            }
        }

        public UserInfo[] GetUserInfos(params DS.OID[] userOIDs)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(userOIDs, "userOIDs", o);
            UserInfo[] res = null;
            this._Stats.DoStat("UserManagment.GetUserInfos", o, delegate {
                res = this._Manager.GetUserInfos(userOIDs);
            });
            return res;
        }

        public UserInfo[] UserInfos
        {
            get
            {
                UserInfo[] result;
                List<string> o = new List<string>();
                result = null;
                // An empty list is passed, so the entry carries no arguments. The inner array
                // reaches the caller as returned.
                this._Stats.DoStat("UserManagment.UserInfos", o, () => result = this._Manager.UserInfos);
                return result;
            }
        }

        public string[] UserLogins
        {
            get
            {
                string[] result;
                List<string> o = new List<string>();
                result = null;
                this._Stats.DoStat("UserManagment.UserLogins", o, () => result = this._Manager.UserLogins);
                return result;
            }
        }

        public DS.OID Create(UserInfo userInfo)
        {
            List<string> o = new List<string>();
            // userInfo is not logged, only the call itself. OID.Unspecified stands if the delegate
            // leaves result unassigned.
            DS.OID result = OID.Unspecified;
            this._Stats.DoStat("UserManagment.Create", o, delegate {
                result = this._Manager.Create(userInfo);
            });
            return result;
        }

        public bool[] AreAccountsExpired(params DS.OID[] userOIDs)
        {
            List<string> o = new List<string>();
            // The whole OID array is logged under the name userOIDs.
            ArgumentLogger.Log(userOIDs, "userOIDs", o);
            bool[] result = null;
            this._Stats.DoStat("UserManagment.AreAccountsExpired", o, delegate {
                result = this._Manager.AreAccountsExpired(userOIDs);
            });
            return result;
        }

        public void Delete(DS.OID userOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(userOID, "userOID", o);
            this._Stats.DoStat("UserManagment.Delete", o, delegate {
                this._Manager.Delete(userOID);
            });
        }

        public IPasswordChanger ChangePassword(DS.OID userOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(userOID, "userOID", o);
            IPasswordChanger result = null;
            this._Stats.DoStat("UserManagment.ChangePassword", o, delegate {
                // The returned IPasswordChanger is not wrapped, so later calls made on it bypass
                // stats.
                result = this._Manager.ChangePassword(userOID);
            });
            return result;
        }

        public IPasswordChanger2 ChangePassword2(DS.OID userOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(userOID, "userOID", o);
            IPasswordChanger2 result = null;
            // Same as ChangePassword but for IPasswordChanger2, recorded under its own label.
            this._Stats.DoStat("UserManagment.ChangePassword2", o, delegate {
                result = this._Manager.ChangePassword2(userOID);
            });
            return result;
        }

        public IPasswordChanger ChangeMyPassword()
        {
            List<string> o = new List<string>();
            IPasswordChanger result = null;
            this._Stats.DoStat("UserManagment.ChangeMyPassword", o, delegate {
                result = this._Manager.ChangeMyPassword();
            });
            return result;
        }

        public void ChangeInfo(UserInfo userInfo, ChangeUserInfo changeFlags)
        {
            List<string> o = new List<string>();
            // Neither userInfo nor changeFlags is logged; the list stays empty.
            this._Stats.DoStat("UserManagment.ChangeInfo", o, delegate {
                this._Manager.ChangeInfo(userInfo, changeFlags);
            });
        }

        public bool[] AddToGroups(DS.OID userOID, params DS.OID[] groupOIDs)
        {
            List<string> o = new List<string>();
            // The user is logged first, then the group OIDs, so the recorded arguments follow
            // parameter order.
            ArgumentLogger.Log(userOID, "userOID", o);
            ArgumentLogger.Log(groupOIDs, "groupOIDs", o);
            bool[] result = null;
            this._Stats.DoStat("UserManagment.AddToGroups", o, delegate {
                result = this._Manager.AddToGroups(userOID, groupOIDs);
            });
            return result;
        }

        public bool[] RemoveFromGroups(DS.OID userOID, params DS.OID[] groupOIDs)
        {
            List<string> o = new List<string>();
            // Mirrors AddToGroups: the same two arguments are logged in the same order under a
            // different label.
            ArgumentLogger.Log(userOID, "userOID", o);
            ArgumentLogger.Log(groupOIDs, "groupOIDs", o);
            bool[] result = null;
            this._Stats.DoStat("UserManagment.RemoveFromGroups", o, delegate {
                result = this._Manager.RemoveFromGroups(userOID, groupOIDs);
            });
            return result;
        }

        public bool[] IsUserInGroups(DS.OID userOID, params DS.OID[] groupOIDs)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(userOID, "userOID", o);
            ArgumentLogger.Log(groupOIDs, "groupOIDs", o);
            bool[] result = null;
            this._Stats.DoStat("UserManagment.IsUserInGroups", o, delegate {
                result = this._Manager.IsUserInGroups(userOID, groupOIDs);
            });
            return result;
        }

        /// <summary>
        /// Single-group form of IsUserInGroups. false is returned if the delegate does not assign
        /// result.
        /// </summary>
        public bool IsUserInGroup(DS.OID userOID, DS.OID groupOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(userOID, "userOID", o);
            ArgumentLogger.Log(groupOID, "groupOID", o);
            bool result = false;
            this._Stats.DoStat("UserManagment.IsUserInGroup", o, delegate {
                result = this._Manager.IsUserInGroup(userOID, groupOID);
            });
            return result;
        }

        public DS.OID[] GetUserGroups(DS.OID userOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(userOID, "userOID", o);
            DS.OID[] result = null;
            this._Stats.DoStat("UserManagment.GetUserGroups", o, delegate {
                result = this._Manager.GetUserGroups(userOID);
            });
            return result;
        }

        public string GetUserLogin(DS.OID userOID)
        {
            List<string> o = new List<string>();
            ArgumentLogger.Log(userOID, "userOID", o);
            // null is the fallback login if the delegate never assigns result.
            string result = null;
            this._Stats.DoStat("UserManagment.GetUserLogin", o, delegate {
                result = this._Manager.GetUserLogin(userOID);
            });
            return result;
        }

        public byte[] GetUserHash(DS.OID userID)
        {
            List<string> o = new List<string>();
            // Only the OID is logged; the returned byte array is not added to the argument list.
            ArgumentLogger.Log(userID, "userID", o);
            byte[] result = null;
            this._Stats.DoStat("UserManagment.GetUserHash", o, delegate {
                result = this._Manager.GetUserHash(userID);
            });
            return result;
        }

        public IPasswordChanger2 CheckMyPassword()
        {
            List<string> o = new List<string>();
            IPasswordChanger2 result;
            result = null;
            // Returns the inner IPasswordChanger2 unwrapped, as ChangePassword2 does.
            this._Stats.DoStat("UserManagment.CheckMyPassword", o, () => result = this._Manager.CheckMyPassword());
            return result;
        }
    }
}
