namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.QueryBuilder
{
    /// <summary>
    /// The database-specific parts of the SQL that <see cref="TableQuery"/> builds: procedure
    /// names, clause templates and string escaping.
    /// </summary>
    public interface IQueryBuilderSite
    {
        bool FullTextIndexEnabled { get; }
        string RestrictObjects { get; }
        string GetParentObjectsSet { get; }
        string GetParentObjectsSetExcludeTags { get; }
        string GetChildObjectsSetExcludeTags { get; }
        string GetChildObjectsSet { get; }
        string GetParentObjects { get; }
        string GetChildObjects { get; }
        string GetObjectsInContainers { get; }
        string GetObjectsNoContainers { get; }
        string GetObjectsNoContainersForCategory { get; }
        string StoredProcedureEndClause { get; }
        string BitMaskRestrictionClause { get; }
        string ValueSizeRestrictionClause { get; }
        bool OracleJoinSintaxIsSupported { get; }
        string OrderByAdditionalClauseStatement { get; }

        string PropertyRelopToString(int relop);
        string NormalizeLIKEString(string s, string escape);
        string NormalizeQuoteString(string s);
        string GetFullTextWhereClause(string searchString);
        string GetNativeBinaryWhereClause(string searchString);
    }
}
