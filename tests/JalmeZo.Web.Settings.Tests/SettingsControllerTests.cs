using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using JalmeZo.Web.Models;
using JalmeZo.Web.Settings.Controllers;
using JalmeZo.Web.Settings.Models.Error;
using Xunit;

namespace JalmeZo.Web.Settings.Tests
{
    /// <summary>
    /// Saving settings returns to the saved form; a failure is shown on the settings page itself, on its error form.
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

        [Fact]
        public void Save_RedirectsBackToTheSavedForm()
        {
            var controller = new SettingsController();
            controller.ControllerContext = new ControllerContext(new SessionContext(), new RouteData(), controller);

            var result = Assert.IsType<RedirectToRouteResult>(controller.Save(new SettingsFormModel { FormUniqueName = "mailsettings" }));

            Assert.Equal("Show", result.RouteValues["action"]);
            Assert.Equal("mailsettings", result.RouteValues["id"]);
        }

        class SessionContext : HttpContextBase
        {
            readonly HttpSessionStateBase _Session = new SessionState();
            public override HttpSessionStateBase Session => _Session;
        }

        class SessionState : HttpSessionStateBase
        {
            readonly Dictionary<string, object> _Values = new Dictionary<string, object>();
            public override object this[string name] { get => _Values.TryGetValue(name, out var value) ? value : null; set => _Values[name] = value; }
        }
    }
}
