using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin.Tests
{
    /// <summary>The contacts plug-in with the business logic (134) and the "EDMS" module (034, which deploys the correspondents'
    /// categories as it starts) in the server's embedded loader.</summary>
    public sealed class ContactsClient : Dravodor.JalmeZo.EDMS.Plugins.Tests.RoutingClient
    {
        public ContactsClient() : base("Dravodor.JalmeZo.EDMS.Contacts.Plugin")
        {
        }
    }

    // The correspondents page (151 CorrespondentsContainerForm, which replaces the dictionary's documents form), loaded by the client
    // from its Plugins folder, run in a client logged in to the server on a correspondents dictionary the test made there.
    public class ContactsJobTests : IClassFixture<ContactsClient>
    {
        static readonly DS.OID DictionaryCategoryOID = OID.FromString("000000049D76C6DA83B046F5B621DE5BF554F697");
        static readonly DS.OID CorrespondentCategoryOID = OID.FromString("00000004932EC7D43BFC4047B950D7237834FA7C");
        static readonly DS.TPropertyTag Correspondents = PropertyTag.FromUInt32(0x360F1F00);
        static readonly DS.TPropertyTag TaxpayerNumber = PropertyTag.FromUInt32(0x50BE001E);
        const string CorrespondentsForm = "Dravodor.JalmeZo.EDMS.Contacts.Plugin.CorrespondentsContainerForm";
        const string WriteEmail = "WriteEmail letter";

        readonly PluginClient _Client;

        public ContactsJobTests(ContactsClient client)
        {
            _Client = client;
        }

        [Fact]
        public void TheCorrespondentsPageListsTheDictionarysCorrespondents()
        {
            var data = _Client.Session.Session.ObjectDataManager;
            DS.OID dictionary = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(DictionaryCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Correspondents " + Guid.NewGuid().ToString("N"), ObjectsSchema.PropertyTags.DisplayName));
            foreach (var name in new[] { "Acme Ltd", "Globex" })
                data.CreateObject(dictionary, Correspondents,
                    ObjectPropertyBuilder.Create(CorrespondentCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                    ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName),
                    ObjectPropertyBuilder.Create("1234567890", TaxpayerNumber));

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, dictionary, null, true));
            try
            {
                _Client.WaitForWindow(window);
                // The user clicks the window's "Correspondents" tab: the plug-in's page, in place of the dictionary's documents form.
                var page = (IObjectContainerInplaceForm)_Client.OnUi(() => PluginClient.ShowPage(window, "PreviewInplaseContainerForm"));
                Assert.Equal(CorrespondentsForm, page.GetType().FullName);
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => page.ObjectContainerView.ObjectContainer != null
                    && page.ObjectContainerView.ObjectContainer.Count == 2));
                string[] listed = _Client.OnUi(() =>
                {
                    var rows = page.ObjectContainerView.ObjectContainer;
                    Assert.Equal(rows.Count, page.ObjectContainerView.DataGridView.Rows.Count);
                    rows.Position = 0;
                    return rows.QueryObjects(rows.Count, true).Select(row => row[ObjectsSchema.PropertyTags.DisplayName].StringValue).OrderBy(n => n).ToArray();
                });
                Assert.Equal(new[] { "Acme Ltd", "Globex" }, listed);
                // The page offers its own command, writing an e-mail to the selected correspondents.
                _Client.OnUi(() => Assert.NotNull(page.ActionManager.FindFUISAction(WriteEmail)));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }
    }
}
