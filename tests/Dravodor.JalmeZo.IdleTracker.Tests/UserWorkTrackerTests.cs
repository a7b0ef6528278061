using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.BusinessLogic.WorkStatistics;
using Dravodor.JalmeZo.ObjectModel.Data;
using omg.org.CORBA;
using Xunit;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.IdleTracker.Tests
{
    public class UserWorkTrackerTests
    {
        class Fake<T> : RealProxy
        {
            readonly Func<string, object[], object> _Answer;
            public Fake(Func<string, object[], object> answer) : base(typeof(T)) { _Answer = answer; }
            public T Object { get { return (T)GetTransparentProxy(); } }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                try { return new ReturnMessage(_Answer(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call); }
                catch (Exception e) { return new ReturnMessage(e, call); }
            }
        }

        readonly List<string> _Calls = new List<string>();
        int _Lookups;

        // A session whose "Business logic" module hands out the given work statistics interface.
        UserWorkTracker Tracker(Func<string, object[], object> statistics)
        {
            var module = new Fake<IWorkStatistics>(statistics).Object;
            var modules = new Fake<IManager>((name, args) => { _Lookups++; return module; }).Object;
            return new UserWorkTracker(new Fake<IJalmeZoSession>((name, args) => modules).Object);
        }

        static DS.OID Oid(int n) { return OID.FromString(n.ToString("X40")); }

        [Fact]
        public void WorkOnADocumentIsReportedToTheModule()
        {
            var tracker = Tracker((name, args) => { _Calls.Add(name + " " + OID.ToString((DS.OID)args[args.Length == 3 ? 1 : 0])); return null; });

            tracker.BeginWork(Oid(1), Oid(2), Oid(3), new IntPtr(2));
            tracker.EndWork(Oid(2));

            Assert.Equal(new[] { "BeginWork " + OID.ToString(Oid(2)), "EndWork " + OID.ToString(Oid(2)) }, _Calls);
        }

        [Fact]
        public void ModuleThatNoLongerExistsIsLookedUpAgain()
        {
            var tracker = Tracker((name, args) =>
            {
                _Calls.Add(name);
                if (_Calls.Count == 1)
                    throw new OBJECT_NOT_EXIST(0, CompletionStatus.Completed_No);
                return null;
            });

            tracker.BeginWork(Oid(1), Oid(4), Oid(3), new IntPtr(4));
            tracker.EndWork(Oid(4));

            Assert.Equal(new[] { "BeginWork", "BeginWork", "EndWork" }, _Calls);
            Assert.Equal(2, _Lookups);
        }

        [Fact]
        public void ModuleLookupThatFailedIsTriedAgain()
        {
            var module = new Fake<IWorkStatistics>((name, args) => { _Calls.Add(name); return null; }).Object;
            var modules = new Fake<IManager>((name, args) =>
            {
                if (++_Lookups == 1)
                    throw new InvalidOperationException("module not ready");
                return module;
            }).Object;
            var tracker = new UserWorkTracker(new Fake<IJalmeZoSession>((name, args) => modules).Object);

            tracker.BeginWork(Oid(1), Oid(5), Oid(3), new IntPtr(5));
            tracker.EndWork(Oid(5));
            tracker.BeginWork(Oid(1), Oid(6), Oid(3), new IntPtr(6));
            tracker.EndWork(Oid(6));

            Assert.Equal(new[] { "EndWork", "BeginWork", "EndWork" }, _Calls);
        }

        [Fact]
        public void EndingTheReplacedDocumentOfAWindowLeavesTheNewOne()
        {
            var tracker = Tracker((name, args) => { _Calls.Add(name + " " + OID.ToString((DS.OID)args[args.Length == 3 ? 1 : 0])); return null; });

            tracker.BeginWork(Oid(1), Oid(7), Oid(3), new IntPtr(7));
            tracker.BeginWork(Oid(1), Oid(8), Oid(3), new IntPtr(7));
            tracker.EndWork(Oid(7));

            Assert.Equal(new[] { "BeginWork " + OID.ToString(Oid(7)), "BeginWork " + OID.ToString(Oid(8)) }, _Calls);
            tracker.EndWork(Oid(8));
            Assert.Equal("EndWork " + OID.ToString(Oid(8)), _Calls[2]);
        }
    }
}
