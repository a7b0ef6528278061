using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin.Tests
{
    public class ContactsJobTests : IClassFixture<PluginClient>
    {
        static readonly DS.OID DictionaryCategoryOID = OID.FromString("000000049D76C6DA83B046F5B621DE5BF554F697");
        static readonly DS.OID CorrespondentCategoryOID = OID.FromString("00000004932EC7D43BFC4047B950D7237834FA7C");
        static readonly DS.TPropertyTag Correspondents = PropertyTag.FromUInt32(0x360F1F00);
        static readonly DS.TPropertyTag TaxpayerNumber = PropertyTag.FromUInt32(0x50BE001E);

        readonly PluginClient _Client;

        public ContactsJobTests(PluginClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.EDMS.Contacts.Plugin");
            _Client.DeployCategories(typeof(ContactsJobTests).Assembly, "ContactsCategories.xml");
        }

        [Fact]
        public void Explore()
        {
            var data = _Client.Session.Session.ObjectDataManager;
            DS.OID dictionary = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(DictionaryCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Correspondents " + Guid.NewGuid().ToString("N"), ObjectsSchema.PropertyTags.DisplayName));
            data.CreateObject(dictionary, Correspondents,
                ObjectPropertyBuilder.Create(CorrespondentCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Made on the server", ObjectsSchema.PropertyTags.DisplayName));
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, dictionary, null, true));
            try
            {
                _Client.WaitForWindow(window);
                System.Threading.Thread.Sleep(3000);
                File.WriteAllText("/tmp/objs-dump.txt", _Client.OnUi(() => PluginClient.Dump(window.Form) + "\n" + string.Join(", ", PluginClient.CommandsOf(window).ActionManager.FUISActions.Select(a => a.Name))));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }
    }
}
