using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dravodor.AdministratorWizard;
using Dravodor.AdministratorWizard.UI.NavigationList;
using Dravodor.AdministratorWizard.UI.SettingsControls;
using Dravodor.JalmeZo.Administrator.Home;
using Dravodor.JalmeZo.ObjectModel.Data;
using Xunit;

namespace Dravodor.JalmeZo.Administrator.Home.Tests
{
    /// <summary>
    /// The console's home page (HomeSettingsControlHolder) shows, in the console's main panel, a link for every settings
    /// page registered with the console's SettingsControlsManager that is visible, in the order of registration.
    /// </summary>
    public class HomePageTests
    {
        [Fact]
        public void HomePageLinksTheVisibleSettingsPages()
        {
            var mainForm = new ConsoleWindow();
            var manager = new SettingsControlsManager(mainForm);
            var home = new HomeSettingsControlHolder(mainForm, manager);
            manager.HomeSettingsControlHolder = home;
            manager.RegistrationSettingsControls(new Page(mainForm, "Users", true), new Page(mainForm, "Statistics", false), new Page(mainForm, "Departments", true));

            Control page = home.ShowControl();

            Assert.Same(page, mainForm.Shown);
            Assert.Contains(page, mainForm.MainPanel.Controls.Cast<Control>());
            List<string> links = Descendants(page).OfType<NavigationListItemControl>()
                .Select(item => ((NavigationListItemInfo)item.Tag).UniqueName).ToList();
            Assert.Equal(new[] { "Users", "Departments" }, links);
            // Its headings' rules show no text of their own ("Management line").
            Assert.Empty(Descendants(page).OfType<Label>().Where(l => l.Visible && l.Name.EndsWith("LineLabel") && l.Text != "").Select(l => l.Name + " '" + l.Text + "'"));
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }

        private class Page : BaseSettingsControlHolder
        {
            private readonly string _Name;

            public Page(IMainForm mainForm, string name, bool visible) : base(mainForm)
            {
                _Name = name;
                Visible = visible;
            }

            public override string UniqueName { get { return _Name; } }
            public override string DisplayName { get { return _Name; } }
            public override string Description { get { return _Name; } }
            public override Image Image { get { return null; } }
            public override string Url { get { return string.Empty; } }
            public override Control ShowControl() { return null; }
        }

        private class ConsoleWindow : IMainForm
        {
            public Control Shown;

            public Panel MainPanel { get; } = new Panel();
            public ListView NavigationList { get; } = new ListView();
            public ImageList ImageList { get; } = new ImageList();
            public StatusStrip StatusStrip { get; } = new StatusStrip();
            public IJalmeZoSession JalmeZoSession { get { return null; } }
            public IDravodorAdministrativeSession DravodorAdministrativeSession { get { return null; } }
            public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionManager ActionManagerInternal { get { return null; } }
            public bool ToolsMenuVisible { get; set; }
            public void AddControl(Control control) { MainPanel.Controls.Add(control); }
            public void ShowControl(Control control) { Shown = control; }
            public void ShowHelpUrl(string helpUrl) { }
            public void SelectedItem(string key) { }
        }
    }
}
