/*
 * Exposes diagnostics for the current process and its managed threads. ProcessInfo reflects over
 * the current Process object and lists, as 'Name: value' lines, each property that reads without
 * error and has a non-empty value. The thread members turn string ids into integers and pass them
 * to ThreadMonitor.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Monitoring
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using Dravodor.JalmeZo.ApplicationServer.Implementation;
    using Dravodor.JalmeZo.ThreadManagement;

    internal class ProcessMonitor : Pingable, IProcessMonitor
    {
        public string ProcessInfo
        {
            get
            {
                Process process = Process.GetCurrentProcess();

                StringBuilder builder = new StringBuilder();

                // GetMembers returns public members only, and non-property members are ignored.
                foreach (MemberInfo mInfo in process.GetType().GetMembers())
                {
                    if (mInfo.MemberType == MemberTypes.Property)
                    {
                        try
                        {
                            // Properties that throw when read are skipped by the empty catch.
                            object value = process.GetType().InvokeMember(
                                mInfo.Name, BindingFlags.GetProperty, null, process, null);

                            if (value == null)
                                continue;

                            string sValue = value.ToString();

                            if (String.IsNullOrEmpty(sValue))
                                continue;

                            builder.AppendLine(mInfo.Name + ": " + sValue);
                        }
                        catch { }
                    }
                }

                // The Process handle is released once all values are read.
                process.Dispose();

                return builder.ToString();
            }
        }

        #region -------------------- IProcessMonitor --------------------

        public string[] ThreadIds
        {
            get { return ThreadMonitor.ThreadIDs.Select((x) => x.ToString()).ToArray(); }
        }

        public string[] GetThreadInfos(params string[] ids)
        {
            if (ids == null || ids.Length == 0)
                return new string[] { };

            string[] returnArray = new string[ids.Length];

            for (int i = 0; i < ids.Length; i++)
            {
                // Converted outside the try, so a non-numeric id throws from the whole call, and a
                // null id becomes 0.
                int id = Convert.ToInt32(ids[i]);

                try
                {
                    returnArray[i] = ThreadMonitor.GetThreadInfo(id);
                }
                catch (Exception eX)
                {
                    // A failure for one id puts its message in that slot, and the remaining ids
                    // are still processed.
                    returnArray[i] = eX.Message;
                }
            }

            return returnArray;
        }

        public void StopThreads(params string[] ids)
        {
            // An empty array is rejected the same way as null.
            if (ids == null || ids.Length == 0)
                throw new ArgumentNullException("ids");

            // Every id is parsed before any thread is stopped, so one bad id stops none of them.
            int[] ids2 = ids.Select((a) => { return Int32.Parse(a); } ).ToArray();

            ThreadMonitor.StopThreads(ids2);
        }

        #endregion -------------------- IProcessMonitor --------------------

    } // class ProcessMonitor
}
