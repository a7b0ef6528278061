namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.QueryBuilder
{
    /// <summary>
    /// A query builder site whose database has a full-text index: <see cref="TableQuery"/> then
    /// searches contents through the EXISTS sub-queries it builds.
    /// </summary>
    public interface IFullTextSearchQueryBuilderSite : IQueryBuilderSite
    {
        string CreateExistsClause(int tagID, string userID, string containerName, string[] containsString);

        string CreateExistsClause(string containerName, string[] containsString);

        bool IsFullTextIndexedTag(DS.TPropertyTag tag);
    }
}
