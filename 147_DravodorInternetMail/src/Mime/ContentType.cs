using System;
using System.Collections.Generic;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// A Content-Type field value such as <c>text/plain; charset=utf-8</c>.
    /// </summary>
    [Serializable]
    public class ContentType : IContentType
    {
        private string _MediaType = "application";
        private string _SubType = "octet-stream";
        private readonly Dictionary<string, string> _Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ContentType()
        {
        }

        /// <summary>
        /// Parses a field value; a value without "/" is taken as the media type with an empty subtype.
        /// </summary>
        public ContentType(string contentType)
        {
            if (contentType == null)
            {
                throw new ArgumentNullException("contentType");
            }
            Type = MailBnfHelper.ParseValueWithParameters(contentType, _Parameters);
        }

        /// <summary>
        /// "media/subtype"; a value set without "/" is taken as the media type with an empty subtype.
        /// </summary>
        public string Type
        {
            get { return _MediaType + "/" + _SubType; }
            set
            {
                int slash = value.IndexOf('/');
                _MediaType = (slash < 0 ? value : value.Substring(0, slash)).Trim().ToLowerInvariant();
                _SubType = slash < 0 ? string.Empty : value.Substring(slash + 1).Trim().ToLowerInvariant();
            }
        }

        public string MediaType
        {
            get { return _MediaType; }
            set { _MediaType = value; }
        }

        public string SubType
        {
            get { return _SubType; }
            set { _SubType = value; }
        }

        public string CharSet
        {
            get { return _Get("charset"); }
            set { _Set("charset", value); }
        }

        public string Name
        {
            get { return _Get("name"); }
            set { _Set("name", value); }
        }

        public string Boundary
        {
            get { return _Get("boundary"); }
            set { _Set("boundary", value); }
        }

        public IDictionary<string, string> Parameters
        {
            get { return _Parameters; }
        }

        public IContentType Clone()
        {
            var clone = new ContentType { _MediaType = _MediaType, _SubType = _SubType };
            foreach (var parameter in _Parameters)
            {
                clone._Parameters[parameter.Key] = parameter.Value;
            }
            return clone;
        }

        public override string ToString()
        {
            return MailBnfHelper.FormatValueWithParameters(Type, _Parameters);
        }

        private string _Get(string name)
        {
            string value;
            return _Parameters.TryGetValue(name, out value) ? value : null;
        }

        private void _Set(string name, string value)
        {
            if (value == null)
            {
                _Parameters.Remove(name);
            }
            else
            {
                _Parameters[name] = value;
            }
        }
    }
}
