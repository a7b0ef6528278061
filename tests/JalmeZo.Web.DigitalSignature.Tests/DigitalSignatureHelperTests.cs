using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.DigitalSignature.Models.DigitalSignature;
using Xunit;
using Attributes = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes;

namespace JalmeZo.Web.DigitalSignature.Tests
{
    public class DigitalSignatureHelperTests
    {
        [Fact]
        public void ThirdPartySigner_CountsOnlyWithoutARecordedAuthor()
        {
            var signature = new Holder();
            signature.Values[Attributes.ThirdPartySigner.Tag.Id] = "Notary Ann";
            string author;
            Assert.True(DigitalSignatureHelper.IsThirdPartySigner(signature.Proxy, out author));
            Assert.Equal("Notary Ann", author);

            signature.Values[Attributes.SignatureAuthor.Tag.Id] = "Bob";
            Assert.False(DigitalSignatureHelper.IsThirdPartySigner(signature.Proxy, out author));
            Assert.Equal(string.Empty, author);
        }

        /// <summary>A signature object whose string properties live in memory: only the indexer by tag.</summary>
        private class Holder : RealProxy
        {
            public readonly Dictionary<int, string> Values = new Dictionary<int, string>();
            public Holder() : base(typeof(IObjectHolder)) { }
            public IObjectHolder Proxy { get { return (IObjectHolder)GetTransparentProxy(); } }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var property = new Property(Values, ((DS.TPropertyTag)call.Args[0]).Id);
                return new ReturnMessage(property.GetTransparentProxy(), null, 0, call.LogicalCallContext, call);
            }
        }

        private class Property : RealProxy
        {
            private readonly Dictionary<int, string> _Values;
            private readonly int _Id;
            public Property(Dictionary<int, string> values, int id) : base(typeof(IObjectPropertyHolder)) { _Values = values; _Id = id; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = call.MethodName == "get_Exists" ? (object)_Values.ContainsKey(_Id) : _Values[_Id];
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
