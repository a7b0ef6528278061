using System.Collections.Generic;
using JalmeZo.Web.Connection;
using JalmeZo.Web.Home;
using JalmeZo.Web.Home.Views.Home;
using JalmeZo.Web.PluginManager.PrecompiledViews;
using Xunit;

namespace JalmeZo.Web.PluginManager.Tests
{
    public class PluginViewsTests
    {
        [Fact]
        public void ModuleViewsAreFoundUnderTheirOwnAndTheirPluginPaths()
        {
            ApplicationPartRegistry.Register(typeof(HomeModule).Assembly);

            Assert.Equal(typeof(_Page_Views_Home_Index_cshtml), ApplicationPartRegistry.GetCompiledType("~/Views/Home/Index.cshtml"));
            Assert.Equal(typeof(_Page_Views_Home_Index_cshtml), ApplicationPartRegistry.GetCompiledType("~/Plugin/JalmeZo.Web.Home.dll/JalmeZo.Web.Home.Views.Home.Index.cshtml"));
            Assert.Null(ApplicationPartRegistry.GetCompiledType("~/Plugin/JalmeZo.Web.Home.dll/JalmeZo.Web.Home.Views.Home.Missing.cshtml"));
        }

        [Fact]
        public void ModuleScriptsAreNamedByTheModuleAssembly()
        {
            var scripts = new List<string>();
            new ConnectionModule().RegisterScript(scripts);

            Assert.Equal(new[]
            {
                "/Plugin/JalmeZo.Web.Connection.dll/JalmeZo.Web.Connection.Scripts.Localization.js",
                "/Plugin/JalmeZo.Web.Connection.dll/JalmeZo.Web.Connection.Scripts.Connection.js"
            }, scripts);
        }
    }
}
