using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.Wizard;
using JalmeZo.ClientPluginJobs;
using Xunit;

namespace Dravodor.JalmeZo.Messaging.Plugin.Tests
{
    /// <summary>The plug-in's mail folders visibility wizard (its "Name" command), opened for the administrator as its command opens it.</summary>
    public class VisibilityWizardTests : IClassFixture<PluginClient>
    {
        readonly PluginClient _Client;

        static VisibilityWizardTests()
        {
            MessagingJobTests.LoadPlugins();
        }

        public VisibilityWizardTests(PluginClient client)
        {
            _Client = client;
        }

        [Fact]
        public void TheVisibilityWizardOpensWithItsFirstPagesControlsAboveItsButtons()
        {
            _Client.OnUi(() =>
            {
                using (var wizard = new DisablingVisibilityMailFoldersMaster(_Client.Session))
                {
                    wizard.StartPosition = FormStartPosition.CenterParent;
                    wizard.Show();
                    Application.DoEvents();
                    var label = PluginClient.Find<Label>(wizard, "_Label");
                    var next = PluginClient.Find<Button>(wizard, "_NextButton");
                    var shown = label.RectangleToScreen(label.ClientRectangle);
                    // The welcome page's text has room in the window, above the wizard's buttons.
                    Assert.True(label.Visible && shown.Height >= 100 && shown.Width >= 200, shown.ToString());
                    Assert.True(shown.Bottom <= next.RectangleToScreen(next.ClientRectangle).Top, shown + " " + next.Bounds);
                    wizard.Close();
                }
            });
        }
    }
}
