#pragma warning disable 1591

namespace Dravodor.JalmeZo
{
    internal static class VersionAssemblyInfo
    {
        public const string InformationalVersion = "7.2 (Release build 7.2.78.23752)";
        public const long BuildTimestamp = 133549747050429118;
    }
}
