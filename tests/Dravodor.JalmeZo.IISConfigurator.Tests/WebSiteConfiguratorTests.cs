using System;
using System.IO;
using Dravodor.JalmeZo.IISConfigurator;
using Xunit;

public class WebSiteConfiguratorTests
{
    public WebSiteConfiguratorTests()
    {
        Environment.SetEnvironmentVariable("IIS_CONFIG_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml"));
    }

    [Fact]
    public void NewSiteGetsPortFolderAndPool_AndRenameKeepsIt()
    {
        var configurator = new WebSiteConfigurator();
        configurator.Configure(null, "Web", "http", 8080);

        WebSiteInfo info = configurator.GetWebSiteInfo("Web");
        Assert.Equal(8080, info.Port);
        Assert.Equal(Path.Combine(WebSiteConfigurator.IISRootFolder, "FD_Web"), info.SitePath);

        configurator.Configure("Web", "Web2", "http", 9090);
        Assert.Equal(new[] { "Web2" }, configurator.WebsitesNames);
        Assert.Equal(9090, configurator.GetWebSiteInfo("Web2").Port);
    }

    [Fact]
    public void SiteExistenceIgnoresCase_AndDeleteRemovesIt()
    {
        var configurator = new WebSiteConfigurator();
        configurator.Configure(null, "Web", "http", 8080);
        Assert.True(configurator.IsSiteExist("WEB"));

        configurator.DeleteSite("Web");
        Assert.False(configurator.IsSiteExist("Web"));
        Assert.Equal(0, configurator.GetWebSiteInfo("Web").Port);
    }
}
