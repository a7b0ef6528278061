namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department
{
    /// <summary>
    /// Identity of the department "Acting actors" inplace form (implementing <see cref="IActingActors"/>
    /// in the original program). The form itself stands in no part of the recovered sources and is
    /// not registered; only its name is kept, so that plug-ins which look the form up by name
    /// (FindInplaceForm&lt;IActingActors&gt;(ActingActors.UniqueName, ...)) compile and get no form back.
    /// </summary>
    public static class ActingActors
    {
        /// <summary>
        /// Unique name of the form.
        /// </summary>
        public const string UniqueName = "JalmeZo.Business logic.Department.ActingActors";
    }
}
