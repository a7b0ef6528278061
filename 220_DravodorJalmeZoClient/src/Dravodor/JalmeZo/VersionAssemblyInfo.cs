namespace Dravodor.JalmeZo
{
    /// <summary>
    /// Revision for the forked versions.
    /// When someone makes a branch, the Revision is new in it.
    /// 6.6.847.1 - you are in the branch number 1.
    /// In a new version he can increase "AssemblyVersionRevision"
    /// and remove tags in each project of his new branch.
    /// He can change AssemblyVersion only time per year or so, when he is ready to move it away from the standard branch
    /// </summary>
    static class VersionAssemblyInfo
    {
        /// <summary>
        /// Format ver1.ver2.build.revision
        /// </summary>
        public const string InformationalVersion = "7.2 (Release build 7.2.39.18039)";
        /// <summary>
        /// Build postponing relative to Date.Now.Month
        /// It allows getting the same AssemblyVersion/VersionStamp for different builds within not more than a month
        /// and safely increments a value once per year
        /// <para>
        /// Like this:
        /// assemblyVer.Build = DateTime.Now.Year - 2017 + 1 + assemblyVer.Build - (BuildTimestamp / 100 - (BuildTimestamp / 1000000) * 10000); // Months (builds) from 2017.
        /// </para>
        /// </summary>
        public const long BuildTimestamp = 133457184783330357L;
    }
}
