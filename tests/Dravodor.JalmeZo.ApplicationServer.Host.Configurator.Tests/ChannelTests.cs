using System.Xml;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера;
using Xunit;

public class ChannelTests
{
    static Channel Read(string element)
    {
        var document = new XmlDocument();
        document.LoadXml(element);
        return new Channel(document.DocumentElement);
    }

    [Fact]
    public void ChannelIsProtectedOnlyWithCertificateAndPassword()
    {
        Channel ssl = Read("<channel name=\"tcp\" port=\"8090\" bindTo=\"10.0.0.1\" SSLServerCertificatePath=\"a.pfx\" SSLServerCertificatePassword=\"\"/>");
        Channel plain = Read("<channel name=\"http\" port=\"8091\" SSLServerCertificatePath=\"a.pfx\"/>");

        Assert.True(ssl.protection);
        Assert.Equal(8090, ssl.port);
        Assert.Equal("10.0.0.1", ssl.bindTo);
        Assert.False(plain.protection);
        Assert.Equal(string.Empty, plain.bindTo);
    }
}
