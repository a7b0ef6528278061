namespace Dravodor.InternetMail.SMTP.AntiSpamFilters.BlackListFilter
{
    using System.Net;
    using System.Net.Sockets;


    /// <summary>
    /// Holds the functionality to match any given IP Address against the blacklist servers.
    /// </summary>
    /// <example>After you have created one instance, you can use the other instances to avoid executing the validation
    /// <code>
    ///    BlackListLookUpIP lookUpIP1 = new BlackListLookUpIP("203.0.113.25", emlProc.MessageBackBone.BlackListServers);
    ///    if (lookUpIP1.BlackList.Listed == false) { ...
    /// 
    ///    BlackListLookUpIP lookUpIP2 = new BlackListLookUpIP(null, emlProc.MessageBackBone.BlackListServers);
    ///    
    ///    lookUpIP2.IPAddr = lookUpIP1.IPAddr;
    ///    if (lookUpIP2.BlackList.Listed == false) { ...
    ///    
    /// </code>
    /// </example>
    public class BlackListLookUpIP
    {
        private exIPAddress _Ip;
        private BlackListed _Blacklisted = new BlackListed(false, "");


        /// <summary>
        /// Creates a new <see cref="BlackListLookUpIP"/> class using an IP Address and blacklists to search
        /// </summary>
        /// <param name="address">IP Address as string</param>
        /// <param name="blacklistservers">Blacklist(s) to search</param>
        /// <example>
        /// <code>
        ///    BlackListLookUpIP look = new BlackListLookUpIP("192.168.0.1",new string[] {"blacklist1.example", "blacklist2.example"});
        ///    if(look.BlackList.Listed) {...
        /// </code></example>
        public BlackListLookUpIP(string address, string[] blacklistservers)
        {
            _Ip = new exIPAddress(address);
            _VerifyOnServers(blacklistservers);
        }


        /// <summary>
        /// Creates a new <see cref="BlackListLookUpIP"/> class using an IP Address and blacklists to search
        /// </summary>
        /// <param name="address">IP Address as byte()</param>
        /// <param name="blacklistservers">Blacklist(s) to search</param>
        /// <example>
        /// <code>
        ///    BlackListLookUpIP look = new BlackListLookUpIP(new byte[] {192,132,23}, new string[] {"blacklist1.example", "blacklist2.example"});
        ///    if(look.BlackList.Listed) {...
        /// </code></example>
        public BlackListLookUpIP(byte[] address, string[] blacklistservers)
        {
            _Ip = new exIPAddress(address);
            _VerifyOnServers(blacklistservers);
        }


        /// <summary>
        /// Creates a new <see cref="BlackListLookUpIP"/> class using an IP Address and blacklists to search
        /// </summary>
        /// <param name="address">IP Address as long</param>
        /// <param name="blacklistservers">Blacklist(s) to search</param>
        /// <example><code>
        ///    BlackListLookUpIP look = new BlackListLookUpIP((long)4194307738, new string[] {"blacklist1.example", "blacklist2.example"});
        ///    if(look.BlackList.Listed) {...
        /// </code></example>
        public BlackListLookUpIP(long address, string[] blacklistservers)
        {
            _Ip = new exIPAddress(address);
            _VerifyOnServers(blacklistservers);
        }

        /// <summary>
        /// Creates a new <see cref="BlackListLookUpIP"/> class using an IP Address and blacklists to search
        /// </summary>
        /// <param name="address">IP Address as exIPAddress</param>
        /// <param name="blacklistservers">Blacklist(s) to search</param>
        /// <example><code>
        ///    BlackListLookUpIP look = new BlackListLookUpIP(new exIPAddress("192.168.0.1"), new string[] {"blacklist1.example", "blacklist2.example"});
        ///    if(look.BlackList.Listed) {...
        /// </code></example>
        public BlackListLookUpIP(exIPAddress address, string[] blacklistservers)
        {
            _Ip = address;
            _VerifyOnServers(blacklistservers);
        }

        /// <summary>
        /// IP Address to verify
        /// </summary>
        public exIPAddress IPAddr
        {
            get { return _Ip; }
            // Setting a new address does not repeat the lookup; BlackList still reports the result
            // computed in the constructor.
            set { _Ip = value; }
        }


        /// <summary>
        /// Informations about blacklisted or not.
        /// </summary>
        /// <example><code>if(look.BlackList.Listed) {...</code></example>
        public BlackListed BlackList
        {
            get { return _Blacklisted; }
        }

        private void _VerifyOnServers(string[] blackListServers)
        {
            // Reset to null so the check after the loop can tell whether any server reported a
            // listing.
            _Blacklisted = null;

            // A null or empty server list leaves the address reported as not listed.
            if (blackListServers != null)
            {
                if (blackListServers.Length > 0)
                {
                    foreach (string bus in blackListServers)
                    {
                        if (_VerifyOnServer(bus))
                        {
                            _Blacklisted = new BlackListed(true, bus);
                            // The first server that lists the address wins; the remaining servers
                            // are not queried and its name is kept in the result.
                            break; //is black listed. Spammer!
                        }
                    }

                    if (_Blacklisted == null)
                    {
                        _Blacklisted = new BlackListed(false, "");
                    }
                }
                else
                {
                    _Blacklisted = new BlackListed(false, "");
                }
            }
            else
            {
                _Blacklisted = new BlackListed(false, "");
            }
        }

        private bool _VerifyOnServer(string blackListServer)
        {
            // An invalid address is never queried and is treated as not listed by every server.
            if (_Ip.IsValid)
            {
                try
                {
                    IPHostEntry he = Dns.GetHostEntry(_Ip.AsRevString + "." + blackListServer);
                    he = null; //we only want to know if it failes that is, the client gets listed
                    return true;
                }
                catch (SocketException ex)
                {
                    // Both branches return false, so any socket failure, including a timeout or an
                    // unreachable server, counts as not listed.
                    if (ex.ErrorCode == 11001) //  host not found not not in black list
                        return false;
                    else
                        return false;
                }
            }
            else
            {
                //black listing only applies to valid ip addresses
                return false;
            }
        }
    }
}
