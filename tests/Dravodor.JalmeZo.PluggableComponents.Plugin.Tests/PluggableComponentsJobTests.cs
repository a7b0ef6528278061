using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.PluggableComponents.Plugin.Tests
{
	// The pluggable components page (089), loaded by the client from its Plugins folder, in the window of the server's library
	// (the business-logic module's object) in a client logged in to a server with the module running: the page asks every started
	// module for its pluggable options and lists them.
	public class PluggableComponentsJobTests : IClassFixture<BusinessLogicClient>
	{
		readonly BusinessLogicClient _Client;

		public PluggableComponentsJobTests(BusinessLogicClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.PluggableComponents.Plugin");
		}

		[Fact]
		public void TheServerLibrarysPageListsThePluggableOptionsOfTheStartedModules()
		{
			IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, DocumentsLibrary.Objects.LibraryOfTheServerOID, null, true));
			try
			{
				_Client.WaitForWindow(window);
				// The user clicks the page; no module part offers pluggable options (IPluggableOptionsManager), so the list stays empty.
				Control page = _Client.OnUi(() => PluginClient.ShowPage(window, "PluggableComponentsForm"));
				// The page fills its list as it is activated (asking each started module, here the business-logic module).
				var activated = typeof(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl)
					.GetProperty("Activated", BindingFlags.NonPublic | BindingFlags.Instance);
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => (bool)activated.GetValue(page)));
				int rows = _Client.OnUi(() => PluginClient.Find<DataGridView>(page, "_ComponentsGridView").Rows.Count);
				Assert.Equal(0, rows);
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
		}
	}
}
