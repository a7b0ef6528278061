/*
 * Pairs a display name with a URL in a serializable object; ToString returns only the display
 * name, so the URL is read through the Url property.
 */
using System;
using System.DirectoryServices;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces {
    [Serializable]
    public class DomainDescriptor {
        protected string _DisplayName;
        protected string _Url;

        public DomainDescriptor(string displayName, string url) {
            _DisplayName = displayName;
            _Url = url;
        }

        public string Url {
            get { return _Url; }
        }

        public override string ToString() {
            return _DisplayName;
        }
    }
}
