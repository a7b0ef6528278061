using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldSettings;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    /// <summary>
    /// The editors of a document type's fields: the number limits and the card field order.
    /// </summary>
    public class DocumentTypeFieldEditorsTests
    {
        private static TextBox _Box(Control control, string name)
        {
            return (TextBox)control.Controls.Find(name, true)[0];
        }

        [Fact]
        public void AMinimumWithoutAMaximumCanBeSaved()
        {
            using (var control = new IntegerSettingsContol())
            {
                _Box(control, "_MinTextBox").Text = "5";

                Assert.True(control.CanSave);
            }
        }

        [Fact]
        public void ALimitInExponentNotationCanBeSaved()
        {
            using (var control = new IntegerSettingsContol())
            {
                // A large stored limit is shown in this form, e.g. 1E+20.
                _Box(control, "_MaxTextBox").Text = (1e20).ToString(System.Globalization.CultureInfo.InvariantCulture);

                Assert.True(control.CanSave);
            }
        }

        [Fact]
        public void AnUnlistedFormatIsKeptWhileDecimalPlacesAreChosen()
        {
            using (var control = new IntegerSettingsContol())
            {
                ((ComboBox)control.Controls.Find("_NumberOfDecimalPlacesComboBox", true)[0]).SelectedIndex = 2;

                control.Format = (int)Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.Currency;

                Assert.Equal(1009, control.Format);
            }
        }

        [Fact]
        public void FieldsSharingADisplayNameAreAllListedInNameOrder()
        {
            var firstDate = new AttributeDescriptionHolderSimple("Date", new DS.TPropertyTag());
            var secondDate = new AttributeDescriptionHolderSimple("Date", new DS.TPropertyTag());
            var author = new AttributeDescriptionHolderSimple("Author", new DS.TPropertyTag());

            IAttributeDescriptionHolder[] sorted = FieldSettingsHelper.SortAttribyteByDisplayName(new IAttributeDescriptionHolder[] { firstDate, author, secondDate });

            Assert.Equal(new IAttributeDescriptionHolder[] { author, firstDate, secondDate }, sorted);
        }

        [Fact]
        public void MovingTheFirstFieldUpKeepsTheList()
        {
            using (var control = new ListViewFieldSettingsControl())
            {
                var list = (ListView)control.Controls.Find("_ListView_DocumentFields", true)[0];
                list.Items.Add("Author");
                list.Items.Add("Date");
                // The list keeps a selection only once its window exists, as on screen.
                Assert.NotEqual(System.IntPtr.Zero, list.Handle);
                list.Items[0].Selected = true;

                control.SelectedItemUp();

                Assert.Equal(new[] { "Author", "Date" }, new[] { list.Items[0].Text, list.Items[1].Text });
            }
        }

        [Fact]
        public void MovingTheLastFieldDownKeepsTheList()
        {
            using (var control = new ListViewFieldSettingsControl())
            {
                var list = (ListView)control.Controls.Find("_ListView_DocumentFields", true)[0];
                list.Items.Add("Author");
                list.Items.Add("Date");
                // The list keeps a selection only once its window exists, as on screen.
                Assert.NotEqual(System.IntPtr.Zero, list.Handle);
                list.Items[1].Selected = true;

                control.SelectedItemDown();

                Assert.Equal(new[] { "Author", "Date" }, new[] { list.Items[0].Text, list.Items[1].Text });
            }
        }
    }
}
