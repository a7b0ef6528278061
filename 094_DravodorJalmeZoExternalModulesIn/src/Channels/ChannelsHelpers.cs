/*
 * Derives a default mail domain from a host name and exposes default POP3 and SMTP port names,
 * read from the Channels resources, and a default address mask.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Channels
{
    using System;
    using System.Security.Cryptography;
    using System.Linq;

    public static class ChannelsHelpers
    {
        /// <summary>
        /// Null or empty input gives empty; a name containing any dot is returned unchanged;
        /// otherwise ".loc" is appended, so "mail" becomes "mail.loc" and "mail." stays as is.
        /// </summary>
        public static string CreateDefaultDomanName(string fqdn)
        {
            if (string.IsNullOrEmpty(fqdn))
            {
                return string.Empty;
            }

            if (fqdn.Contains('.'))
            {
                return fqdn;
            }

            return fqdn + ".loc";
        }
		
		public static string DefaultPOP3PortName
        {
            get
            {
                return Channels.Resource.DefaultPOP3PortName;
            }
        }
		
		public static string DefaultSMTPPortName
        {
            get
            {
                return Channels.Resource.DefaultSMTPPortName;
            }
        }

        /// <summary>
        /// Not readonly, so any assignment changes the mask for every later reader.
        /// </summary>
        public static string DefaultMask = ".*@.*";
    }
}
