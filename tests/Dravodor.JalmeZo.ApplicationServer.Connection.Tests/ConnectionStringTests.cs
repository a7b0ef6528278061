using System;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Xunit;

public class ConnectionStringTests
{
    [Fact]
    public void ParsedStringIsComparedAndWrittenBack()
    {
        const string text = "URL=corbaloc::1.2@srv:11301/AccessRoot;Login=o$;neil;Password=secret;AuthenticationAlgorithm=JalmeZo";
        var parts = ConnectionString.Parse(text);
        Assert.Equal("o;neil", parts["Login"]);
        Assert.Equal("corbaloc::1.2@srv:11301/AccessRoot", parts["url"]);

        parts["Login"] = ConnectionString.EscapeSymbols.Normalize(parts["Login"]);
        string written = ConnectionString.Compile(parts);

        Assert.Equal(0, ConnectionString.Compare(text, written));
        Assert.True(ConnectionString.Compare(text, written.Replace("srv", "other")) != 0);
    }

    [Fact]
    public void EqualStringsHashAlikeInTheEqualityComparer()
    {
        var comparer = new ConnectionString.EqualityComparer();
        string a = "URL=tcp://srv:1/AccessRoot;Login=u;Password=1";
        string b = "login=u;Password=2;url=tcp://srv:1/AccessRoot;ServerDisplayName=Main";
        Assert.True(comparer.Equals(a, b));
        Assert.Equal(comparer.GetHashCode(a), comparer.GetHashCode(b));
    }

    [Fact]
    public void BareHostIsCompletedToCorbalocURL()
    {
        Assert.Equal("url=corbaloc::1.2@srv:11301/AccessRoot", ConnectionString.ComplementConnectionString("srv"));
    }

    [Fact]
    public void EmptyStringIsRejected()
    {
        Assert.Throws<ArgumentException>(() => ConnectionString.Parse(";;"));
    }

    [Fact]
    public void CredentialsAreHiddenByTheNamedAlgorithm()
    {
        string hidden = ConnectionString.HideCredentials("URL=tcp://srv:1/AccessRoot;Login=u;Password=pw;AuthenticationAlgorithm=JalmeZo");
        Assert.Equal("{fd}" + Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms.JalmeZo.Hash("pw"),
            ConnectionString.GetKeyValue(hidden, "Password"));
        Assert.Throws<ArgumentException>(() => ConnectionString.HideCredentials("URL=tcp://srv:1/AccessRoot;Password=pw"));
    }

    [Fact]
    public void TcpURLGetsATcpChannel()
    {
        ChannelValidator.Validate("tcp://localhost:11302/AccessRoot", new System.Collections.Specialized.StringDictionary());
        Assert.Contains(ChannelServices.RegisteredChannels, c => c is TcpChannel);
    }
}
