using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.EDMS.Models.DocumentSignature;
using Xunit;
using DisplayName = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace JalmeZo.Web.EDMS.Tests
{
    public class SignatureDisplayNameTests
    {
        /// <summary>A signature card saved from the web form is named "author, date".</summary>
        [Fact]
        public void SavedSignature_IsNamedAfterItsAuthorAndDate()
        {
            var date = new DateTime(2024, 3, 5, 10, 30, 0);
            var signature = new Holder();
            signature.Set(Signature.Attributes.SignatureAuthor.Tag, "Koval I.");
            signature.Set(Signature.Attributes.SignatureDate.Tag, date);

            WebDocumentSignatureHelper.FillSignatureDisplayName(signature.Object);

            Assert.Equal("Koval I., " + date, signature.Written);
        }

        [Fact]
        public void SignatureWithoutDate_KeepsItsName()
        {
            var signature = new Holder();
            signature.Set(Signature.Attributes.SignatureAuthor.Tag, "Koval I.");

            WebDocumentSignatureHelper.FillSignatureDisplayName(signature.Object);

            Assert.Null(signature.Written);
        }

        /// <summary>An object holder whose properties are held in memory: the tag indexer, Exists, DateValue,
        /// the reference's display value and the DisplayName written back.</summary>
        private class Holder : RealProxy
        {
            private readonly Dictionary<string, object> _Values = new Dictionary<string, object>();
            public string Written;
            public Holder() : base(typeof(IObjectHolder)) { }
            public IObjectHolder Object { get { return (IObjectHolder)GetTransparentProxy(); } }
            public void Set(DS.TPropertyTag tag, object value) { _Values[Key(tag)] = value; }
            private static string Key(DS.TPropertyTag tag) { return tag.Id + ":" + tag.Type; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var tag = (DS.TPropertyTag)call.Args[0];
                object value;
                _Values.TryGetValue(Key(tag), out value);
                object result = new Property(this, tag, value).GetTransparentProxy();
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private class Property : RealProxy
        {
            private readonly Holder _Holder;
            private readonly DS.TPropertyTag _Tag;
            private readonly object _Value;
            public Property(Holder holder, DS.TPropertyTag tag, object value) : base(typeof(IObjectPropertyHolder)) { _Holder = holder; _Tag = tag; _Value = value; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = null;
                switch (call.MethodName)
                {
                    case "get_Exists": result = _Value != null; break;
                    case "get_DateValue": result = (DateTime)_Value; break;
                    case "get_ObjectDisplayValue": result = new DisplayValue((string)_Value).GetTransparentProxy(); break;
                    case "set_StringValue":
                        Assert.True(_Tag.Id == DisplayName.DisplayName.Id && _Tag.Type == DisplayName.DisplayName.Type);
                        _Holder.Written = (string)call.Args[0];
                        break;
                    default: throw new NotSupportedException(call.MethodName);
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private class DisplayValue : RealProxy
        {
            private readonly string _Text;
            public DisplayValue(string text) : base(typeof(IPropertyValueHolder)) { _Text = text; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result;
                if (call.MethodName == "get_Exists") result = _Text != null;
                else { var value = new DS.PropertyValue(); value.SetstrVal(_Text); result = value; }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
