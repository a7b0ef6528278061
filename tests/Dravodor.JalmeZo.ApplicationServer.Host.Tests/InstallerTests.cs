using System;
using System.Collections;
using System.Configuration.Install;
using System.Linq;
using System.ServiceProcess;
using Xunit;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Tests
{
    public class InstallerTests
    {
        class ParametrizedInstaller : Host.Installer
        {
            // Set as installutil's "/key=value" arguments end up; Mono's InstallContext does not parse them as .NET does.
            public ParametrizedInstaller(params string[] parameters)
            {
                Context = new InstallContext();
                foreach (string parameter in parameters)
                {
                    int equals = parameter.IndexOf('=');
                    Context.Parameters[parameter.Substring(1, equals - 1)] = parameter.Substring(equals + 1);
                }
            }

            public ServiceInstaller Service => Installers.OfType<ServiceInstaller>().Single();

            public void BeforeInstall() => OnBeforeInstall(new Hashtable());
        }

        [Fact]
        public void InstallParametersConfigureTheService()
        {
            var installer = new ParametrizedInstaller("/name=FD22 - Main", "/startmode=manual", "/dependencies=MariaDB;RpcSs,Tcpip");

            installer.BeforeInstall();

            Assert.Equal("FD22 - Main", installer.Service.ServiceName);
            Assert.Equal(ServiceStartMode.Manual, installer.Service.StartType);
            Assert.Equal(new[] { "MariaDB", "RpcSs", "Tcpip" }, installer.Service.ServicesDependedOn);
        }

        [Fact]
        public void UnknownStartModeIsRejected()
        {
            var installer = new ParametrizedInstaller("/startmode=sometimes");

            var error = Assert.Throws<ApplicationException>(() => installer.BeforeInstall());

            Assert.IsType<ArgumentException>(error.InnerException);
        }
    }
}
