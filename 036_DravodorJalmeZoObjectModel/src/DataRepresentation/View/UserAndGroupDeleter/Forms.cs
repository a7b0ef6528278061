/*
 * A fixed unique-name string that identifies the user and group deleter form, reached through
 * nested static classes.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserAndGroupDeleter {
    public static class Forms {
        public static class UserAndGroupDeleterForm {
            public static readonly string UniqueName = "{B040DDE9-A34D-45b6-84F1-1E4CB77E4584}";
        }
    }
}
