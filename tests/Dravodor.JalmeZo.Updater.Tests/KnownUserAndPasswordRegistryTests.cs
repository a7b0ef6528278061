using Xunit;

namespace Dravodor.JalmeZo.Updater.Tests
{
    /// <summary>
    /// The updater's "forget password" (Program._ForgetPassword) uninstalls the saved logins; the save that follows on
    /// exit must not write them back.
    /// </summary>
    public class KnownUserAndPasswordRegistryTests
    {
        [Fact]
        public void ASaveAfterUninstallDoesNotBringTheLoginsBack()
        {
            KnownUserAndPasswordRegistry.Add("known-user-test", "hash");

            KnownUserAndPasswordRegistry.Uninstall();
            KnownUserAndPasswordRegistry.Save();
            KnownUserAndPasswordRegistry.Reload();

            try
            {
                Assert.False(KnownUserAndPasswordRegistry.Contains("known-user-test"));
            }
            finally
            {
                KnownUserAndPasswordRegistry.Uninstall();
            }
        }
    }
}
