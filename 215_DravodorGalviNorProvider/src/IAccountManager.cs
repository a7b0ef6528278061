namespace Dravodor.GalviNor.Provider
{
    public interface IAccountManager
    {
        //
        // Functions for accessing the account informations.
        //

        // Used for enumerating the account names. (Use always the same order.)
        string[] AccountNames { get; }

        // Reading account information for specified names.
        // requested fields.
        // accountNames can be empty - then no error occurs.
        AccountInformation[] GetAccountInformation(string[] accountNames, AccountInformation.Fields fields);

        // Reading all account information.
        AccountInformation[] GetFullAccountInformation();
        /// <summary>
        /// Only the properties flagged in fields are expected to be filled. The others may stay
        /// null.
        /// </summary>
        AccountInformation[] GetFullAccountInformation(AccountInformation.Fields fields);

        /// <summary>
        /// fields selects which properties of account are written. Unflagged properties are not
        /// meant to be applied.
        /// </summary>
        void ChangeAccount(AccountInformation account, AccountInformation.Fields fields);
        void CreateAccount(AccountInformation account, AccountInformation.Fields fields);

        // Returns true, if the account can't be used. (Counted as not existant.)
        bool IsAccountLocked(string accountName);
        /// <summary>
        /// A locked account counts as not existing for IsAccountLocked.
        /// </summary>
        void SetAccountLock(string accountName, bool locked);

        // Converts the given name in a valid GalviNor account name. Every unsupported character will be converted.
        string MakeValidGalviNorAccountName(string accountName);

        // Indicates, wether the store already supports SMTP.
        bool SMTPSupportEnabled { get; }

        /// <summary>
        /// keys are free-form entries kept beside the typed fields of AccountInformation.
        /// </summary>
        string[] GetAccountInformation(string accountName, params string[] keys);
        void AddAccountInformation(string accountName, string[] keys, string[] values);
        void ChangeAccount(AccountInformation account, AccountInformation.Fields fields, string[] keys, string[] values);

        int DeleteAccount(string accountName);
        //
        // Functions for routing listing.
        //
        string[] GetRoutList(RouteLevel routeLevel, bool onlyDirection);
        /// <summary>
        /// routeLevel gives the level at which name is added.
        /// </summary>
        void AddRouteItem(string name, RouteLevel routeLevel);

        string HostAddress
        {
            get;
        }
    }
}
