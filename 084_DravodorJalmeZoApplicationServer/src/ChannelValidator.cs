/*
 * Sends a server URL to the first registered channel provider that accepts it, so that provider
 * can set up its channel from the advanced parameters; Unregister asks every provider to undo its
 * setup.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Connection.ChannelProviders;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
    public static class ChannelValidator
    {
        public static void Validate(string url, System.Collections.Specialized.StringDictionary advancedParameters)
        {
            try
            {
                // If no provider accepts the URL, nothing is set up and no error is raised.
                foreach (IProvider provider in Registry.Providers)
                {
                    if (provider.IsValidURL(url) == false) continue;

                    provider.Provide(advancedParameters);
                    break;
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (System.Exception Ex)
            {
                TraceSource.Instance.TraceError(Ex);
                throw;
            }
        }

        public static void Unregister()
        {
            foreach (IProvider provider in Registry.Providers)
                provider.Unprovide();
        }
    }
}
