using System;

namespace Dravodor.JalmeZo.ApplicationServer.Monitoring
{
    /// <summary>
    /// Contains a monitored process info members and methods
    /// </summary>
    public interface IProcessMonitor
    {
        /// <summary>
        /// Process info
        /// </summary>
        string ProcessInfo
        {
            get;
        }

        /// <summary>
        /// List of all threads of the monitored process
        /// </summary>
        string[] ThreadIds
        {
            // Ids are strings to pass unchanged to GetThreadInfos and StopThreads. Threads start
            // and end, so an id read here may be gone by the time it is used.
            get;
        }

        /// <summary>
        /// Gets information for the specified thread ids
        /// </summary>
        /// <param name="ids">Thread ids</param>
        /// <returns>Array of information for the threads corresponding to the thread ids</returns>
        string[] GetThreadInfos(params string[] ids);

        /// <summary>
        /// Stops (attempts to kill) the specified threads
        /// </summary>
        /// <param name="ids">Thread ids</param>
        void StopThreads(params string[] ids);
    }
}
