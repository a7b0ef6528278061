/*
 * Launches a helper executable, passing the connection string as its command-line arguments, and
 * later kills it, but only if this instance started it. StartTaskReceptionInformer does nothing
 * unless the string is non-empty, the executable file exists and no process with its name is
 * already running. The launched process is set to below-normal priority, and the flag recorded
 * there is what lets CloseTaskReceptionInformer act. Exceptions in both public methods are
 * swallowed.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Dravodor.JalmeZo.Client
{
    internal class TaskReceptionInformerManager
    {
        private string _ConnectionString;
        /// <summary>
        /// Set only after this instance launches the process, so Close leaves alone a copy that was
        /// already running.
        /// </summary>
        private bool _TaskReceptionInformerStarted;
        private readonly string TaskReceptionInformerFileName = "Task Reception Informer.exe";
        private readonly string TaskReceptionInformerName = "Task Reception Informer";

        public TaskReceptionInformerManager(string connectionString)
        {
            _ConnectionString = connectionString;
        }

        public void StartTaskReceptionInformer()
        {
            try
            {
                if (string.IsNullOrEmpty(_ConnectionString))
                    return;

                if (!_TaskReceptionInformerIsExist())
                    return;

                var process = _GetTaskReceptionInformerProcess();
                // A copy already running under that name counts as started, so no second one is
                // launched and the flag stays false.
                if (process != null)
                    return;

                _StartTaskReceptionInformerProcess();
            }
            catch
            { }
        }

        private void _StartTaskReceptionInformerProcess()
        {
            // The whole connection string becomes the argument text unchanged.
            var startInfo = new ProcessStartInfo()
            {
                Arguments = _ConnectionString,
                FileName = TaskReceptionInformerFileName,
                UseShellExecute = false
            };

            var process = Process.Start(startInfo);
            process.PriorityClass = ProcessPriorityClass.BelowNormal;
            _TaskReceptionInformerStarted = true;
        }

        public void CloseTaskReceptionInformer()
        {
            if (!_TaskReceptionInformerStarted)
                return;

            try
            {
                var process = _GetTaskReceptionInformerProcess();
                if (process != null)
                {
                    // Kills the first process matched by name, which need not be the one launched
                    // here.
                    process.Kill();
                }
                // Cleared even when no matching process was found.
                _TaskReceptionInformerStarted = false;
            }
            catch
            { }
        }

        private Process _GetTaskReceptionInformerProcess()
        {
            var processes = Process.GetProcesses();
            foreach (var process in processes)
            {
                // ProcessName has no ".exe" extension, hence a separate name field; the match
                // ignores case.
                if (String.Compare(process.ProcessName, TaskReceptionInformerName, true) == 0)
                {
                    return process;
                }
            }

            return null;
        }

        private bool _TaskReceptionInformerIsExist()
        {
            // A relative name, so it is looked for in the current directory and in the application directory.
            return File.Exists(TaskReceptionInformerFileName)
                || File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TaskReceptionInformerFileName));
        }

    }
}
