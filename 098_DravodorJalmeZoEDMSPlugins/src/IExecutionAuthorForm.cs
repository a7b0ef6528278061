using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.EDMS.Plugins
{
    /// <summary>
    /// Interface for Execution and Author forms in RouteSelectorForm
    /// </summary>
    public interface IExecutionAuthorForm : IRoutePointControl
    {
        /// <summary>
        /// Type of task(assignment) from RouteSelectorForm
        /// </summary>
        OID? TaskType { get; set; }
    }
}
