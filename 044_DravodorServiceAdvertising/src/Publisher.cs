/*
 * Announces named services to other hosts over UDP. The constructor stores each service's
 * properties under its name, rejects any whose serialized response exceeds UDPMessageSizeLimit,
 * and then calls _Publish. _Publish binds a listener to the first free port from PortA to PortB,
 * tries to join the multicast group, and starts an asynchronous receive loop. _ReceiveCompleted
 * passes each datagram to a pool work item, which decodes a Request and, for a known service,
 * sends a Response to the requester. Dispose calls _Unpublish, which leaves the group if it was
 * joined and closes the listener; _Listener and _Services are shared by the constructor, the
 * receive callbacks and the work items.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System;
using System.Configuration;
using Dravodor.JalmeZo.ThreadManagement;

namespace Dravodor.ServiceAdvertising
{
    /// <summary>
    /// A class for announcing the services being provided to other computers on the network.
    /// </summary>
    /// <remarks>
    ///  Use this class on application that provides a service to other computers on the network
    /// </remarks>
    public class Publisher : IDisposable
    {
        /// <summary>Class with configuration parameteres.</summary>
        public class Configuration
        {
            /// <summary>
            /// When false, _Publish returns before creating a socket, so the publisher never
            /// answers.
            /// </summary>
            public bool Active;
            /// <summary>
            /// The multicast group joined in _Publish and dropped in _Unpublish; it defaults to
            /// MulticastAddress.
            /// </summary>
            public IPAddress Address;
            /// <summary>
            /// First port tried for the bind; PortB is the last one tried, inclusive, so the
            /// defaults give 21 candidate ports.
            /// </summary>
            public int PortA;
            public int PortB;
            /// <summary>
            /// Passed to JoinMulticastGroup together with Address.
            /// </summary>
            public int TTL;

            /// <summary>
            /// Creates new object <c>Configuration</c> with default values. 
            /// If there is defines new values in Web.config, they will be used.
            /// </summary>
            public Configuration()
            {
                // A missing key keeps the default, but a present value that does not parse makes
                // Boolean.Parse, IPAddress.Parse or Int32.Parse throw, and construction fails.
                string s;
                s = ConfigurationManager.AppSettings["Dravodor.ServiceAdvertising.Publisher.Active"];
                if (s!=null)
                {
                    Active=Boolean.Parse(s);
                }
                else
                {
                    Active= true;
                }

                s = ConfigurationManager.AppSettings["Dravodor.ServiceAdvertising.Publisher.Address"];
                if (s == null)
                {
                    Address = MulticastAddress;
                }
                else
                {
                    Address = IPAddress.Parse(s);
                }

                s = ConfigurationManager.AppSettings["Dravodor.ServiceAdvertising.Publisher.PortA"];
                if (s == null)
                {
                    PortA = 32674;
                }
                else
                {
                    PortA = Int32.Parse(s);
                }
                
                s = ConfigurationManager.AppSettings["Dravodor.ServiceAdvertising.Publisher.PortB"];
                if (s == null)
                {
                    PortB = 32694;
                }
                else
                {
                    PortB = Int32.Parse(s);
                }
       
                s = ConfigurationManager.AppSettings["Dravodor.ServiceAdvertising.Publisher.TTL"];
                if (s == null)
                {
                    TTL = 4;
                }
                else
                {
                    TTL = Int32.Parse(s);
                }
            }
        }

        /// <summary>Class that represents the service to another hosts.</summary>
        public class Service
        {
            /// <summary>
            /// Used as the dictionary key in the Publisher constructor, so two services with the
            /// same name make Dictionary.Add throw there.
            /// </summary>
            public string Name;
            public object Properties;

            /// <summary>
            /// Creates new object <c>Service</c>.
            /// </summary>
            /// <param name="Name">Service Name</param>
            /// <param name="Properties">Service Properties</param>
            public Service(string Name, object Properties)
            {
                this.Name = Name;
                this.Properties = Properties;
            }
        }

        /// <summary>
        /// Sent by Locator and decoded in _ReceiveCompleted; Id is a new Guid per request, and it
        /// is echoed in each Response so replies can be matched to the request.
        /// </summary>
        [Serializable]
        internal struct Request
        {
            public readonly Guid Id;
            public readonly string ServiceName;
            /// <summary>
            /// Addresses the sender reports for itself; the publisher replies to each of them at
            /// the sender's source port.
            /// </summary>
            public readonly IPAddress[] LocatorAddresses;

            public Request(string serviceName, IPAddress[] locatorAddresses)
            {
                this.Id = Guid.NewGuid();
                this.ServiceName = serviceName;
                this.LocatorAddresses = locatorAddresses;
            }

            /// <summary>
            /// Fills LocatorAddresses with the addresses that Dns.GetHostEntry(String.Empty)
            /// returns for the local host.
            /// </summary>
            public Request(string serviceName)
                : this(serviceName, Dns.GetHostEntry(String.Empty).AddressList)
            {
            }
        }


        /// <summary>
        /// PublisherId lets Locator keep one reply per publisher even when a request reaches it
        /// more than once; RequestId echoes Request.Id.
        /// </summary>
        [Serializable]
        internal struct Response
        {
            public readonly Guid PublisherId;
            public readonly Guid RequestId;
            public readonly object ServiceProperties;

            public Response(Guid publisherId, Guid requestId, object serviceProperties)
            {
                this.PublisherId = publisherId;
                this.RequestId = requestId;
                this.ServiceProperties = serviceProperties;
            }
        }

        /// <summary>The only types a request datagram may hold.</summary>
        private static readonly Type[] _RequestTypes = { typeof(Request), typeof(Guid), typeof(IPAddress), typeof(IPAddress[]), typeof(AddressFamily) };

        /// <summary>
        /// Checked in the constructor against each service's response, serialized with Guid.Empty
        /// as the request id.
        /// </summary>
        internal const int UDPMessageSizeLimit = 1400;

        internal static readonly IPAddress MulticastAddress = IPAddress.Parse("226.254.82.220");

        /// <summary>
        /// Created once per instance and carried in every Response this publisher sends.
        /// </summary>
        private Guid _PublisherId;
        private Dictionary<string, object> _Services;
        private Configuration _Configuration;
        private UdpClient _Listener;
        /// <summary>
        /// Set only when JoinMulticastGroup succeeds, so _Unpublish drops the membership only in
        /// that case.
        /// </summary>
        private bool _JoinedToMulticastGroup;
      

        /// <summary>
        /// Creates new object <c>Publisher</c> with default configuration information. 
        /// Accepts array of <c>Service</c> objects.
        /// </summary>
        /// <param name="Services">One or more <c>Service</c> objects.</param>
        public Publisher(params Service[] Services)
            : this(new Configuration(), Services)
        {
        }

        /// <summary>
        /// Creates new object <c>Publisher</c> with custom configuration information.
        /// Accepts array of <c>Service</c> objects.
        /// </summary>
        /// <param name="Configuration">Custom configuration.</param>
        /// <param name="services">One or more <c>Service</c> objects.</param>
        public Publisher(Configuration Configuration, params Service[] services)
        {
            this._Configuration = Configuration;
            this._Services = new Dictionary<string, object>(services.Length);

            _PublisherId = Guid.NewGuid();
         
            foreach (Service service in services)
            {
                // The service is added before the size check, so an oversized service throws
                // ApplicationException, with its name formatted into Resource.LengthOverflow, and
                // the constructor never reaches _Publish.
                _Services.Add(service.Name, service.Properties);

                if (_GetServiceResponse(service.Properties, Guid.Empty).Length > UDPMessageSizeLimit)
                {
                    throw new ApplicationException(
                        string.Format(Resource.LengthOverflow, service.Name));
                }
            }
            // Runs only after every service has passed the size check, so no socket is opened for
            // a publisher that is rejected.
            _Publish();
        }

        /// <summary>
        /// Clean up any resources that are being used.
        /// </summary>
        public void Dispose()
        {
            // _Unpublish sets _Listener to null, so a second Dispose call does nothing.
            _Unpublish();
        }

        private void _Publish()
        {
            if (!_Configuration.Active)
            {
                return;
            }

            _Listener = new UdpClient();

            // Must be set before Bind for the option to apply; it lets other sockets bind the same
            // port.
            _Listener.ExclusiveAddressUse = false;
            

            // Ports are tried upward from PortA; if PortA and PortA+1 are taken, the listener
            // binds PortA+2, and if PortB also fails, the socket is closed and the SocketException
            // is rethrown.
            int currentPort = _Configuration.PortA;

            while (true)
            {
                try
                {
                    _Listener.Client.Bind(new IPEndPoint(IPAddress.Any, currentPort));
                    break;
                }
                catch (SocketException)
                {
                    if (currentPort < _Configuration.PortB)
                    {
                        currentPort++;
                    }
                    else
                    {
                        _Listener.Close();
                        _Listener = null;
                        throw;
                    }
                }
            }
            
            try
            {
                // Any failure to join, other than a thread abort, is swallowed, and the publisher
                // keeps listening on the bound port without group membership.
                _Listener.JoinMulticastGroup(_Configuration.Address, _Configuration.TTL);
                _JoinedToMulticastGroup = true;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // On a thread abort the listener is closed and cleared before the abort continues,
                // so no half-set-up socket is left behind.
                try
                {
                    _Listener.Close();
                    _Listener = null;
                }
                catch
                {
                }

                throw;
            }
            catch
            {
                _JoinedToMulticastGroup = false;
            }


            // Starts the receive loop; each completion re-arms it in _ReceiveCompleted's finally
            // block.
            _Listener.BeginReceive(new AsyncCallback(_ReceiveCompleted), null);
        }

        void _ReceiveCompleted(IAsyncResult ar)
        {
            try
            {
                IPEndPoint clientEndPoint = null;

                // Fills clientEndPoint with the sender's address and port. If the listener has
                // been closed this throws; the outer catch swallows it, and the re-arm in finally
                // fails silently, which ends the loop.
                byte[] requestData = _Listener.EndReceive(ar, ref clientEndPoint);


                // Decoding and replying run on a pool thread, so the listener can be re-armed at
                // once; clientEndPoint and requestData are captured by the delegate.
                MonitoredThreadPoolLocalized.QueueUserWorkItem(delegate(object obj)
                {
                    try
                    {
                        
                        TraceSource.Instance.TraceVerbose(Resource.ServicePublisherQuery, clientEndPoint);


                        // Only the types in _RequestTypes can be bound, so any other payload
                        // throws, and the catch below drops the datagram.
                        Request request = (Request)Serialization.Deserialize(requestData, _RequestTypes);

                        TraceSource.Instance.TraceVerbose(Resource.ServicePublisherReadQuery, request.ServiceName, requestData.Length);


                        object properties;

                        // A request for an unknown service name gets no reply at all.
                        if (_Services.TryGetValue(request.ServiceName, out properties))
                        {
                            // Reply targets: for reported addresses A and B and a source of B at
                            // port 50000, the list is A:50000 and B:50000, and the source is not
                            // added again. With no reported addresses, only the source is used.
                            List<IPEndPoint> list = new List<IPEndPoint>();
                            if (request.LocatorAddresses != null)
                            {
                                foreach (IPAddress address in request.LocatorAddresses)
                                {
                                    list.Add(new IPEndPoint(address, clientEndPoint.Port));
                                }

                                if (!list.Contains(clientEndPoint))
                                {
                                    list.Add(clientEndPoint);
                                }
                            }
                            else
                            {
                                list.Add(clientEndPoint);
                            }

                            // The reply carries request.Id, which Locator compares with its own
                            // request id.
                            byte[] responseData = _GetServiceResponse(properties, request.Id);

                        

                            foreach (IPEndPoint endPoint in list)
                            {
                                try
                                {
                                    // A send failure to one endpoint is ignored, so the remaining
                                    // endpoints are still tried.
                                    _Listener.Send(responseData, responseData.Length, endPoint);
                                }
                                catch (SocketException)
                                {
                                }
                            }

                            TraceSource.Instance.TraceVerbose(Resource.ServicePublisherSendAnswer, responseData.Length, clientEndPoint.ToString());
                        }
                    }
                    catch
                    {
                    }
                }, "Server.Publisher");
            }
            catch
            {
            }
            finally
            {
                try
                {
                    // Re-arms even after a failed receive, so one bad datagram does not stop
                    // listening.
                    _Listener.BeginReceive(new AsyncCallback(_ReceiveCompleted), null);
                }
                catch
                {
                }
            }
        }

        private void _Unpublish()
        {
            if (_Listener != null)
            {
                try
                {
                    if (_JoinedToMulticastGroup)
                    {
                        // Leaves the group before closing; the finally block closes and clears the
                        // listener even if dropping the group throws.
                        _Listener.DropMulticastGroup(_Configuration.Address);
                    }
                }
                finally
                {
                    _Listener.Close();
                    _Listener = null;
                }
            }
        }

        private byte[] _GetServiceResponse(object serviceProperties, Guid requestId)
        {
            // Serializes a Response with this publisher's id; used both for the size check and for
            // real replies.
            return Serialization.Serialize(new Response(_PublisherId, requestId, serviceProperties));
        }
    }
}
