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

        [Fact]
        public void RouteSteps_PointReachedByAShortAndALongPath_TakesTheLongerStep()
        {
            // A -> D and A -> B -> C -> D: D is no cycle and ends at step 3.
            PointNode a = new PointNode { PointOID = OIDs.NewOID() }, b = new PointNode { PointOID = OIDs.NewOID() },
                c = new PointNode { PointOID = OIDs.NewOID() }, d = new PointNode { PointOID = OIDs.NewOID() };
            a.Children = new[] { d, b };
            b.Children = new[] { c };
            c.Children = new[] { d };

            Type loaderType = typeof(ExternalModule).Assembly.GetType("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.ArrangerRouteStructureLoader", true);
            object loader = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(loaderType);
            MethodInfo setStep = loaderType.GetMethod("_SetStep", BindingFlags.Instance | BindingFlags.NonPublic);
            var anti = new System.Collections.Generic.Dictionary<DS.OID, int>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            setStep.Invoke(loader, new object[] { new[] { a }, 0, anti });

            Assert.Equal(3, d.Step);
        }
    }
}
