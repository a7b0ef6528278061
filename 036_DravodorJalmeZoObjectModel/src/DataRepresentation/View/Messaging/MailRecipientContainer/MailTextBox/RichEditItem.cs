namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    /// <summary>
    /// One recipient in a recipients text box: the address it stands for (Tag) and whether it is
    /// shown underlined as a resolved address. It is shown under the text of its address.
    /// </summary>
    public class RichEditItem
    {
        public object Tag { get; set; }

        public bool IsUnderlined { get; set; }

        public string DisplayName
        {
            get { return Tag == null ? string.Empty : Tag.ToString(); }
        }
    }
}
