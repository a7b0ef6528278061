using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views;
using Xunit;
using ContentAlignment = System.Windows.Forms.VisualStyles.ContentAlignment;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class OptionFieldControlTests
    {
        [Fact]
        public void AColumnWithoutColourIsSavedWithoutColour()
        {
            var settings = new ColumnSettings { DisplayName = "Subject", Width = 120, Alignment = ContentAlignment.Left };
            using (var control = new OptionFieldControl())
            {
                control.FieldSettings = settings;
                control.SaveSettingsField();
            }
            Assert.Null(settings.BackColor);
        }

        class ColumnSettings : IFieldSettings
        {
            public IAttributeDescriptionHolder Attribute { get { return null; } }
            public Image DisplayImage { get; set; }
            public DisplayFlags DisplayFlags { get; set; }
            public string DisplayName { get; set; }
            public int DisplayIndex { get; set; }
            public SortOrder SortOrder { get; set; }
            public int SortIndex { get; set; }
            public int Width { get; set; }
            public int MinimumWidth { get; set; }
            public DataGridViewCellStyle Style { get { return null; } }
            public bool Visible { get; set; }
            public bool Resizable { get; set; }
            public Color? BackColor { get; set; }
            public ContentAlignment Alignment { get; set; }
            public string ValueFormat { get; set; }
        }
    }
}
