namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Licensing switches for workflows.
    /// </summary>
    internal interface IWorkflowsLicensing
    {
        /// <summary>
        /// Разрешена ли замена шорт-кодов - на руководителя автора и участника согласования - на руководителя исполнителя.
        /// </summary>
        bool ExecutorAsWorkflowAuthorShortCodeAllowed { get; }
    }
}
