using System.IO;
using Dravodor.JalmeZo.ExternalModules.WebXsp.IO;
using Xunit;

public class PathLocatorTests
{
	[Fact]
	public void InstanceFilesSitUnderTheInstanceFolder()
	{
		var locator = new PathLocator("a", "root");
		Assert.Equal(Path.Combine(Path.Combine(Path.Combine(".\\Instances", "a"), "Web"), "Web.config"), locator.WebConfigPath);
		Assert.Equal(Path.Combine("root", "FD_a"), locator.WebSiteDirectoryPath);
	}

	[Fact]
	public void EmptyInstanceNameBecomesDefault()
	{
		Assert.Equal("FD_default", new PathLocator("", "root").IISInstanceName);
	}
}
