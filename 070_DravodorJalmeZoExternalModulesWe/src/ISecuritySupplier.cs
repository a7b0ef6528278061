/*
 * Exposes a disposable supplier that returns the password changer for the integration library's
 * secured password property.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ExternalModules.WebPortalIntegration {
	public interface ISecuritySupplier: System.IDisposable {
		IPasswordChanger QueryWebPortalIntegrationLibraryPwdSecurePropertyChanger();
	}
}
