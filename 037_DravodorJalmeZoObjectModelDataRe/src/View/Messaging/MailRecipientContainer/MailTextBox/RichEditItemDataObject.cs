/*
 * Carries a set of RichEditItem objects with a separator as clipboard or drag data under a custom
 * format, and renders them as plain text or RTF. GetText writes each item as a leading space, its
 * display name, the separator and a space. In RTF mode it also adds a header, escapes each
 * character as a Unicode control word and wraps underlined items in underline on and off codes.
 */
using System.Text;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    [System.Serializable()]
    public class RichEditItemDataObject
    {
        private static DataFormats.Format _Format = null;
        public string Separator { get; private set; }
        //Cannot use DataFormats.Register here because of DesignerStuff
        public static DataFormats.Format Format
        {
            get
            {
                // The format is looked up by the class name on first use and then reused;
                // GetFormat registers the name when it does not exist yet.
                return _Format ?? (_Format = DataFormats.GetFormat(typeof(RichEditItemDataObject).Name));
            }
        }

        public RichEditItemDataObject(string separator, params RichEditItem[] items)
        {
            if (items == null)
                throw new System.ArgumentNullException("items");
            Items = items;
            Separator = separator;
        }
        public RichEditItem[] Items { get; private set; }

        public string GetText(bool isRtf)
        {
            StringBuilder builder = new StringBuilder();
            if (isRtf)
            {
                // The header declares the system default ANSI code page and a font size of 17
                // half-points.
                builder.Append(@"{\rtf" + string.Format(@"\ansicpg{0}", System.Text.Encoding.Default.CodePage) + @"\fs17  ");
            }
            foreach (RichEditItem item in Items)
            {
                if (item.IsUnderlined && isRtf)
                {
                    builder.Append(@"\ul");
                }
                var displayName = item.DisplayName;
                if (isRtf)
                {
                    var chars = displayName.ToCharArray();
                    displayName = string.Empty;
                    for (int i = 0; i < chars.Length; i++)
                    {
                        displayName += string.Format(@"\u{0}?", (int)chars[i]);
                    }
                }
                builder.Append(" " + displayName);
                if (item.IsUnderlined && isRtf)
                {
                    builder.Append(@"\ulnone");
                }
                // The separator follows every item, including the last; two items A and B with ";"
                // give " A; B; " as plain text.
                builder.Append(Separator + " ");
            }
            if (isRtf)
            {
                builder.Append("}");
            }
            return builder.ToString();
        }
    }
}
