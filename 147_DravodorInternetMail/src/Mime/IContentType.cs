using System.Collections.Generic;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// A Content-Type value: media type, subtype and parameters.
    /// </summary>
    public interface IContentType
    {
        /// <summary>"media/subtype", e.g. "text/plain".</summary>
        string Type { get; }

        string MediaType { get; set; }

        string SubType { get; set; }

        string CharSet { get; set; }

        string Name { get; set; }

        string Boundary { get; set; }

        IDictionary<string, string> Parameters { get; }

        IContentType Clone();
    }
}
