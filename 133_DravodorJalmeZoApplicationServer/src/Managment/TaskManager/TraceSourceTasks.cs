/*
 * Single trace source named "ServerTasks" for task-manager logging, reached through Instance. The
 * protected constructor forms child names such as "ServerTasks.name".
 */
namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    sealed class TraceSourceTasks : MainTraceSource
    {
        private const string _Prefix = "ServerTasks";
        private TraceSourceTasks() : base(_Prefix) { }
        protected TraceSourceTasks(string name) : base(_Prefix + "." + name) { }

        public static readonly TraceSourceTasks Instance = new TraceSourceTasks();
    }
}
