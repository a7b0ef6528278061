using System.Collections.Generic;
using Dravodor.JalmeZo.ThreadManagement;
using Net=System.Net;
using Sockets=System.Net.Sockets;
using System;
using System.Configuration;
using System.ComponentModel;
using System.Threading;


namespace Dravodor.ServiceAdvertising
{
    /// <summary>
    /// A class for finding services by a service name and receiving information about where they are.
    /// </summary>
    /// <remarks>
    /// Use this component on a PC that needs to find services in the LAN.
    /// </remarks>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class Locator : Component
    {
        /// <summary>
        /// A structure holding the address associated with a particular host and their properties.
        /// </summary>
        [Serializable]
        public struct HostResponse : IEquatable<HostResponse>
        {
            /// <summary>Host address.</summary>  
            public readonly Net.IPAddress Address;
            /// <summary>Properties of the service on this host.</summary>  
            public readonly object Properties;

            internal HostResponse(Net.IPAddress address, object properties)
            {
                Address = address;
                Properties = properties;
            }

            /// <summary>
            /// Checks whether the address and properties of this object match the properties of the object passed as an argument.
            /// </summary>
            /// <param name="other">A <c>HostResponce</c> object containing the address and properties that should be checked against those of this object.</param>
            /// <returns>Returns true if the addresses and properties of both objects are equal, otherwise it returns false.</returns>
            public override bool Equals(object other)
            {
                return other is HostResponse &&
                this == (HostResponse)other;
            }

            /// <summary>
            /// Checks whether the address and properties of this object match the properties of the object passed as an argument.
            /// </summary>
            /// <param name="other">A <c>HostResponce</c> object containing the address and properties that should be checked against those of this object.</param>
            /// <returns>Returns true if the addresses and properties of both objects are equal, otherwise it returns false.</returns>
            public bool Equals(HostResponse other)
            {
                return this == other;
            }

            /// <summary>
            /// Returns hash code of current object.
            /// </summary>
            /// <returns>Returns an integer hash code.</returns>
            public override int GetHashCode()
            {
                int h = Address.GetHashCode();

                if (Properties != null)
                {
                    h ^= Properties.GetHashCode();
                }

                return h;
            }

            /// <summary>
            /// Checks whether the address and properties of the object A match the properties of the object B.
            /// </summary>
            /// <param name="a">First object.</param>
            /// <param name="b">Second object</param>
            /// <returns>Returns true if the addresses and properties of both objects are equal, otherwise it returns false.</returns>
            public static bool operator ==(HostResponse a, HostResponse b)
            {
                return object.Equals(a.Address, b.Address) && object.Equals(a.Properties, b.Properties);
            }

            /// <summary>
            /// Checks whether the address and properties of this object differ from the properties of the object passed as an argument.
            /// </summary>
            /// <param name="a">First object.</param>
            /// <param name="b">Second object</param>
            /// <returns>Returns true if the addresses or properties of this object are different from the addresses or properties of the other object.</returns>
            public static bool operator !=(HostResponse a, HostResponse b)
            {
                return !(a == b);
            }

            /// <summary>
            /// Returns the string representation of the object.
            /// </summary>
            /// <returns>Returns a string that contains the values of the object's parameters in the form of name-value pairs.</returns>
            public override string ToString()
            {
                return string.Format("Address={0}; Properties={1}", Address, Properties);
            }
        }


        private class AccumulateResponsesParameters
        {
            public readonly Sockets.UdpClient UdpClient;
            public readonly Guid RequestId;
            
            public HostResponse[] HostResponses;

            public AccumulateResponsesParameters(Sockets.UdpClient udpClient, Guid requestId)
            {
                UdpClient = udpClient;
                RequestId = requestId;
            }
        }

        /// <summary>Class with configuration parameteres.</summary>  
        public class Configuration
        {
            /// <summary>Determines whether locator should run or not.</summary>
            public bool Active;
            /// <summary>Address.</summary>  
            public Net.IPAddress Address;
            /// <summary>A port A, from the range {32674... 32694}, from which the locator will start sending data to find the service.</summary>
            public int PortA;
            /// <summary>A port B, from the range {32674... 32694}.</summary>  
            public int PortB;
            /// <summary>A single timeout of locator. With this timeout, the locator "waits" for responces from host with service.</summary>
            public TimeSpan DefaultTimeout;

            /// <summary>
            /// Creates new object <c>Configuration</c> with default values. 
            /// If there is defines new values in Web.config, they will be used.
            /// </summary>
            public Configuration()
            {
                string s;
                s = ConfigurationManager.AppSettings["Dravodor.ServiceAdvertising.Locator.Active"];
                if (s != null)
                {
                    Active = Boolean.Parse(s);
                }
                else
                {
                    Active = true;
                }

                s = ConfigurationManager.AppSettings["Dravodor.ServiceAdvertising.Locator.Address"];
                if (s != null)
                {
                    Address = Net.IPAddress.Parse(s);
                }
                else
                {
                   Address = Net.IPAddress.Broadcast;
                }

                s = ConfigurationManager.AppSettings["Dravodor.ServiceAdvertising.Locator.PortA"];
                if (s != null)
                {
                    PortA = Int32.Parse(s);
                }
                else
                {
                    PortA = 32674;
                }

                s = ConfigurationManager.AppSettings["Dravodor.ServiceAdvertising.Locator.PortB"];
                if (s != null)
                {
                    PortB = Int32.Parse(s);
                }
                else
                {
                    PortB = 32694;
                }

                s = ConfigurationManager.AppSettings["Dravodor.ServiceAdvertising.Locator.DefaultTimeout"];
                if (s != null)
                {
                    DefaultTimeout = TimeSpan.Parse(s);
                }
                else
                {
                    DefaultTimeout = TimeSpan.FromSeconds(1.0);
                }
            }
        }


        private const int _MaxResponsesCount = 1000;

        private System.ComponentModel.IContainer components;
        
        private Configuration _Configuration = new Configuration();

        private readonly TimeSpan _MinTimeout = TimeSpan.FromMilliseconds(100);
        private readonly TimeSpan _MaxTimeout = TimeSpan.FromSeconds(7);

        /// <summary>
        /// Creates new object <c>Locator</c>.
        /// </summary>
        public Locator()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates new object <c>Locator</c> and binds it to a particular container.
        /// </summary>
        /// <param name="container">A container to which new object will be added.</param>
        public Locator(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Locates a service by service name.
        /// </summary>
        /// <param name="ServiceName">Service name.</param>
        /// <returns>An array of host responces with locator's address and service properties. If no service was found, returns empty array (size = 0).</returns>
        public HostResponse[] LocateService(string ServiceName)
        {
            return LocateService(ServiceName, _Configuration.DefaultTimeout);
        }

        /// <summary>
        /// Locates a service by service name and custom defined timeout value.
        /// </summary>
        /// <param name="serviceName">Service name.</param>
        /// <param name="timeout">Your custom timeout value for locator should wait for responces from hosts.</param>
        /// <returns>An array of host responces with locator's address and service properties. If no service was found, returns empty array (size = 0).</returns>
        public HostResponse[] LocateService(string serviceName, TimeSpan timeout)
        {
            if (!_Configuration.Active)
            {
                return new HostResponse[0];
            }

            if (timeout < _MinTimeout)
            {
                timeout = _MinTimeout;
            }
            else if (timeout > _MaxTimeout)
            {
                timeout = _MaxTimeout;
            }

            Net.IPEndPoint ipendpoint = new Net.IPEndPoint(Net.IPAddress.Any, 0);
            Sockets.UdpClient udpclient = new Sockets.UdpClient(ipendpoint);

            try
            {
                try
                {
                    udpclient.EnableBroadcast = true;
                }
                catch (Exception ex)
                {
                    TraceSource.Instance.TraceError(ex);
                }

                Publisher.Request request = new Publisher.Request(serviceName);
                byte[] requestData = Serialization.Serialize(request);
                AccumulateResponsesParameters AccParam = new AccumulateResponsesParameters(udpclient, request.Id);
                MonitoredThread rspAccumulatorThread=new MonitoredThread(new ParameterizedThreadStart(this.AccumulateResponses),"Dravodor.ServiceAdvertising.Locator");
                rspAccumulatorThread.IsBackground = true;
                rspAccumulatorThread.Priority = ThreadPriority.AboveNormal;
                rspAccumulatorThread.Start(AccParam);

                Net.IPAddress ipaddress = _Configuration.Address;
                for(int port = _Configuration.PortA; port < _Configuration.PortB; port++)
                {
                    Net.IPEndPoint server = new Net.IPEndPoint(ipaddress, port);

                    try
                    {
                        udpclient.Send(requestData, requestData.Length, server);
                    }
                    catch (Sockets.SocketException)
                    {
                        ipaddress = Net.IPAddress.Parse("127.255.255.255");

                        udpclient.Send(requestData, requestData.Length, new Net.IPEndPoint(ipaddress, port));
                    }
                }
                Thread.Sleep(timeout);
               

                udpclient.Close();
                rspAccumulatorThread.Join();

                return AccParam.HostResponses;

            }
            catch
            {
                try
                {
                    udpclient.Close();
                }
                catch
                {
                }

                throw;
            }
        }
        /// <summary>
        /// A function that defines an address, accumulates responses (addresses and properties) from host with service.
        /// </summary>
        /// <param name="_parameters">Parameters necessary for the function.</param>
        [System.Diagnostics.DebuggerHidden]
        private void AccumulateResponses(object _parameters)
        {
            AccumulateResponsesParameters parameters = (AccumulateResponsesParameters)_parameters;
            Dictionary<Guid, HostResponse> hashResponses = new Dictionary<Guid,HostResponse>();
            ICollection<HostResponse> hostResp;

            try
            {
                while (true)
                {
                    Net.IPEndPoint ipme = null;
                    byte[] data = parameters.UdpClient.Receive(ref ipme);

                    Publisher.Response response;

                    try
                    {
                        response = (Publisher.Response)Serialization.Deserialize(data);
                    }
                    catch(ThreadAbortException)
                    {
                        throw;
                    }
                    catch
                    {
                        continue;
                    }

                    if (response.RequestId != parameters.RequestId)
                    {
                        continue;
                    }

                    if (!hashResponses.ContainsKey(response.PublisherId))
                    {
                        hashResponses.Add(response.PublisherId, new HostResponse(ipme.Address, response.ServiceProperties));
                        if (hashResponses.Count == _MaxResponsesCount)
                        {
                            break;
                        }
                    }
                }
            }
            catch(ObjectDisposedException)
            {
                // normal
            }
            catch(Sockets.SocketException)
            {
                // normal
            }

            hostResp = hashResponses.Values;

            parameters.HostResponses = new HostResponse[hostResp.Count];

            hostResp.CopyTo(parameters.HostResponses, 0);
        }

        /// <summary>
        /// Clean up any resources that are being used.
        /// </summary>
        /// <param name="disposing">Set this is true to dispose managed resources. Otherwise, only the unmanaged ones will be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion


        private delegate HostResponse[] ResponseAccumulator(Sockets.UdpClient UdpClient, string serviceName, Guid guid);
    }
}
