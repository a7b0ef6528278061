using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DocumentSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.CalculatedFields.Plugin.Tests
{
    /// <summary>
    /// A client whose server has the business-logic module (134) running beside it and the calculated-fields module (106) registered
    /// under its name "CalculatedFields" and started in the server's embedded loader (it is a library module), licensed by its entry.
    /// </summary>
    public class CalculatedFieldsClient : BusinessLogicClient
    {
        static CalculatedFieldsClient()
        {
            Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "CalculatedFields=True");
        }

        const string Project = "Dravodor.JalmeZo.ExternalModules.CalculatedFields";

        public CalculatedFieldsClient()
        {
            Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager modules = Session.Session.ExternalModulesManager;
            // The module's package, which the build lays out in the server's EM folder (tools/ExternalModule.targets), as the console's
            // Connect new module reads it.
            string url = PackageUrl(Project);
            ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == ExternalModule.Name);
            if (information == null)
                modules.RegisterExternalModule(new ExternalModuleInformation
                {
                    ObjectID = OIDs.Unspecified, UniqueName = ExternalModule.Name, DisplayName = ExternalModule.Name, URL = url,
                    UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
                });
            else
            {
                if (information.Status == ExternalModuleInformation.StatusEnum.Started)
                    modules.StopExternalModule(information.ObjectID);
                information.URL = url;
                modules.ChangeExternalModule(information);
            }
            try { modules.StartExternalModule(modules.GetExternalModules().First(m => m.UniqueName == ExternalModule.Name).ObjectID); }
            catch (Exception e) { throw new InvalidOperationException("The module did not start: " + e.Message + "; the server's output: " + Server.Output, e); }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }

    // The calculated fields' card form (120), loaded by the client from its Plugins folder: on the card of a document whose type has a
    // calculated field, changing a field the formula reads shows the value the calculated-fields module works out by its formula.
    public class CalculatedFieldJobTests : IClassFixture<CalculatedFieldsClient>
    {
        readonly CalculatedFieldsClient _Client;

        public CalculatedFieldJobTests(CalculatedFieldsClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.CalculatedFields.Plugin");
        }

        IObjectDataManager Data
        {
            get { return _Client.Session.Session.ObjectDataManager; }
        }

        static AttributeDescription Field(string name, short type, AttributeFormat format, DS.OID attributeCategory)
        {
            return new AttributeDescription(name, name, "", true, new DS.TPropertyTag { Id = 0, Type = type }, (int)format,
                OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, attributeCategory);
        }

        [Fact]
        public void ChangingAFieldOnTheCardShowsTheCalculatedValue()
        {
            // A document type as the administrator designs it: price, quantity and a calculated total "Price" * "Quantity".
            var categories = Data.CategoriesManager;
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            DS.OID type = categories.CreateCategory(new CategoryDescription
            {
                Name = "Invoice " + suffix, DisplayName = "Invoice " + suffix, Description = "", CategoryOID = OIDs.Unspecified,
                DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
                ParentCategoryOIDs = new[] { DocumentSchema.Category.OID },
                Attributes = new[]
                {
                    Field("Price", DS.ptDouble.ConstVal, AttributeFormat.Double, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID),
                    Field("Quantity", DS.ptLong.ConstVal, AttributeFormat.Int32, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID),
                    Field("Total", DS.ptDouble.ConstVal, AttributeFormat.Double, CalculatedField.Category.OID),
                }
            }, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
            AttributeDescription[] fields = categories.GetCategoryDescription(type, CategoryDescription.Fields.All, AttributeDescription.Fields.All, false).Attributes;
            AttributeDescription price = fields.Single(f => f.Name == "Price"), quantity = fields.Single(f => f.Name == "Quantity"),
                total = fields.Single(f => f.Name == "Total");
            Data.SetProperties(total.AttributeOID, new[] { ObjectPropertyBuilder.Create("\"Price\" * \"Quantity\"", CalculatedField.Attributes.Formula.Tag) });
            Data.AddChildren(total.AttributeOID, CalculatedField.Attributes.DependsOn.Tag, new[] { price.AttributeOID, quantity.AttributeOID });

            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Invoice " + suffix, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(12.0, price.Tag),
                ObjectPropertyBuilder.Create(4, quantity.Tag));

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, document, null, true));
            _Client.WaitForWindow(window);
            try
            {
                // The user clicks the window's card tab.
                IDocumentCardInplaceForm card = _Client.OnUi(() =>
                {
                    var view = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                        .First(v => v.InplaceForm is IDocumentCardInplaceForm);
                    Control page = view.InplaceForm.Control;
                    while (!(page is TabPage)) page = page.Parent;
                    ((TabControl)page.Parent).SelectedTab = (TabPage)page;
                    return (IDocumentCardInplaceForm)view.InplaceForm;
                });
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => card.DocumentCardView != null && card.DocumentCardView.Fields[quantity.Tag] != null),
                    () => _Client.OnUi(() => card.DocumentCardView == null ? "no card view" : "the card shows " + string.Join(", ",
                        card.DocumentCardView.Fields.Select(f => f.DisplayName))));
                // The user types a new quantity (the card is the administrator's to edit: it opens locked for him).
                _Client.OnUi(() => card.DocumentCardView.Fields[quantity.Tag].Value = 5);
                object shown = null;
                PluginClient.WaitUntil(30, () => (shown = _Client.OnUi(() => card.DocumentCardView.Fields[total.Tag].Value)) != null && Convert.ToDouble(shown) == 60,
                    () => "the card shows " + shown);
                Assert.True(_Client.OnUi(() => card.DocumentCardView.Fields[total.Tag].ReadOnly));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }
    }
}
