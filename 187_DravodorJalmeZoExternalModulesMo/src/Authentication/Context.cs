/*
 * Authenticates a user through a mobile signature service in two calls to _Step, then hands out a
 * working interface for the matched user. The first step takes a two-part string, starts an
 * authSignHash request and polls getSignHashResult until signer info with a drfocode arrives. The
 * second step looks that code up among the actors dictionary's user containers and stores the
 * first match as _UserID. Every HTTP exchange goes through SendMSSRequest, which posts JSON to the
 * URL held on the library object and shares one cookie container across the calls.
 * GetWorkingInterface works only after the second step has succeeded.
 */
using Ch.Elca.Iiop.Idl;
using DS;
using OID = DS.OID;
using DSA;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ExternalModules.MobileID.Schema;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace Dravodor.JalmeZo.ExternalModules.MobileID.Authentication
{
    internal class Context : XInterface, IContext
    {
        /// <summary>
        /// Body of each request; Json.NET writes both public fields, giving for example
        /// {"command":"authSignHash","parameters":{...}}.
        /// </summary>
        public class RequestCommand
        {
            public string command;
            public object parameters;

            public string Serialize()
            {
                return JsonConvert.SerializeObject(this);
            }
        }

        /// <summary>
        /// Member names go to the server verbatim through ToString, so renaming a member changes
        /// the command string sent.
        /// </summary>
        protected enum Command
        {
            authSignHash,
            getSignHashResult
        }

        protected const string UserType = "1";

        /// <summary>
        /// Compared with error.code in the JSON body of a poll, not with the HTTP status. Any
        /// non-200 HTTP status already fails inside SendMSSRequest. This value keeps the polling
        /// loop going.
        /// </summary>
        protected const int MSS_RESPONSE_STATUS_CODE_OUSTANDING_TRANSACTION = 504;

        #region Members

        /// <summary>
        /// One container per context, so cookies set by the authSignHash response travel with the
        /// later polls.
        /// </summary>
        protected CookieContainer _CookieContainer = new CookieContainer();

        private readonly IServerAlgorithmSite _ServerSite;

        private OID _UserID = default;
        private string _DRFOCode = null;
        /// <summary>
        /// 0 before login, 1 after login, 2 after lookup; each step advances it before doing its
        /// work, so a failing step is never repeated.
        /// </summary>
        private int _StepNumber = 0;

        #endregion Members

        /// <summary>
        /// Milliseconds slept before each poll.
        /// </summary>
        public int GetResultTimeout = 5000;
        /// <summary>
        /// The poll loop runs GetResultAttemts + 1 times. With the defaults 25 and 5000 that is 26
        /// polls and at least 130 seconds of sleeping before the timeout.
        /// </summary>
        public int GetResultAttemts = 25;

        #region Constructors

        public Context(IServerAlgorithmSite serverSite)
        {
            _ServerSite = serverSite ?? throw new ArgumentNullException(nameof(serverSite));

            // The attempt count is taken from NumberServerPollingCalls only when the first
            // returned property carries that tag.
            var Properties = _ServerSite.AdministrativeSession.ObjectDataManager.GetProperties(Library.Objects.LibraryOID,
                                                                                               new[] { Library.Attributes.NumberServerPollingCalls.Tag });

            if (Properties != null &&
                Properties.Length > 0 &&
                Properties[0].PropertyTag.IsEquals(Library.Attributes.NumberServerPollingCalls.Tag))
                GetResultAttemts = Properties[0].Value.GetlVal();

            // A stored zero falls back to the default. A negative value stays, and the loop then
            // makes no polls and times out at once.
            if (GetResultAttemts == 0)
                GetResultAttemts = 25;
        }

        #endregion Constructors

        #region IContext interface impl.

        /// <summary>
        /// Throws Failure until the second step has stored a user.
        /// </summary>
        public MarshalByRefObject GetWorkingInterface()
        {
            if (_UserID.IsEmptyOrUnspecified())
                throw new Failure();
            else
                return _ServerSite.CreateWorkingInterface(_UserID);
        }

        public DSA.IContext_package.Status _Step([ObjectIdlType(IdlTypeObject.Any)] ref object data)
        {
            try
            {
                switch (_StepNumber)
                {
                    case 0:
                        _StepNumber = 1;

                        string json = null;

                        if (data != null)
                            json = data as string;

                        // Non-string or blank data fails without any server call. The step number
                        // is already 1, so a further call goes to the lookup and throws because no
                        // code was received.
                        if (string.IsNullOrWhiteSpace(json))
                            return DSA.IContext_package.Status.asFailure;

                        string strOperatorCode = string.Empty;
                        string phoneNumber = string.Empty;

                        // Input must be exactly "phone;operator" (the login and password the
                        // MobileID algorithm joins), so s[0] is the phone number and s[1] the
                        // operator code, whatever the local names say; _Login takes them as
                        // (operator, phone). Zero or more than one ';' is rejected.
                        string[] s = json.Split(new char[] { ';' });

                        if (s == null || s.Length != 2)
                            return DSA.IContext_package.Status.asFailure;

                        strOperatorCode = s[0];
                        phoneNumber = s[1];

                        _Login(phoneNumber, strOperatorCode);

                        // Reached only when _Login returned without throwing. _DRFOCode may still
                        // be empty if the signer info had no drfocode, and the next step rejects
                        // that.
                        return DSA.IContext_package.Status.asContinue;

                    case 1:
                        _StepNumber = 2;

                        if (string.IsNullOrEmpty(_DRFOCode))
                            throw new MobileIDException(Resource.ITNWasNotReceivedErrorMessage);

                        // Matches children whose property under this tag equals the received code
                        // exactly.
                        PropertyRestrictionHelper propertyRestriction = new PropertyRestrictionHelper(PropertyTag.FromString("0x7ABF001E"), _DRFOCode, relopEQ.ConstVal);
                        TableRestrictionHelper tableRestriction = new TableRestrictionHelper(resAND.ConstVal, new IRestrictionHelper[] { propertyRestriction });

                        var childrens = _ServerSite.AdministrativeSession.ObjectDataManager.GetChildren(new[] { Objects.ActorsDictionaryOID },
                                                                                                        new[] { PropertyTags.UserContainer },
                                                                                                        tableRestriction);

                        string protectedDrfoCode = string.Empty;

                        // For example "1234567890" becomes "123*******". Codes of three characters
                        // or fewer appear unmasked in the message.
                        if (!string.IsNullOrEmpty(_DRFOCode) && _DRFOCode.Length > 3)
                            protectedDrfoCode = _DRFOCode.Substring(0, 3) + "*******";
                        else
                            protectedDrfoCode = _DRFOCode;

                        if (childrens == null ||
                            childrens.Length == 0)
                            throw new MobileIDException(string.Format(Resource.NoUserFoundErrorMessage, protectedDrfoCode));

                        // If several users match, only the first is used.
                        _UserID = childrens[0];
                        return DSA.IContext_package.Status.asSuccess;
                }

                // A third or later call falls through the switch and fails.
                return DSA.IContext_package.Status.asFailure;
            }
            catch (Exception e)
            {
                // The full exception is traced and then rethrown, so the caller still sees it.
                TraceSources.Main.Instance.TraceError(e.ToString());
                throw;
            }
        }

        #endregion IContext interface impl.

        #region Protected methods.

        private void _Login(string strOperatorCode, string phoneNumber)
        {
            #region AuthSignHash

            // Request fields usertype, operator and msisdn; the operator value is whatever _Login
            // received first.
            dynamic parameters = new System.Dynamic.ExpandoObject();
            parameters.usertype = UserType;
            parameters.@operator = strOperatorCode;
            parameters.msisdn = phoneNumber;

            dynamic result = SendMSSRequest(Command.authSignHash, parameters);

            // Both transaction ids are needed to poll. When data is absent, the top-level error
            // message is appended to the thrown text.
            if (result.data == null || result.data.transactionId == null || result.data.apTransactionId == null)
                throw new MobileIDException(Resource.OperatorCallMessageError + " " + result.error.message);

            dynamic paramsGetResult = new System.Dynamic.ExpandoObject();

            paramsGetResult.@operator = strOperatorCode;
            paramsGetResult.transactionId = result.data.transactionId;
            paramsGetResult.apTransactionId = result.data.apTransactionId;

            for (int i = 0; i <= GetResultAttemts; i++)
            {
                // The sleep comes before the first poll as well.
                Thread.Sleep(GetResultTimeout);

                dynamic resultGetSignHashResult = SendMSSRequest(Command.getSignHashResult, paramsGetResult);

                // Each poll has three outcomes. Signer info ends the login, data.error throws, and
                // otherwise the top-level error.code must be 504 for polling to continue.
                if (resultGetSignHashResult.data != null)
                {
                    if (resultGetSignHashResult.data.signerinfo != null)
                    {
                        JObject obj = resultGetSignHashResult.data.signerinfo;

                        // Reset first, so signer info without a drfocode leaves an empty string,
                        // which the lookup step rejects.
                        _DRFOCode = string.Empty;

                        foreach (JProperty x in obj.Properties())
                        {
                            // Exact, case-sensitive name match; the first such property wins.
                            if (x.Name.Equals("drfocode"))
                            {
                                if (x.HasValues)
                                    _DRFOCode = x.Value.ToString();
                                break;
                            }
                        }

                        return;
                    }
                    else if (resultGetSignHashResult.data.error != null)
                    {
                        string text = "{0} {1}({2})";
                        string errorMesssage = Resource.OperatorCallMessageError;

                        throw new MobileIDException(string.Format(text,
                                                                  errorMesssage,
                                                                  resultGetSignHashResult.data.error.message,
                                                                  resultGetSignHashResult.data.error.code));
                    }
                }

                if (resultGetSignHashResult.error.code != MSS_RESPONSE_STATUS_CODE_OUSTANDING_TRANSACTION)
                {
                    string text = "{0} {1}({2})";
                    string errorMesssage = Resource.OperatorCallMessageError;

                    throw new MobileIDException(string.Format(text,
                                                              errorMesssage,
                                                              resultGetSignHashResult.error.message,
                                                              resultGetSignHashResult.error.code));
                }
            }

            // Reached only when every poll reported the outstanding-transaction code.
            throw new MobileIDException(Resource.ServerResponseTimedOutMessage);
            #endregion AuthSignHash
        }

        protected dynamic SendMSSRequest(Command command, dynamic parameters)
        {
            HttpResponseMessage response = null;

            try
            {
                var requestCommand = new RequestCommand()
                {
                    command = command.ToString(),
                    parameters = parameters
                };

                string url = string.Empty;

                // The URL is read on every request, so a changed setting applies from the next
                // call.
                var dataProperties = _ServerSite.AdministrativeSession.ObjectDataManager.GetProperties(Library.Objects.LibraryOID,
                                                                                                       new[] { Library.Attributes.AuthorizationServerUrl.Tag });

                if (dataProperties != null &&
                    dataProperties.Length > 0 &&
                    dataProperties[0].PropertyTag.IsEquals(Library.Attributes.AuthorizationServerUrl.Tag))
                    url = dataProperties[0].Value.GetstrVal();

                if (string.IsNullOrEmpty(url))
                    throw new MobileIDException(Resource.NotAuthorizationUrlErrorText);

                var uriBuilder = new UriBuilder(url);

                // A new client is created per request and disposed after the post. Its handler
                // reuses the shared cookie container.
                var httpClient = new HttpClient(new HttpClientHandler() { CookieContainer = _CookieContainer });
                var content = new StringContent(requestCommand.Serialize(), Encoding.UTF8, "application/json");
                // Blocks the calling thread until the response arrives.
                using (httpClient)
                    response = httpClient.PostAsync(uriBuilder.Uri, content).Result;
            }
            catch (MobileIDException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new MobileIDException(Resource.TransmitRequestErrorMessage, ex);
            }

            // Any HTTP status other than 200 fails here, before the body is read.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                response.Dispose();
                throw new MobileIDException(Resource.TransmitRequestErrorMessage);
            }

            // The body is parsed as a JObject and returned as dynamic, so callers read fields by
            // member access. A missing property reads as null.
            using (response)
                return JObject.Parse(response.Content.ReadAsStringAsync().Result);
        }

        #endregion Protected methods.
    }
}
