/*
 * Exposes document-store operations over HTTP: reading documents, marking them read, creating
 * objects, searching a folder by one field value, reading and writing properties, listing, adding
 * and removing children, creating versions and checking existence. Each action converts the
 * request strings into OIDs and property tags, resolves the caller's session from a UserClaim
 * built on the current HttpContext, then calls that session's MessagingManager, ObjectDataManager,
 * VersionsManager or TransactionManager, or a BaseDocument built on it. Bad input and backend
 * failures are mostly rethrown as HttpResponseException with status 500 and a text body, and empty
 * child lists as 404. The only state kept between requests is the injected session manager.
 */
using JalmeZo.Web.Filters;
using JalmeZo.Web.Sessions;
using JalmeZo.Web.User;
using JalmeZo.WebApi.Data.Documents;
using JalmeZo.WebApi.Data.Helpers;
using JalmeZo.WebApi.ExceptionFilters;
using JalmeZo.WebApi.Interfaces.Documents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using DS;
using OID = DS.OID;

namespace JalmeZo.WebApi.Controllers
{
    /// <summary>
    /// Web API controller whose actions are picked by ActionName; every action carries
    /// JwtAuthenticationAttribute and ExceptionsHandler.
    /// </summary>
    public class DocumentController : ApiController
    {
        /// <summary>
        /// Injected session manager and the controller's only state; actions look up the caller's
        /// session from it on every request instead of holding a session in the controller.
        /// </summary>
        private ISessionManager _SessionsManager;

        /// <summary>
        /// The argument is stored without a null check, so a null manager fails only at the first
        /// action's GetSession call.
        /// </summary>
        public DocumentController(ISessionManager sessionsManager)
        {
            _SessionsManager = sessionsManager;
        }

        /// <summary>
        /// Returns the full field set of one document through BaseDocument. With isRead at its
        /// default true the document is marked read first; pass isRead=false to load it without
        /// changing its read state. Both query parameters are optional, and oid=null is handed to
        /// OIDHelper.ToOID unchanged.
        /// </summary>
        [HttpGet]
        [JwtAuthenticationAttribute]
        [ExceptionsHandler]
        [ActionName("GetDocumentWithAllFields")]
        public IHttpActionResult GetDocumentWithAllFields(string oid = null, bool isRead = true)
        {
            DS.OID rootOID = OIDHelper.ToOID(oid);

            UserClaim userClaim = new UserClaim(HttpContext.Current);
            // The session is keyed by the claim taken from the current request, so this only works
            // inside an ASP.NET request where HttpContext.Current is set.
            UserSession userSession = _SessionsManager.GetSession(userClaim);

            if (isRead)
            {
                // SetReadFlag takes an array of OIDs, so the single OID is wrapped in a
                // one-element array.
                userSession.Session.MessagingManager.SetReadFlag(new DS.OID[] { rootOID }, true);
            }

            // BaseDocument is built per request from the session and root OID; the two
            // document-reading actions differ only in which BaseDocument method they call.
            BaseDocument baseDocument = new BaseDocument(userSession.Session, rootOID);
            AdvancedDocumentDescription document = baseDocument.GetDocumentWithAllFields();

            return Ok(document);
        }

        /// <summary>
        /// Marks one document read without loading it and replies with the string "true", not a
        /// boolean, the same reply used by SetProperties and AddChildren.
        /// </summary>
        [HttpGet]
        [JwtAuthenticationAttribute]
        [ExceptionsHandler]
        [ActionName("SetReadDocument")]
        public IHttpActionResult SetReadDocument(string oid = null)
        {

            DS.OID rootOID = OIDHelper.ToOID(oid);
            UserClaim userClaim = new UserClaim(HttpContext.Current);
            _SessionsManager
                .GetSession(userClaim)
                .Session
                .MessagingManager
                .SetReadFlag(new DS.OID[] { rootOID }, true);

            return Ok("true");
        }

        /// <summary>
        /// Same flow as GetDocumentWithAllFields, including the isRead default, but returns only
        /// the fields chosen by GetDocumentWithVisibleAndSupportedField; clients must call the
        /// action name exactly as it is spelled.
        /// </summary>
        [HttpGet]
        [JwtAuthenticationAttribute]
        [ExceptionsHandler]
        [ActionName("GetDocumentWithVisibleAngSupportedField")]
        public IHttpActionResult GetDocumentWithVisibleAngSupportedField(string oid = null, bool isRead = true)
        {
            DS.OID rootOID = OIDHelper.ToOID(oid);

            UserClaim userClaim = new UserClaim(HttpContext.Current);
            UserSession userSession = _SessionsManager.GetSession(userClaim);

            if (isRead)
            {
                userSession.Session.MessagingManager.SetReadFlag(new DS.OID[] { rootOID }, true);
            }

            BaseDocument baseDocument = new BaseDocument(userSession.Session, rootOID);
            AdvancedDocumentDescription document = baseDocument.GetDocumentWithVisibleAndSupportedField();

            return Ok(document);
        }

        /// <summary>
        /// Creates one object under FolderOID in the container named by ContainerTag, or
        /// PR_CONTAINER_CONTENTS when absent. Its properties come from Fields, and the reply holds
        /// the new OID string. Checks run in this order: body present, FolderOID non-empty, at
        /// least one field.
        /// </summary>
        [HttpPost]
        [JwtAuthenticationAttribute]
        [ExceptionsHandler]
        [ActionName("CreateDocument")]
        public IHttpActionResult CreateDocument([FromBody]DocumentCreateInfo info)
        {
            // Validation failures in this controller use status 500, not 400, with a plain-text
            // body naming the parameter.
            if (info == null)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("The value cannot be null. Parameter name: {0}", nameof(info))) });

            if (string.IsNullOrEmpty(info.FolderOID))
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("FolderOID required. Parameter name: {0}", nameof(info))) });

            var fields = info.Fields;
            if (fields == null || fields.Length == 0)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("Fields required. Parameter name: {0}", nameof(info))) });

            DS.OID parentOID = OIDHelper.ToOID(info.FolderOID);

            UserClaim userClaim = new UserClaim(HttpContext.Current);
            UserSession userSession = _SessionsManager.GetSession(userClaim);

            // Without DocumentOID a fresh OID is generated from the parent's _base, so the new
            // object shares the folder's base. With DocumentOID the caller chooses the identity
            // and CreateObjectWithOID receives it as given. An empty DocumentOID string is not
            // null, so it goes to OIDHelper.ToOID.
            DS.OID oid = (info.DocumentOID == null) ? Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID(parentOID._base) : OIDHelper.ToOID(info.DocumentOID);

            DS.TPropertyTag containerTag = MessagesFolder.PR_CONTAINER_CONTENTS;
            // Only null keeps the default container; any other value, including an empty string,
            // is parsed, and a parse exception here propagates as thrown rather than as a
            // formatted message.
            if (info.ContainerTag != null)
            {
                containerTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(info.ContainerTag);
            }

            PropertiesFromFields propertiesFromFields = new PropertiesFromFields();
            DS.ObjectProperty[] properties = null;
            try
            {
                // Fields are converted before any write, so a malformed field fails the request
                // with its exception message and CreateObjectWithOID is never called.
                properties = propertiesFromFields.GetProperties(fields);
            }
            catch (System.Exception exc)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(exc.Message) });
            }

            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager objectDataManager = userSession.Session.ObjectDataManager;
            try
            {
                // Backend exceptions become a 500 whose body is exc.Message.
                objectDataManager.CreateObjectWithOID(parentOID, containerTag, oid, properties);
            }
            catch (System.Exception exc)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(exc.Message) });
            }

            // The reply holds only the OID string, so a caller learns a generated identity only
            // from this response.
            GenericObject createdObject = new GenericObject
            {
                OID = oid.ToStringRepresentation()
            };

            return Ok(createdObject);
        }

        /// <summary>
        /// Lists the children of FolderOID whose FieldTag property equals FieldValue. Validation
        /// runs in this order: FolderOID, FieldTag, FieldValue, then ContainerTag after the session
        /// lookup. Each parse failure is reported as a 500 naming the bad field.
        /// </summary>
        [HttpPost]
        [JwtAuthenticationAttribute]
        [ExceptionsHandler]
        [ActionName("FindDocument")]
        public IHttpActionResult FindDocument([FromBody]DocumentFindInfo info)
        {
            if (info == null)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("The value cannot be null. Parameter name: {0}", nameof(info))) });

            DS.OID parentOID;
            try
            {
                parentOID = OIDHelper.ToOID(info.FolderOID);
            }
            catch
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("FolderOID is not DS.OID. Parameter name: {0}", nameof(info))) });
            }

            DS.TPropertyTag fieldTag;
            try
            {
                fieldTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(info.FieldTag);
            }
            catch
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("FieldTag is not DS.TPropertyTag. Parameter name: {0}", nameof(info))) });
            }

            // An empty FieldValue is refused, so a search for an empty value is not possible
            // through this action.
            if (string.IsNullOrEmpty(info.FieldValue))
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("FieldValue required. Parameter name: {0}", nameof(info))) });

            UserClaim userClaim = new UserClaim(HttpContext.Current);
            UserSession userSession = _SessionsManager.GetSession(userClaim);

            DS.TPropertyTag containerTag = MessagesFolder.PR_CONTAINER_CONTENTS;
            try
            {
                // Here both null and empty ContainerTag keep PR_CONTAINER_CONTENTS.
                if (!string.IsNullOrEmpty(info.ContainerTag))
                {
                    containerTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(info.ContainerTag);
                }
            }
            catch
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("ContainerTag is not DS.TPropertyTag. Parameter name: {0}", nameof(info))) });
            }

            // The raw FieldValue string is compared to fieldTag with relopEQ and wrapped as a
            // resProperty table restriction. For example, FieldTag "X" with FieldValue "42"
            // selects the children whose X property equals "42", as the backend reads that string.
            PropertyRestrictionHelper propertyRestriction = new PropertyRestrictionHelper(fieldTag, info.FieldValue, DS.relopEQ.ConstVal);
            TableRestrictionHelper tableRestriction = new TableRestrictionHelper(DS.resProperty.ConstVal, propertyRestriction);

            // GetChildren takes parallel arrays of parents and container tags; one of each is
            // passed, so the search covers one container of one folder.
            DS.OID[] childrenOIDs = userSession.Session.ObjectDataManager.GetChildren(new DS.OID[] { parentOID }, new DS.TPropertyTag[] { containerTag }, tableRestriction);

            List<GenericObject> children = new List<GenericObject>();

            // No match gives 404 instead of an empty list, so clients must treat NotFound as an
            // empty result.
            if (childrenOIDs == null || childrenOIDs.Length == 0)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent("No documents were found for the specified conditions") });
            }

            // Each child OID becomes its string form, in the order the backend returned them.
            for (int i = 0; i < childrenOIDs.Length; i++)
            {
                GenericObject childObject = new GenericObject
                {
                    OID = childrenOIDs[i].ToStringRepresentation()
                };

                children.Add(childObject);
            }

            return Ok(children);
        }

        /// <summary>
        /// Reads the listed FieldTags of one document and returns one Tag/Value pair per requested
        /// tag, in request order, with values formatted as strings by ObjectPropertyFormatter.
        /// </summary>
        [HttpPost]
        [JwtAuthenticationAttribute]
        [ExceptionsHandler]
        [ActionName("GetProperties")]
        public IHttpActionResult GetProperties([FromBody]DocumentGetPropertiesInfo info)
        {
            if (info == null)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("The value cannot be null. Parameter name: {0}", nameof(info))) });

            DS.OID documentOID;
            try
            {
                documentOID = OIDHelper.ToOID(info.DocumentOID);
            }
            catch
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("DocumentOID is not DS.OID. Parameter name: {0}", nameof(info))) });
            }

            if (info.FieldTags == null || info.FieldTags.Length == 0)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("FieldTags required. Parameter name: {0}", nameof(info))) });

            // All tags are parsed before the session is touched, so one unparsable tag fails the
            // whole request.
            List<DS.TPropertyTag> ftags = new List<DS.TPropertyTag>();
            try
            {
                for (int i = 0; i < info.FieldTags.Length; i++)
                {
                    DS.TPropertyTag tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(info.FieldTags[i]);
                    ftags.Add(tag);
                }
            }
            catch
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("FieldTags is not DS.TPropertyTag. Parameter name: {0}", nameof(info))) });
            }

            List<GenericProperties> fields = new List<GenericProperties>();

            UserClaim userClaim = new UserClaim(HttpContext.Current);
            UserSession userSession = _SessionsManager.GetSession(userClaim);

            // Results are matched to requests by position: the loop below expects objectProperty
            // to hold one entry per requested tag, in the same order.
            DS.ObjectProperty[] objectProperty = userSession.Session.ObjectDataManager.GetProperties(documentOID, ftags.ToArray());

            for (int i = 0; i < ftags.Count; i++)
            {
                // When the returned tag differs from the requested one, the entry carries the
                // returned tag's string with an empty Value and is not formatted. Example: tags
                // [A, B] returning [A, C] give [{A, formatted value of A}, {C, ""}].
                if (!objectProperty[i].PropertyTag.IsEquals(ftags[i]))
                {
                    GenericProperties propertyValue = new GenericProperties
                    {
                        Tag = objectProperty[i].PropertyTag.ToStringRepresentation(),
                        Value = string.Empty
                    };

                    fields.Add(propertyValue);
                }
                else
                {
                    string valueProperty = Dravodor.JalmeZo.ApplicationServer.Formatters.ObjectPropertyFormatter.ToString(objectProperty[i]);
                    GenericProperties propertyValue = new GenericProperties
                    {
                        Tag = ftags[i].ToStringRepresentation(),
                        Value = valueProperty
                    };

                    fields.Add(propertyValue);
                }

            }

            return Ok(fields);
        }

        /// <summary>
        /// Writes the converted Fields onto an existing document and replies with the string
        /// "true". DocumentOID is converted and Fields checked before the session is looked up.
        /// </summary>
        [HttpPost]
        [JwtAuthenticationAttribute]
        [ExceptionsHandler]
        [ActionName("SetProperties")]
        public IHttpActionResult SetProperties([FromBody]DocumentSetPropertiesInfo info)
        {
            if (info == null)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("The value cannot be null. Parameter name: {0}", nameof(info))) });

            DS.OID documentOID;
            try
            {
                documentOID = OIDHelper.ToOID(info.DocumentOID);
            }
            catch
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("DocumentOID is not DS.OID. Parameter name: {0}", nameof(info))) });
            }

            var fields = info.Fields;
            if (fields == null || fields.Length == 0)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("Fields required. Parameter name: {0}", nameof(info))) });

            UserClaim userClaim = new UserClaim(HttpContext.Current);
            UserSession userSession = _SessionsManager.GetSession(userClaim);

            PropertiesFromFields propertiesFromFields = new PropertiesFromFields();
            DS.ObjectProperty[] properties = null;
            try
            {
                // info.Fields is the same array checked as fields above. Conversion comes before
                // the write, so a malformed field fails the request before SetProperties is
                // called.
                properties = propertiesFromFields.GetProperties(info.Fields);
            }
            catch (System.Exception exc)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(exc.Message) });
            }

            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager objectDataManager = userSession.Session.ObjectDataManager;
            try
            {
                // Backend exceptions become a 500 whose body is exc.Message.
                objectDataManager.SetProperties(documentOID, properties);
            }
            catch (System.Exception exc)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(exc.Message) });
            }

            return Ok("true");
        }

        /// <summary>
        /// Detaches the listed ObjectIDs from the FolderOID container (PR_CONTAINER_CONTENTS by
        /// default) and returns an empty 200. ContainerTag is parsed before ObjectIDs is checked,
        /// and its parse exception propagates as thrown.
        /// </summary>
        [HttpPost]
        [JwtAuthenticationAttribute]
        [ExceptionsHandler]
        [ActionName("RemoveChildren")]
        public IHttpActionResult RemoveChildren([FromBody]RemoveChildrenInfo info)
        {
            if (info == null)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("The value cannot be null. Parameter name: {0}", nameof(info))) });

            DS.OID rootOID;
            try
            {
                rootOID = OIDHelper.ToOID(info.FolderOID);
            }
            catch
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("FolderOID is not DS.OID. Parameter name: {0}", nameof(info))) });
            }

            DS.TPropertyTag tag = MessagesFolder.PR_CONTAINER_CONTENTS;
            if (info.ContainerTag != null)
            {
                tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(info.ContainerTag);
            }

            // The message names ObjectIDs, not info, so clients can tell this failure from a
            // missing body.
            if (info.ObjectIDs == null || info.ObjectIDs.Length == 0)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("The value cannot be null. Parameter name: {0}", nameof(info.ObjectIDs))) });

            // All IDs are converted before the backend call, so one bad ID rejects the request and
            // RemoveChildren is never called.
            List<DS.OID> childrenOIDs = new List<DS.OID>();

            try
            {
                for (int i = 0; i < info.ObjectIDs.Length; i++)
                {
                    childrenOIDs.Add(OIDHelper.ToOID(info.ObjectIDs[i]));
                }
            }
            catch
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("ObjectIDs is not DS.OID. Parameter name: {0}", nameof(info.ObjectIDs))) });
            }

            UserClaim userClaim = new UserClaim(HttpContext.Current);
            // This call has no try/catch of its own, so backend exceptions propagate as thrown
            // instead of becoming a text 500, unlike in AddChildren.
            _SessionsManager
                .GetSession(userClaim)
                .Session.ObjectDataManager.RemoveChildren(rootOID, tag, childrenOIDs.ToArray());

            return Ok();
        }

        /// <summary>
        /// Lists every child OID in one container of a folder without any restriction, using the
        /// single-parent GetChildren overload. An empty result is 404, as in FindDocument.
        /// </summary>
        [HttpPost]
        [JwtAuthenticationAttribute]
        [ExceptionsHandler]
        [ActionName("GetChildren")]
        public IHttpActionResult GetChildren([FromBody]GetChildrenInfo info)
        {
            if (info == null)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("The value cannot be null. Parameter name: {0}", nameof(info))) });

            DS.OID folderOID;
            try
            {
                folderOID = OIDHelper.ToOID(info.FolderOID);
            }
            catch
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("FolderOID is not DS.OID. Parameter name: {0}", nameof(info))) });
            }

            DS.TPropertyTag tag = MessagesFolder.PR_CONTAINER_CONTENTS;
            if (info.ContainerTag != null)
            {
                tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(info.ContainerTag);
            }

            UserClaim userClaim = new UserClaim(HttpContext.Current);

            // Unlike FindDocument, this passes the folder and tag directly instead of as
            // one-element arrays.
            DS.OID[] foundElements = _SessionsManager
                .GetSession(userClaim)
                .Session.ObjectDataManager.GetChildren(folderOID, tag);

            List<GenericObject> children = new List<GenericObject>();

            if (foundElements == null || foundElements.Length == 0)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent("No documents were found for the specified conditions") });
            }

            for (int i = 0; i < foundElements.Length; i++)
            {
                GenericObject childObject = new GenericObject
                {
                    OID = foundElements[i].ToStringRepresentation()
                };

                children.Add(childObject);
            }

            return Ok(children);
        }

        /// <summary>
        /// Creates a version of DocumentOID with VersionDescription and, inside the same
        /// transaction scope, deletes the properties named in RemoveProperties from the document.
        /// Returns the version's OID.
        /// </summary>
        [HttpPost]
        [JwtAuthenticationAttribute]
        [ExceptionsHandler]
        [ActionName("CreateNewVersion")]
        public IHttpActionResult CreateNewVersion([FromBody]CreateNewVersionInfo info)
        {
            if (info == null)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("The value cannot be null. Parameter name: {0}", nameof(info))) });

            DS.OID versionOID;

            UserClaim userClaim = new UserClaim(HttpContext.Current);
            Dravodor.JalmeZo.ApplicationServer.ISession session = _SessionsManager.GetSession(userClaim).Session;

            try
            {
                // The dictionary works as a set of tags: the comparer makes equal tags collide,
                // and only its keys are used later, so the null values are never read. Example:
                // RemoveProperties ["T", "T"] yields one key, and DeleteProperties receives one
                // tag.
                var properties = new Dictionary<DS.TPropertyTag, object>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
                // Unlike the other actions, this OID is parsed with Converters.OID.FromString
                // inside the try, so a bad value becomes a 500 carrying the converter's message.
                DS.OID documentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(info.DocumentOID);
                string description = info.VersionDescription;

                if (info.RemoveProperties != null)
                {
                    foreach (string property in info.RemoveProperties)
                    {
                        DS.TPropertyTag propertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(property);

                        properties[propertyTag] = null;
                    }
                }

                // BeginTransactionIfNotExist may return null, which is checked below. A non-null
                // scope is committed only after both CreateVersion and DeleteProperties succeed;
                // if either throws, the scope is disposed without Commit being called.
                using (var scope = session.TransactionManager.BeginTransactionIfNotExist())
                {
                    versionOID = session.VersionsManager.CreateVersion(documentOID, description);

                    // Deletion is skipped when RemoveProperties is null or empty, leaving only the
                    // version creation.
                    if (properties.Count > 0)
                    {
                        DS.TPropertyTag[] keys = Dravodor.TemplateLibrary.Sets.GetKeyArray(properties);
                        // DeleteProperties takes an OID array and a parallel array of tag arrays;
                        // one OID with its key array is passed.
                        session.ObjectDataManager.DeleteProperties(new DS.OID[] { documentOID }, new DS.TPropertyTag[][] { keys });
                    }

                    if (scope != null)
                    {
                        scope.Commit();
                    }
                }
            }
            catch (Exception exc)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(exc.Message) });
            }

            // versionOID is always assigned at this point, because the catch block above always
            // throws.
            var createdObject = new GenericObject { OID = versionOID.ToStringRepresentation() };
            return Ok(createdObject);
        }

        /// <summary>
        /// Attaches the listed ObjectIDs to the FolderOID container and replies with "true". Unlike
        /// RemoveChildren, it turns both ContainerTag parse errors and backend errors into 500
        /// responses with text.
        /// </summary>
        [HttpPost]
        [JwtAuthenticationAttribute]
        [ExceptionsHandler]
        [ActionName("AddChildren")]
        public IHttpActionResult AddChildren([FromBody]AddChildrenInfo info)
        {
            if (info == null)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("The value cannot be null. Parameter name: {0}", nameof(info))) });

            DS.OID rootOID;
            try
            {
                rootOID = OIDHelper.ToOID(info.FolderOID);
            }
            catch
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("FolderOID is not DS.OID. Parameter name: {0}", nameof(info))) });
            }

            DS.TPropertyTag tag = MessagesFolder.PR_CONTAINER_CONTENTS;
            if (info.ContainerTag != null)
            {
                try
                {
                    tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(info.ContainerTag);
                }
                catch
                {
                    throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("ContainerTag is not DS.TPropertyTag. Parameter name: {0}", nameof(info))) });
                }
            }

            if (info.ObjectIDs == null || info.ObjectIDs.Length == 0)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("The value cannot be null. Parameter name: {0}", nameof(info.ObjectIDs))) });

            List<DS.OID> childrenOIDs = new List<DS.OID>();

            try
            {
                for (int i = 0; i < info.ObjectIDs.Length; i++)
                {
                    // IDs are converted in order, and the first bad one aborts the request before
                    // the session is looked up.
                    childrenOIDs.Add(OIDHelper.ToOID(info.ObjectIDs[i]));
                }
            }
            catch
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("ObjectIDs is not DS.OID. Parameter name: {0}", nameof(info.ObjectIDs))) });
            }

            UserClaim userClaim = new UserClaim(HttpContext.Current);
            UserSession userSession = _SessionsManager.GetSession(userClaim);

            try
            {
                userSession.Session.ObjectDataManager.AddChildren(rootOID, tag, childrenOIDs.ToArray());
            }
            catch (System.Exception exc)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(exc.Message) });
            }

            return Ok("true");
        }

        /// <summary>
        /// Reports whether ObjectID exists as the string "true" or "false", not as a JSON boolean.
        /// A failed lookup gives a 500 rather than "false".
        /// </summary>
        [HttpPost]
        [JwtAuthenticationAttribute]
        [ExceptionsHandler]
        [ActionName("GetExistance")]
        public IHttpActionResult GetExistance([FromBody]GetExistanceInfo info)
        {
            if (info == null)
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("The value cannot be null. Parameter name: {0}", nameof(info))) });

            DS.OID objectOID;
            try
            {
                objectOID = OIDHelper.ToOID(info.ObjectID);
            }
            catch
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(string.Format("ObjectID is not DS.OID. Parameter name: {0}", nameof(info))) });
            }

            UserClaim userClaim = new UserClaim(HttpContext.Current);
            UserSession userSession = _SessionsManager.GetSession(userClaim);

            bool isExist = false;
            try
            {
                // isExist starts false, but the catch always throws, so "false" is returned only
                // when GetExistance itself returns false.
                isExist = userSession.Session.ObjectDataManager.GetExistance(objectOID);
            }
            catch (System.Exception exc)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(exc.Message) });
            }

            if (!isExist)
                return Ok("false");
            else
                return Ok("true");
        }

    }
}
