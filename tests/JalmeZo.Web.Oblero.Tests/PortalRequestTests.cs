using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Xml.Serialization;
using JalmeZo.Web.Oblero.Controllers;
using JalmeZo.Web.Oblero.Models;
using Xunit;

namespace JalmeZo.Web.Oblero.Tests
{
    public class PortalRequestTests
    {
        private const string Application =
            "<Document>" +
            "<applicant_last_name>Koval</applicant_last_name><applicant_first_name>Ivan</applicant_first_name>" +
            "<eic_code>62Z1234567890123</eic_code>" +
            "<benefits><benefit><benefit_recipient_full_name>Koval Olha</benefit_recipient_full_name><privilege_amount>50%</privilege_amount></benefit></benefits>" +
            "<files><file><name>act.pdf</name><file_body>JVBERi0=</file_body>" +
            "<signatures><signature><author>Koval Ivan</author><sign_body>MIIB</sign_body></signature></signatures></file></files>" +
            "</Document>";

        /// <summary>The accession request reads the portal's XML the way the controller does: applicant, benefit rows, files with their signatures.</summary>
        [Fact]
        public void AccessionRequest_ReadsApplicantBenefitsAndSignedFiles()
        {
            var serializer = new XmlSerializer(typeof(ElectricityStatementAccessionIndividual));
            var request = (ElectricityStatementAccessionIndividual)serializer.Deserialize(new StringReader(Application));

            Assert.Equal("Koval", request.ApplicantLastName);
            Assert.Equal("62Z1234567890123", request.EICCode);
            Assert.Null(request.ApplicantMiddleName);
            Assert.Equal("Koval Olha", Assert.Single(request.Benefits).BenefitRecipientFullName);
            var file = Assert.Single(request.Files);
            Assert.Equal("act.pdf", file.FileName);
            Assert.Equal("MIIB", Assert.Single(file.Signatures).SignatureBody);
        }

        [Fact]
        public void Rejection_ReadsRecordIdAndComment()
        {
            var serializer = new XmlSerializer(typeof(DocumentReject));
            var reject = (DocumentReject)serializer.Deserialize(new StringReader(
                "<Document><dravodor_id>000000047F1CB35391AD49DABF716B03825AD977</dravodor_id><rejection_comment>No contract</rejection_comment></Document>"));

            Assert.Equal("000000047F1CB35391AD49DABF716B03825AD977", reject.RecordID);
            Assert.Equal("No contract", reject.RejectionComment);
        }

        /// <summary>A failed request is answered with HTTP 400 and the error text as JSON.</summary>
        [Fact]
        public void FailedRequest_AnswersBadRequestWithTheErrorAsJson()
        {
            var context = new Context();
            var result = new JsonHttpStatusResult(new ErrorResult<string>("Login is empty"), HttpStatusCode.BadRequest);

            result.ExecuteResult(new ControllerContext(new RequestContext(context, new RouteData()), new NoController()));

            Assert.Equal(400, context.Answer.StatusCode);
            Assert.Equal("application/json", context.Answer.ContentType);
            Assert.Equal("{\"Error\":\"Login is empty\"}", context.Answer.Body.ToString());
        }

        [Fact]
        public void ContractDialog_PairsContractsByIndex_AndStaysEmptyWhenTheListsDiffer()
        {
            var model = new SelectContractModel(new[] { "c1", "c2", "c1" }, new[] { "No. 1", "No. 2", "No. 1 (2024)" });
            Assert.Equal(2, model.Contracts.Count);
            Assert.Equal("No. 1 (2024)", model.Contracts["c1"]);

            Assert.Empty(new SelectContractModel(new[] { "c1", "c2" }, new[] { "No. 1" }).Contracts);
            Assert.Empty(new SelectContractModel(null, new[] { "No. 1" }).Contracts);
        }

        private class NoController : ControllerBase
        {
            protected override void ExecuteCore() { }
        }

        private class Context : HttpContextBase
        {
            public readonly Response Answer = new Response();
            private readonly Request _Request = new Request();
            public override HttpRequestBase Request { get { return _Request; } }
            public override HttpResponseBase Response { get { return Answer; } }
        }

        private class Request : HttpRequestBase
        {
            public override string HttpMethod { get { return "POST"; } }
        }

        private class Response : HttpResponseBase
        {
            public readonly StringBuilder Body = new StringBuilder();
            public override int StatusCode { get; set; }
            public override string ContentType { get; set; }
            public override Encoding ContentEncoding { get; set; }
            public override void Write(string s) { Body.Append(s); }
        }
    }
}
