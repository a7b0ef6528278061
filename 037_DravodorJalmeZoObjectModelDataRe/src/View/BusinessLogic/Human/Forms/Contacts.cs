namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Human.Forms
{
    /// <summary>
    /// Name of the contacts properties form of a person in the form registry (plug-ins look the form up by it).
    /// </summary>
    public static class Contacts
    {
        public static readonly string UniqueName = typeof(ContactsPropertyControl).FullName;
    }
}
