/*
 * Wraps another IConnection and forwards every member to it, timing most data calls and handing
 * each timing to a FunctionLogger. A typical call first turns its arguments into text lines
 * through ArgumentLogger, then runs the inner call inside _Process. _Process measures elapsed
 * milliseconds with Environment.TickCount and passes the function name, the time and the lines to
 * the logger, whether the call returns or throws. Results are captured through a closure variable
 * and returned unchanged. Properties, the Disposed event, Dispose and the two binary stream
 * updates go straight to the wrapped connection without timing.
 */
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using System;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.ArgumentLoggers;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Logging;
using SysOID = global::DS.OID;
using OMD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System.IO.Compression;
using System.Collections.Generic;
using FDI = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub
{
    /// <summary>
    /// Each instance holds one wrapped connection and one logger for its lifetime. Neither field is
    /// reassigned after construction, so every timing from one wrapper goes to the same log folder.
    /// </summary>
    public class ConnectionWithPerformanceLogging : IConnection
    {
        /// <summary>
        /// The connection that does the real work. Every member ends in a call on it, and it is
        /// never null once the constructor returns.
        /// </summary>
        private IConnection _Connection;
        /// <summary>
        /// Receives one Log call per timed member. It is built in the constructor from the folder
        /// path and threshold given there.
        /// </summary>
        private FunctionLogger _FunctionLogger;

        /// <summary>
        /// minTimeToLogging is passed to FunctionLogger unchanged, and how it is applied is decided
        /// there.
        /// </summary>
        public ConnectionWithPerformanceLogging(IConnection connection, string logFolderPath, int minTimeToLogging)
        {
            // The null check runs first, so a null connection throws ArgumentNullException before
            // any directory is created or any logger is built.
            if (connection == null)
                throw new ArgumentNullException("connection");

            _Connection = connection;
            // Directory.CreateDirectory does nothing when the folder already exists and otherwise
            // creates every missing parent. A null, empty or invalid path throws here, so no
            // object is constructed. Creating the folder before the logger means it exists by the
            // time FunctionLogger is built.
            Directory.CreateDirectory(logFolderPath);

            _FunctionLogger = new FunctionLogger(logFolderPath, minTimeToLogging);
        }

        /// <summary>
        /// Forwarded untimed, like the other properties, so reading it adds no log entry.
        /// </summary>
        public IProvider Provider
        {
            get { return _Connection.Provider; }
        }

        public SysOID UserOID
        {
            get
            {
                return _Connection.UserOID;
            }
            // The setter writes straight through and the wrapper keeps no copy, so the value read
            // back is whatever the wrapped connection holds.
            set
            {
                _Connection.UserOID = value;
            }
        }

        /// <summary>
        /// Runs one inner call and logs its duration in the finally block. A call that throws is
        /// therefore still recorded, and its exception then propagates to the caller. Callers build
        /// their argument lines before this runs, so formatting them is outside the measured time.
        /// </summary>
        private void _Process(List<string> logLines, string functionName, Action action)
        {
            // TickCount is an int millisecond counter with the resolution of the system timer, so
            // very short calls may measure as zero.
            int start = Environment.TickCount;
            try
            {
                action();
            }
            finally
            {
                // Holds elapsed milliseconds, not an end time. In an unchecked context the
                // subtraction survives one wrap of the counter: a start of int.MaxValue - 5 and a
                // later tick of int.MinValue + 4 give 10.
                int end = Environment.TickCount - start;
                // Runs even when action threw. The name is the string each caller passes, and for
                // overloads it carries a numeric suffix.
                _FunctionLogger.Log(functionName, end, logLines);
            }
        }

        #region IConnection Members

        public bool InTransaction
        {
            get { return _Connection.InTransaction; }
        }

        /// <summary>
        /// Returns the wrapped connection's index object itself, so calls made on that object are
        /// neither timed nor logged by this wrapper.
        /// </summary>
        public FDI.IFullDataIndex FullDataIndex
        {
            get { return _Connection.FullDataIndex; }
        }

        /// <summary>
        /// Implemented explicitly, so it is reached only through an IConnection reference. Handlers
        /// are added to and removed from the wrapped connection's event, and the wrapper keeps no
        /// handler list of its own.
        /// </summary>
        event EventHandler IConnection.Disposed
        {
            add { _Connection.Disposed += value; }
            remove { _Connection.Disposed -= value; }
        }

        /// <summary>
        /// Logs the three argument arrays, including the three-level nested objectOIDsToAdd, before
        /// timing the forwarded call.
        /// </summary>
        public OMD.ObjectModificationResult2[] AddObjectReferences(SysOID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, SysOID[][][] objectOIDsToAdd)
        {
            // Null until the lambda assigns it. If the inner call throws, the exception leaves
            // before the return, so callers never receive this initial null in place of a result.
            OMD.ObjectModificationResult2[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(objectOIDsToAdd, "objectOIDsToAdd", logLines);

            // The lambda captures result and the arguments. The inner call runs synchronously
            // inside _Process, so result is set by the time _Process returns.
            _Process(logLines, "AddObjectReferences", () =>
            {
                result = _Connection.AddObjectReferences(objectOIDs, containerPropertyTags, objectOIDsToAdd);

            });

            return result;
        }

        /// <summary>
        /// The arguments are never written to logLines, so the entry for starting a transaction
        /// carries only the name and the time.
        /// </summary>
        public ITransaction BeginTransaction(bool bulkOperation, LockType transactionLockType)
        {
            ITransaction result = null;
            List<string> logLines = new List<string>();

            _Process(logLines, "BeginTransaction", () =>
            {
                result = _Connection.BeginTransaction(bulkOperation, transactionLockType);
            });

            return result;
        }

        /// <summary>
        /// As in BeginTransaction, the list stays empty, so only the name and elapsed time are
        /// logged. The old and new OID arrays are passed on without being recorded.
        /// </summary>
        public OMD.ObjectResult[] ChangeObjectOIDs(DS.OID[] oldObjectOIDs, DS.OID[] newObjectOIDs)
        {
            OMD.ObjectResult[] result = null;
            List<string> logLines = new List<string>();
            _Process(logLines, "ChangeObjectOIDs", () =>
            {
                result = _Connection.ChangeObjectOIDs(oldObjectOIDs, newObjectOIDs);
            });

            return result;
        }

        public void ClearStorage()
        {
            // Hands null instead of a list to _Process and from there to FunctionLogger.Log,
            // because there are no arguments to record.
            _Process(null, "ClearStorage", () =>
            {
                _Connection.ClearStorage();
            });
        }

        /// <summary>
        /// All three arrays, including the exclusion list, are recorded before the timed copy.
        /// </summary>
        public bool[] CopyObjectProperties(DS.OID[] sourceObjectsOIDs, DS.OID[] destinationObjectsOIDs, OMD.UserPropertyTag[] propertiesTagsToExclude)
        {
            bool[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(sourceObjectsOIDs, "sourceObjectsOIDs", logLines);
            ArgumentLogger.Log(destinationObjectsOIDs, "destinationObjectsOIDs", logLines);
            ArgumentLogger.Log(propertiesTagsToExclude, "propertiesTagsToExclude", logLines);

            _Process(logLines, "CopyObjectProperties", () =>
            {
                result = _Connection.CopyObjectProperties(sourceObjectsOIDs, destinationObjectsOIDs, propertiesTagsToExclude);
            });

            return result;
        }

        /// <summary>
        /// The int count goes through the same ArgumentLogger.Log name as the arrays, so the
        /// overload chosen depends on the argument's static type.
        /// </summary>
        public bool[] DeleteDeferredObjects(int count)
        {
            bool[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(count, "count", logLines);

            _Process(logLines, "DeleteDeferredObjects", () =>
            {
                result = _Connection.DeleteDeferredObjects(count);
            });

            return result;
        }

        /// <summary>
        /// Differs from DeleteObjectUserProperties only in the inner member it calls and its log
        /// name, so the two can be told apart in the log.
        /// </summary>
        public OMD.ObjectModificationResult[] DeleteObjectProperties(DS.OID[] objectOIDs, OMD.UserPropertyTag[][] userPropertyTags)
        {
            OMD.ObjectModificationResult[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(userPropertyTags, "userPropertyTags", logLines);

            _Process(logLines, "DeleteObjectProperties", () =>
            {
                result = _Connection.DeleteObjectProperties(objectOIDs, userPropertyTags);
            });

            return result;
        }

        public bool[] DeleteObjects(DS.OID[] objectOIDs)
        {
            bool[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);

            _Process(logLines, "DeleteObjects", () =>
            {
                result = _Connection.DeleteObjects(objectOIDs);
            });

            return result;
        }

        public OMD.ObjectModificationResult[] DeleteObjectUserProperties(DS.OID[] objectOIDs, OMD.UserPropertyTag[][] userPropertyTags)
        {
            OMD.ObjectModificationResult[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(userPropertyTags, "userPropertyTags", logLines);

            _Process(logLines, "DeleteObjectUserProperties", () =>
            {
                result = _Connection.DeleteObjectUserProperties(objectOIDs, userPropertyTags);
            });

            return result;
        }

        /// <summary>
        /// Not timed and not logged. Only the wrapped connection is disposed here.
        /// </summary>
        public void Dispose()
        {
            _Connection.Dispose();
        }

        /// <summary>
        /// Only the OIDs are logged. The returned byte arrays come back from the wrapped connection
        /// untouched and are not recorded.
        /// </summary>
        public byte[][] GetACLInfos(DS.OID[] objectOIDs)
        {
            byte[][] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);

            _Process(logLines, "GetACLInfos", () =>
            {
                result = _Connection.GetACLInfos(objectOIDs);
            });

            return result;
        }

        public long GetBinaryProperyLength(DS.OID objectOID, OMD.UserPropertyTag userPropertyTag)
        {
            // Starts at 0 so that it is definitely assigned before the return. An assignment
            // inside a lambda does not count toward that rule.
            long result = 0;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOID, "objectOID", logLines);
            ArgumentLogger.Log(userPropertyTag, "userPropertyTag", logLines);

            _Process(logLines, "GetBinaryProperyLength", () =>
            {
                result = _Connection.GetBinaryProperyLength(objectOID, userPropertyTag);
            });

            return result;
        }

        /// <summary>
        /// The GetChildObjects overloads log under the names GetChildObjects1, 2 and 3, which keeps
        /// entries for different signatures apart. This one calls through an IDataAccess cast. If
        /// the wrapped object did not implement that interface, InvalidCastException would be
        /// thrown inside the timed action and still logged.
        /// </summary>
        public DS.OID[] GetChildObjects(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, bool oneLevelOnly)
        {
            DS.OID[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(parentObjectOIDs, "parentObjectOIDs", logLines);
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(searchRestriction, "searchRestriction", logLines);
            ArgumentLogger.Log(oneLevelOnly, "oneLevelOnly", logLines);

            _Process(logLines, "GetChildObjects1", () =>
            {
                result = ((IDataAccess)_Connection).GetChildObjects(parentObjectOIDs, containerPropertyTags, searchRestriction, oneLevelOnly);
            });

            return result;
        }

        /// <summary>
        /// Passes the flag under its own spelling, inculdeTags, both to the logger and to the
        /// wrapped call.
        /// </summary>
        public Dictionary<SysOID, Dictionary<DS.TPropertyTag, List<SysOID>>> GetChildObjects(SysOID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            Dictionary<SysOID, Dictionary<DS.TPropertyTag, List<SysOID>>> result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(parentObjectOIDs, "parentObjectOIDs", logLines);
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(inculdeTags, "inculdeTags", logLines);

            _Process(logLines, "GetChildObjects2", () =>
            {
                result = ((IDataAccess)_Connection).GetChildObjects(parentObjectOIDs, containerPropertyTags, inculdeTags);
            });

            return result;
        }

        /// <summary>
        /// Third overload. Besides the restriction it also records the sort order set.
        /// </summary>
        public SysOID[] GetChildObjects(SysOID[] parentObjectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort)
        {
            SysOID[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(parentObjectOIDs, "parentObjectOIDs", logLines);
            ArgumentLogger.Log(containerTags, "containerTags", logLines);
            ArgumentLogger.Log(searchRestriction, "searchRestriction", logLines);
            ArgumentLogger.Log(sort, "sort", logLines);

            _Process(logLines, "GetChildObjects3", () =>
            {
                result = ((IDataAccess)_Connection).GetChildObjects(parentObjectOIDs, containerTags, searchRestriction, sort);
            });

            return result;
        }

        /// <summary>
        /// GetChildObjectsCount1 takes a flat tag array, while GetChildObjectsCount2 below takes a
        /// jagged one. Both log the same three argument names.
        /// </summary>
        public int[] GetChildObjectsCount(SysOID[][] parentObjectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction)
        {
            int[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(parentObjectOIDs, "parentObjectOIDs", logLines);
            ArgumentLogger.Log(containerTags, "containerTags", logLines);
            ArgumentLogger.Log(searchRestriction, "searchRestriction", logLines);

            _Process(logLines, "GetChildObjectsCount1", () =>
            {
                result = ((IDataAccess)_Connection).GetChildObjectsCount(parentObjectOIDs, containerTags, searchRestriction);
            });

            return result;
        }

        /// <summary>
        /// Differs from the previous overload only in the jagged containerTags type and the log
        /// name suffix 2.
        /// </summary>
        public int[] GetChildObjectsCount(SysOID[][] parentObjectOIDs, DS.TPropertyTag[][] containerTags, DS.TableRestriction searchRestriction)
        {
            int[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(parentObjectOIDs, "parentObjectOIDs", logLines);
            ArgumentLogger.Log(containerTags, "containerTags", logLines);
            ArgumentLogger.Log(searchRestriction, "searchRestriction", logLines);

            _Process(logLines, "GetChildObjectsCount2", () =>
            {
                result = ((IDataAccess)_Connection).GetChildObjectsCount(parentObjectOIDs, containerTags, searchRestriction);
            });

            return result;
        }

        /// <summary>
        /// Third count overload. It calls through IDataAccess like the other two.
        /// </summary>
        public int[] GetChildObjectsCount(SysOID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            int[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(inculdeTags, "inculdeTags", logLines);

            _Process(logLines, "GetChildObjectsCount3", () =>
            {
                result = ((IDataAccess)_Connection).GetChildObjectsCount(objectOIDs, containerPropertyTags, inculdeTags);
            });

            return result;
        }
        
         
        /// <summary>
        /// Called on _Connection directly, without the IDataAccess cast that the GetChildObjects
        /// overloads use.
        /// </summary>
        public Dictionary<SysOID, Dictionary<DS.TPropertyTag, Dictionary<SysOID, object>>> GetChildObjectsSet(SysOID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            Dictionary<SysOID, Dictionary<DS.TPropertyTag, Dictionary<SysOID, object>>> result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(parentObjectOIDs, "parentObjectOIDs", logLines);
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(inculdeTags, "inculdeTags", logLines);

            _Process(logLines, "GetChildObjectsSet", () =>
            {
                result = _Connection.GetChildObjectsSet(parentObjectOIDs, containerPropertyTags, inculdeTags);
            });
            return result;
        }        

        /// <summary>
        /// processedObjects is passed to the inner call but not logged. The same dictionary
        /// instance reaches the wrapped connection, so any entries it adds are visible to the
        /// caller afterwards.
        /// </summary>
        public Dictionary<SysOID, Dictionary<DS.TPropertyTag, List<SysOID>>> GetChildObjectsWithDeepLevel(SysOID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, bool includeTags, int deepLevelLimit, Dictionary<SysOID, object> processedObjects)
        {
            Dictionary<SysOID, Dictionary<DS.TPropertyTag, List<SysOID>>> result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(containerTags, "containerTags", logLines);
            ArgumentLogger.Log(searchRestriction, "searchRestriction", logLines);
            ArgumentLogger.Log(includeTags, "includeTags", logLines);
            ArgumentLogger.Log(deepLevelLimit, "deepLevelLimit", logLines);

            _Process(logLines, "GetChildObjectsWithDeepLevel", () =>
            {
                result = _Connection.GetChildObjectsWithDeepLevel(objectOIDs, containerTags, searchRestriction, includeTags, deepLevelLimit, processedObjects);
            });
            return result;
        }

        /// <summary>
        /// Only objectOID is logged. processedObjects goes to the inner call by reference, as in
        /// the deep-level methods.
        /// </summary>
        public Dictionary<SysOID, Dictionary<DS.TPropertyTag, List<SysOID>>> GetChildObjectsWithInheritedACL(SysOID objectOID, Dictionary<SysOID, object> processedObjects)
        {
            Dictionary<SysOID, Dictionary<DS.TPropertyTag, List<DS.OID>>> result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOID, "objectOID", logLines);

            _Process(logLines, "GetChildObjectsWithInheritedACL", () =>
            {
                result = _Connection.GetChildObjectsWithInheritedACL(objectOID, processedObjects);
            });

            return result;
        }

        /// <summary>
        /// The single OID goes through the same ArgumentLogger.Log name that the OID arrays use
        /// elsewhere.
        /// </summary>
        public int GetIdByOID(DS.OID objectOID)
        {
            int result = 0;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOID, "objectOID", logLines);

            _Process(logLines, "GetIdByOID", () =>
            {
                result = _Connection.GetIdByOID(objectOID);
            });

            return result;
        }

        /// <summary>
        /// Only the input OIDs are logged. The jagged tag array from the wrapped connection is
        /// returned as it is.
        /// </summary>
        public OMD.UserPropertyTag[][] GetObjectAllPropertyTags(DS.OID[] objectOIDs)
        {
            OMD.UserPropertyTag[][] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);

            _Process(logLines, "GetObjectAllPropertyTags", () =>
            {
                result = _Connection.GetObjectAllPropertyTags(objectOIDs);
            });

            return result;
        }

        public DS.TPropertyTag[][] GetObjectContainerPropertyTags(DS.OID[] objectOIDs)
        {
            DS.TPropertyTag[][] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);

            _Process(logLines, "GetObjectContainerPropertyTags", () =>
            {
                result = _Connection.GetObjectContainerPropertyTags(objectOIDs);
            });


            return result;
        }

        /// <summary>
        /// Logs both the child OIDs and the parent reference tags before timing.
        /// </summary>
        public DS.TPropertyTag[][] GetObjectContainers(DS.OID[] childrenOIDs, DS.TPropertyTag[] referencesToParents)
        {
            DS.TPropertyTag[][] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(childrenOIDs, "childrenOIDs", logLines);
            ArgumentLogger.Log(referencesToParents, "referencesToParents", logLines);

            _Process(logLines, "GetObjectContainers", () =>
            {
                result = _Connection.GetObjectContainers(childrenOIDs, referencesToParents);
            });

            return result;
        }

        /// <summary>
        /// Because of params, a call that lists no tags arrives with an empty array, which is
        /// logged and forwarded as it is. The log name suffix 1 separates this overload from the
        /// jagged one.
        /// </summary>
        public DS.ObjectProperty[][] GetObjectProperties(DS.OID[] objectOIDs, params OMD.UserPropertyTag[] userPropertyTags)
        {
            DS.ObjectProperty[][] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(userPropertyTags, "userPropertyTags", logLines);

            _Process(logLines, "GetObjectProperties1", () =>
            {
                result = ((IDataAccess)_Connection).GetObjectProperties(objectOIDs, userPropertyTags);
            });

            return result;
        }

        /// <summary>
        /// The jagged overload. The IDataAccess cast selects the inner member with the same
        /// signature.
        /// </summary>
        public DS.ObjectProperty[][] GetObjectProperties(DS.OID[] objectOIDs, OMD.UserPropertyTag[][] userPropertyTags)
        {
            DS.ObjectProperty[][] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(userPropertyTags, "userPropertyTags", logLines);

            _Process(logLines, "GetObjectProperties2", () =>
            {
                result = ((IDataAccess)_Connection).GetObjectProperties(objectOIDs, userPropertyTags);
            });


            return result;
        }

        /// <summary>
        /// Records the OIDs under the parameter's own name, OIDs.
        /// </summary>
        public bool[] GetObjectsExistance(DS.OID[] OIDs)
        {
            bool[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(OIDs, "OIDs", logLines);

            _Process(logLines, "GetObjectsExistance", () =>
            {
                result = _Connection.GetObjectsExistance(OIDs);
            });


            return result;
        }

        public OMD.UserPropertyTag[][] GetObjectSimplePropertyTags(DS.OID[] objectOIDs)
        {
            OMD.UserPropertyTag[][] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);

            _Process(logLines, "GetObjectSimplePropertyTags", () =>
            {
                result = _Connection.GetObjectSimplePropertyTags(objectOIDs);
            });

            return result;
        }

        /// <summary>
        /// No object list is taken here, so the entry holds only the container tags, the
        /// restriction and the sort.
        /// </summary>
        public DS.OID[] GetObjectsInContainers(DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort)
        {
            DS.OID[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(searchRestriction, "searchRestriction", logLines);
            ArgumentLogger.Log(sort, "sort", logLines);

            _Process(logLines, "GetObjectsInContainers", () =>
            {
                result = _Connection.GetObjectsInContainers(containerPropertyTags, searchRestriction, sort);
            });

            return result;
        }

        public int GetObjectsInContainersCount(DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction)
        {
            int result = 0;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(searchRestriction, "searchRestriction", logLines);

            _Process(logLines, "GetObjectsInContainersCount", () =>
            {
                result = _Connection.GetObjectsInContainersCount(containerPropertyTags, searchRestriction);
            });

            return result;
        }

        /// <summary>
        /// Because of params, callers can pass single OIDs. They arrive as one array, and that
        /// array is what gets logged.
        /// </summary>
        public long[] GetObjectSizes(params DS.OID[] objectOIDs)
        {
            long[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);

            _Process(logLines, "GetObjectSizes", () =>
            {
                result = ((IDataAccess)_Connection).GetObjectSizes(objectOIDs);
            });

            return result;
        }

        public DS.OID GetOIDById(int id)
        {
            // Starts as Converters.OID.Unspecified rather than a default OID. It only satisfies
            // definite assignment, and it is never returned when the inner call throws, because
            // the exception leaves first.
            DS.OID result = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(id, "id", logLines);

            _Process(logLines, "GetOIDById", () =>
            {
                result = _Connection.GetOIDById(id);
            });

            return result;
        }

        /// <summary>
        /// The GetParentObjects overloads mirror the GetChildObjects ones, with log suffixes 1 to 3
        /// and the same IDataAccess cast.
        /// </summary>
        public DS.OID[] GetParentObjects(DS.OID[] childOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, bool oneLevelOnly)
        {
            DS.OID[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(childOIDs, "childOIDs", logLines);
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(searchRestriction, "searchRestriction", logLines);
            ArgumentLogger.Log(oneLevelOnly, "oneLevelOnly", logLines);

            _Process(logLines, "GetParentObjects1", () =>
            {
                result = ((IDataAccess)_Connection).GetParentObjects(childOIDs, containerPropertyTags, searchRestriction, oneLevelOnly);
            });

            return result;
        }

        public Dictionary<SysOID, Dictionary<DS.TPropertyTag, List<SysOID>>> GetParentObjects(SysOID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            Dictionary<SysOID, Dictionary<DS.TPropertyTag, List<SysOID>>> result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(inculdeTags, "inculdeTags", logLines);

            _Process(logLines, "GetParentObjects2", () =>
            {
                result = ((IDataAccess)_Connection).GetParentObjects(objectOIDs, containerPropertyTags, inculdeTags);
            });

            return result;
        }

        public SysOID[] GetParentObjects(SysOID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort)
        {
            SysOID[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(containerTags, "containerTags", logLines);
            ArgumentLogger.Log(searchRestriction, "searchRestriction", logLines);
            ArgumentLogger.Log(sort, "sort", logLines);

            _Process(logLines, "GetParentObjects3", () =>
            {
                result = ((IDataAccess)_Connection).GetParentObjects(objectOIDs, containerTags, searchRestriction, sort);
            });

            return result;
        }

        /// <summary>
        /// Unlike the three GetChildObjectsCount overloads, this is a single method. It calls
        /// _Connection without a cast, and its log name has no suffix.
        /// </summary>
        public int[] GetParentObjectsCount(SysOID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            int[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(inculdeTags, "inculdeTags", logLines);

            _Process(logLines, "GetParentObjectsCount", () =>
            {
                result = _Connection.GetParentObjectsCount(objectOIDs, containerPropertyTags, inculdeTags);
            });

            return result;
        }

        public Dictionary<SysOID, Dictionary<DS.TPropertyTag, Dictionary<SysOID, object>>> GetParentObjectsSet(SysOID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            Dictionary<SysOID, Dictionary<DS.TPropertyTag, Dictionary<SysOID, object>>> result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(inculdeTags, "inculdeTags", logLines);

            _Process(logLines, "GetParentObjectsSet", () =>
            {
                result = _Connection.GetParentObjectsSet(objectOIDs, containerPropertyTags, inculdeTags);
            });

            return result;
        }        

        /// <summary>
        /// Mirrors GetChildObjectsWithDeepLevel: deepLevelLimit is logged, while processedObjects
        /// is only passed on.
        /// </summary>
        public Dictionary<SysOID, Dictionary<DS.TPropertyTag, List<SysOID>>> GetParentObjectsWithDeepLevel(SysOID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, bool includeTags, int deepLevelLimit, Dictionary<SysOID, object> processedObjects)
        {
            Dictionary<SysOID, Dictionary<DS.TPropertyTag, List<SysOID>>> result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(containerTags, "containerTags", logLines);
            ArgumentLogger.Log(searchRestriction, "searchRestriction", logLines);
            ArgumentLogger.Log(includeTags, "includeTags", logLines);
            ArgumentLogger.Log(deepLevelLimit, "deepLevelLimit", logLines);

            _Process(logLines, "GetParentObjectsWithDeepLevel", () =>
            {
                result = _Connection.GetParentObjectsWithDeepLevel(objectOIDs, containerTags, searchRestriction, includeTags, deepLevelLimit, processedObjects);
            });
            return result;
        }
         

        /// <summary>
        /// Only the OIDs and the timing are logged. The returned flags are not recorded.
        /// </summary>
        public bool[] MarkObjectsToDeferredDelete(DS.OID[] objectOIDs)
        {
            bool[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);

            _Process(logLines, "MarkObjectsToDeferredDelete", () =>
            {
                result = _Connection.MarkObjectsToDeferredDelete(objectOIDs);
            });

            return result;
        }

        /// <summary>
        /// The five arguments are logged in parameter order, so the entry lists the source parents
        /// and tags before the destination parents, the destination tags and the objects to move.
        /// </summary>
        public OMD.ObjectModificationResult[] MoveObjectReferences(DS.OID[] sourceParentObjects, DS.TPropertyTag[] sourceContainerTags, DS.OID[] destinationParentObjects, DS.TPropertyTag[] destinationContainerTags, DS.OID[][] objectsToMoveArray)
        {
            OMD.ObjectModificationResult[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(sourceParentObjects, "sourceParentObjects", logLines);
            ArgumentLogger.Log(sourceContainerTags, "sourceContainerTags", logLines);
            ArgumentLogger.Log(destinationParentObjects, "destinationParentObjects", logLines);
            ArgumentLogger.Log(destinationContainerTags, "destinationContainerTags", logLines);
            ArgumentLogger.Log(objectsToMoveArray, "objectsToMoveArray", logLines);

            _Process(logLines, "MoveObjectReferences", () =>
            {
                result = _Connection.MoveObjectReferences(sourceParentObjects, sourceContainerTags, destinationParentObjects, destinationContainerTags, objectsToMoveArray);
            });

            return result;
        }

        /// <summary>
        /// RemoveObjectReferences1 takes jagged tags and three-level OID arrays, and
        /// RemoveObjectReferences2 below takes flat tags and two-level arrays. Both go through
        /// IDataAccess.
        /// </summary>
        public OMD.ObjectModificationResult2[] RemoveObjectReferences(DS.OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, DS.OID[][][] objectOIDsToRemove)
        {
            OMD.ObjectModificationResult2[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(objectOIDsToRemove, "objectOIDsToRemove", logLines);

            _Process(logLines, "RemoveObjectReferences1", () =>
            {
                result = ((IDataAccess)_Connection).RemoveObjectReferences(objectOIDs, containerPropertyTags, objectOIDsToRemove);
            });

            return result;
        }

        public OMD.ObjectModificationResult2[] RemoveObjectReferences(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.OID[][] objectOIDsToRemove)
        {
            OMD.ObjectModificationResult2[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", logLines);
            ArgumentLogger.Log(objectOIDsToRemove, "objectOIDsToRemove", logLines);

            _Process(logLines, "RemoveObjectReferences2", () =>
            {
                result = ((IDataAccess)_Connection).RemoveObjectReferences(objectOIDs, containerPropertyTags, objectOIDsToRemove);
            });

            return result;
        }

        /// <summary>
        /// Logs the OIDs, the restriction and the sort, and returns the int array from the wrapped
        /// connection unchanged.
        /// </summary>
        public int[] RestrictObjects(DS.OID[] objectOIDs, DS.TableRestriction restriction, DS.SortOrderSet sort)
        {
            int[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(restriction, "restriction", logLines);
            ArgumentLogger.Log(sort, "sort", logLines);

            _Process(logLines, "RestrictObjects", () =>
            {
                result = _Connection.RestrictObjects(objectOIDs, restriction, sort);
            });

            return result;
        }

        /// <summary>
        /// Only objectOIDs is logged. The byte arrays reach the wrapped connection without being
        /// recorded.
        /// </summary>
        public void SetACLInfos(DS.OID[] objectOIDs, byte[][] bytes)
        {
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);

            _Process(logLines, "SetACLInfos", () =>
            {
                _Connection.SetACLInfos(objectOIDs, bytes);
            });

            return;
        }

        /// <summary>
        /// Forwarded untimed. ref passes the caller's variable itself, so if the wrapped connection
        /// assigns a stream, it replaces the caller's reference.
        /// </summary>
        public void UpdateBinaryStream(DS.OID objectOID, OMD.UserPropertyTag userPropertyTag, ref System.IO.Stream stream, OMD.StreamFetchKind fetchKind, OMD.BinaryStreamAccessMode binaryStreamAccessMode)
        {
            _Connection.UpdateBinaryStream(objectOID, userPropertyTag, ref stream, fetchKind, binaryStreamAccessMode);
        }

        /// <summary>
        /// Forwarded untimed. The sequence from the wrapped connection is handed back without
        /// wrapping, so any work done while enumerating it is not timed either.
        /// </summary>
        public IEnumerable<Stream> UpdateBinaryStreams(DS.OID[] objectOIDs, OMD.UserPropertyTag userPropertyTag, OMD.BinaryStreamAccessMode binaryStreamAccessMode)
        {
            return _Connection.UpdateBinaryStreams(objectOIDs, userPropertyTag, binaryStreamAccessMode);
        }

        /// <summary>
        /// Logs the OIDs, the jagged property arrays and the create flag, then times the write.
        /// </summary>
        public OMD.ObjectModificationResult[] WriteObjectProperties(DS.OID[] objectOIDs, OMD.UserProperty[][] userProperties, bool createObjectIfNotExist)
        {
            OMD.ObjectModificationResult[] result = null;
            List<string> logLines = new List<string>();
            ArgumentLogger.Log(objectOIDs, "objectOIDs", logLines);
            ArgumentLogger.Log(userProperties, "userProperties", logLines);
            ArgumentLogger.Log(createObjectIfNotExist, "createObjectIfNotExist", logLines);

            _Process(logLines, "WriteObjectProperties", () =>
            {
                result = _Connection.WriteObjectProperties(objectOIDs, userProperties, createObjectIfNotExist);
            });

            return result;
        }

        #endregion



    }
}
