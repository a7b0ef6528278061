/*
 * Decides whether a connecting IP address may deliver mail by running a white list check, then an
 * optional black list check, then an optional grey list check. Each filter is built lazily with
 * empty settings the first time its property is read. The check methods are virtual, so a subclass
 * can replace any step. Both enabled flags start off, so by default only the white list is
 * consulted and every other address is accepted.
 */
namespace Dravodor.InternetMail.SMTP.AntiSpamFilters
{
    using System.Collections.Generic;
    using Dravodor.InternetMail.SMTP.AntiSpamFilters;
    using Dravodor.InternetMail.SMTP.AntiSpamFilters.WhiteList;
    using Dravodor.InternetMail.SMTP.AntiSpamFilters.GrayListFilter;
    using Dravodor.InternetMail.SMTP.AntiSpamFilters.BlackListFilter;

    /// <summary>
    /// This class handles spam filtering.
    /// </summary>
    public class AntiSpamFiltersManager
    {
        #region Members

        /// <summary>
        /// This value is passed to the grey list filter only when that filter is first built.
        /// </summary>
        int _RetryCount = 3;
        WhiteListFilter _WhiteList;
        GreyListingFilter _GreyListFilter;
        bool _GreyListingFilterEnabled = false;
        protected BlackListFilterManager _BlackListManager;
        bool _BlackListFilteringEnabled = false;

        #endregion

        #region Methods

        public virtual bool CanRecieveMail(string ipAddress)
        {
            // The order matters: a white-listed address returns true before any black or grey list
            // lookup, so it can never be rejected here.
            if (IsIpInWhiteList(ipAddress)) return true;
            else if (IsIPInBlackList(ipAddress)) return false;
            else if (!IsEmailAddressAllowedByGreyList(ipAddress)) return false;
            else return true;
        }

        #endregion

        #region Properties

        public WhiteListFilter WhiteList
        {
            get
            {
                if (_WhiteList == null)
                    _WhiteList = new WhiteListFilter(null);
                return _WhiteList;
            }
        }

        public virtual bool IsIpInWhiteList(string ipAddress)
        {
            return WhiteList.ValidateAddress(ipAddress);
        }

        public GreyListingFilter GreyListFilter
        {
            get {
                // The retry count is read only at this point, so setting GreyListRetryCount after
                // the first access leaves the existing filter with its old count.
                if(_GreyListFilter==null)
                    _GreyListFilter =  new GreyListingFilter(new List<string>(), new List<string>(), GreyListRetryCount, "");
                return _GreyListFilter;
            }
        }

        public int GreyListRetryCount
        {
            get { return _RetryCount; }
            set { _RetryCount = value; }
        }

        public bool GreyListingFilterEnabled
        {
            get { return _GreyListingFilterEnabled; }
            set { _GreyListingFilterEnabled = value; }
        }

        /// <summary>
        /// CanRecieveMail passes the IP address here, despite the parameter name.
        /// </summary>
        public virtual bool IsEmailAddressAllowedByGreyList(string address)
        {
            // When the filter is disabled, every address passes, so CanRecieveMail falls through
            // to true.
            if (!GreyListingFilterEnabled) return true;
            else return GreyListFilter.ValidateAddress(address);
        }

        public bool BlackListFilteringEnabled
        {
            get { return _BlackListFilteringEnabled; }
            set { _BlackListFilteringEnabled = value; }
        }

        public virtual BlackListFilterManager BlackListManager
        {
            get
            {
                if (_BlackListManager == null)
                    _BlackListManager = new BlackListFilterManager(new string[0]);
                return _BlackListManager;
            }
        }

        public virtual bool IsIPInBlackList(string ipAddress)
        {
            // When the filter is disabled, returning false means "not listed", which lets
            // CanRecieveMail go on to the grey list check.
            if (!BlackListFilteringEnabled) return false;
            else return BlackListManager.IsIPInBlackListOnServers(ipAddress);
        }

        public virtual bool IsDomainInBlackList(string domain)
        {
            return false;
        }
        #endregion
    }
}
