namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
    using System;
    using System.Text;
    using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.QueryBuilder;

    /// <summary>
    /// Supplies MySQL text to the generic query builder. Each template selects from a derived
    /// table named TSUBOBJECTS whose ID column holds the objects to filter; the builder adds its
    /// joins, its WHERE clause and its ORDER BY after it.
    /// </summary>
    internal class QueryBuilderSite : IQueryBuilderSite
    {
        public enum QueryType
        {
            Normal,
            RemoveXmlClause,
            GetChildObjectsCountByContainer
        }

        static private string _GetParentObjectsSetExcludeTags;
        static private string _GetChildObjectsSetExcludeTags;
        static private string _GetChildObjectsSet;
        static private string _GetParentObjectsSet;
        static private string _GetParentObjects;
        static private string _GetChildObjects;
        static private string _GetObjectsInContainers;
        static private string _GetObjectsNoContainers;
        static private string _GetObjectsNoContainersForCategory;
        static private string _RestrictObjects;

        /// <summary>
        /// All templates load once per process.
        /// </summary>
        static QueryBuilderSite()
        {
            _GetParentObjects = _LoadTemplate("GetParentObjects");
            _GetChildObjects = _LoadTemplate("GetChildObjects");
            _GetObjectsInContainers = _LoadTemplate("GetObjectsInContainers");
            _GetObjectsNoContainers = _LoadTemplate("GetObjectsNoContainers");
            _GetObjectsNoContainersForCategory = _LoadTemplate("GetObjectsNoContainersForCategory");
            _RestrictObjects = _LoadTemplate("RestrictObjects");
            _GetParentObjectsSet = _LoadTemplate("GetParentObjectsSet");
            _GetParentObjectsSetExcludeTags = _LoadTemplate("GetParentObjectsSetExcludeTags");
            _GetChildObjectsSet = _LoadTemplate("GetChildObjectsSet");
            _GetChildObjectsSetExcludeTags = _LoadTemplate("GetChildObjectsSetExcludeTags");
        }

        /// <summary>
        /// The builder appends to the template, so the trailing line break and semicolon of the
        /// script file are cut off.
        /// </summary>
        private static string _LoadTemplate(string name)
        {
            return RDB.Schema.ManagementBase.LoadResource("QueryBuilder." + name + ".sql").Trim().TrimEnd(';');
        }

        bool _FullTextIndexEnabled;

        /// <summary>
        /// MySQL has no XML end clause to remove and counts children with the child template, so
        /// the query type picks the same templates for every type.
        /// </summary>
        public QueryBuilderSite(QueryType queryType, bool fullTextIndexEnabled)
        {
            _FullTextIndexEnabled = fullTextIndexEnabled;
        }

        public bool FullTextIndexEnabled
        {
            get { return _FullTextIndexEnabled; }
        }

        public string RestrictObjects
        {
            get { return _RestrictObjects; }
        }

        public string GetParentObjectsSet
        {
            get { return _GetParentObjectsSet; }
        }

        public string GetParentObjectsSetExcludeTags
        {
            get { return _GetParentObjectsSetExcludeTags; }
        }

        public string GetChildObjectsSetExcludeTags
        {
            get { return _GetChildObjectsSetExcludeTags; }
        }

        public string GetChildObjectsSet
        {
            get { return _GetChildObjectsSet; }
        }

        public string GetParentObjects
        {
            get { return _GetParentObjects; }
        }

        public string GetChildObjects
        {
            get { return _GetChildObjects; }
        }

        public string GetObjectsInContainers
        {
            get { return _GetObjectsInContainers; }
        }

        public string GetObjectsNoContainers
        {
            get { return _GetObjectsNoContainers; }
        }

        public string GetObjectsNoContainersForCategory
        {
            get { return _GetObjectsNoContainersForCategory; }
        }

        public string StoredProcedureEndClause
        {
            get { return string.Empty; }
        }

        public string BitMaskRestrictionClause
        {
            // {3} and {4} are filled by the caller's string.Format.
            get { return "(VALUE & {3} {4} 0)"; }
        }

        public string ValueSizeRestrictionClause
        {
            // {2} and {3} are filled by the caller's string.Format.
            get { return "OCTET_LENGTH(VALUE) {2} {3}"; }
        }

        public bool OracleJoinSintaxIsSupported
        {
            get { return false; }
        }

        public string OrderByAdditionalClauseStatement
        {
            get { return null; }
        }

        public string PropertyRelopToString(int relop)
        {
            // Relop codes map as 0 <, 1 <=, 2 >, 3 >=, 4 =, 5 <>, 6 LIKE.
            switch (relop)
            {
                case 0:
                    return " < ";
                case 1:
                    return " <= ";
                case 2:
                    return " > ";
                case 3:
                    return " >= ";
                case 4:
                    return " = ";
                case 5:
                    return " <> ";
                case 6:
                    return " LIKE ";
            }

            throw new ApplicationException(string.Format(Resource.UnknownRelop, relop));
        }

        /// <summary>
        /// The escape character is doubled first, so the escapes added for % and _ are not doubled
        /// again.
        /// </summary>
        public string NormalizeLIKEString(string s, string escape)
        {
            return new StringBuilder(s)
                .Replace(escape, escape + escape)
                .Replace("%", escape + "%")
                .Replace("_", escape + "_").ToString();
        }

        /// <summary>
        /// Keeps the value inside a MySQL string literal: backslash is an escape character there,
        /// so it is doubled as well as the quote.
        /// </summary>
        public string NormalizeQuoteString(string s)
        {
            return new StringBuilder(s).Replace("\\", "\\\\").Replace("'", "''").ToString();
        }

        /// <summary>
        /// Without a full-text index the text is searched as a substring of the value.
        /// </summary>
        public string GetFullTextWhereClause(string searchString)
        {
            return string.Format("VALUE LIKE '%{0}%' ESCAPE '@'", NormalizeLIKEString(NormalizeQuoteString(searchString), "@"));
        }

        /// <summary>
        /// The search string is hex digits of the bytes to find; it goes into a hex literal, so
        /// anything else is refused.
        /// </summary>
        public string GetNativeBinaryWhereClause(string searchString)
        {
            foreach (char c in searchString ?? string.Empty)
            {
                if (!Uri.IsHexDigit(c))
                    throw new ArgumentException("searchString");
            }
            return string.Format("LOCATE(X'{0}', VALUE) > 0", searchString);
        }

        /// <summary>
        /// Cuts a value to the 1024 characters of the STRING_DATA.VALUE column (the provider's
        /// MaxStringPropertySize).
        /// </summary>
        internal static string CheckSTRING_DATAValueLength(string s)
        {
            if (s.Length <= 1024)
                return s;

            return s.Substring(0, 1024);
        }
    }
}
