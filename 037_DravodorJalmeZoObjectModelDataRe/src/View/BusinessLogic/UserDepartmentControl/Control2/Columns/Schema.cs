/*
 * Attribute names used as column unique names; ColumnNames passes them to a category's string
 * indexer, so each must match an attribute name there exactly, spaces included.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Columns
{
    class Schema
    {
        public const string DISPLAY_NAME = "Display name";
        public const string POSITION     = "Position";
        public const string DEPARTMENT   = "Department";
        public const string DESCRIPTION  = "Description";

        public const string EMAIL1_ADDRESS = "Email1EmailAddress";
        public const string EMAIL2_ADDRESS = "Email2EmailAddress";
        public const string EMAIL3_ADDRESS = "Email3EmailAddress";
    }
}
