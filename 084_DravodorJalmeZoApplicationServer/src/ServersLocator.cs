using System.Collections.Generic;
using System.Net;
using Dravodor.ServiceAdvertising;
using ServiceProperties = Dravodor.JalmeZo.ApplicationServer.ServiceAdvertising.ServiceProperties;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
    public static class ServersLocator
    {
        static private void _ChooseBestChannel(Service service)
        {
            ServiceProperties.Channel[] channelsSorted = service.Properties.Channels;

            // Only local servers are reordered; remote ones keep the advertised order.
            if (Utility.IsLocalAddress(service.Address))
            {
                // If 'channelsSorted[0].URL' is not accessible itself then the host application is not running thus...
                for (int i = 0; i < channelsSorted.Length; i++)
                {
                    if (channelsSorted[i].URL.StartsWith("ipc://"))
                    {
                        // Example: channels [tcp, http, ipc] with ipc reachable become [ipc, http,
                        // tcp].
                        if (Connector.IsServerAccessible(channelsSorted[i].URL))
                            Utility.Swap(ref channelsSorted[0], ref channelsSorted[i]);

                        break;
                    }
                }
            }
        }

        static public Service[] FindServices()
        {
            Locator.HostResponse[] hostResponses;

            using (Locator locator = new Locator())
            {
                hostResponses = locator.LocateService("JalmeZo Giny");
            }

            List<Service> services = new List<Service>(hostResponses.Length);

            foreach (Locator.HostResponse hostResponse in hostResponses)
            {
                if (hostResponse.Properties == null)
                    continue;

                ServiceProperties serviceProperties;

                try
                {
                    // A cast that fails because the properties are of another type skips the
                    // response instead of aborting the whole search.
                    serviceProperties = (ServiceProperties)hostResponse.Properties;
                }
                catch
                {
                    continue;
                }

                services.Add(new Service(hostResponse.Address, serviceProperties));
            }

            // Reordering runs after all responses are collected, so each local service gets one
            // reachability check.
            for (int i = 0; i < services.Count; i++)
                _ChooseBestChannel(services[i]);

            return services.ToArray();
        }

        public struct Service
        {
            public readonly IPAddress Address;
            public readonly ServiceProperties Properties;

            internal Service(IPAddress address, ServiceProperties properties)
            {
                this.Address = address;
                this.Properties = properties;
            }

            public override string ToString()
            {
                return string.Format("Address={0}; Properties='{1}'", Address, Properties);
            }
        }
    }
}
