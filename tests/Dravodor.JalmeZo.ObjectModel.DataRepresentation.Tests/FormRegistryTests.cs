using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Xunit;

// Every test class starts FormInfoManager's static constructor; under Mono two classes doing that at once fail, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class FormRegistryTests
    {
        static FormRegistryTests()
        {
            // The form registry is filled by FormInfoManager's static constructor, as when the
            // browser first asks a category for its forms.
            RuntimeHelpers.RunClassConstructor(typeof(FormsSupport).Assembly
                .GetType("Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormInfoManager", true).TypeHandle);
        }

        private static string[] UniqueNames(FormContext context, string category)
        {
            return PluginManagment.GetFormInfo(context, new[] { category }, null).Select(info => info.UniqueName).ToArray();
        }

        [Fact]
        public void BrowserFindsTheContainerFormForContainerAttributes()
        {
            Assert.Contains(ObjectContainerInplaceForm.UniqueName, UniqueNames(FormContext.InplaceContainer, "JalmeZo.System.Object"));
        }

        [Fact]
        public void PropertyFormsAreOfferedInplaceButNotAsContainers()
        {
            const string userProperties = "{9B23FE6D-5F08-4d4e-8EF3-51FCA4AB5E59}";
            Assert.Contains(userProperties, UniqueNames(FormContext.Inplace, "JalmeZo.System.User"));
            Assert.DoesNotContain(userProperties, UniqueNames(FormContext.InplaceContainer, "JalmeZo.System.User"));
        }

        [Fact]
        public void InplaceFormMustBeAnInplaceForm()
        {
            Assert.Throws<ArgumentException>(() => new CustomFormInfo(FormContext.Inplace, FormPriority.Normal,
                typeof(System.Windows.Forms.Button), null, "Test.Form", "Test", "Test", new[] { "JalmeZo.System.Object" }, null));
        }
    }
}
