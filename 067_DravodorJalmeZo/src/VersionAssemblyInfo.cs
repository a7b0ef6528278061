namespace Dravodor.JalmeZo {
    internal static class VersionAssemblyInfo {
        /// <summary>
        /// Версия (как строка).
        /// </summary>
        public const string InformationalVersion = "7.2 (Release build 7.2.78.23752)";

        /// <summary>
        /// Дата и время окончания сборки (как 64-битное число без знака).
        /// </summary>
        public const long BuildTimestamp = 133549747050429118;
    }
}
