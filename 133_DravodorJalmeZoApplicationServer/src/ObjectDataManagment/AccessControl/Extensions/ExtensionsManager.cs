/*
 * Holds a set of access-control extensions and runs each one's Validate against a site. The
 * dictionary serves as the set, with null values.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Extensions
{
    using System.Collections.Generic;

    internal class ExtensionsManager : IAccessControlExtensionManager
    {
        private Dictionary<IAccessControlExtension, object> _AccessControlExtensions = new Dictionary<IAccessControlExtension, object>();

        public void Add(IAccessControlExtension accessControlExtension)
        {
            // Uses indexer assignment, so adding the same extension twice keeps one entry instead
            // of throwing.
            this._AccessControlExtensions[accessControlExtension] = null;
        }

        public void Remove(IAccessControlExtension accessControlExtension)
        {
            // Removing an extension that is not present does nothing.
            this._AccessControlExtensions.Remove(accessControlExtension);
        }

        public void Validate(IAccessControlExtensionSite site)
        {
            // Runs in dictionary enumeration order; the first exception stops the loop and reaches
            // the caller.
            foreach (KeyValuePair<IAccessControlExtension, object> pair in this._AccessControlExtensions)
                pair.Key.Validate(site);
        }
    }
}
