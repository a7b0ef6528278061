using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings;
using Xunit;

namespace Dravodor.JalmeZo.PluginsUpdater.Tests
{
    public class ClientPluginsUpdaterTests : IDisposable
    {
        readonly string _ClientType = "test-" + Guid.NewGuid().ToString("N");
        readonly string _Zip = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
        UpdateState _State = UpdateState.NeedUpdate;
        string _HashSent;

        public void Dispose()
        {
            File.Delete(_Zip);
            Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ClientPluginsUpdaterHelper.DRAVODOR_ON_LINE, _ClientType), true);
        }

        // Answers the session, server settings and application updater calls the updater makes.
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

        ISession Session()
        {
            var settings = new Fake<IServerSettings>((name, args) => "server-key").Object;
            var updater = new Fake<IApplicationUpdater>((name, args) =>
            {
                if (name == "CheckUpdates")
                {
                    _HashSent = ((ClientInformation)args[0]).UpdateMD5Hash;
                    return _State;
                }
                return new StreamExWrapper(new MemoryStream(File.ReadAllBytes(_Zip)));
            }).Object;
            return new Fake<ISession>((name, args) => name == "get_ServerSettings" ? (object)settings : updater).Object;
        }

        bool Update()
        {
            var updater = new ClientPluginsUpdater(new ClientInformation { ClientType = _ClientType });
            return updater.EndUpdate(updater.BeginUpdate(Session(), null, null, null));
        }

        [Fact]
        public void UpdateInstallsPluginsAndNextCheckSendsTheArchiveMD5()
        {
            using (var zip = ZipFile.Open(_Zip, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("Plugin1/readme.txt").Open()))
                writer.Write("plugin");

            Assert.True(Update());

            var root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ClientPluginsUpdaterHelper.DRAVODOR_ON_LINE, _ClientType, "server-key");
            Assert.Equal("plugin", File.ReadAllText(Path.Combine(root, "Plugins", "Plugin1", "readme.txt")));
            Assert.False(File.Exists(Path.Combine(root, "Plugins", "update.zip")));
            var md5 = Dravodor.TemplateLibrary.IO.FileHelper.GetMD5HashFromFile(_Zip);
            Assert.Equal(md5, File.ReadAllText(Path.Combine(root, "Updates", "update.md5")));

            _State = UpdateState.UpdateNotNeed;
            Assert.True(Update());
            Assert.Equal(md5, _HashSent);
        }

        [Fact]
        public void AnUpdateThatFailsToInstallLeavesThePluginsInstalledBefore()
        {
            using (var zip = ZipFile.Open(_Zip, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("Plugin1/readme.txt").Open()))
                writer.Write("plugin");
            Assert.True(Update());

            // The next update holds no plug-in folder, so installing it fails after the old plug-ins were moved aside.
            File.Delete(_Zip);
            using (var zip = ZipFile.Open(_Zip, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("readme.txt").Open()))
                writer.Write("no plugin");
            Assert.Throws<InvalidDataException>(() => Update());

            var root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ClientPluginsUpdaterHelper.DRAVODOR_ON_LINE, _ClientType, "server-key");
            Assert.Equal("plugin", File.ReadAllText(Path.Combine(root, "Plugins", "Plugin1", "readme.txt")));
        }

    }
}
