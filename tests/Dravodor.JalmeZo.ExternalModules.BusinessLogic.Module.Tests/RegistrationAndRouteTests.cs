using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module.Tests
{
    public class RegistrationAndRouteTests
    {
        // An object manager whose every call fails, as a document field lookup that throws.
        class FailingObjectDataManager : RealProxy
        {
            public FailingObjectDataManager() : base(typeof(IObjectDataManager)) { }

            public override IMessage Invoke(IMessage msg)
            {
                return new ReturnMessage(new InvalidOperationException("no server"), (IMethodCallMessage)msg);
            }
        }

        static Formatter NewFormatter()
        {
            return new Formatter((IObjectDataManager)new FailingObjectDataManager().GetTransparentProxy());
        }

        [Fact]
        public void Format_PatternWithoutKeywords_KeepsTheNumber()
        {
            Assert.Equal("5", NewFormatter().Format("No.", OIDs.NewOID(), 5));
        }

        [Fact]
        public void Format_FailedFieldLookup_StillFillsTheNumber()
        {
            Assert.Equal("-5", NewFormatter().Format("<Subject>-<NUMBER_VALUE>", OIDs.NewOID(), 5));
        }
    }
}
