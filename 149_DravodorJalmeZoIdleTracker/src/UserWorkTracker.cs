/*
 * Reports a user's document work and activity to a remote work-statistics module of a session. The
 * nested static WorkTracker keeps two-way maps between document windows and documents. It turns
 * the native tracker's window-activated messages into Activate or Deactivate reports for the
 * tracker that owns the window. Those reports are queued in the static WorkHelper, whose one-shot
 * timer runs the latest queued delegate after 1.2 seconds and again after each lease time the
 * module returns. Every remote call goes through _Proc, which serializes calls on a per-instance
 * lock and retries when the remote object no longer exists.
 */
namespace Dravodor.JalmeZo.IdleTracker {
    using System;
    using System.Collections.Generic;
    
    using NativeMethods = Dravodor.JalmeZo.IdleTracker.PInvoke.IdleTracker;
    
    /// <summary>
    /// Work tracker of user.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Work tracker of user.
    /// </para>
    /// </remarks>
    public class UserWorkTracker : 
        Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.WorkStatistics.IWorkStatisticsCollector {

        /// <summary>
        /// Monitored session.
        /// </summary>
        private Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession _Session;
        
        private bool _IsWorkStatisticsInitialized = false;

        private Dravodor.JalmeZo.BusinessLogic.WorkStatistics.IWorkStatistics _WorkStatistics;

        /// <summary>
        /// Static, so one current document is shared by every instance and session; the unspecified
        /// OID means none is current. SendActivateDocument compares against it to report only
        /// changes.
        /// </summary>
        private static DS.OID _CurrentActiveDocumentOID =
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        
        /// <summary>
        /// Set by each activation message and cleared once queued work sends Activate, so a timer
        /// run with no activation since the last run sends Deactivate. Written on the message
        /// thread, read on a timer thread.
        /// </summary>
        private volatile bool _IsUserActive = false;

        public UserWorkTracker(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session) {
            _Session = session;
        }

        /// <summary>
        /// Taken by the WorkStatistics getter and by _Proc. A lambda run inside _Proc that reads
        /// WorkStatistics takes it again on the same thread, which Monitor locks allow.
        /// </summary>
        private object _LockRoot = new Object();

        /// <summary>
        /// Looks the remote module up until a lookup succeeds. A failed lookup is swallowed and
        /// tried again on the next read; _Proc also resets the flag.
        /// </summary>
        private Dravodor.JalmeZo.BusinessLogic.WorkStatistics.IWorkStatistics WorkStatistics {
            get {
                lock (_LockRoot) {
                    if (_IsWorkStatisticsInitialized == false) {
                        _IsWorkStatisticsInitialized = true;
                        try {
                            _WorkStatistics =
                                (Dravodor.JalmeZo.BusinessLogic.WorkStatistics.IWorkStatistics)
                                _Session.ExternalModuleManager.GetExternalModuleInterface(
                                    "Business logic",
                                    typeof(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.IWorkStatistics).FullName);
                        } catch (Exception) {
                            _IsWorkStatisticsInitialized = false;
                        }
                    }
                }
                // Read outside the lock. After a failed lookup this is the reference stored
                // earlier, or null if no lookup has succeeded yet.
                return _WorkStatistics;
            }
        }

        /// <summary>
        /// attempt counts CORBA OBJECT_NOT_EXIST failures. The first three are retried, and the
        /// fourth (attempt 3, so attempt &gt; 2) is rethrown, giving at most four calls. Clearing
        /// the flag makes the lambda's next WorkStatistics read look the module up again. Other
        /// exceptions propagate at once.
        /// </summary>
        private void _Proc(System.Action action) {
            bool f;
            int attempt = 0;
            do {
                f = false;
                try {
                    lock (_LockRoot) {
                        action();
                    }
                } catch (omg.org.CORBA.OBJECT_NOT_EXIST) {
                    if (attempt > 2) {
                        throw;
                    }
                    attempt++;
                    f = true;
                    _IsWorkStatisticsInitialized = false;
                }
            } while (f);
        }

        /// <summary>
        /// Sent at once, not through WorkHelper. A null module skips the report, and every
        /// exception, including one rethrown by _Proc, is swallowed; SendEndWork behaves the same
        /// way.
        /// </summary>
        internal void SendBeginWork(WorkTracker.DocumentInfo documentInfo) {
            try {
                if (WorkStatistics != null) {
                    _Proc(
                        delegate () {
                                 WorkStatistics
                                     .BeginWork(documentInfo.ParentDocumentOID,
                                                documentInfo.DocumentOID,
                                                documentInfo.DocumentCategoryOID);
                             });
                }
            } catch (Exception) {
            }
        }

        internal void SendEndWork(WorkTracker.DocumentInfo documentInfo) {
            try {
                if (WorkStatistics != null) {
                    _Proc(delegate () {
                                 WorkStatistics.EndWork(documentInfo.DocumentOID);
                             });
                }
            } catch (Exception) {
            }
        }

        internal void SendActivateDocument(WorkTracker.DocumentInfo documentInfo) {
            
            if(documentInfo == null) throw new ArgumentNullException("documentInfo");

            // Set before the comparison, so re-activating the current document only keeps the user
            // active for the next timer run, without queuing new work.
            _IsUserActive = true;
            if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID
                .Equals(documentInfo.DocumentOID, _CurrentActiveDocumentOID)) {
                _CurrentActiveDocumentOID = documentInfo.DocumentOID;
                // Replaces any pending work and rearms the timer for 1.2 seconds, so of quick
                // switches only the last is reported. Example: switching from A to B within 1.2
                // seconds leaves only B's Activate to run.
                WorkHelper
                    .ReplaceWork(delegate() {
                                     if (WorkStatistics == null) {
                                         // Returning here, before ChangeLeaseTime, leaves the
                                         // one-shot timer unarmed until the next ReplaceWork.
                                         return;
                                     }
                                     // The delegate stays queued. Its first run sends Activate,
                                     // and later runs send Deactivate unless an activation message
                                     // set the flag again in between.
                                     if (_IsUserActive) {
                                         _Proc(delegate () {
                                              WorkStatistics.Activate(documentInfo.DocumentOID);
                                         });
                                         _IsUserActive = false;
                                     } else {
                                         _Proc(delegate () {
                                              WorkStatistics.Deactivate();
                                         });
                                     }
                                     
                                     // If this read throws, the exception leaves the delegate
                                     // before ChangeLeaseTime. The timer callback swallows it, and
                                     // the timer stays unarmed.
                                     TimeSpan leaseTime = TimeSpan.MinValue;
                                     _Proc(delegate () { 
                                           leaseTime = WorkStatistics.LeaseTime;
                                      });
                                     
                                     // Rearms the timer with the smallest lease time seen, so this
                                     // same delegate runs again after that time.
                                     WorkHelper.ChangeLeaseTime(leaseTime);
                                 });
            }
        }

        /// <summary>
        /// Resetting the static OID before queuing means any later call finds it unspecified and
        /// does nothing until a document is activated or begun again.
        /// </summary>
        internal void SendDeactivate() {
            if(!Dravodor.JalmeZo.ApplicationServer.Converters.OID
                .Equals(_CurrentActiveDocumentOID, 
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID)) {
                    _CurrentActiveDocumentOID =
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                // Like the activation work, this stays queued and sends Deactivate again after
                // each lease time until other work replaces it.
                WorkHelper
                    .ReplaceWork(delegate() {
                                     _Proc(delegate () {
                                              WorkStatistics.Deactivate();
                                          });
                                     TimeSpan leaseTime = TimeSpan.MinValue;
                                     _Proc(delegate () { 
                                           leaseTime = WorkStatistics.LeaseTime;
                                      });
                                     WorkHelper.ChangeLeaseTime(leaseTime);
                                 });
            }
        }

        public void BeginWork(DS.OID parentDocumentOID, 
                              DS.OID documentOID, 
                              DS.OID documentCategoryOID,
                              IntPtr windowHandle) { 
            // Only a successful registration makes the document current, and no Activate is queued
            // for it.
            if(WorkTracker.BeginWork(parentDocumentOID,
                                     documentOID,
                                     documentCategoryOID,
                                     windowHandle,
                                     this)) {
                _CurrentActiveDocumentOID = documentOID;
            }
        }

        public void EndWork(DS.OID documentOID) {
            WorkTracker.EndWork(documentOID);
            // Cleared even when documentOID is not the current document.
            _CurrentActiveDocumentOID = Dravodor.JalmeZo.ApplicationServer
                                            .ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        }

        public IntPtr DesktopActiveWindow() {
            return NativeMethods.GetDesktopActiveWindow();
        }

        public static class WorkTracker {

            private static MainTrackerWindow _MainTrackerWindow;
            /// <summary>
            /// Keys compare by DocumentOID only, so a key built from just an OID finds the full
            /// entry.
            /// </summary>
            private static Dictionary<DocumentInfo, IntPtr> _DocumentOnWindowInfo;
            private static Dictionary<IntPtr, DocumentInfo> _WindowOnDocumentInfo;
            private static Dictionary<UserWorkTracker, object> _UserWorkTrackers;
         
            /// <summary>
            /// Runs on first use of WorkTracker. The hidden window is created here, so its messages
            /// are dispatched on the thread that runs this constructor.
            /// </summary>
            static WorkTracker() {
                _UserWorkTrackers = new Dictionary<UserWorkTracker, object>();
                _DocumentOnWindowInfo = new Dictionary<DocumentInfo, IntPtr>();
                _WindowOnDocumentInfo = new Dictionary<IntPtr, DocumentInfo>();
                _MainTrackerWindow = new MainTrackerWindow();
                _MainTrackerWindow.CreateControl();
                
                // Any exception, such as a missing DLL, is swallowed so that the type still
                // initializes. An exception escaping a static constructor would leave WorkTracker
                // unusable.
                try {
                    NativeMethods.IdleTrackerInit(_MainTrackerWindow.Handle);
                }
                catch (Exception) {
                }
            }

            /// <summary>
            /// Reports to the module before touching the maps. It returns false if the native
            /// registration throws, but by then the maps already hold the new entry.
            /// </summary>
            public static bool BeginWork(DS.OID parentDocumentOID, 
                                         DS.OID documentOID, 
                                         DS.OID documentCategoryOID,
                                         IntPtr windowHandle,
                                         UserWorkTracker userWorkTracker) { 
                DocumentInfo documentInfo = 
                    new DocumentInfo(parentDocumentOID, documentOID, documentCategoryOID, userWorkTracker);
                try {
                    userWorkTracker.SendBeginWork(documentInfo);
                }
                catch {
                    return false; 
                }
                DocumentInfo previousInfo;
                // Each window shows one document. Example: window H showed A; BeginWork(B, H)
                // removes A's entry and maps H to B and B to H.
                if (_WindowOnDocumentInfo.TryGetValue(windowHandle, out previousInfo)) {
                    _DocumentOnWindowInfo.Remove(previousInfo);
                }
                _WindowOnDocumentInfo[windowHandle] = documentInfo; 
                _DocumentOnWindowInfo[documentInfo] = windowHandle;
                _UserWorkTrackers[userWorkTracker] = null;
                try {
                    NativeMethods.AppendTrackerWindow(windowHandle);
                } catch (Exception) {
                    return false;
                }
                return true;
            }
                
            /// <summary>
            /// An unknown OID returns at once, with no report and no native call.
            /// </summary>
            public static void EndWork (DS.OID documentOID) {
                DocumentInfo documentInfo = new DocumentInfo(documentOID);
                IntPtr windowHandle;
                if (_DocumentOnWindowInfo.TryGetValue(documentInfo, out windowHandle) == false) return;
                _DocumentOnWindowInfo.Remove(documentInfo);
                // Reassigns documentInfo to the stored entry, because the OID-only key carries no
                // UserWorkTracker to send EndWork through.
                if (_WindowOnDocumentInfo.TryGetValue(windowHandle, out documentInfo)) {
                    documentInfo.UserWorkTracker.SendEndWork(documentInfo);
                    _WindowOnDocumentInfo.Remove(windowHandle);
                    // The tracker is forgotten only once no registered window belongs to it.
                    if (!_HasDocuments(documentInfo.UserWorkTracker)) {
                        _UserWorkTrackers.Remove(documentInfo.UserWorkTracker);
                    }
                }
                try {
                    NativeMethods.RemoveTrackerWindow(windowHandle);
                }
                catch (Exception) {
                }
            }

            private static bool _HasDocuments(UserWorkTracker userWorkTracker) {
                foreach (DocumentInfo info in _WindowOnDocumentInfo.Values) {
                    if (info.UserWorkTracker == userWorkTracker) return true;
                }
                return false;
            }

            internal static void ActivateWindow(IntPtr windowHandle) {
                DocumentInfo documentInfo;
                if(_WindowOnDocumentInfo.TryGetValue(windowHandle, out documentInfo)) {
                    documentInfo.UserWorkTracker.SendActivateDocument(documentInfo);
                } else {
                    // Any window not registered here, including those of other applications, makes
                    // every tracker deactivate. The owner of the current document goes first, through
                    // its own session.
                    IntPtr activeWindow;
                    DocumentInfo activeInfo;
                    // The field is static, so the first SendDeactivate that finds a current
                    // document resets it. Every later call here, including the loop's, then
                    // returns without queuing. If the current document has no window, the first
                    // tracker in the loop reports instead.
                    if (_DocumentOnWindowInfo.TryGetValue(new DocumentInfo(_CurrentActiveDocumentOID), out activeWindow)
                        && _WindowOnDocumentInfo.TryGetValue(activeWindow, out activeInfo)) {
                        activeInfo.UserWorkTracker.SendDeactivate();
                    }
                    foreach(KeyValuePair<UserWorkTracker, Object> p in _UserWorkTrackers) {
                        p.Key.SendDeactivate();
                    }
                }
            }

            /// <summary>
            /// Equality and hashing use DocumentOID only, so the other fields play no part in map
            /// lookups.
            /// </summary>
            public class DocumentInfo {
                public UserWorkTracker UserWorkTracker;
                public DS.OID ParentDocumentOID;
                public DS.OID DocumentOID;
                public DS.OID DocumentCategoryOID;

                /// <summary>
                /// Builds a lookup key only: the other OIDs are unspecified and UserWorkTracker
                /// stays null.
                /// </summary>
                public DocumentInfo(DS.OID documentOID) {
                    this.DocumentOID = documentOID;
                    this.DocumentCategoryOID =
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects
                            .UnspecifiedObjectOID;
                    this.ParentDocumentOID =
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects
                            .UnspecifiedObjectOID;
                }

                public DocumentInfo(DS.OID parentDocumentOID, 
                                    DS.OID documentOID, 
                                    DS.OID documentCategoryOID,
                                    UserWorkTracker userWorkTracker) {
                    this.UserWorkTracker = userWorkTracker;
                    this.ParentDocumentOID = parentDocumentOID;
                    this.DocumentOID = documentOID;
                    this.DocumentCategoryOID = documentCategoryOID;
                }

                public override bool Equals(object obj) {
                    DocumentInfo documentInfo = obj as DocumentInfo;
                    if(documentInfo == null) return false;
                    if(Dravodor.JalmeZo.ApplicationServer.Converters.OID
                        .Equals(DocumentOID, documentInfo.DocumentOID)) return true;
                    return false;
                }

                public override int GetHashCode() {
                    return DocumentOID.GetHashCode();
                }

                private static EqualityComparerDocumentInfo _EqualityComparerDocumentInfo;
                
                /// <summary>
                /// Delegates to the overrides above, giving the same OID-only equality that the
                /// maps' default comparer already uses.
                /// </summary>
                private class EqualityComparerDocumentInfo : IEqualityComparer<DocumentInfo> {
                    public bool Equals(DocumentInfo x, DocumentInfo y) {
                        return x.Equals(y);
                    }

                    public int GetHashCode(DocumentInfo obj) {
                        return obj.GetHashCode();
                    }
                }

                public static IEqualityComparer<DocumentInfo> EqualityComparer {
                    get {
                        if(_EqualityComparerDocumentInfo == null)
                            _EqualityComparerDocumentInfo =
                                new EqualityComparerDocumentInfo();
                        return _EqualityComparerDocumentInfo;
                    }
                }
            }
        }
        
        /// <summary>
        /// Holds at most one pending delegate for the whole process. Each ReplaceWork overwrites
        /// it, whichever tracker queued it.
        /// </summary>
        private static class WorkHelper {
            
            public delegate void WorkMethodCall();
            
            private static WorkMethodCall _WorkMethodCall;
            private static System.Threading.Timer _Timer;
            private static TimeSpan _MaxLeaseTime;
            /// <summary>
            /// 12,000,000 ticks of 100 ns is 1.2 seconds, the delay that ReplaceWork uses for new
            /// work.
            /// </summary>
            private static TimeSpan _MethodCallPeriod = new TimeSpan(12000000);
            /// <summary>
            /// Must be declared after _MethodCallPeriod, because static initializers run in textual
            /// order; its value is 1200 ms.
            /// </summary>
            private static long _CallPeriod =(long) _MethodCallPeriod.TotalMilliseconds;
            
            /// <summary>
            /// Due time CallPeriod and period -1 make the timer fire once. It fires again only when
            /// CallPeriod is set, and the delegate is never cleared, so it reruns on each rearm.
            /// </summary>
            static WorkHelper() {
                _Timer = new System.Threading.Timer(_TimerCallback,
                                                    null,
                                                    CallPeriod,
                                                    -1);
            }

            /// <summary>
            /// The delegate is read under the lock but invoked outside it, so ReplaceWork is not
            /// blocked while remote calls run.
            /// </summary>
            private static void _TimerCallback(object state) {
                WorkMethodCall workMethodCall;
                lock(typeof(WorkHelper)) {
                    workMethodCall = _WorkMethodCall;
                }
                try {
                    if (workMethodCall != null) workMethodCall();
                }
                catch(Exception) {
                }
            }

            public static long CallPeriod {
                get { 
                    lock(typeof(WorkHelper)) {
                        return _CallPeriod;
                    }
                }
                // Rearms the one-shot timer from now, so any earlier due time is dropped.
                set {
                    lock(typeof(WorkHelper)) {
                        _CallPeriod = value;
                        _Timer.Change(CallPeriod,-1);
                    }
                }
            }
            
            /// <summary>
            /// Delay and delegate change under one lock. A callback firing in between waits, then
            /// sees the new delegate.
            /// </summary>
            public static void ReplaceWork(WorkMethodCall workMethodCall, TimeSpan leaseTime) {
                lock(typeof(WorkHelper)) {
                    CallPeriod = (long)leaseTime.TotalMilliseconds;
                    _WorkMethodCall = workMethodCall;
                }
            }

            public static void ReplaceWork(WorkMethodCall workMethodCall) {
                ReplaceWork(workMethodCall, _MethodCallPeriod);
            }
            
            /// <summary>
            /// Keeps the smallest lease time reported so far, where zero means none yet. Example:
            /// 30 s, then 10 s, then 60 s leaves 10 s, so the next run is due in 10000 ms.
            /// </summary>
            internal static void ChangeLeaseTime(TimeSpan timeSpan) {
                lock(typeof(WorkHelper)) {
                    if(_MaxLeaseTime > timeSpan || _MaxLeaseTime.Ticks == 0)
                        _MaxLeaseTime = timeSpan;
                    CallPeriod = (long)_MaxLeaseTime.TotalMilliseconds ;
                }
            }
        }        
    }
}
