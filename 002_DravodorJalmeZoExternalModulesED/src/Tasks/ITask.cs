
/*
 * Pairs a startable task with a factory that creates task instances.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks
{
    internal interface ITask
    {
        void Start();
    }

    internal interface ITaskFactory
    {
        ITask CreateTask();
    }
}
