namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// List of the numbers reserved in a numerator (attribute "Reserved numbers").
    /// The container attribute comes from the form's registration.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class ReservedNumbersInplaceForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Identity and display texts under which the host registers this form.
        /// </summary>
        public static string UniqName = typeof(ReservedNumbersInplaceForm).FullName;
        public static string FormName = Resources.ReservedNumbersFormName;
        public static string Description = Resources.ReservedNumbersFormDescription;

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }
    }
}
