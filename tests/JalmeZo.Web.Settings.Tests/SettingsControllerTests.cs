using System;
using System.Web.Mvc;
using JalmeZo.Web.Models;
using JalmeZo.Web.Settings.Controllers;
using JalmeZo.Web.Settings.Models.Error;
using Xunit;

namespace JalmeZo.Web.Settings.Tests
{
    /// <summary>
    /// A failure while saving settings is shown on the settings page itself, on its error form.
    /// </summary>
    public class SettingsControllerTests
    {
        [Fact]
        public void Error_ShowsTheSettingsPageOnTheErrorForm_WithTheException()
        {
            var failure = new InvalidOperationException("The settings store is read-only");

            var result = Assert.IsType<ViewResult>(new SettingsController().Error(failure));

            Assert.Equal("~/Views/Settings/_Show.cshtml", result.ViewName);
            var model = Assert.IsType<SettingsFormModel>(result.Model);
            Assert.Equal("error", model.FormUniqueName);
            var form = Assert.IsType<ErrorSettingsFormInfo>(model.SettingsFormInfo);
            Assert.False(form.ShowSaveButton);
            Assert.False(string.IsNullOrEmpty(form.Name));
            Assert.Same(failure, model.Properties["exception"]);
        }
    }
}
