namespace Dravodor.GalviNor.Provider
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Dravodor.GalviNor.Provider.FPKProcessor;

    /// <summary>
    /// GalviNor account management: the IAccountManager the VelveLin transport (part 230) hands out and uses itself.
    /// Written from its callers (230's ServerSession, AccountManager2, the user, certificate and name synchronizers;
    /// 204 and 200 through IAccountManager). Every call reaches the GalviNor router through the FPK processor
    /// (ProcessorStarter), as the rest of this library does; a router code other than 0 is raised with its
    /// RouterErrors description, except from DeleteAccount, whose callers test the code themselves.
    /// </summary>
    /// <remarks>
    /// An account is a direction (the box, DirAdd) with the abonent's route item. Its properties are the
    /// RouterAccountKeys of the abonent; they are read with GetAbonentInfo and written back, whole, as the
    /// parameters item, the way 230's AccountManager2.AddAccountInformation does.
    /// </remarks>
    public class AccountManager : MarshalByRefObject, IAccountManager
    {
        /// <summary>
        /// Address of the parameters route item that carries an account's properties (as in AccountManager2).
        /// </summary>
        private const string _ParametersItemAddress = "LES5";

        /// <summary>
        /// Key of the account's SMTP gateway e-mail address; RouterAccountKeys has none.
        /// </summary>
        private const string _EmailKey = "#EMAIL";

        /// <summary>
        /// The AccountInformation fields and the router keys they are kept under.
        /// </summary>
        private static readonly KeyValuePair<AccountInformation.Fields, string>[] _FieldKeys = new KeyValuePair<AccountInformation.Fields, string>[]
        {
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.Address, RouterAccountKeys.Address),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.DisplayName, RouterAccountKeys.FullName),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.Description, RouterAccountKeys.Comment),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.CertificateIDs, RouterAccountKeys.ObtelixID),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.City, RouterAccountKeys.City),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.Country, RouterAccountKeys.Country),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.Department, RouterAccountKeys.Department),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.FirstName, RouterAccountKeys.FirstName),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.Job, RouterAccountKeys.Job),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.Organization, RouterAccountKeys.Organiztion),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.Phone, RouterAccountKeys.Phone),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.PostAddress, RouterAccountKeys.PostAddress),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.PostIndex, RouterAccountKeys.PostIndex),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.Region, RouterAccountKeys.Region),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.Room, RouterAccountKeys.Room),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.SurName, RouterAccountKeys.SurName),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.Street, RouterAccountKeys.Street),
            new KeyValuePair<AccountInformation.Fields, string>(AccountInformation.Fields.DepartmentLocationString, RouterAccountKeys.DepartmentLocationString),
        };

        #region IAccountManager

        /// <summary>
        /// The abonents the router lists, sorted so that the order is always the same.
        /// </summary>
        public string[] AccountNames
        {
            get
            {
                string[] names = ProcessorStarter.GetRoutList(Router.RouteLevel.GetAbonentsSection.ToString());
                if (names == null)
                    return new string[0];
                Array.Sort(names, StringComparer.OrdinalIgnoreCase);
                return names;
            }
        }

        /// <summary>
        /// One entry per name, in the same order; null for an account the router does not know.
        /// </summary>
        public AccountInformation[] GetAccountInformation(string[] accountNames, AccountInformation.Fields fields)
        {
            if (accountNames == null)
                throw new ArgumentNullException("accountNames");

            AccountInformation[] result = new AccountInformation[accountNames.Length];
            for (int i = 0; i < accountNames.Length; i++)
            {
                Dictionary<string, string> properties;
                if (string.IsNullOrEmpty(accountNames[i]) || _ReadProperties(accountNames[i], out properties) != 0 || properties == null)
                    continue;
                result[i] = _ToAccountInformation(accountNames[i], properties, fields);
            }
            return result;
        }

        public AccountInformation[] GetFullAccountInformation()
        {
            return GetFullAccountInformation(AccountInformation.Fields.All);
        }

        public AccountInformation[] GetFullAccountInformation(AccountInformation.Fields fields)
        {
            return GetAccountInformation(AccountNames, fields);
        }

        /// <summary>
        /// Writes the flagged fields of the account (found by its Name); a null value clears the key.
        /// </summary>
        public void ChangeAccount(AccountInformation account, AccountInformation.Fields fields)
        {
            ChangeAccount(account, fields, new string[0], new string[0]);
        }

        /// <summary>
        /// Creates the box (direction) and its abonent route item, and takes the direction back when the
        /// route item cannot be added.
        /// </summary>
        public void CreateAccount(AccountInformation account, AccountInformation.Fields fields)
        {
            if (account == null)
                throw new ArgumentNullException("account");
            if (string.IsNullOrEmpty(account.Name))
                throw new ArgumentNullException("account.Name");

            string accountName = account.Name.ToUpperInvariant();
            Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            PrepareBaseAccountData(account, fields, properties);

            string address = (fields & AccountInformation.Fields.Address) != 0 && !string.IsNullOrEmpty(account.Address)
                ? account.Address
                : GalviNorAccountHelper.EscapeGalviNorPropertyValue(ProcessorStarter.CreateAddress(accountName));
            properties[RouterAccountKeys.Address] = address;

            KeyValuePair<Router.RouteLevel, string> lastLevel = _LastLevel(address);
            _Check(ProcessorStarter.DirAdd(accountName, 0, false, false, false, 0));
            try
            {
                _Check(ProcessorStarter.AddRouteItem(accountName, lastLevel.Value, lastLevel.Key.ToString(),
                    Router.RouteModifier.Abonent.ToString(), properties));
            }
            catch
            {
                try
                {
                    ProcessorStarter.DirDelete(accountName);
                }
                catch { }
                throw;
            }
        }

        /// <summary>
        /// A locked direction counts as not existing.
        /// </summary>
        public bool IsAccountLocked(string accountName)
        {
            return ProcessorStarter.CheckDirectionIsLocked(accountName);
        }

        /// <summary>
        /// Rewrites the direction with the given lock and its other settings as they are.
        /// </summary>
        public void SetAccountLock(string accountName, bool locked)
        {
            int priority, callInterval;
            bool isEnabled, isCallEvenEmpty, isOnlyIncoming;
            _Check(ProcessorStarter.DirGetByName(accountName, out priority, out isEnabled, out isCallEvenEmpty, out isOnlyIncoming, out callInterval));
            _Check(ProcessorStarter.DirModify(accountName, accountName, priority, locked, isCallEvenEmpty, isOnlyIncoming, callInterval));
        }

        /// <summary>
        /// Box names stand unquoted on the processor's command line, as folder names and as the PN level of an
        /// address, so every character other than a Latin letter, a digit or '_' becomes '_'.
        /// </summary>
        public string MakeValidGalviNorAccountName(string accountName)
        {
            if (accountName == null)
                return null;

            StringBuilder result = new StringBuilder(accountName.Length);
            foreach (char ch in accountName)
            {
                bool valid = (ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9') || ch == '_';
                result.Append(valid ? ch : '_');
            }
            return result.ToString();
        }

        public bool SMTPSupportEnabled
        {
            get { return ProcessorStarter.SMTPSupportEnabled; }
        }

        /// <summary>
        /// The values of the given keys, in order; null for a key the account does not have.
        /// </summary>
        public string[] GetAccountInformation(string accountName, params string[] keys)
        {
            if (keys == null)
                throw new ArgumentNullException("keys");

            Dictionary<string, string> properties;
            _Check(_ReadProperties(accountName, out properties));

            string[] values = new string[keys.Length];
            for (int i = 0; i < keys.Length; i++)
            {
                if (properties != null && keys[i] != null)
                    properties.TryGetValue(keys[i], out values[i]);
            }
            return values;
        }

        /// <summary>
        /// Sets the given keys on the account; keys are upper-cased, and the account's other properties are kept.
        /// </summary>
        public void AddAccountInformation(string accountName, string[] keys, string[] values)
        {
            if (string.IsNullOrEmpty(accountName))
                throw new ArgumentNullException("accountName");
            if (keys == null)
                throw new ArgumentNullException("keys");
            if (values == null)
                throw new ArgumentNullException("values");
            if (keys.Length != values.Length)
                throw new ArgumentException("keys.Length != values.Length");

            Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            for (int i = 0; i < keys.Length; i++)
            {
                if (string.IsNullOrEmpty(keys[i]))
                    throw new ArgumentException("key is empty at index " + i.ToString());
                properties[keys[i].ToUpper()] = values[i];
            }
            _WriteProperties(accountName, properties);
        }

        public void ChangeAccount(AccountInformation account, AccountInformation.Fields fields, string[] keys, string[] values)
        {
            if (account == null)
                throw new ArgumentNullException("account");
            if (string.IsNullOrEmpty(account.Name))
                throw new ArgumentNullException("account.Name");
            if (keys == null || values == null || keys.Length != values.Length)
                throw new ArgumentException("keys.Length != values.Length");

            Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            foreach (KeyValuePair<AccountInformation.Fields, string> fieldKey in _FieldKeys)
            {
                if ((fields & fieldKey.Key) != 0)
                    properties[fieldKey.Value] = GalviNorAccountHelper.EscapeGalviNorPropertyValue(_GetField(account, fieldKey.Key));
            }
            for (int i = 0; i < keys.Length; i++)
            {
                if (string.IsNullOrEmpty(keys[i]))
                    throw new ArgumentException("key is empty at index " + i.ToString());
                properties[keys[i].ToUpper()] = values[i];
            }
            _WriteProperties(account.Name, properties);
        }

        /// <summary>
        /// Deletes the box (direction) and then its abonent route item. The router's code is returned as it is:
        /// -7 means the router still held the direction, and the callers try once more.
        /// </summary>
        public int DeleteAccount(string accountName)
        {
            int rc = ProcessorStarter.DirDelete(accountName);
            if (rc != 0)
                return rc;
            return ProcessorStarter.DeleteAccount(accountName, Router.RouteLevel.PN.ToString(), Router.RouteModifier.Abonent.ToString());
        }

        /// <summary>
        /// The route items of a level, or only the directions when onlyDirection is set.
        /// </summary>
        public string[] GetRoutList(RouteLevel routeLevel, bool onlyDirection)
        {
            string level = onlyDirection ? Router.RouteLevel.GetDirection.ToString() : _ToRouterLevel(routeLevel).ToString();
            string[] list = ProcessorStarter.GetRoutList(level);
            return list ?? new string[0];
        }

        /// <summary>
        /// Adds a route level item (an address book level such as ORG or OU) named name.
        /// </summary>
        public void AddRouteItem(string name, RouteLevel routeLevel)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            _Check(ProcessorStarter.AddRouteItem(name, name, _ToRouterLevel(routeLevel).ToString(), Router.RouteModifier.Direction.ToString(), null));
        }

        public string HostAddress
        {
            get { return ProcessorStarter.HostAddress; }
        }

        #endregion

        #region Account e-mail (SMTP gateway)

        /// <summary>
        /// The e-mail address a box gets on the SMTP gateway: the box name at the domain that the host's own
        /// address levels give, written from the deepest level up as RFC 2156 maps an O/R address to a domain
        /// (host "C:UA/ADMD:A/ORG:B/PN:_$$HOST" and box "BOX" give "box@b.a.ua"). Characters a domain label
        /// cannot hold become '-'.
        /// </summary>
        public static string GenerateEmailAddress(string boxName)
        {
            if (string.IsNullOrEmpty(boxName))
                return string.Empty;

            List<string> labels = new List<string>();
            foreach (string level in (ProcessorStarter.HostAddress ?? string.Empty).Split('/'))
            {
                string[] parts = level.Split(':');
                if (parts.Length != 2 || string.IsNullOrEmpty(parts[1]) || parts[0].Trim() == "PN")
                    continue;
                string label = _ToDomainLabel(parts[1], false);
                if (label.Length != 0)
                    labels.Insert(0, label);
            }

            string localPart = _ToDomainLabel(boxName, true);
            return labels.Count == 0 ? localPart : localPart + "@" + string.Join(".", labels.ToArray());
        }

        /// <summary>
        /// Gives an existing box another e-mail address.
        /// </summary>
        public static void RenameSMTPEmailAddress(string boxName, string newEmailAddress)
        {
            _SetEmail(boxName, newEmailAddress);
        }

        /// <summary>
        /// Sets the e-mail address of a box.
        /// </summary>
        public static void UseBoxSMTPEmailAddress(string boxName, string emailAddress)
        {
            _SetEmail(boxName, emailAddress);
        }

        #endregion

        /// <summary>
        /// Puts the router keys of the flagged fields of account into propsValues (the name, which is the box
        /// itself, is not one of them). Values are escaped for the router's store.
        /// </summary>
        public static void PrepareBaseAccountData(AccountInformation account, AccountInformation.Fields fields, Dictionary<string, string> propsValues)
        {
            if (account == null)
                throw new ArgumentNullException("account");
            if (propsValues == null)
                throw new ArgumentNullException("propsValues");

            foreach (KeyValuePair<AccountInformation.Fields, string> fieldKey in _FieldKeys)
            {
                if ((fields & fieldKey.Key) != 0)
                    propsValues[fieldKey.Value] = GalviNorAccountHelper.EscapeGalviNorPropertyValue(_GetField(account, fieldKey.Key));
            }
        }

        #region Implementation

        private static void _SetEmail(string boxName, string emailAddress)
        {
            if (string.IsNullOrEmpty(boxName))
                throw new ArgumentNullException("boxName");

            Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            properties[_EmailKey] = GalviNorAccountHelper.EscapeGalviNorPropertyValue(emailAddress);
            _WriteProperties(boxName.ToUpperInvariant(), properties);
        }

        /// <summary>
        /// The account's properties; null when the router gives none for it.
        /// </summary>
        private static int _ReadProperties(string accountName, out Dictionary<string, string> properties)
        {
            properties = null;
            Dictionary<string, Dictionary<string, string>> abonents;
            int rc = ProcessorStarter.GetAbonentInfo(accountName, Router.RouteLevel.GetAbonentFields.ToString(), out abonents);
            if (rc != 0)
                return rc;
            if (!abonents.TryGetValue(accountName, out properties) && abonents.Count == 1)
            {
                foreach (Dictionary<string, string> single in abonents.Values)
                    properties = single;
            }
            return 0;
        }

        /// <summary>
        /// The given properties win; the account's other properties are written back with them.
        /// </summary>
        private static void _WriteProperties(string accountName, Dictionary<string, string> properties)
        {
            Dictionary<string, string> existing;
            int rc = _ReadProperties(accountName, out existing);
            if (rc != 0)
                throw new InvalidOperationException("Router.GetAbonentInfo failed with code " + rc);
            if (existing != null)
            {
                foreach (KeyValuePair<string, string> property in existing)
                {
                    if (!properties.ContainsKey(property.Key))
                        properties[property.Key] = property.Value;
                }
            }
            _Check(ProcessorStarter.AddRouteItem(accountName, _ParametersItemAddress, Router.RouteLevel.GetAbonentFields.ToString(),
                Router.RouteModifier.Abonent.ToString(), properties));
        }

        private static void _Check(int rc)
        {
            if (rc != 0)
                throw new InvalidOperationException(RouterErrors.GetErrorDescription((RouterErrors.Errors)rc));
        }

        private static AccountInformation _ToAccountInformation(string accountName, Dictionary<string, string> properties, AccountInformation.Fields fields)
        {
            AccountInformation info = new AccountInformation();
            foreach (KeyValuePair<AccountInformation.Fields, string> fieldKey in _FieldKeys)
            {
                string value;
                if ((fields & fieldKey.Key) != 0 && properties.TryGetValue(fieldKey.Value, out value))
                    _SetField(info, fieldKey.Key, value);
            }
            if ((fields & AccountInformation.Fields.Name) != 0)
                info.Name = accountName;
            string email;
            if (properties.TryGetValue(_EmailKey, out email))
                info.Email = email;
            return info;
        }

        private static string _GetField(AccountInformation info, AccountInformation.Fields field)
        {
            switch (field)
            {
                case AccountInformation.Fields.Address: return info.Address;
                case AccountInformation.Fields.DisplayName: return info.DisplayName;
                case AccountInformation.Fields.Description: return info.Description;
                case AccountInformation.Fields.CertificateIDs: return info.CertificateIDs == null ? null : string.Join(",", info.CertificateIDs);
                case AccountInformation.Fields.City: return info.City;
                case AccountInformation.Fields.Country: return info.Country;
                case AccountInformation.Fields.Department: return info.Department;
                case AccountInformation.Fields.FirstName: return info.FirstName;
                case AccountInformation.Fields.Job: return info.Job;
                case AccountInformation.Fields.Organization: return info.Organization;
                case AccountInformation.Fields.Phone: return info.Phone;
                case AccountInformation.Fields.PostAddress: return info.PostAddress;
                case AccountInformation.Fields.PostIndex: return info.PostIndex;
                case AccountInformation.Fields.Region: return info.Region;
                case AccountInformation.Fields.Room: return info.Room;
                case AccountInformation.Fields.SurName: return info.SurName;
                case AccountInformation.Fields.Street: return info.Street;
                case AccountInformation.Fields.DepartmentLocationString: return info.DepartmentLocationString;
            }
            return null;
        }

        private static void _SetField(AccountInformation info, AccountInformation.Fields field, string value)
        {
            switch (field)
            {
                case AccountInformation.Fields.Address: info.Address = value; break;
                case AccountInformation.Fields.DisplayName: info.DisplayName = value; break;
                case AccountInformation.Fields.Description: info.Description = value; break;
                case AccountInformation.Fields.CertificateIDs:
                    // Kept as one comma-separated list (230's certificate synchronizer writes it so).
                    List<string> ids = new List<string>();
                    foreach (string id in value.Split(','))
                    {
                        if (id.Trim().Length != 0)
                            ids.Add(id.Trim());
                    }
                    info.CertificateIDs = ids.ToArray();
                    break;
                case AccountInformation.Fields.City: info.City = value; break;
                case AccountInformation.Fields.Country: info.Country = value; break;
                case AccountInformation.Fields.Department: info.Department = value; break;
                case AccountInformation.Fields.FirstName: info.FirstName = value; break;
                case AccountInformation.Fields.Job: info.Job = value; break;
                case AccountInformation.Fields.Organization: info.Organization = value; break;
                case AccountInformation.Fields.Phone: info.Phone = value; break;
                case AccountInformation.Fields.PostAddress: info.PostAddress = value; break;
                case AccountInformation.Fields.PostIndex: info.PostIndex = value; break;
                case AccountInformation.Fields.Region: info.Region = value; break;
                case AccountInformation.Fields.Room: info.Room = value; break;
                case AccountInformation.Fields.SurName: info.SurName = value; break;
                case AccountInformation.Fields.Street: info.Street = value; break;
                case AccountInformation.Fields.DepartmentLocationString: info.DepartmentLocationString = value; break;
            }
        }

        /// <summary>
        /// The deepest level of an address ("C:UA/ADMD:A/PN:BOX" gives PN and "BOX"); the router takes the
        /// abonent's item at that level.
        /// </summary>
        private static KeyValuePair<Router.RouteLevel, string> _LastLevel(string address)
        {
            KeyValuePair<Router.RouteLevel, string> last = new KeyValuePair<Router.RouteLevel, string>(Router.RouteLevel.C, string.Empty);
            foreach (string level in address.Split('/'))
            {
                string[] parts = level.Split(':');
                Router.RouteLevel routeLevel;
                if (parts.Length == 2 && parts[1].Length != 0 && _TryParseLevel(parts[0].Trim(), out routeLevel))
                    last = new KeyValuePair<Router.RouteLevel, string>(routeLevel, parts[1]);
            }
            return last;
        }

        private static bool _TryParseLevel(string key, out Router.RouteLevel routeLevel)
        {
            switch (key)
            {
                case "C": routeLevel = Router.RouteLevel.C; return true;
                case "ADMD": routeLevel = Router.RouteLevel.ADMD; return true;
                case "PRMD": routeLevel = Router.RouteLevel.PRMD; return true;
                case "ORG": routeLevel = Router.RouteLevel.ORG; return true;
                case "OU": routeLevel = Router.RouteLevel.OU; return true;
                case "PN": routeLevel = Router.RouteLevel.PN; return true;
            }
            routeLevel = Router.RouteLevel.C;
            return false;
        }

        private static Router.RouteLevel _ToRouterLevel(RouteLevel routeLevel)
        {
            switch (routeLevel)
            {
                case RouteLevel.C: return Router.RouteLevel.C;
                case RouteLevel.ADMD: return Router.RouteLevel.ADMD;
                case RouteLevel.PRMD: return Router.RouteLevel.PRMD;
                case RouteLevel.ORG: return Router.RouteLevel.ORG;
                case RouteLevel.OU: return Router.RouteLevel.OU;
                case RouteLevel.PN: return Router.RouteLevel.PN;
            }
            throw new ArgumentOutOfRangeException("routeLevel");
        }

        /// <summary>
        /// Lower case; any character other than a Latin letter or a digit (or '_', where the local part is
        /// made) becomes '-'.
        /// </summary>
        private static string _ToDomainLabel(string value, bool keepUnderscore)
        {
            StringBuilder label = new StringBuilder(value.Length);
            foreach (char ch in value.Trim().ToLowerInvariant())
                label.Append((ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9') || (keepUnderscore && ch == '_') ? ch : '-');
            return label.ToString().Trim('-');
        }

        #endregion
    }
}
