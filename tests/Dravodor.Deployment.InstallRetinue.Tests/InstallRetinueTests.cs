using System;
using System.Collections;
using InstallContext = System.Configuration.Install.InstallContext;
using System.IO;
using Dravodor.Deployment.InstallRetinue;
using Dravodor.Deployment.InstallRetinue.MSI;
using Xunit;

public class InstallRetinueTests
{
    [Fact]
    public void InstallRemovesTemporaryFilesBesideTheAssembly()
    {
        // The folder stays: the cleaner cleans it once more when the process exits.
        string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "msi");
        Directory.CreateDirectory(Path.Combine(folder, "sub"));
        File.WriteAllText(Path.Combine(folder, "TBD1.tmp"), "");
        File.WriteAllText(Path.Combine(folder, "sub", "TBD2.tmp"), "");
        File.WriteAllText(Path.Combine(folder, "keep.tmp"), "");
        var installer = new Installer();
        installer.Context = new InstallContext();
        installer.Context.Parameters["assemblypath"] = Path.Combine(folder, "Setup.dll");

        installer.Install(new Hashtable());

        Assert.Equal(new[] { Path.Combine(folder, "keep.tmp") }, Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
    }

    [Fact]
    public void FirewallCallWithoutNetshNamesTheProgramThatFailedToStart()
    {
        var e = Assert.Throws<ApplicationException>(() => Firewall.AddAllowedProgram("/opt/app.exe", "App", true));

        Assert.Equal("Unable to start external application \"netsh\".", e.Message);
    }
}
