/*
 * Gets a hash signed through a mobile signature service over HTTP and polls until the result is
 * ready. Sign sends an initializeSignHash command with the base64 hash and reads the transactionId
 * from the reply. It then sends getSignHashResult with that id, sleeping before each call, until
 * data arrives, an error other than pending appears, or the polls run out. SendMSSRequest wraps
 * each command as JSON with command and parameters fields, posts it, and returns the parsed reply.
 * All requests from one instance share a cookie container.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using Dravodor.JalmeZo.Cryptography.IIT;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
    class MobileDigitalSignature
    {
        protected enum Command { initializeSignHash, getSignHashResult }
        private class RequestCommand
        {
            public string command;
            public object parameters;
            public string Serialize()
            {
                return JsonConvert.SerializeObject(this);
            }
        }


        /// <summary>
        /// Delay in milliseconds before each poll, so the total wait is about this value times
        /// (numberServerPollingCalls + 1).
        /// </summary>
        public int GetResultTimeout = 5000;

        /// <summary>
        /// Error code that means the signature is still pending; any other error code stops polling
        /// with an exception.
        /// </summary>
        protected const int MSS_RESPONSE_STATUS_CODE_OUSTANDING_TRANSACTION = 504;

        /// <summary>
        /// Shared by every HttpClient this instance creates, so cookies set by the first request
        /// are sent again with the polls.
        /// </summary>
        protected CookieContainer _CookieContainer = new CookieContainer();

        public byte[] Sign(byte[] hash, string phoneNumber, int mobileOperator, string requestUri, int numberServerPollingCalls)
        {
            string sHash = Convert.ToBase64String(hash);
            dynamic clientPost = new System.Dynamic.ExpandoObject();
            clientPost.appendCert = true;
            clientPost.hash = sHash;
            clientPost.keyId = 0;
            clientPost.ksp = mobileOperator;
            clientPost.signAlgo = 3;
            clientPost.userId = phoneNumber;
            

            var responce = SendMSSRequest(Command.initializeSignHash, clientPost, requestUri);
            // A missing transactionId is treated as a failure, and the message is read from the
            // reply's error object.
            if (responce.data == null || responce.data.transactionId == null)
                throw new Exception(Resources.OperatorCallMessageError + " " + responce.error.message);

            dynamic checkResultPost = new System.Dynamic.ExpandoObject();
            checkResultPost.ksp = mobileOperator;
            checkResultPost.transactionId = responce.data.transactionId;

            // Because the test is <=, the loop runs numberServerPollingCalls + 1 times; for
            // example, 3 gives four polls, about 20 seconds at the default delay.
            for (int i = 0; i <= numberServerPollingCalls; i++)
            {
                System.Threading.Thread.Sleep(GetResultTimeout);

                responce = SendMSSRequest(Command.getSignHashResult, checkResultPost, requestUri);
                // Any non-null data ends polling, and if there is no "signature" property or it
                // has no values, null is returned rather than an exception.
                if (responce.data != null)
                {
                    JObject raw = responce.data;
                    byte[] signature = null;
                    foreach (JProperty item in raw.Properties())
                    {
                        if(string.Equals(item.Name, "signature"))
                        {
                            if (!item.HasValues)
                                break;

                            signature = Convert.FromBase64String(item.Value.ToString());
                            break;
                        }
                    }

                    return signature;
                }
                if (responce.error.code != MSS_RESPONSE_STATUS_CODE_OUSTANDING_TRANSACTION)
                {
                    throw new System.Exception(String.Format("{0} {1}({2})", Resources.OperatorCallMessageError, responce.error.message, responce.error.code));
                }
            }
            throw new System.Exception(Resources.ServerResponseTimedOutMessage);
        }

        protected dynamic SendMSSRequest(Command command, dynamic parameters, string requestUri)
        {
            HttpResponseMessage response = null;
            try
            {
                RequestCommand cmd = new RequestCommand()
                {
                    command = command.ToString(),
                    parameters = parameters
                };

                UriBuilder builder = new UriBuilder(requestUri);

                using (HttpClient httpClient = new HttpClient(new HttpClientHandler { CookieContainer = _CookieContainer }))
                {

                // This sets a process-wide setting, so it also applies to other HTTP traffic in
                // the process.
                System.Net.ServicePointManager.SecurityProtocol =
                    SecurityProtocolType.Tls |
                    SecurityProtocolType.Tls11 |
                    SecurityProtocolType.Tls12;

                HttpContent content = new StringContent(cmd.Serialize(), Encoding.UTF8, "application/json");
                response = httpClient.PostAsync(builder.Uri, content).Result;
                }
            }
            catch (Exception ex)
            {
                // Failures while building or sending the request are rethrown with the original as
                // the inner exception, but a non-OK status below throws without one.
                throw new Exception(Resources.TransmitRequestErrorMessage, ex);
            }
            using (response)
            {
                if (response.StatusCode != HttpStatusCode.OK)
                    throw new Exception(Resources.TransmitRequestErrorMessage);

                // The JObject is returned as dynamic, so callers read data and error as members.
                return JObject.Parse(response.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
