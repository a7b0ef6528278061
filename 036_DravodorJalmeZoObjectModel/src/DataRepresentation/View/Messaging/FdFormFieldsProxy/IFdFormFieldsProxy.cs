namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.FdFormFieldsProxy
{
    /// <summary>
    /// The sender and reply-to fields of a mail form, as the form offers them.
    /// </summary>
    public interface IFdFormFieldsProxy
    {
    }
}
