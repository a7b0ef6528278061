using System;
using System.Collections.Generic;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// A Content-Disposition field value such as <c>attachment; filename="a.txt"</c>.
    /// </summary>
    [Serializable]
    public class ContentDisposition
    {
        private readonly Dictionary<string, string> _Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ContentDisposition()
        {
            DispositionType = DispositionTypeNames.Attachment;
        }

        public ContentDisposition(string disposition)
        {
            if (disposition == null)
            {
                throw new ArgumentNullException("disposition");
            }
            DispositionType = MailBnfHelper.ParseValueWithParameters(disposition, _Parameters).Trim().ToLowerInvariant();
        }

        public string DispositionType { get; set; }

        public bool Inline
        {
            get { return string.Equals(DispositionType, DispositionTypeNames.Inline, StringComparison.OrdinalIgnoreCase); }
            set { DispositionType = value ? DispositionTypeNames.Inline : DispositionTypeNames.Attachment; }
        }

        public string FileName
        {
            get
            {
                string value;
                return _Parameters.TryGetValue("filename", out value) ? value : null;
            }
            set
            {
                if (value == null)
                {
                    _Parameters.Remove("filename");
                }
                else
                {
                    _Parameters["filename"] = value;
                }
            }
        }

        public IDictionary<string, string> Parameters
        {
            get { return _Parameters; }
        }

        public override string ToString()
        {
            return MailBnfHelper.FormatValueWithParameters(DispositionType, _Parameters);
        }
    }
}
