/*
 * Logs and times address book synchronization requests for FAB files, then hands the real work to
 * the injected IAddressBookManager. Paths become FABFile objects or are passed on as they are.
 * Each method writes a start message to the TraceSource before the call, and the single-file
 * methods add a completion message with the elapsed milliseconds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

using Dravodor.FAB.NorleDex.AddressBook;
using Dravodor.FAB.Management;

namespace Dravodor.FAB.NorleDex.FileSystem
{
    internal class FABsFolderSynchronizer: IFABsFolderSynchronizer
    {
        private readonly IAddressBookManager _AddressBookManager;
        private readonly TraceSource _Trace;

        public FABsFolderSynchronizer(IAddressBookManager addressBookManager, TraceSource trace)
        {
            _AddressBookManager = addressBookManager ?? throw new ArgumentNullException("addressBookManager");
            _Trace = trace ?? throw new ArgumentNullException("trace");
        }
        /// <summary>
        /// Returns the manager's result unchanged. A null or empty array is passed on as null, not
        /// as an empty array; otherwise each path becomes one FABFile, in the same order.
        /// </summary>
        public bool SynchronizeAll(String[] fabsFilePaths)
        {
            _Trace.TraceInformation(Resource.FabsSynchronization);
            return _AddressBookManager.Synchronize(
                fabsFilePaths == null || fabsFilePaths.Length == 0 
                ? null 
                : fabsFilePaths.Select(path => new FABFile(path)).ToArray());
        }

        public void SynchronizeFAB(String filePath)
        {
            _Trace.TraceInformation(string.Format(Resource.FabSynchronization, Path.GetFileName(filePath)));
            var stopWatch = Stopwatch.StartNew();
            _AddressBookManager.SynchronizeFab(new FABFile(filePath));
            // Reached only if SynchronizeFab returns normally, so a thrown exception leaves just
            // the start message in the trace.
            _Trace.TraceInformation(string.Format(Resource.FabSynchronizationDone, Path.GetFileName(filePath), stopWatch.ElapsedMilliseconds));
        }

        public void RemoveFAB(String filePath)
        {
            _Trace.TraceInformation(string.Format(Resource.DeletingFab, Path.GetFileName(filePath)));
            var stopWatch = Stopwatch.StartNew();
            // Unlike SynchronizeFAB, the manager gets the raw path here, not a FABFile.
            _AddressBookManager.RemoveFab(filePath);
            _Trace.TraceInformation(string.Format(Resource.DeletingFabDone, Path.GetFileName(filePath), stopWatch.ElapsedMilliseconds));
        }
    }
}
