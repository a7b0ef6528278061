using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.DigitalSignature.Models.DigitalSignature.Verify;
using Xunit;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace JalmeZo.Web.DigitalSignature.Tests
{
    public class SignatureVerifierTests
    {
        private static readonly OID Document = OIDConverter.FromString("0000000400000000000000000000000000000001");
        private static readonly OID GoodSignature = OIDConverter.FromString("0000000400000000000000000000000000000002");
        private static readonly OID BadSignature = OIDConverter.FromString("0000000400000000000000000000000000000003");

        [Fact]
        public void Verifier_ShowsEachSignatureByTheModulesAnswer_OnlyOnceTheCheckIsDone()
        {
            var module = new Module(GoodSignature);
            using (var verifier = new SignatureVerifier(Session.Create(module)))
            {
                module.Gate.Reset();
                verifier.AddSignaturesOIDsToCheking(Document, GoodSignature, BadSignature);

                // Queued but not answered yet: the check counts as unfinished and shows the "not checked" image.
                Assert.False(verifier.CheckingDigitalSignatureComplite(new[] { GoodSignature, BadSignature }));
                Assert.Equal("Unknown.png", verifier.GetSignatureStateImageFileName(Document, GoodSignature));

                module.Gate.Set();
                var clock = Stopwatch.StartNew();
                while (!verifier.CheckingDigitalSignatureComplite(new[] { GoodSignature, BadSignature }) && clock.Elapsed < TimeSpan.FromSeconds(20))
                    Thread.Sleep(20);

                Assert.Equal("Valid.png", verifier.GetSignatureStateImageFileName(Document, GoodSignature));
                Assert.Equal("Invalid.png", verifier.GetSignatureStateImageFileName(Document, BadSignature));
                Assert.Equal(1, module.Calls);
            }
        }

        [Fact]
        public void Verifier_QueuesNothingForAnEmptyDocument()
        {
            var module = new Module(GoodSignature);
            using (var verifier = new SignatureVerifier(Session.Create(module)))
            {
                verifier.AddSignaturesOIDsToCheking(OIDConverter.Empty, GoodSignature);
                verifier.AddSignaturesOIDsToCheking(OIDConverter.Unspecified, GoodSignature);

                Thread.Sleep(200);
                Assert.Equal(0, module.Calls);
                Assert.False(verifier.CheckingDigitalSignatureComplite(new[] { GoodSignature }));
            }
        }

        /// <summary>The signature module's verifier: only the given signature is valid; answers once the gate is open.</summary>
        private class Module : ISignatureVerifier
        {
            private readonly OID _Valid;
            public readonly ManualResetEvent Gate = new ManualResetEvent(true);
            public int Calls;
            public Module(OID valid) { _Valid = valid; }

            public bool[] Check(OID[] signatureOIDs)
            {
                Interlocked.Increment(ref Calls);
                Gate.WaitOne(TimeSpan.FromSeconds(20));
                return signatureOIDs.Select(oid => OIDConverter.Equals(oid, _Valid)).ToArray();
            }

            public void Dispose() { }
        }

        /// <summary>A session of which the verifier reads only the module manager and the instance identifier.</summary>
        private class Session : RealProxy
        {
            private static readonly Guid Instance = Guid.NewGuid();
            private readonly object _Manager;
            private Session(object manager) : base(typeof(IJalmeZoSession)) { _Manager = manager; }

            public static IJalmeZoSession Create(ISignatureVerifier module)
            {
                var manager = new Calls(typeof(Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager), call =>
                    call.MethodName == "GetExternalModuleInterface" && (string)call.Args[0] == "Digital signature" ? module : null);
                return (IJalmeZoSession)new Session(manager.GetTransparentProxy()).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = call.MethodName == "get_UniqueInstanceIdentifier" ? (object)Instance
                    : call.MethodName == "get_ExternalModuleManager" ? _Manager : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private class Calls : RealProxy
        {
            private readonly Func<IMethodCallMessage, object> _Answer;
            public Calls(Type type, Func<IMethodCallMessage, object> answer) : base(type) { _Answer = answer; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(_Answer(call), null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
