using System;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Xunit;

public class ConnectionStringManagementTests
{
    [Fact]
    public void DisplayFormWithoutPasswordListsNamedParametersFirst()
    {
        // As the MySQL configurator shows a connection string: password removed, Data Source and
        // User Id first, the rest after them.
        string cs = "Data Source=srv; User Id=root; Password=secret; Port=3307";

        string display = ConnectionStringManagement.GetDisplayForm(
            ConnectionStringManagement.RemoveParameter(cs, "Password"), true, "Data Source", "User Id");

        Assert.Equal("Data Source=srv;User Id=root;port=3307", display);
    }

    [Fact]
    public void DisplayFormWithoutOtherParametersKeepsOnlyPresentNamesInGivenOrder()
    {
        string display = ConnectionStringManagement.GetDisplayForm("server=a;Database=b;Password=p", false, "DATABASE", "Missing", "Server");

        Assert.Equal("DATABASE=b;Server=a", display);
    }

    [Fact]
    public void ValueContainingSeparatorIsRejectedNamingTheSegment()
    {
        var e = Assert.Throws<ArgumentException>(() => ConnectionStringManagement.Validate("Server=a;Password=x=y;"));

        Assert.Contains("Password=x=y", e.Message);
    }
}
