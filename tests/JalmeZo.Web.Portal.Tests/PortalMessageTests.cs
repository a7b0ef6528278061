using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Xml.Serialization;
using JalmeZo.Web.Portal.Controllers;
using Xunit;

namespace JalmeZo.Web.Portal.Tests
{
    /// <summary>
    /// What the portal sends to ReceiveData (a document with its fields, files and author) and how
    /// a refused request is answered (a JSON message with an HTTP error status).
    /// </summary>
    public class PortalMessageTests
    {
        [Fact]
        public void DocumentFromThePortal_ReadsFieldsFilesAndAuthor()
        {
            const string xml =
                "<DocType id=\"0000000433D0D94C05C8491C8D518C56D298C5C4\">" +
                "<fields><field tag=\"3001001E\">Act of delivery</field><field tag=\"0E07000B\">true</field></fields>" +
                "<files><file srv=\"portal\" type=\"pdf\" usr_name=\"act.pdf\">JVBERi0xLjQ=</file></files>" +
                "<author><ssn>1234567890</ssn><lastname>Shevchenko</lastname><firstname>Taras</firstname><postalcode>01001</postalcode></author>" +
                "</DocType>";

            var document = (Document)new XmlSerializer(typeof(Document)).Deserialize(new StringReader(xml));

            Assert.Equal("0000000433D0D94C05C8491C8D518C56D298C5C4", document.ID);
            Assert.Equal(2, document.FieldList.Length);
            Assert.Equal("3001001E", document.FieldList[0].Tag);
            Assert.Equal("Act of delivery", document.FieldList[0].Value);
            var file = Assert.Single(document.FileList);
            Assert.Equal("act.pdf", file.UsrName);
            Assert.Equal("%PDF-1.4", Encoding.ASCII.GetString(System.Convert.FromBase64String(file.FileID)));
            Assert.Equal("1234567890", document.AuthorInfo.SSN);
            Assert.Equal("Shevchenko", document.AuthorInfo.LastName);
            Assert.Equal("01001", document.AuthorInfo.Postalcode);
        }

        [Fact]
        public void RefusedRequest_IsAnsweredWithItsStatusAndAJsonMessage()
        {
            var response = new FakeResponse();
            var context = new ControllerContext { RequestContext = new RequestContext(new FakeContext(response), new RouteData()) };

            new JsonHttpStatusResult(new { message = "No document has the purchase order ID 17" }, HttpStatusCode.BadRequest).ExecuteResult(context);

            Assert.Equal(400, response.StatusCode);
            Assert.Equal("application/json", response.ContentType);
            Assert.Equal("{\"message\":\"No document has the purchase order ID 17\"}", response.Written.ToString());
        }

        private sealed class FakeRequest : HttpRequestBase
        {
            public override string HttpMethod => "POST";
        }

        private sealed class FakeResponse : HttpResponseBase
        {
            public readonly StringBuilder Written = new StringBuilder();
            public override int StatusCode { get; set; } = 200;
            public override string ContentType { get; set; }
            public override Encoding ContentEncoding { get; set; }
            public override void Write(string s) => Written.Append(s);
        }

        private sealed class FakeContext : HttpContextBase
        {
            private readonly HttpResponseBase _Response;
            private readonly HttpRequestBase _Request = new FakeRequest();
            public FakeContext(HttpResponseBase response) { _Response = response; }
            public override HttpResponseBase Response => _Response;
            public override HttpRequestBase Request => _Request;
        }
    }
}
