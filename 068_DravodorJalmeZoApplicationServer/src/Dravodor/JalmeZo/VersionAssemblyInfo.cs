namespace Dravodor.JalmeZo {
    /// <summary>
    /// C# compiles const values into every caller that reads them.
    /// </summary>
    static class VersionAssemblyInfo {
        public const string InformationalVersion = "7.2 (Release build 7.2.78.23752)";
        public const long BuildTimestamp = 133549747050429118L;
    }
}
