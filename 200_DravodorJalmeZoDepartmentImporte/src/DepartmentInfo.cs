/*
 * Holds one department read for import, with its template, name, dotted code, main flag and child
 * departments keyed by string. The ID is created on first read if unset. The code is reduced to a
 * normalized key by dropping zero segments and joining the rest, and that key is cached on first
 * use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

namespace Dravodor.JalmeZo.DepartmentImporter.Plugin
{
    class DepartmentInfo
    {
        public Dictionary<String, DepartmentInfo> SubDepartments = new Dictionary<string, DepartmentInfo>();

        protected DS.OID _ID;
        protected DS.OID _Template;
        protected String _Name;
        protected String _Code;
        protected Boolean _MainDepartment;

        private String _CodeNormalized;

        public DepartmentInfo( )
        {

        }

        public DS.OID ID
        {
            get
            {
                // Reading ID never yields an empty or unspecified OID: the first such read assigns
                // a new one, and later reads return that same value.
                if( OID.IsEmptyOrUnspecified( _ID ) )
                {
                    _ID = OID.NewOID();
                }

                return _ID;
            }
            set { _ID = value; }
        }

        public DS.OID Template
        {
            get { return _Template; }
            set { _Template = value; }
        }

        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public String Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        public Boolean MainDepartment
        {
            get { return _MainDepartment; }
            set { _MainDepartment = value; }
        }

        public String[] GetCodeParts( )
        {
            // 00.00.0.01.00.00 is the same as 01
            // 00.00.0.01.00.01 is the same as 01.01

            String[] Parts = _Code.Split( '.' );

            List<String> PartList = new List<string>();

            for( Int32 I = 0; I < Parts.Length; I++ )
            {
                String Part = Parts[I];

                // Only the exact strings 00 and 0 are skipped, so parts such as 000 or an empty
                // part from doubled dots are kept.
                if( Part == "00" || Part == "0" )
                    continue;

                PartList.Add( Part );
            }

            return PartList.ToArray();
        }

        public String CodeNormalized
        {
            get
            {
                if( _CodeNormalized == null )
                {
                    String[] Parts = GetCodeParts();

                    // Joins with no separator, so 00.00.0.01.00.01 becomes 0101. The result is
                    // cached, so a later change to Code is not seen.
                    _CodeNormalized = String.Concat( Parts );
                }

                return _CodeNormalized;
            }
        }
    }
}
