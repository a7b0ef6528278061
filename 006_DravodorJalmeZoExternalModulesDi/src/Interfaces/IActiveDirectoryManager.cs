/*
 * Declares directory operations: the current domain, the subdomains of a domain, and searches by
 * filter and scope that return property collections, run against one domain, a URL string, or
 * several domains at once.
 */
using System.DirectoryServices;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces {
    public interface IActiveDirectoryManager {
        DomainDescriptor Domain { get; }

        DomainDescriptor[] GetSubDomains(DomainDescriptor domain);
        ActiveDirectoryResultPropertyCollection[] FindObjects(DomainDescriptor domainDescriptor, string filter, SearchScope searchScope, params string[] propertyNames);
        ActiveDirectoryResultPropertyCollection[] FindObjects2(string url, string filter, SearchScope searchScope, params string[] propertyNames);
        /// <summary>
        /// Takes several domains and returns a jagged array of property collections.
        /// </summary>
        ActiveDirectoryResultPropertyCollection[][] FindObjects(DomainDescriptor[] domainDescriptors, string filter, SearchScope searchScope, params string[] propertyNames);
    }
}
