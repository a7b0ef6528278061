namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    /// <summary>
    /// Names of temporary folders used by this module.
    /// </summary>
    public static class TempFolder
    {
        /// <summary>
        /// Взаимодействие с АРМГС-портал 
        /// </summary>
        public const string PORTAL_OBLERO = @"PORTAL_LANLEVEL";

    }
}
