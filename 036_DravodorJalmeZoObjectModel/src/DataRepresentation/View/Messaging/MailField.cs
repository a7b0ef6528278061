namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
    /// <summary>
    /// types of fields
    /// </summary>
    public enum MailField
    {
        /// <summary>
        /// Recipient fields of a mail; None means no field.
        /// </summary>
        To,
        Copy,
        BCopy,
        From,
        OnBenaf,
        None
    }
}
