using System.ComponentModel;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// Runs a delegate on the thread that owns the target (a control or form): directly when the
    /// caller is already on it, otherwise marshalled through ISynchronizeInvoke.
    /// </summary>
    public static class SynchronizeInvoker
    {
        public delegate void VoidInvoker();

        public delegate T Invoker<T>();

        /// <summary>
        /// Runs the delegate on the target's thread and waits for it to finish.
        /// </summary>
        public static void Invoke(ISynchronizeInvoke target, VoidInvoker invoker)
        {
            if (target.InvokeRequired)
                target.Invoke(invoker, null);
            else
                invoker();
        }

        /// <summary>
        /// Runs the delegate on the target's thread and returns its result.
        /// </summary>
        public static T Invoke<T>(ISynchronizeInvoke target, Invoker<T> invoker)
        {
            if (target.InvokeRequired)
                return (T)target.Invoke(invoker, null);
            return invoker();
        }

        /// <summary>
        /// Same as Invoke: runs the delegate on the target's thread and waits for it.
        /// </summary>
        public static void Execute(ISynchronizeInvoke target, VoidInvoker invoker)
        {
            Invoke(target, invoker);
        }

        /// <summary>
        /// Queues the delegate to the target's thread and returns at once.
        /// </summary>
        public static void InvokeAsync(ISynchronizeInvoke target, VoidInvoker invoker)
        {
            target.BeginInvoke(invoker, null);
        }
    }
}
