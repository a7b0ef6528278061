using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings;
using Dravodor.JalmeZo.PluginsUpdater;
using Xunit;

namespace Dravodor.JalmeZo.Updater.Tests
{
    /// <summary>
    /// The updater's job behind its signature check and its login: the plug-ins updater it makes for the "client" type
    /// (ProgramLauncher's ClientInformation, which the connection dialog runs as it logs in) takes the server's update, an archive
    /// of a folder, and puts its files in place of the older plug-ins; the first .exe there is the one the updater then starts.
    /// The server's side is answered here (its session, settings and application updater), as the server packs a folder.
    /// </summary>
    public class UpdateJobTests : IDisposable
    {
        readonly string _ServerKey = "test-" + Guid.NewGuid().ToString("N");
        readonly string _Work = Path.Combine(Path.GetTempPath(), "updater-job-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(_Work, true);
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ClientPluginsUpdaterHelper.DRAVODOR_ON_LINE, "client", _ServerKey);
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        class Fake<T> : RealProxy
        {
            readonly Func<string, object[], object> _Answer;
            public Fake(Func<string, object[], object> answer) : base(typeof(T)) { _Answer = answer; }
            public T Object { get { return (T)GetTransparentProxy(); } }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(_Answer(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void ServersFilesReplaceTheOlderPlugins()
        {
            // The server's client folder, packed as the server packs it.
            string published = Path.Combine(_Work, "Applications", "client");
            Directory.CreateDirectory(Path.Combine(published, "Plugins", "Viewer"));
            File.WriteAllText(Path.Combine(published, "JalmeZo.Client.exe"), "client 2");
            File.WriteAllText(Path.Combine(published, "Plugins", "Viewer", "Viewer.dll"), "viewer 2");
            string archive = Path.Combine(_Work, "client.zip");
            ZipFile.CreateFromDirectory(published, archive);

            var clientInformation = new ClientInformation { ClientType = "client", PlatformType = "x86", ClientVersion = "1.0" };
            var settings = new Fake<IServerSettings>((name, args) => _ServerKey).Object;
            var applicationUpdater = new Fake<IApplicationUpdater>((name, args) => name == "CheckUpdates"
                ? (object)UpdateState.NeedUpdate : new StreamExWrapper(new MemoryStream(File.ReadAllBytes(archive)))).Object;
            var session = new Fake<ISession>((name, args) => name == "get_ServerSettings" ? (object)settings : applicationUpdater).Object;

            // The older plug-ins of this server: an older client and a plug-in the new update no longer has.
            string plugins = new ClientPluginsUpdaterHelper(session, clientInformation).PluginsPath;
            Directory.CreateDirectory(Path.Combine(plugins, "Old"));
            File.WriteAllText(Path.Combine(plugins, "JalmeZo.Client.exe"), "client 1");
            File.WriteAllText(Path.Combine(plugins, "Old", "Old.dll"), "old");

            var updater = new ClientPluginsUpdater(clientInformation);

            Assert.True(updater.EndUpdate(updater.BeginUpdate(session, null, null, null)));
            Assert.Equal(plugins, updater.PluginsPath);

            Assert.Equal("client 2", File.ReadAllText(Path.Combine(updater.PluginsPath, "JalmeZo.Client.exe")));
            Assert.Equal("viewer 2", File.ReadAllText(Path.Combine(updater.PluginsPath, "Plugins", "Viewer", "Viewer.dll")));
            Assert.False(Directory.Exists(Path.Combine(updater.PluginsPath, "Old")));
            Assert.Equal(new[] { Path.Combine(updater.PluginsPath, "JalmeZo.Client.exe") }, Directory.EnumerateFiles(updater.PluginsPath, "*.exe").ToArray());
        }
    }
}
