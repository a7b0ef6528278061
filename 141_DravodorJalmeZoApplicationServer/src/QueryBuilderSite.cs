/*
 * Supplies SQL Server text fragments to a query builder through the site interface it implements.
 * The static constructor loads the SQL templates from resources once, and every instance returns
 * them. Most template properties first pass through _PrepareContainsQueryHeader, which puts a
 * table-variable declaration in front for each full-text search registered so far by
 * CreateExistsClause. So an instance's header properties must be read after all its
 * CreateExistsClause calls, or some declarations are left out. The QueryType given at construction
 * picks the child-objects template and the end clause. Helpers escape quotes and LIKE patterns,
 * map operator codes to SQL and check hex literals.
 */
namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.QueryBuilder;

    internal class QueryBuilderSite : IFullTextSearchQueryBuilderSite
    {
        /// <summary>
        /// Read only by GetChildObjects and StoredProcedureEndClause. In0Empty and In1 get the same
        /// template and end clause as Normal.
        /// </summary>
        public enum QueryType
        {
            Normal,
            RemoveXmlClause,
            GetChildObjectsCount,
            GetChildObjectsCountByContainer,
            In0Empty,
            In1
        }

        /// <summary>
        /// Template texts loaded once by the static constructor and shared by every instance. The
        /// instance properties never change them.
        /// </summary>
        static private string _GetParentObjectsSetExcludeTags;
        static private string _GetChildObjectsSetExcludeTags;
        static private string _GetChildObjectsSet;
        static private string _GetParentObjectsSet;
        static private string _GetParentObjects;
        static private string _GetChildObjects;
        static private string _GetObjectsInContainers;
        static private string _GetObjectsNoContainers;
        static private string _StoredProcedureEndClause;
        static private string _StoredProcedureEndWithRemoveXMLClause;
        static private string _GetChildObjectsCountEndClause;
        static private string _GetChildObjectsCount;
        static private string _GetChildObjectsCountByContainers;
        static private string _GetObjectsNoContainersForCategory;
        static private string _RestrictObjects;

        /// <summary>
        /// Runs once, before the type is first used. Because the throw happens inside a type
        /// initializer, the runtime wraps it in a TypeInitializationException, and the type cannot
        /// be used for the rest of the application domain.
        /// </summary>
        static QueryBuilderSite()
        {
            try
            {
                _GetParentObjects = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.GetParentObjects.sql"));
                _GetChildObjects = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.GetChildObjects.sql"));
                _GetObjectsInContainers = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.GetObjectsInContainers.sql"));
                _GetObjectsNoContainers = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.GetObjectsNoContainers.sql"));
                _GetObjectsNoContainersForCategory = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.GetObjectsNoContainersForCategory.sql"));

                _StoredProcedureEndWithRemoveXMLClause = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.StoredProcedureEndWithRemoveXMLClause.sql"));
                _StoredProcedureEndClause = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.StoredProcedureEndClause.sql"));
                _GetChildObjectsCountEndClause = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.GetChildObjectsCountEndClause.sql"));
                _GetChildObjectsCount = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.GetChildObjectsCount.sql"));
                _GetChildObjectsCountByContainers= _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.GetChildObjectsCountByContainers.sql"));

                _RestrictObjects = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.RestrictObjects.sql"));
                _GetParentObjectsSet= _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.GetParentObjectsSet.sql"));
                _GetParentObjectsSetExcludeTags = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.GetParentObjectsSetExcludeTags.sql"));
                _GetChildObjectsSet = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.GetChildObjectsSet.sql"));
                _GetChildObjectsSetExcludeTags = _NormalizeString(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase.LoadResource("QueryBuilder.GetChildObjectsSetExcludeTags.sql"));
            }
            catch (Exception x)
            {
                // The caught exception is formatted into the resource message through its
                // ToString, so the failing resource's error text is kept.
                throw new System.InvalidProgramException(string.Format(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Resource.QueryBuilderSiteException, x));
            }
        }
        
        /// <summary>
        /// Dictionary key that compares the array's contents instead of the array reference. Two
        /// calls that pass equal strings in the same order therefore share one table variable.
        /// </summary>
        class ContainsStringKey
        {
            string[] _ContainsString;

            public ContainsStringKey(string[] containsString)
            {
                _ContainsString = containsString;
            }

            public override int GetHashCode()
            {
                // A null or empty array falls back to the identity hash, so lookups for such keys
                // generally do not find an earlier entry.
                if (_ContainsString == null || _ContainsString.Length == 0)
                    return base.GetHashCode();

                // XOR of the element hashes ignores order, and equal pairs cancel: ["a","a"]
                // hashes to 0. Each element must be non-null here, or this throws
                // NullReferenceException.
                int hashCode = _ContainsString[0].GetHashCode();
                for (int i = 1; i < _ContainsString.Length; i++)
                {
                    hashCode ^= _ContainsString[i].GetHashCode();
                }
                return hashCode;
            }

            public override bool Equals(object obj)
            {
                ContainsStringKey o = obj as ContainsStringKey;
                if (o == null)
                    return false;

                // Two keys that both wrap null arrays count as equal.
                if (o._ContainsString == null && _ContainsString == null)
                    return true;

                if (o._ContainsString == null || _ContainsString == null)
                    return false;

                if (o._ContainsString.Length != _ContainsString.Length)
                    return false;

                // Ordinal comparison that depends on position, so ["a","b"] and ["b","a"] are
                // different keys even though their hashes match.
                for (int i = 0; i < _ContainsString.Length; i++)
                {
                    if (String.Compare(_ContainsString[i], o._ContainsString[i], StringComparison.Ordinal) != 0)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// One registered full-text search: the strings, the table they are searched in, and the
        /// table variable that holds the matching rows.
        /// </summary>
        class ContainsQuery
        {
            public string TempTableName;
            public string BlobTableName;
            public string[] ContainsString;

            public string TempTableCreationClause
            {
                get
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("DECLARE {0} TABLE(OBJECTS_ID int, TAGID int, OBJECTS_USER_ID int)", TempTableName);
                    sb.AppendLine();
                    sb.AppendFormat("INSERT {0} SELECT OBJECTS_ID, TAGID, OBJECTS_USER_ID FROM {1} WITH(NOLOCK) WHERE ", TempTableName, BlobTableName);
                    sb.AppendLine();
                    sb.Append("(");
                    for (int i = 0; i < ContainsString.Length; i++)
                    {
                        if (i != 0)
                            sb.Append(" OR ");
                        // Quotes are doubled so the value stays inside the SQL literal: it's
                        // becomes 'it''s'.
                        sb.AppendFormat("FREETEXT(VALUE, '{0}')", NormalizeQuoteStringStatic(ContainsString[i]));
                    }
                    sb.Append(")");
                    sb.AppendLine();

                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Per-instance registry of searches. It is filled by CreateExistsClause and read by
        /// _PrepareContainsQueryHeader.
        /// </summary>
        Dictionary<ContainsStringKey, ContainsQuery> _ContainsQueries = new Dictionary<ContainsStringKey, ContainsQuery>();
        QueryBuilderSite.QueryType _QueryType;

        bool _FullTextIndexEnabled;
        private Provider _Provider;
        /// <summary>
        /// FullTextIndexEnabled is read from the provider once, here. Later reads of the property
        /// return this copy.
        /// </summary>
        public QueryBuilderSite(QueryBuilderSite.QueryType queryType, Provider provider)
        {
            _QueryType = queryType;
            _Provider = provider;
            _FullTextIndexEnabled = provider.FullTextIndexEnabled;
        }

        /// <summary>
        /// Returns its input unchanged.
        /// </summary>
        private static string _NormalizeString(string s)
        {
            return s;
        }

        public bool FullTextIndexEnabled
        {
            get { return _FullTextIndexEnabled; }
        }

        public string RestrictObjects
        {
            get { return _PrepareContainsQueryHeader(_RestrictObjects); }
        }

        public string GetParentObjectsSet
        {
            get { return _PrepareContainsQueryHeader(_GetParentObjectsSet); }
        }

        public string GetParentObjectsSetExcludeTags
        {
            get { return _PrepareContainsQueryHeader(_GetParentObjectsSetExcludeTags); }
        }

        public string GetChildObjectsSetExcludeTags
        {
            get { return _PrepareContainsQueryHeader(_GetChildObjectsSetExcludeTags); }
        }


       
        public string GetChildObjectsSet
        {
            get { return _PrepareContainsQueryHeader(_GetChildObjectsSet); }
        }

        public string GetParentObjects
        {
            get
            {
                  return _PrepareContainsQueryHeader(_GetParentObjects);
            }
        }

        public string GetChildObjects
        {
            get
            {
                // Only the two count query types swap the template. Every other type gets the
                // plain child-objects template.
                switch (_QueryType)
                {
                    case QueryBuilderSite.QueryType.GetChildObjectsCount:
                        return _PrepareContainsQueryHeader(_GetChildObjectsCount);

                    case QueryBuilderSite.QueryType.GetChildObjectsCountByContainer:
                        return _PrepareContainsQueryHeader(_GetChildObjectsCountByContainers);
                }
                return _PrepareContainsQueryHeader(_GetChildObjects);
            }
        }

        public string GetObjectsInContainers
        {
            get
            {
                   return _PrepareContainsQueryHeader(_GetObjectsInContainers);
            }
        }

        public string GetObjectsNoContainers
        {
            get
            {
                 return _PrepareContainsQueryHeader(_GetObjectsNoContainers);
            }
        }

        public string GetObjectsNoContainersForCategory
        {
            get
            {
                 return _PrepareContainsQueryHeader(_GetObjectsNoContainersForCategory);
            }
        }

        /// <summary>
        /// Returned without the table-variable header. A value outside the declared enum members,
        /// such as a cast integer, throws NotImplementedException.
        /// </summary>
        public string StoredProcedureEndClause
        {
            get
            {
                switch (_QueryType)
                {
                    case QueryBuilderSite.QueryType.Normal:
                    case QueryBuilderSite.QueryType.In0Empty:
                    case QueryBuilderSite.QueryType.In1:
                        return _StoredProcedureEndClause;
                    case QueryBuilderSite.QueryType.RemoveXmlClause:
                        return _StoredProcedureEndWithRemoveXMLClause;
                    case QueryBuilderSite.QueryType.GetChildObjectsCount:
                    case QueryBuilderSite.QueryType.GetChildObjectsCountByContainer:
                        return _GetChildObjectsCountEndClause;
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// The braces are composite-format placeholders, returned as they are for the caller's
        /// string.Format to fill.
        /// </summary>
        public string BitMaskRestrictionClause
        {
            get { return "(VALUE & {3} {4} 0)"; }
        }


        public string ValueSizeRestrictionClause
        {
            get { return "DATALENGTH(VALUE) {2} {3}"; }
        }

        public bool OracleJoinSintaxIsSupported
        {
            get { return false; }
        }

        public bool NeedValueInSelectClauseForORDERBY
        {
            get { return false; }
        }

        /// <summary>
        /// Maps operator codes 0 to 6 to SQL operators. Spaces on both sides let the result sit
        /// directly between two operands. Any other code throws ApplicationException with the
        /// resource message.
        /// </summary>
        public string PropertyRelopToString(int relop)
        {
            switch (relop)
            {
                case 4:
                    return " = ";
                case 3:
                    return " >= ";
                case 2:
                    return " > ";
                case 1:
                    return " <= ";
                case 0:
                    return " < ";
                case 5:
                    return " <> ";
                case 6:
                    return " LIKE ";
            }

            throw new ApplicationException(string.Format(DatabaseProvider.MSSQL.Resource.UnknownRelop, relop));
        }

        public string NormalizeLIKEString(string s, string escape)
        {
            // The escape character is doubled first, so escapes added by later steps are not
            // doubled again. With escape "!", "50%!" becomes "50%!!" and then "50!%!!". Brackets
            // are escaped because SQL Server LIKE reads [ ] as a character class.
            StringBuilder sb = new StringBuilder(s);
            // the order of replacements is important

            return sb.Replace(escape, string.Format("{0}{0}", escape))
                .Replace("%", string.Format("{0}%", escape))
                .Replace("_", string.Format("{0}_", escape))
                .Replace("[", string.Format("{0}[", escape))
                .Replace("]", string.Format("{0}]", escape)).ToString();
        }

        public string NormalizeQuoteString(string s)
        {
            return NormalizeQuoteStringStatic(s);
        }

        /// <summary>
        /// Static so that ContainsQuery, which has no site instance, can escape its search strings
        /// the same way.
        /// </summary>
        public static string NormalizeQuoteStringStatic(string s)
        {
            StringBuilder sb = new StringBuilder(s);
            return sb.Replace("'", "''").ToString();
        }

        /// <summary>
        /// Same FREETEXT form as TempTableCreationClause, but written inline instead of through a
        /// table variable.
        /// </summary>
        public string GetFullTextWhereClause(string searchString)
        {
            return string.Format("FREETEXT(VALUE, '{0}')", NormalizeQuoteString(searchString));
        }

        /// <summary>
        /// Allows only hex digits, so the text can follow 0x as a binary literal: "0aFF" gives
        /// VALUE LIKE 0x0aFF. Null and empty input pass the check and yield VALUE LIKE 0x.
        /// </summary>
        public string GetNativeBinaryWhereClause(string searchString)
        {
            if (!_IsHexString(searchString))
                throw new ArgumentException(string.Format(DatabaseProvider.MSSQL.Resource.ArgumentIsInvalid, "searchString", searchString));

            return string.Format("VALUE LIKE 0x{0}", searchString);
        }

        /// <summary>
        /// Null counts as valid. Only ASCII digits and the letters a to f, in either case, are
        /// accepted.
        /// </summary>
        private static bool _IsHexString(string s)
        {
            if (s == null)
                return true;

            foreach (char c in s)
            {
                if (!((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F')))
                    return false;
            }
            return true;
        }

        public string OrderByAdditionalClauseStatement
        {
            get
            {
                return null;
            }
        }

      

        public string CreateExistsClause(int tagID, string userID, string containerName, string[] containsString)
        {
            ContainsStringKey k = new ContainsStringKey(containsString);
            ContainsQuery q;
            if (!_ContainsQueries.TryGetValue(k, out q))
            {
                q = new ContainsQuery();
                q.ContainsString = containsString;
                q.BlobTableName = BlobTableName;
                q.TempTableName = string.Format("@{1}_TEMP{0}", _ContainsQueryCount, BlobTableName);
                _ContainsQueryCount++;
                _ContainsQueries[k] = q;
            }
            return string.Format("SELECT 1 FROM {0} WHERE OBJECTS_ID = {1} AND TAGID = {2} AND OBJECTS_USER_ID = {3}", q.TempTableName, containerName, tagID, userID);
        }

        /// <summary>
        /// Same registration as the overload above. The subquery filters on object id only.
        /// </summary>
        public string CreateExistsClause(string containerName, string[] containsString)
        {
            ContainsStringKey k = new ContainsStringKey(containsString);
            ContainsQuery q;
            if (!_ContainsQueries.TryGetValue(k, out q))
            {
                q = new ContainsQuery();
                q.ContainsString = containsString;
                q.BlobTableName = BlobTableName;
                q.TempTableName = string.Format("@{1}_TEMP{0}", _ContainsQueryCount, BlobTableName);
                _ContainsQueryCount++;
                _ContainsQueries[k] = q;
            }

            return string.Format("SELECT 1 FROM {0} WHERE OBJECTS_ID = {1}", q.TempTableName, containerName);
        }

        /// <summary>
        /// Each Insert(0) puts a declaration before the earlier ones, so declarations end up in
        /// reverse enumeration order ahead of the template. Each declaration declares its own
        /// variable, so their relative order does not affect the result.
        /// </summary>
        private string _PrepareContainsQueryHeader(string headerQuery)
        {
            if (_ContainsQueries.Count == 0)
                return headerQuery;

            StringBuilder sb = new StringBuilder(headerQuery);
            foreach (KeyValuePair<ContainsStringKey, ContainsQuery> kv in _ContainsQueries)
            {
                sb.Insert(0, kv.Value.TempTableCreationClause);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Strings of up to 448 characters are returned as they are. Longer ones are cut to 448,
        /// and every trailing apostrophe is then removed: if character 448 is a quote, 447
        /// characters remain. A null argument throws.
        /// </summary>
        internal static string CheckSTRING_DATAValueLength(string s)
        {
            if (s.Length <= 448)
                return s;

            return s.Substring(0, 448).TrimEnd('\'');
        }
        /// <summary>
        /// Per-instance counter used only to number the table-variable names.
        /// </summary>
        int _ContainsQueryCount = 0;

        /// <summary>
        /// Read from the provider on every access, so table-variable names and creation clauses use
        /// its current value.
        /// </summary>
        public string BlobTableName
        {
            get
            {
                return _Provider.BlobTableName;

            }
        }

        /// <summary>
        /// True when the provider's feature set lists this tag for full-data search.
        /// </summary>
        public bool IsFullTextIndexedTag(DS.TPropertyTag tag)
        {
            return _Provider.Features.FullDataSearchTagsCollection.Contains(tag);
        }
    }
}
