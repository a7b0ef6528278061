using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class ObjectBrowserAndPropertiesTests
    {
        [Fact]
        public void ForcedCloseClosesEvenWhenShutdownIsRefused()
        {
            var form = new BrowserForm();
            form.Show();
            form.OnBeforeShutdown += (s, e) => e.Cancel = true;

            form.ForceClose();

            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void FieldListLoadsWithoutSession()
        {
            var attribute = Fake<IAttributeDescriptionHolder>(name => name == "get_Format" ? AttributeFormat.Int32 : name == "get_Tag" ? (object)new DS.TPropertyTag((short)DS.ptLong.ConstVal, 0x6001) : "count");
            var control = new SearchControl();
            control.SearchControlSite = Fake<ISearchControlSite>(name => name == "get_Attributes" ? new[] { attribute } : null);
            control.SearchSelectedAttributeName = "count";

            control.ApplySearchSelectedAttribute();

            Assert.Same(attribute, control.SelectedAttribute);
        }

        static T Fake<T>(Func<string, object> result) { return (T)new Proxy(typeof(T), result).GetTransparentProxy(); }

        /// <summary>Answers every member call with the result for the member's name.</summary>
        class Proxy : RealProxy
        {
            readonly Func<string, object> _Result;

            public Proxy(Type type, Func<string, object> result) : base(type) { _Result = result; }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                return new ReturnMessage(_Result(call.MethodName), null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
