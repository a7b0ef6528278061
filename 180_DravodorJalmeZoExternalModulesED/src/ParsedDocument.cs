/*
 * Holds the header fields and table data of a document read back from XML, in the shape
 * Request.ParseXMLDoc returns from the parsexmldoc reply. Every string field starts empty rather
 * than null, while Tables starts null, so callers must check Tables before indexing it. Most
 * fields match arguments that Request.MakeXMLDoc sends, so values can be copied across one to one,
 * with SDocType as the exception because it is a string here.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core
{
    using System.Collections.Generic;

    public class ParsedDocument
    {
        /// <summary>
        /// Integer key to an array of rows, each row a column-name-to-value map; Tables[k][0]["X"]
        /// reads column X of the first row under key k. This is the same type MakeXMLDoc takes as
        /// its tables argument.
        /// </summary>
        private Dictionary<int, Dictionary<string, object>[]> _Tables;
        private string _Edrpou = string.Empty;
        private string _Dept = string.Empty;
        private string _Name = string.Empty;
        private string _DocName = string.Empty;
        private string _CharCode = string.Empty;
        private string _TmplOwnerCode = string.Empty;
        private string _TmplVersion = string.Empty;
        private string _SDocType = string.Empty;
        private string _GrpId = string.Empty;
        private string _DocId = string.Empty;
        private string _OutId = string.Empty;
        private string _Notation = string.Empty;

        public ParsedDocument()
        {
        }

        public string Edrpou
        {
            get
            {
                return _Edrpou;
            }
            set
            {
                _Edrpou = value;
            }
        }

        public string Dept
        {
            get
            {
                return _Dept;
            }
            set
            {
                _Dept = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public string DocName
        {
            get
            {
                return _DocName;
            }
            set
            {
                _DocName = value;
            }
        }

        public string CharCode
        {
            get
            {
                return _CharCode;
            }
            set
            {
                _CharCode = value;
            }
        }

        public string TmplOwnerCode
        {
            get
            {
                return _TmplOwnerCode;
            }
            set
            {
                _TmplOwnerCode = value;
            }
        }

        public string TmplVersion
        {
            get
            {
                return _TmplVersion;
            }
            set
            {
                _TmplVersion = value;
            }
        }

        /// <summary>
        /// Stored as a string, while MakeXMLDoc takes sdocType as an int, so copying it there needs
        /// a parse that fails on the empty default.
        /// </summary>
        public string SDocType
        {
            get
            {
                return _SDocType;
            }
            set
            {
                _SDocType = value;
            }
        }

        /// <summary>
        /// No MakeXMLDoc argument corresponds to GrpId.
        /// </summary>
        public string GrpId
        {
            get
            {
                return _GrpId;
            }
            set
            {
                _GrpId = value;
            }
        }

        public string DocId
        {
            get
            {
                return _DocId;
            }
            set
            {
                _DocId = value;
            }
        }

        public string OutId
        {
            get
            {
                return _OutId;
            }
            set
            {
                _OutId = value;
            }
        }

        public string Notation
        {
            get
            {
                return _Notation;
            }
            set
            {
                _Notation = value;
            }
        }

        public Dictionary<int, Dictionary<string, object>[]> Tables
        {
            get
            {
                return _Tables;
            }
            set
            {
                _Tables = value;
            }
        }
    }
}
