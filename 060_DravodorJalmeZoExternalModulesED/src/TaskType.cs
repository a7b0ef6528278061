namespace Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils
{
    /// <summary>
    /// Route types
    /// </summary>
    public enum RouteTypes
    {
        /// <summary>
        /// Arbitrary route (to do something)
        /// </summary>
        Route = 0,
        /// <summary>
        /// Route for documents of any type
        /// </summary>
        RouteForDocuments = 1,
        /// <summary>
        /// Approval route
        /// </summary>
        ApprovalRoute = 3,
        /// <summary>
        /// Execution route
        /// </summary>
        ExecutionRoute = 2,
        /// <summary>
        /// Registration route
        /// </summary>
        RegistrationRoute = 5,
        /// <summary>
        /// Signature route
        /// </summary>
        SignatureRoute = 4
    }

    /// <summary>
    /// Types of tasks
    /// </summary>
    public enum TaskTypes
    {
        /// <summary>
        /// Unspecified is the result for unknown categories and cannot be used to create a point.
        /// </summary>
        Unspecified = 0,
        ExecutionAutoClose = 1,
        ExecutionManualClose = 2,
        Examination = 3,
        Approval = 4,
        Signature = 5,
        Registration = 6,
        Resolution = 7,
    }
}
