// Gap: ServerSession creates "new SinglePackRequestSplitter(_HttpClient, department.URL)" for the
// interface ISinglePackRequestSplitter (src/DigitalSignatures/P7Splitter); no part holds the class.
// It asks the EDI provider's service of the department, through the EDI core client (180), to take a
// signed pack apart (its P7sFromSign command). XMLBodyCachedOnDisk, its caller, treats an exception
// as "not a signed pack".
using System;
using System.Net.Http;

using Dravodor.JalmeZo.ExternalModules.EDI.Core;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.P7Splitter
{
    internal class SinglePackRequestSplitter : ISinglePackRequestSplitter
    {
        private HttpClient _HttpClient;
        private string _Url;

        public SinglePackRequestSplitter(HttpClient httpClient, string url)
        {
            _HttpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            _Url = url ?? throw new ArgumentNullException(nameof(url));
        }

        public void SplitSignaturesPack(string dataB64, out string fileBody, out string[] signs)
        {
            var request = new Request(_Url, _HttpClient);
            string errorMessage;
            int code = request.P7sFromSign(dataB64, out errorMessage, out fileBody, out signs);
            if (code != 0)
                throw new ApplicationException(string.Format("P7sFromSign: {0} {1}", code, errorMessage));
        }
    }
}
