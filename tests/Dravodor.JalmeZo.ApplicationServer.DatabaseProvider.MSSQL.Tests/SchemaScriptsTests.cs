using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

public class SchemaScriptsTests
{
    // Points LoadResource at the provider's scripts as Schema.Management's constructor does,
    // without its connection to a server.
    class Scripts : ManagementBase
    {
        static Scripts()
        {
            _ResourceAssembly = typeof(Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Provider).Assembly;
            _ScriptFileNamePrefix = "MSSQL";
        }

        public static string Load(string file) { return LoadResource(file); }
        public override string CurrentSchemaHash { get { return null; } }
        public override DatabaseTypeEnum DatabaseType { get { return DatabaseTypeEnum.Full; } }
    }

    static TSqlFragment Parse(string sql)
    {
        IList<ParseError> errors;
        TSqlFragment fragment = new TSql100Parser(true).Parse(new StringReader(sql), out errors);
        Assert.True(errors.Count == 0, sql + "\n" + string.Join("\n", errors.Select(e => e.Line + ": " + e.Message)));
        return fragment;
    }

    [Fact]
    public void SchemaScriptsRunAsBatchesAndMakeTheCalledProcedures()
    {
        string hash = new Scripts().Hash;
        var procedures = new List<string>();
        foreach (string operation in new[] { "Create", "Drop" })
            foreach (string part in new[] { "Tables", "Indexes", "Constraints", "Types", "Procedures" })
            {
                string sql = Scripts.Load(operation + "." + part + ".sql").Replace("%SchemaHash%", hash);
                foreach (string batch in ManagementBase.OperationsBase.SplitScript(sql, "GO"))
                    procedures.AddRange(((TSqlScript)Parse(batch)).Batches.SelectMany(b => b.Statements)
                        .OfType<CreateProcedureStatement>().Select(p => p.ProcedureReference.Name.BaseIdentifier.Value));
            }

        Assert.Equal(32, hash.Length);
        foreach (string called in new[] { "GetSchemaVersion", "UpdateBinaryProperties", "GetBinaryPropertyLength", "ReadBinaryProperty", "UpdateBinaryProperty", "TruncateBinaryProperty" })
            Assert.Contains(called, procedures);
    }

    [Theory]
    [InlineData("QueryBuilder.GetParentObjects.sql")]
    [InlineData("QueryBuilder.GetChildObjects.sql")]
    [InlineData("QueryBuilder.GetChildObjectsCount.sql")]
    [InlineData("QueryBuilder.GetChildObjectsCountByContainers.sql")]
    [InlineData("QueryBuilder.GetObjectsInContainers.sql")]
    [InlineData("QueryBuilder.GetObjectsNoContainers.sql")]
    [InlineData("QueryBuilder.GetObjectsNoContainersForCategory.sql")]
    [InlineData("QueryBuilder.RestrictObjects.sql")]
    [InlineData("QueryBuilder.GetParentObjectsSet.sql")]
    [InlineData("QueryBuilder.GetParentObjectsSetExcludeTags.sql")]
    [InlineData("QueryBuilder.GetChildObjectsSet.sql")]
    [InlineData("QueryBuilder.GetChildObjectsSetExcludeTags.sql")]
    public void QueryTemplatesGiveQueriesOnceTheIdListsAreIn(string file)
    {
        // As TableQuery.BuildQuery fills the select slot and the connection puts the id lists in.
        string sql = string.Format(Scripts.Load(file), "COUNT(ID)")
            + Scripts.Load("QueryBuilder.StoredProcedureEndClause.sql");
        Parse(sql.Replace("@strOIDs", "00000000001,00000000002").Replace("@strTags", "-0261288192").Replace("@strCategory", "00000000003"));
    }

    [Fact]
    public void InheritedAclQueryTakesTheFlagTableAndParameters()
    {
        string sql = string.Format(Scripts.Load("CustomQueries.QueryChildObjectsWithInheritedACL.sql"), "INT_DATA");
        Parse("DECLARE @objectId int, @userId int, @parentTag int, @inheritTag int\n" + sql);
    }
}
