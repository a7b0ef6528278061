using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Address;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class CategoryAddressProfileFormsTests
    {
        static CategoryAddressProfileFormsTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(FormsSupport).Assembly
                .GetType("Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormInfoManager", true).TypeHandle);
        }

        private static string[] UniqueNames(FormContext context, string category, params string[] attributes)
        {
            return PluginManagment.GetFormInfo(context, new[] { category }, attributes.Length == 0 ? null : new[] { attributes })
                .Select(info => info.UniqueName).ToArray();
        }

        [Fact]
        public void BrowserFindsTheCategoryAttributeAddressAndAccessForms()
        {
            Assert.Contains(CategoryForm.UniqueName, UniqueNames(FormContext.Inplace, "JalmeZo.System.Category"));
            Assert.Contains("{FA92809F-FE9C-4125-B977-AAEA2C8D24CA}", UniqueNames(FormContext.Inplace, "JalmeZo.System.Attribute"));
            Assert.Contains(AddressPropertiesControl.UniqueName, UniqueNames(FormContext.Inplace, "JalmeZo.System.Messaging.User address"));
            Assert.Contains(FolderAccessForm.UniqueName, UniqueNames(FormContext.InplaceContainer, "JalmeZo.Business logic.Publication", "Access"));
        }

        [Fact]
        public void ClearingAFormInTheProfileHidesItAndTickingItAgainShowsIt()
        {
            var view = (IPersistProfileForm)Activator.CreateInstance(typeof(FormsSupport).Assembly
                .GetType("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles.ProfileEditor2.FormsView", true));
            var profile = new Profile();
            view.Load(profile);
            ListViewItem item = ((Control)view).Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
                .First(i => ((IFormInfo)i.Tag).UniqueName == CategoryForm.UniqueName);
            Assert.True(item.Checked);

            item.Checked = false;
            Assert.True(view.Dirty);
            view.Save(profile);
            view.SaveCompleted();
            Assert.False(view.Dirty);
            Assert.Equal(Visibility.Invisible, profile.IsFormDisplayable(FormContext.Inplace, CategoryForm.UniqueName)[0]);

            item.Checked = true;
            view.Save(profile);
            Assert.Equal(Visibility.Ignore, profile.IsFormDisplayable(FormContext.Inplace, CategoryForm.UniqueName)[0]);
        }
    }
}
