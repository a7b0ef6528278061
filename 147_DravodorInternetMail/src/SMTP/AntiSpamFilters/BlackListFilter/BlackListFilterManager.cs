using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace Dravodor.InternetMail.SMTP.AntiSpamFilters.BlackListFilter
{
    /// <summary>
    /// Holds the list of blacklist servers that sender IPs are checked against.
    /// </summary>
    public class BlackListFilterManager
    {
        private readonly List<string> _BlackListServers = new List<string>();

        public BlackListFilterManager(params string[] blackListServers) 
        {
            // A null array leaves the list empty.
            if (blackListServers != null)
                _Initialize(blackListServers);
        }
        #region Private Methods

        private void _Initialize(string[] blackListServers) 
        { 
            _BlackListServers.AddRange(blackListServers); 
        }
#endregion
        #region Public Method
        /// <summary>
        /// Checks whether given ip is blacklisted or not i.e. spammer
        /// </summary>
        /// <param name="ipAddress">ip which needs to be checked if its spammer or not.</param>
        /// <returns>returns true if ip is spammer else returns false.</returns>
        public bool IsIPInBlackListOnServers(string ipAddress)
        {
            BlackListLookUpIP ip = new BlackListLookUpIP(ipAddress, BlackListServers);
            // The lookup runs against a copy of the server list taken at this call.
            return ip.BlackList.IsListed;
        }
        #endregion

        #region Properties
        /// <summary>
        /// returns list of all NSBL servers.
        /// </summary>
        public string[] BlackListServers
        {
            // Returns a copy, so changing the array does not change the stored servers.
            get { return _BlackListServers.ToArray(); }
            set
            {
                // Assigning replaces the whole list; null just clears it.
                ClearServersBlackList();
                if (value != null)
                    _BlackListServers.AddRange(value);
            }
        }


        #endregion

        #region Clears
        /// <summary>
        /// clears all NSBL servers.
        /// </summary>
        public void ClearServersBlackList()
        {
            _BlackListServers.Clear();
        }


        #endregion
    }
}
