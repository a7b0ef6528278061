/*
 * Pairs a display text with an integer value, both fixed after construction, and shows the text as
 * the item's string form.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.MoveDocumentsToSubfolders
{
    class FormatTypeItem
    {
        public FormatTypeItem(string displayName, int value)
        {
            DisplayName = displayName;
            Value = value;
        }

        public string DisplayName { get; private set; }
        public int Value { get; private set; }

        /// <summary>
        /// Returns only DisplayName, so anything that formats the item as a string shows the name
        /// and not Value.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
