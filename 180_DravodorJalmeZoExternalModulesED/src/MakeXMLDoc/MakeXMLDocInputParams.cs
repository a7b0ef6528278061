/*
 * Gathers Edrpou, Dept, name, document and template identifiers, validation flags, optional table
 * data and an AutoFillRoute flag, and renders them as one JSON object through Serialize. Each
 * private field only backs a public property of the same name, and JsonConvert reads the
 * properties, so the JSON keys are the property names. Because Serialize passes this, a derived
 * instance such as MakeXMLDocInputParamsMultiside is written with its own extra properties as
 * well.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeXMLDoc
{
    class MakeXMLDocInputParams
    {
        private string _Edrpou = string.Empty;
        private string _Dept = string.Empty;
        private string _Name = string.Empty;
        private string _DocName = string.Empty;
        private string _TmplOwnerCode = string.Empty;
        private string _TmplVersion = string.Empty;
        private string _CharCode = string.Empty;
        /// <summary>
        /// SdocType starts at -1, so it is written as -1 until a caller assigns it.
        /// </summary>
        private int _SdocType = -1;
        /// <summary>
        /// Both validation flags are ints that start at 1, not booleans, and appear in the JSON as
        /// the number 1 unless changed.
        /// </summary>
        private int _NoXsdValidation = 1;
        private int _NoLogicalValidation = 1;
        private string _DocId = string.Empty;
        private string _OutId = string.Empty;
        private string _Notation = string.Empty;
        /// <summary>
        /// Tables starts as null and is written as a JSON null when left unset. The int keys become
        /// JSON property names, so Tables[2] holding one row {"Qty": 5} serializes as
        /// "Tables":{"2":[{"Qty":5}]}.
        /// </summary>
        private Dictionary<int, Dictionary<string, object>[]> _Tables = null;


        public MakeXMLDocInputParams()
        {
        }

        public string Edrpou
        {
            get
            {
                return this._Edrpou;
            }

            set
            {
                this._Edrpou = value;
            }
        }

        public string Dept
        {
            get
            {
                return this._Dept;
            }

            set
            {
                this._Dept = value;
            }
        }

        public string Name
        {
            get
            {
                return this._Name;
            }

            set
            {
                this._Name = value;
            }
        }

        public string DocName
        {
            get
            {
                return this._DocName;
            }

            set
            {
                this._DocName = value;
            }
        }

        public string TmplOwnerCode
        {
            get
            {
                return this._TmplOwnerCode;
            }

            set
            {
                this._TmplOwnerCode = value;
            }
        }

        public string TmplVersion
        {
            get
            {
                return this._TmplVersion;
            }

            set
            {
                this._TmplVersion = value;
            }
        }

        public string CharCode
        {
            get
            {
                return this._CharCode;
            }

            set
            {
                this._CharCode = value;
            }
        }

        public int SdocType
        {
            get
            {
                return this._SdocType;
            }

            set
            {
                this._SdocType = value;
            }
        }

        public int NoXsdValidation
        {
            get
            {
                return this._NoXsdValidation;
            }

            set
            {
                this._NoXsdValidation = value;
            }
        }

        public int NoLogicalValidation
        {
            get
            {
                return this._NoLogicalValidation;
            }

            set
            {
                this._NoLogicalValidation = value;
            }
        }

        public string DocId
        {
            get
            {
                return this._DocId;
            }

            set
            {
                this._DocId = value;
            }
        }

        public string OutId
        {
            get
            {
                return this._OutId;
            }

            set
            {
                this._OutId = value;
            }
        }

        public string Notation
        {
            get
            {
                return this._Notation;
            }

            set
            {
                this._Notation = value;
            }
        }

        public Dictionary<int, Dictionary<string, object>[]> Tables
        {
            get
            {
                return this._Tables;
            }

            set
            {
                this._Tables = value;
            }
        }

        /// <summary>
        /// An auto-property with no initializer, so it is false, and is written as false, unless
        /// set.
        /// </summary>
        public bool AutoFillRoute { get; set; }

        /// <summary>
        /// Uses JsonConvert default settings, so null values such as Tables are kept as nulls
        /// rather than dropped.
        /// </summary>
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
