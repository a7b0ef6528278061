namespace Dravodor.JalmeZo.FileImport.Plugin.CSV
{
    /// <summary>
    /// How an imported account is tied to its directory (LDAP) account. The import wizard starts
    /// its account options from NoChangeActiveDirectoryAccount, cast through Int32 into
    /// AccountOptions, so its value is the one without any account option set.
    /// </summary>
    public enum LDAPLink
    {
        NoChangeActiveDirectoryAccount = 0
    }
}
