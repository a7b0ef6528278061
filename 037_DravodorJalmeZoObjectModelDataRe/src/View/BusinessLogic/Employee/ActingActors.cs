namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee
{
    /// <summary>
    /// Identity of the "Acting actors" inplace form of a user (the persons who act on behalf of
    /// the user, attribute "Acting actors" of the category "User with acting actors").
    /// The form itself stands in no part of the recovered sources and is not registered; only its
    /// name is kept, so that code which looks the form up by name (the user properties form)
    /// compiles and simply finds no such form.
    /// </summary>
    internal static class ActingActors
    {
        /// <summary>
        /// Unique name of the form.
        /// </summary>
        public const string UniqName = "JalmeZo.Business logic.Employee.ActingActors";
    }
}
