/*
 * Serves attachment operations: listing a document's attachment descriptors, returning an
 * attachment body as a raw stream or as a named download, and deleting an attachment. Every action
 * takes the same path. It parses the oid query value with OIDHelper.ToOID, builds a UserClaim from
 * the current HttpContext and asks the injected ISessionManager for that user's session. It then
 * hands the session's Session object to a data helper: GetAttachDescriptors, GetAttachBody or
 * Attach. All actions require JwtAuthentication and use ExceptionsHandler, so exceptions thrown
 * along this path come back as 401 or 500 responses.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;

using DS;

using JalmeZo.Web.Filters;
using JalmeZo.Web.Sessions;
using JalmeZo.WebApi.Data.Attaches;
using JalmeZo.WebApi.Data.Helpers;
using JalmeZo.WebApi.ExceptionFilters;
using JalmeZo.WebApi.Interfaces.Attaches;

namespace JalmeZo.WebApi.Controllers
{
    /// <summary>
    /// Attaches Controller
    /// </summary>
    public class AttachesController : ApiController
    {
        /// <summary>
        /// Injected session source that all four actions read; the controller never opens, closes
        /// or disposes sessions itself.
        /// </summary>
        private ISessionManager _SessionsManager;

        /// <summary>
        /// Constructor AttachesController
        /// </summary>
        /// <param name="sessionsManager"></param>
        public AttachesController(ISessionManager sessionsManager)
        {
            _SessionsManager = sessionsManager;
        }

        /// <summary>
        /// Get all attaches for documents
        /// </summary>
        /// <param name="oid"></param>
        /// <returns></returns>
        [HttpGet]
        [ActionName("GetAttachList")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public AttachDescriptor[] AttachList(string oid = null)
        {
            OID documentOID = OIDHelper.ToOID(oid);
            var user = new Web.User.UserClaim(HttpContext.Current);
            // The helper is built from the caller's session and the document OID, and its Attaches
            // array is sent back as the response body.
            GetAttachDescriptors getAttacheDescriptor = new GetAttachDescriptors(this._SessionsManager.GetSession(user).Session, documentOID);
            return getAttacheDescriptor.Attaches;
        }

        /// <summary>
        /// Get stream for attach.
        /// </summary>
        /// <param name="oid"></param>
        /// <returns></returns>
        [HttpGet]
        [ActionName("GetAttachStream")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public HttpResponseMessage AttachStream(string oid = null)
        {
            OID attachOID = OIDHelper.ToOID(oid);
            var user = new Web.User.UserClaim(HttpContext.Current);
            var session = this._SessionsManager.GetSession(user);
            GetAttachBody getAttacheBody = new GetAttachBody();
            // The 200 response is created before the body is fetched, but it is only returned if
            // GetStreamAttach succeeds; otherwise the exception filter builds the response.
            HttpResponseMessage result = new HttpResponseMessage(HttpStatusCode.OK);
            string fileName = null;
            // fileName is filled by the call through out; this action ignores it and always sends
            // octet-stream with no file name.
            Stream stream = getAttacheBody.GetStreamAttach(session.Session, attachOID, out fileName);

            // StreamContent wraps the returned stream without reading it here, so the attachment
            // bytes are written when Web API sends the response.
            result.Content = new StreamContent(stream);
            result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

            return result;
        }

        /// <summary>
        /// Download attach.
        /// </summary>
        /// <param name="oid"></param>
        /// <returns></returns>
        [HttpGet]
        [ActionName("DownloadAttach")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public HttpResponseMessage DownloadAttach(string oid = null)
        {
            OID attachOID = OIDHelper.ToOID(oid);
            var user = new Web.User.UserClaim(HttpContext.Current);
            var session = this._SessionsManager.GetSession(user);
            GetAttachBody getAttacheBody = new GetAttachBody();
            HttpResponseMessage result = new HttpResponseMessage(HttpStatusCode.OK);
            string fileName = null;
            // Unlike AttachStream, this action uses the file name returned through out, both for
            // the MIME lookup and for the Content-Disposition header.
            Stream stream = getAttacheBody.GetStreamAttach(session.Session, attachOID, out fileName);
            // Only the lookup sees the lower-cased name, for example "Report.PDF" becomes
            // "report.pdf"; the header below keeps the original casing.
            string mimeType = MimeMapping.GetMimeMapping(fileName.ToLower());
            result.Content = new StreamContent(stream);
            // An "attachment" disposition asks the client to save the body under FileName rather
            // than show it inline.
            result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
            result.Content.Headers.ContentDisposition.FileName = fileName;
            
            // When the lookup yields an empty or whitespace type, the generic
            // application/octet-stream is sent instead.
            result.Content.Headers.ContentType = new MediaTypeHeaderValue(string.IsNullOrWhiteSpace(mimeType) ? "application/octet-stream" : mimeType);

            return result;
        }

        /// <summary>
        /// Delete attach
        /// </summary>
        /// <param name="oid"></param>
        /// <returns></returns>
        [HttpGet]
        [ActionName("DeleteAttach")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult DeleteAttach(string oid = null)
        {
            OID attachOID = OIDHelper.ToOID(oid);
            var user = new Web.User.UserClaim(HttpContext.Current);
            var session = this._SessionsManager.GetSession(user);
            var attachClass = new Attach(session.Session);
            attachClass.DeleteAttach(attachOID);

            // The body is the string "True" from bool.TrueString, not a JSON boolean as the other
            // controllers return with Ok(true).
            return Ok(bool.TrueString);
        }
    }
}
