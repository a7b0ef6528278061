using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Tests
{
	// The server management page (039), loaded by the client from its Plugins folder, in the window of the server's libraries
	// object (deployed by the business-logic module running beside the server): a setting changed on the page and saved with
	// the window's Save command is stored on the server.
	public class ServerManagementJobTests : IClassFixture<BusinessLogicClient>
	{
		readonly BusinessLogicClient _Client;

		public ServerManagementJobTests(BusinessLogicClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.ServerManagement.Plugin");
		}

		[Fact]
		public void TheZipCheckSettingsChangedOnThePageAreSaved()
		{
			DS.OID libraries = DocumentsLibrary.Objects.LibraryOfTheServerOID;
			IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, libraries, null, true));
			_Client.WaitForWindow(window);
			try
			{
				long size = new Random().Next(2, 500);
				_Client.OnUi(() =>
				{
					Control page = PluginClient.ShowPage(window, "ManagementForm");
					// The user ticks "check zip archives" and sets the largest size to check, in megabytes.
					PluginClient.Find<CheckBox>(page, "_EnableCheckingCheckBox").Checked = true;
					PluginClient.Find<ComboBox>(page, "_SizeComboBox").SelectedIndex = 1;
					PluginClient.Find<NumericUpDown>(page, "_ValueNumericUpDown").Value = size;
				});
				_Client.PerformWhenEnabled(window, "ActionSaveObject");

				var stored = _Client.Session.Session.ObjectDataManager.GetProperties(libraries, new[] { CheckZipArchive.Tag, MaximumSizeZipArchiveChecked.Tag });
				Assert.True(stored[0].Value.GetbVal());
				Assert.Equal(size * 1024 * 1024, stored[1].Value.GetliVal());
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
				// What the closed window's page left for the finalizer is finalized now, while the display is open.
				_Client.OnUi(() =>
				{
					Application.DoEvents();
					GC.Collect();
					GC.WaitForPendingFinalizers();
				});
			}
		}

		[Fact]
		public void ANumberOfLinesStoredBelowTheLeastThePageOffersIsShownAtItsLeastAndCanBeChanged()
		{
			DS.OID libraries = DocumentsLibrary.Objects.LibraryOfTheServerOID;
			var data = _Client.Session.Session.ObjectDataManager;
			// Two lines are stored for multiline fields; the page's spinner offers 3 at the least.
			data.SetProperties(libraries, Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(2, TheNumberOfLinesInMultilineField.Tag));
			IWindowForm window = null;
			try
			{
				window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, libraries, null, true));
				_Client.WaitForWindow(window);
				decimal shown = _Client.OnUi(() =>
				{
					var lines = PluginClient.Find<NumericUpDown>(PluginClient.ShowPage(window, "ManagementForm"), "_NumberOfLines");
					decimal before = lines.Value;
					lines.Value = 4;
					return before;
				});
				Assert.Equal(3, shown);
				_Client.PerformWhenEnabled(window, "ActionSaveObject");

				Assert.Equal(4, data.GetProperties(libraries, new[] { TheNumberOfLinesInMultilineField.Tag })[0].Value.GetlVal());
			}
			finally
			{
				if (window != null)
					_Client.OnUi(() => window.Form.Close());
				data.DeleteProperties(new[] { libraries }, new[] { new[] { TheNumberOfLinesInMultilineField.Tag } });
				_Client.OnUi(() =>
				{
					Application.DoEvents();
					GC.Collect();
					GC.WaitForPendingFinalizers();
				});
			}
		}
	}
}
