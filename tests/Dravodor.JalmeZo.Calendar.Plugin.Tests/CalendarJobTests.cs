using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using CalendarSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Calendar;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Calendar.Plugin.Tests
{
    // The calendar page (167), loaded by the client from its Plugins folder, in a client logged in to a server with the business-logic
    // module's calendar schema: a calendar's events (its iCalendar body) are marked on their days of the month control.
    public class CalendarJobTests : IClassFixture<PluginClient>
    {
        const string CalendarForm = "Dravodor.JalmeZo.Calendar.Plugin.CalendarInplaceForm";

        readonly PluginClient _Client;

        public CalendarJobTests(PluginClient client)
        {
            _Client = client;
            // The business-logic module's (134) own calendar schema, imported through the server's category deployer as its
            // Calendar deployer imports it; taken from the module's build.
            string module = Path.GetFullPath(Path.Combine(PluginClient.TestFolder, "..", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module.exe"));
            _Client.DeployCategories(Assembly.LoadFile(module), "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar.Schema.Category.Calendar.xml");
            PluginClient.LoadPlugin("Dravodor.JalmeZo.Calendar.Plugin");
        }

        IObjectDataManager Data
        {
            get { return _Client.Session.Session.ObjectDataManager; }
        }

        [Fact]
        public void TheCalendarsEventsAreMarkedOnTheirDays()
        {
            var day = new DateTime(DateTime.Today.Year, 3, 9);
            string body = "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//JalmeZo//Calendar//EN\r\nBEGIN:VEVENT\r\nUID:" + Guid.NewGuid() +
                "\r\nDTSTART;VALUE=DATE:" + day.ToString("yyyyMMdd") + "\r\nDTEND;VALUE=DATE:" + day.AddDays(1).ToString("yyyyMMdd") +
                "\r\nSUMMARY:Stocktaking\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n";
            DS.OID calendar = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(CalendarSchema.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Calendar " + Guid.NewGuid().ToString("N").Substring(0, 8), ObjectsSchema.PropertyTags.DisplayName));
            using (var stream = Data.UpdateBinaryStream(calendar, CalendarSchema.Attributes.BodyOfTheCalendar.Tag, BinaryStreamAccessMode.CreateAndReadWrite))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                stream.Write(bytes, 0, bytes.Length);
            }

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, calendar, null, true));
            _Client.WaitForWindow(window);
            try
            {
                // The user clicks the window's calendar tab.
                var month = _Client.OnUi(() =>
                {
                    var view = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                        .Single(v => v.FormUniqueName == CalendarForm);
                    Control page = view.InplaceForm.Control;
                    while (!(page is TabPage)) page = page.Parent;
                    ((TabControl)page.Parent).SelectedTab = (TabPage)page;
                    return PluginClient.Find<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.ww_monthcal>(view.InplaceForm.Control, "ww_monthcal");
                });
                DateTime[] marked = null;
                PluginClient.WaitUntil(30, () => (marked = _Client.OnUi(() => month.Holidays)).Length > 0);
                Assert.Contains(day, marked);
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }
    }
}
