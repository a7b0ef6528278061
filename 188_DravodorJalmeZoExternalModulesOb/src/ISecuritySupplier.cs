namespace Dravodor.JalmeZo.ExternalModules.Oblero
{
	using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using System;

    /// <summary>
    /// Supplies the password changer for the module's stored library password; dispose after use.
    /// </summary>
    public interface ISecuritySupplier : IDisposable
    {
        /// <summary>
        /// Allows external module to access external partners' database from JalmeZo side
        /// </summary>
        IPasswordChanger QueryObleroLibraryPwdSecurePropertyChanger();
    }
}
