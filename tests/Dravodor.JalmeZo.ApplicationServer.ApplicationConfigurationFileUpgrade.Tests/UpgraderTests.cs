using System;
using System.IO;
using System.Xml;
using Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade;
using Xunit;

public class UpgraderTests
{
    private static string _WriteConfig(string xml)
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, "server.config");
        File.WriteAllText(path, xml);
        return path;
    }

    [Fact]
    public void OldConfigurationFileIsUpgradedOnceAndBackedUp()
    {
        string path = _WriteConfig(
            "<configuration><system.runtime.remoting><channelSinkProviders><serverProviders>" +
            "<provider id='Channel Sink Provider' type='Old.ChannelSinkProvider, Old' />" +
            "</serverProviders></channelSinkProviders></system.runtime.remoting></configuration>");

        Assert.True(Upgrader.Upgrade(path));

        XmlDocument document = new XmlDocument();
        document.Load(path);
        Assert.Equal("true", document.SelectSingleNode("/configuration/runtime/gcServer/@enabled").Value);
        Assert.StartsWith("Dravodor.JalmeZo.ApplicationServer.Remoting.ChannelSinkProvider, ",
            document.SelectSingleNode("//provider[@id='Channel Sink Provider']/@type").Value);
        Assert.Equal(9, document.SelectNodes("/configuration/system.diagnostics/sources/source").Count);
        XmlNamespaceManager namespaces = new XmlNamespaceManager(document.NameTable);
        namespaces.AddNamespace("b", "urn:schemas-microsoft-com:asm.v1");
        Assert.Equal(3, document.SelectNodes("/configuration/runtime/b:assemblyBinding/b:dependentAssembly", namespaces).Count);
        Assert.Contains("Old.ChannelSinkProvider", File.ReadAllText(path + ".bak"));

        // A file that is already current is left as it is.
        Assert.False(Upgrader.Upgrade(path));
        Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(path), "server.config.(1).bak")));
    }

    [Fact]
    public void FileThatIsNoConfigurationIsRefused()
    {
        string path = _WriteConfig("<settings />");

        ApplicationException exception = Assert.Throws<ApplicationException>(() => Upgrader.Upgrade(path));

        Assert.Equal("Document is not a configuration file.", exception.InnerException.Message);
        Assert.Equal("<settings />", File.ReadAllText(path));
        Assert.False(File.Exists(path + ".bak"));
    }
}
