namespace Dravodor.JalmeZo
{
    #region VersionAssemblyInfo

    /// <summary>
    /// Const values are copied into callers at compile time, so changing them requires rebuilding
    /// the callers.
    /// </summary>
    internal static class VersionAssemblyInfo
    {
        public const string InformationalVersion = "7.2 (Release build 7.2.78.23752)";
        public const long BuildTimestamp = 133549747050429118;
    }
    #endregion
}
