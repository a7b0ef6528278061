namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
    /// <summary>
    /// Pairs a domain with its subdomains. SubDomains stays null until assigned, so readers must
    /// handle null.
    /// </summary>
    internal class DomainDescriptorHolder
    {
        public DomainDescriptorHolder(DomainDescriptorEx domain)
        {
            Domain = domain;
        }

        /// <summary>
        /// Контейнер домена
        /// </summary>
        public DomainDescriptorEx Domain { get; private set; }

        /// <summary>
        /// Субдомены того домена который иннициализирован в контейнере.
        /// </summary>
        public DomainDescriptorEx[] SubDomains { get; set; }
    }
}
