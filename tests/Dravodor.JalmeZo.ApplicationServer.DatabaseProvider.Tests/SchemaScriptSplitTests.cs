using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema;
using Xunit;

public class SchemaScriptSplitTests
{
    [Fact]
    public void SeparatorSplitsOnlyWhereItStandsAlone()
    {
        // "GO" inside "GOAL" is no batch break; the one on its own line is.
        List<string> batches = ManagementBase.OperationsBase.SplitScript("SELECT GOAL\nGO\nSELECT 2", "GO");

        Assert.Equal(new[] { "SELECT GOAL\n", "\nSELECT 2" }, batches);
    }
}
