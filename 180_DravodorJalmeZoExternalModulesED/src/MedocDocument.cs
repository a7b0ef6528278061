/*
 * Holds a parsed document together with a code and a message string that both start empty;
 * Document keeps one instance for the parsed document and one for the parsed receipt.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core
{
    public class MedocDocument
    {
        /// <summary>
        /// No initializer, so Doc is null until something assigns it.
        /// </summary>
        private ParsedDocument _Doc;
        private string _Code = string.Empty;
        private string _Message = string.Empty;

        public MedocDocument()
        {
        }

        public ParsedDocument Doc
        {
            get
            {
                return _Doc;
            }
            set
            {
                _Doc = value;
            }
        }

        public string Code
        {
            get
            {
                return _Code;
            }
            set
            {
                _Code = value;
            }
        }

        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
            }
        }
    }
}
