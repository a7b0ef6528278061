/*
 * Wraps an object data manager so that each member forwards to the wrapped instance and also
 * reports the call to a statistics collector under a text label. Most methods first build a fresh
 * list of argument descriptions with ArgumentLogger. They then either hand the forwarded call to
 * DoStat as a delegate, capturing its result in a local, or call DoStat first and make the
 * forwarded call afterwards. The access control, virtual containers, categories and views
 * sub-managers are wrapped once in their own stub types that share the same collector, and those
 * wrappers are cached in fields. The other sub-managers are returned unwrapped. Apart from those
 * caches, the only state is the wrapped manager and the collector, both set by the constructor.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Logging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Logging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
 
namespace Dravodor.JalmeZo.Client.Performance
{
	/// <summary>
	/// Implements the manager interface purely by delegation: no method changes arguments or
	/// results, so swapping this stub for the wrapped manager keeps behaviour and only drops the
	/// statistics. A new interface member has to be added here in the same style, or the class no
	/// longer compiles.
	/// </summary>
	public class ObjectDataManagerStub : Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager
	{
		/// <summary>
		/// Uses the label-only DoStat overload, which runs before the lookup and outside it. A
		/// lookup that throws has therefore already been counted, and no duration or argument list
		/// is passed along.
		/// </summary>
		public int GetIdByOID(OID objectOID)
		{
			_Stats.DoStat("GetIdByOID");
			return  _Manager.GetIdByOID(objectOID);
		}
		
		/// <summary>
		/// This is the reverse of GetIdByOID and follows the same pattern: DoStat is called first,
		/// then the wrapped manager's result is returned unchanged.
		/// </summary>
		public OID GetOIDById(int id)
		{
			_Stats.DoStat("GetOIDById");
			return  _Manager.GetOIDById(id);
		}

		/// <summary>
		/// Records the access and returns the wrapped manager's Features object itself, so later
		/// use of that object is not counted here.
		/// </summary>
		public  Dravodor.JalmeZo.ApplicationServer.Features Features
		{
			get
			{
				_Stats.DoStat("Features");
				return this._Manager.Features;
			}
		}

		/// <summary>
		/// The first get wraps the access control manager in a stub that reports to the same
		/// collector, so calls made through it are also counted. Later gets return that same cached
		/// stub, and DoStat still runs on every get, cached or not.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.IManager AccessControlManager
		{
			get 
			{
				_Stats.DoStat("ObjectDataManager.AccessControlManager");
				// A null cache means no wrapper has been built yet. This is true after
				// construction, because the field has no initializer.
				if ( _ObjectDataManagerAccessControlManager == null )
				{
					// Reads _Manager.AccessControlManager only once, at creation time. If the
					// wrapped manager later returns a different object from that property, this
					// cached stub keeps wrapping the first one.
					_ObjectDataManagerAccessControlManager = new ObjectDataManagerAccessControlManagerStub( _Manager.AccessControlManager, _Stats );
				}

				return _ObjectDataManagerAccessControlManager;
			}
		}
		/// <summary>
		/// Holds the lazily built access control wrapper. It is null until the first
		/// AccessControlManager get and is never reset afterwards.
		/// </summary>
		ObjectDataManagerAccessControlManagerStub _ObjectDataManagerAccessControlManager;

		/// <summary>
		/// Unlike the access control, categories, virtual containers and views managers, the
		/// logging manager is handed back unwrapped. Calls made on it therefore reach no statistics
		/// through this class.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Logging.IManager LoggingManager
		{
			get
			{
				_Stats.DoStat("ObjectDataManager.LoggingManager");
				return this._Manager.LoggingManager;
			}
		}

		/// <summary>
		/// Uses the same lazy-wrap pattern as AccessControlManager. One
		/// VirtualContainersManagerStub is built around the wrapped manager's virtual containers
		/// manager and shares _Stats.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.IManager VirtualContainersManager
		{
			get
			{
				_Stats.DoStat("ObjectDataManager.VirtualContainersManager");
				
				// Only the first get builds the wrapper. Every later get returns the cached
				// instance, so callers that compare the returned references see the same object.
				if ( _VirtualContainersManager == null )
				{
					// The wrapper captures the inner virtual containers manager as it is at this
					// moment.
					_VirtualContainersManager = new VirtualContainersManagerStub( _Manager.VirtualContainersManager, _Stats );
				}
				
				return this._VirtualContainersManager;
			}
		}
		/// <summary>
		/// This is the cache for the virtual containers wrapper. It stays null until the first get.
		/// </summary>
		VirtualContainersManagerStub _VirtualContainersManager;
		
		/// <summary>
		/// Wraps the categories manager lazily in an ObjectDataManagerCategoriesManagerStub, so
		/// category calls made through the returned object are counted with the same collector.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager CategoriesManager
		{
			get
			{
				_Stats.DoStat("ObjectDataManager.CategoriesManager");
				
				// Builds the wrapper only when none exists yet, which keeps one wrapper per
				// ObjectDataManagerStub instance.
				if ( _ObjectDataManagerCategoriesManager == null )
				{
					_ObjectDataManagerCategoriesManager = new ObjectDataManagerCategoriesManagerStub( _Manager.CategoriesManager, _Stats );
				}
				
				return this._ObjectDataManagerCategoriesManager;
			}
		}
		/// <summary>
		/// Holds the categories wrapper built on first access. It is null before that.
		/// </summary>
		ObjectDataManagerCategoriesManagerStub _ObjectDataManagerCategoriesManager;
		
		/// <summary>
		/// Returns the wrapped deployer directly. Only the property read is recorded, not any
		/// deployment work done with the result.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IDeployer Deployer
		{
			get
			{
				_Stats.DoStat("ObjectDataManager.Deployer");
				return this._Manager.Deployer;
			}
		}
		
		/// <summary>
		/// Passes the XML deployer through like Deployer: the access is counted and the object is
		/// returned unwrapped.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IXmlObjectDeployer XmlObjectDeployer
		{
			get
			{
				_Stats.DoStat("ObjectDataManager.XmlObjectDeployer");
				return this._Manager.XmlObjectDeployer;
			}
		}		

		#region IObjectDataManager Members
		/// <summary>
		/// Performance statistics can be found under ObjectDataManager.LockObject
		/// </summary>
		public void LockObject(OID objectOID)
		{
			// A new list is made on every call, so argument descriptions never carry over from one
			// call to the next.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			// Adds the OID's description to the list under the name given. DoStat receives that
			// list with the label.
			ArgumentLogger.Log( objectOID, "objectOID" , __arguments );

			// The lock call runs inside the delegate that DoStat receives, so the statistics can
			// include the lock call itself. Whether a failing lock is still recorded depends on
			// how DoStat handles an exception from the delegate.
			_Stats.DoStat( "ObjectDataManager.LockObject", __arguments, delegate()
			{
						_Manager.LockObject(objectOID);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.LockObject2
		/// </summary>
		public void LockObject2(OID objectOID, TimeSpan lockTime)
		{
			// No argument list is built here, so neither the object OID nor lockTime reaches the
			// statistics. Both are only captured by the delegate and forwarded.
			_Stats.DoStat( "ObjectDataManager.LockObject2", delegate()
			{
						_Manager.LockObject2(objectOID, lockTime);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.TryLockObject2
		/// </summary>
		public bool TryLockObject2(OID objectOID, out OID userOID, TimeSpan lockTime)
		{
			// This default is what the caller gets back if the delegate never assigns __retVal.
			bool __retVal= false;
			// A local stands in for the out parameter because C# does not let an anonymous method
			// use a ref or out parameter of the enclosing method. It starts as OID.Unspecified, so
			// the caller receives that value if the delegate never runs.
			OID lockUserID= Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			// The delegate assigns both the return value and the locking user through captured
			// locals, which DoStat cannot see.
			_Stats.DoStat( "ObjectDataManager.TryLockObject2", delegate()
			{
						__retVal = _Manager.TryLockObject2(objectOID, out lockUserID, lockTime);
			} );

			// Copies the captured value into the out parameter only after DoStat returns. This
			// satisfies the rule that every out parameter is assigned before a normal return.
			userOID = lockUserID;
			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.TryLockObject
		/// </summary>
		public bool TryLockObject(OID objectOID, out OID userOID)
		{
			// The same capture pattern as TryLockObject2, without a lock time. The false and
			// Unspecified defaults are returned if the delegate is not run.
			bool __retVal= false;
			OID lockUserID= Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			// Only the label is given to DoStat. The object OID is not logged for this call.
			_Stats.DoStat( "ObjectDataManager.TryLockObject", delegate()
			{
						__retVal = _Manager.TryLockObject(objectOID, out lockUserID);
			} );

			// Hands back the OID that the wrapped manager reported through its own out parameter.
			userOID = lockUserID;
			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.TryGetLockObjectInfo
		/// </summary>
		public bool TryGetLockObjectInfo(OID objectOID, out OID userOID)
		{
			// Queries lock ownership using the same local-then-copy steps. The result is false
			// with OID.Unspecified unless the delegate assigns them.
			bool __retVal= false;
			OID lockUserID= Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			_Stats.DoStat( "ObjectDataManager.TryGetLockObjectInfo", delegate()
			{
						// The wrapped manager's out value lands in the captured local, which is
						// copied out after DoStat returns.
						__retVal = _Manager.TryGetLockObjectInfo(objectOID, out lockUserID);
			} );

			userOID = lockUserID;
			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetLockObjectsInfo
		/// </summary>
		public void GetLockObjectsInfo(out OID[] objectOIDs, out OID[] userOIDs)
		{
			// Both arrays start as null. If the delegate is not run, both out parameters come back
			// null rather than empty.
			OID[] __resObjectOIDs= null;
			OID[] __resUserOIDs= null;

			_Stats.DoStat( "ObjectDataManager.GetLockObjectsInfo", delegate()
			{
						// The captured locals receive the two arrays that the wrapped manager
						// returns. No pairing or length check between them is done here.
						_Manager.GetLockObjectsInfo(out __resObjectOIDs, out __resUserOIDs);
			} );

			// The out parameters are assigned only from the locals, never from inside the
			// delegate, because the C# compiler rejects out parameters in anonymous methods.
			objectOIDs = __resObjectOIDs;
			userOIDs = __resUserOIDs;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.UnlockObject
		/// </summary>
		public void UnlockObject(OID objectOID)
		{
			// Forwards the unlock inside the timed delegate without building any argument list.
			_Stats.DoStat( "ObjectDataManager.UnlockObject", delegate()
			{
						_Manager.UnlockObject(objectOID);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.UnlockObjects
		/// </summary>
		public void UnlockObjects(params OID[] objectOIDs)
		{
			// The params array is passed on as a single array argument, not expanded again. A call
			// with no OIDs arrives as an empty array and is forwarded as such.
			_Stats.DoStat( "ObjectDataManager.UnlockObjects", delegate()
			{
						_Manager.UnlockObjects(objectOIDs);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.UnlockObjectsByTimeout
		/// </summary>
		public void UnlockObjectsByTimeout()
		{
			// Takes no arguments and returns nothing, so only the label is recorded around the
			// forwarded call.
			_Stats.DoStat( "ObjectDataManager.UnlockObjectsByTimeout", delegate()
			{
						_Manager.UnlockObjectsByTimeout();
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.BeginIgnoreObjectLocks
		/// </summary>
		public IDisposable BeginIgnoreObjectLocks()
		{
			// Starts as null, and null is returned if the delegate does not run.
			IDisposable __retVal= null;

			_Stats.DoStat( "ObjectDataManager.BeginIgnoreObjectLocks", delegate()
			{
						// The IDisposable comes straight from the wrapped manager and is not
						// wrapped. Disposing it is not seen or counted by this stub, and disposing
						// it remains the caller's job.
						__retVal = _Manager.BeginIgnoreObjectLocks();
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetSimplePropertiesTags
		/// </summary>
		public DS.TPropertyTag[][] GetSimplePropertiesTags(params OID[] objectOIDs)
		{
			// Builds the argument list even though the list-only DoStat overload is used below, so
			// the OIDs are reported without running the call inside DoStat.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );

			// DoStat returns before the tags are fetched, so the fetch time is not passed through
			// DoStat.
			_Stats.DoStat( "ObjectDataManager.GetSimplePropertiesTags", __arguments );
			// Returns the wrapped manager's jagged array unchanged, with one inner array per
			// requested OID as produced by the wrapped manager.
			return _Manager.GetSimplePropertiesTags( objectOIDs );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetContainerPropertiesTags
		/// </summary>
		public DS.TPropertyTag[][] GetContainerPropertiesTags(params OID[] objectOIDs)
		{
			// The argument list records the requested OIDs before the call.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );

			// This default is what a caller gets if DoStat never runs the delegate.
			DS.TPropertyTag[][] __retVal= null;

			// This call is recorded under the label "ObjectDataManager.GetContainerPropertiesTags".
			_Stats.DoStat( "ObjectDataManager.GetContainerPropertiesTags", __arguments, delegate()
			{
						__retVal = _Manager.GetContainerPropertiesTags(objectOIDs);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetAllPropertiesTags
		/// </summary>
		public DS.TPropertyTag[][] GetAllPropertiesTags(params OID[] objectOIDs)
		{
			// Unlike GetSimplePropertiesTags, this variant runs the fetch inside the DoStat
			// delegate.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );

			// The local carries the result out of the delegate. The anonymous method assigns it by
			// capture.
			DS.TPropertyTag[][] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetAllPropertiesTags", __arguments, delegate()
			{
						// The result is the wrapped manager's array, returned as-is once DoStat
						// returns.
						__retVal = _Manager.GetAllPropertiesTags(objectOIDs);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.SetProperties
		/// </summary>
		public void SetProperties(OID objectOID, params UserProperty[] properties)
		{
			// Forwards the user properties without an argument list, so neither the OID nor the
			// properties appear in the statistics.
			_Stats.DoStat( "ObjectDataManager.SetProperties", delegate()
			{
						_Manager.SetProperties(objectOID, properties);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.SetProperties ObjectModificationResult
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] SetProperties(OID[] objectOIDs, UserProperty[][] properties)
		{
			// This overload takes one array of user properties per object. Both arrays are logged,
			// and any pairing of OIDs with property arrays is left to the wrapped manager.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( properties, "properties" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] __retVal= null;

			// The label spells out the parameter names and the result type, so that it differs
			// from the other SetProperties overloads in the statistics.
			_Stats.DoStat( "ObjectDataManager.SetProperties (objectOIDs,properties) ObjectModificationResult", __arguments, delegate()
			{
						__retVal = _Manager.SetProperties(objectOIDs, properties);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.SetProperties
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] SetProperties(OID[] objectOIDs, params UserProperty[] properties)
		{
			// This overload applies one params list of user properties to several objects. It
			// builds no argument list and is recorded as SetProperties (v1).
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.SetProperties (v1)", delegate()
			{
						// The modification results come back from the wrapped manager through the
						// captured local.
						__retVal = _Manager.SetProperties(objectOIDs, properties);
			} );

			return __retVal;
		}
		
								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.SetProperties
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] SetProperties(OID[] parentOIDs, OID[] objectOIDs, DS.ObjectProperty[][] properties)
		{
			// Logs parents, objects and per-object property arrays in parameter order. The call is
			// recorded as SetProperties (v2), not under the plain name that the summary gives.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentOIDs, "parentOIDs" , __arguments );
			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( properties, "properties" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.SetProperties (v2)", __arguments, delegate()
			{
						// The three arrays are forwarded together, and any index correspondence
						// between them is left to the wrapped manager.
						__retVal = _Manager.SetProperties(parentOIDs, objectOIDs, properties);
			} );

			return __retVal;
		}


								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.SetProperties
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] SetProperties(OID[] objectOIDs, DS.ObjectProperty[][] properties)
		{
			// This is the form with one object property array per object, without parent OIDs,
			// recorded as SetProperties (v3).
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( properties, "properties" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.SetProperties (v3)", __arguments, delegate()
			{
						// Overload resolution picks the wrapped manager's matching (OID[],
						// ObjectProperty[][]) member because the argument types are carried
						// through unchanged.
						__retVal = _Manager.SetProperties(objectOIDs, properties);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.SetProperties
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] SetProperties(OID[] objectOIDs, params DS.ObjectProperty[] properties)
		{
			// This params overload takes DS.ObjectProperty, not UserProperty. The element type of
			// the arguments decides whether the v1 or the v4 form is chosen. It is recorded as
			// SetProperties (v4).
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( properties, "properties" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.SetProperties (v4)", __arguments, delegate()
			{
						// The same property list is passed for all the objects, and the per-object
						// results come back as an array.
						__retVal = _Manager.SetProperties(objectOIDs, properties);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.SetProperties
		/// </summary>
		public void SetProperties(OID parentOID, OID objectOID, params DS.ObjectProperty[] properties)
		{
			// This single-object form includes the parent OID, is recorded as SetProperties (v5)
			// and returns nothing.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentOID, "parentOID" , __arguments );
			ArgumentLogger.Log( objectOID, "objectOID" , __arguments );
			ArgumentLogger.Log( properties, "properties" , __arguments );

			_Stats.DoStat( "ObjectDataManager.SetProperties (v5)", __arguments, delegate()
			{
						// Any failure reaches the caller through the wrapped call, because there
						// is no result array to inspect.
						_Manager.SetProperties(parentOID, objectOID, properties);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.SetProperties
		/// </summary>
		public void SetProperties(OID objectOID, params DS.ObjectProperty[] properties)
		{
			// The single-object form without a parent is recorded as SetProperties (v6). All three
			// of its values go into the argument list.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOID, "objectOID" , __arguments );
			ArgumentLogger.Log( properties, "properties" , __arguments );

			_Stats.DoStat( "ObjectDataManager.SetProperties (v6)", __arguments, delegate()
			{
						_Manager.SetProperties(objectOID, properties);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.ValidateObjectModificationResultSuccess
		/// </summary>
		public void ValidateObjectModificationResultSuccess(params Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] results)
		{
			// Forwards the results to be checked without logging them, so only the label and the
			// forwarded call reach DoStat.
			_Stats.DoStat( "ObjectDataManager.ValidateObjectModificationResultSuccess", delegate()
			{
						_Manager.ValidateObjectModificationResultSuccess(results);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.DeleteProperties
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] DeleteProperties(OID[] objectOIDs, DS.TPropertyTag[][] propertyTags)
		{
			// Logs both the objects and the per-object tag arrays before the delete runs inside
			// DoStat.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( propertyTags, "propertyTags" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.DeleteProperties", __arguments, delegate()
			{
						__retVal = _Manager.DeleteProperties(objectOIDs, propertyTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.DeleteAllUserProperties
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] DeleteAllUserProperties(OID[] objectOIDs, DS.TPropertyTag[][] propertyTags)
		{
			// No argument list is built here. Only the label and the timed delegate reach DoStat,
			// although the method takes the same two arrays as DeleteProperties.
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.DeleteAllUserProperties", delegate()
			{
						// The per-object results from the wrapped manager become the return value.
						__retVal = _Manager.DeleteAllUserProperties(objectOIDs, propertyTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.UpdateBinaryStream
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.IO.StreamEx UpdateBinaryStream(OID objectOID, DS.TPropertyTag propertyTag, BinaryStreamAccessMode binaryStreamAccessMode)
		{
			// The access mode is logged with the object and the tag, so the statistics can tell
			// different kinds of stream access apart.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOID, "objectOID" , __arguments );
			ArgumentLogger.Log( propertyTag, "propertyTag" , __arguments );
			ArgumentLogger.Log( binaryStreamAccessMode, "binaryStreamAccessMode" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.IO.StreamEx __retVal= null;

			_Stats.DoStat( "ObjectDataManager.UpdateBinaryStream", __arguments, delegate()
			{
						// The stream is returned unwrapped. Reads, writes and disposal on it
						// happen after DoStat has finished and are not counted here.
						__retVal = _Manager.UpdateBinaryStream(objectOID, propertyTag, binaryStreamAccessMode);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetProperties
		/// </summary>
		public DS.ObjectProperty[] GetProperties(OID objectOID, params DS.TPropertyTag[] propertyTags)
		{
			// Reads the chosen properties of one object. The object and the requested tags both go
			// into the argument list.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOID, "objectOID" , __arguments );
			ArgumentLogger.Log( propertyTags, "propertyTags" , __arguments );

			DS.ObjectProperty[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetProperties", __arguments, delegate()
			{
						__retVal = _Manager.GetProperties(objectOID, propertyTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetProperties v2
		/// </summary>
		public DS.ObjectProperty[][] GetProperties(OID[] objectOIDs, params DS.TPropertyTag[] propertyTags)
		{
			// Applies one shared tag list to many objects and is recorded as GetProperties v2. The
			// result has one property array per object, as the wrapped manager builds it.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( propertyTags, "propertyTags" , __arguments );

			DS.ObjectProperty[][] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetProperties v2", __arguments, delegate()
			{
						__retVal = _Manager.GetProperties(objectOIDs, propertyTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetProperties v3
		/// </summary>
		public DS.ObjectProperty[][] GetProperties(OID[] objectOIDs, DS.TPropertyTag[][] propertyTags)
		{
			// Takes a separate tag array per object. It is recorded as GetProperties v3 to keep it
			// apart from the shared-tag form.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( propertyTags, "propertyTags" , __arguments );

			DS.ObjectProperty[][] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetProperties v3", __arguments, delegate()
			{
						__retVal = _Manager.GetProperties(objectOIDs, propertyTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.CopyProperties
		/// </summary>
		public bool[] CopyProperties(OID[] sourceObjectsOIDs, OID[] destinationObjectsOIDs, params DS.TPropertyTag[] propertiesTagsToExclude)
		{
			// Logs sources, destinations and the excluded tags. The bool array returned comes from
			// the wrapped manager unchanged.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( sourceObjectsOIDs, "sourceObjectsOIDs" , __arguments );
			ArgumentLogger.Log( destinationObjectsOIDs, "destinationObjectsOIDs" , __arguments );
			ArgumentLogger.Log( propertiesTagsToExclude, "propertiesTagsToExclude" , __arguments );

			bool[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.CopyProperties", __arguments, delegate()
			{
						__retVal = _Manager.CopyProperties(sourceObjectsOIDs, destinationObjectsOIDs, propertiesTagsToExclude);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.CopyObjects
		/// </summary>
		public DS.OID[][] CopyObjects(OID[][] sourceObjectsOIDs, OID[] destinationParentObjectsOIDs, DS.TPropertyTag[] destinationContainerTags, params DS.TPropertyTag[] propertiesTagsToExclude)
		{
			// All four inputs, including the jagged source arrays, are described in the argument
			// list before the copy runs.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( sourceObjectsOIDs, "sourceObjectsOIDs" , __arguments );
			ArgumentLogger.Log( destinationParentObjectsOIDs, "destinationParentObjectsOIDs" , __arguments );
			ArgumentLogger.Log( destinationContainerTags, "destinationContainerTags" , __arguments );
			ArgumentLogger.Log( propertiesTagsToExclude, "propertiesTagsToExclude" , __arguments );

			DS.OID[][] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.CopyObjects", __arguments, delegate()
			{
						__retVal = _Manager.CopyObjects(sourceObjectsOIDs, destinationParentObjectsOIDs, destinationContainerTags, propertiesTagsToExclude);
			} );

			return __retVal;
		}


								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.CopyObjects v2
		/// </summary>
		public DS.OID[][] CopyObjects(OID[][] sourceObjectsOIDs, OID[] destinationParentObjectsOIDs, DS.TPropertyTag[] destinationContainerTags, out OID[][] allSourceOIDs, out OID[][] allDestOIDs, params DS.TPropertyTag[] propertiesTagsToExclude)
		{
			// This is the form that also reports every source and destination OID through out
			// parameters, recorded as CopyObjects v2.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( sourceObjectsOIDs, "sourceObjectsOIDs" , __arguments );
			ArgumentLogger.Log( destinationParentObjectsOIDs, "destinationParentObjectsOIDs" , __arguments );
			ArgumentLogger.Log( destinationContainerTags, "destinationContainerTags" , __arguments );
			ArgumentLogger.Log( propertiesTagsToExclude, "propertiesTagsToExclude" , __arguments );

			DS.OID[][] __retVal= null;
			// The locals stand in for the out parameters inside the delegate, and both stay null
			// if the delegate is not run.
			OID[][] __resAllSrcOIDs= null;
			OID[][] __resAllDestOIDs= null;

			_Stats.DoStat( "ObjectDataManager.CopyObjects v2", __arguments, delegate()
			{
						// The wrapped manager fills the captured locals through its own out
						// parameters, in the same positions as in this method's signature.
						__retVal = _Manager.CopyObjects(sourceObjectsOIDs, destinationParentObjectsOIDs, destinationContainerTags, out __resAllSrcOIDs, out __resAllDestOIDs, propertiesTagsToExclude);
			} );

			// The locals are copied to the out parameters only after DoStat returns, which gives
			// the required assignment of both out parameters.
			allSourceOIDs = __resAllSrcOIDs;
			allDestOIDs = __resAllDestOIDs;

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.CopyObjects v3
		/// </summary>
		public DS.OID[] CopyObjects(OID[] sourceObjectsOIDs, OID destinationParentObjectOID, DS.TPropertyTag destinationContainerTag, params DS.TPropertyTag[] propertiesTagsToExclude)
		{
			// This form copies several objects under a single parent and container. It is recorded
			// as CopyObjects v3 and returns one flat array.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( sourceObjectsOIDs, "sourceObjectsOIDs" , __arguments );
			ArgumentLogger.Log( destinationParentObjectOID, "destinationParentObjectOID" , __arguments );
			ArgumentLogger.Log( destinationContainerTag, "destinationContainerTag" , __arguments );
			ArgumentLogger.Log( propertiesTagsToExclude, "propertiesTagsToExclude" , __arguments );
			
			DS.OID[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.CopyObjects v3", __arguments, delegate()
			{
						__retVal = _Manager.CopyObjects(sourceObjectsOIDs, destinationParentObjectOID, destinationContainerTag, propertiesTagsToExclude);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.CopyObject
		/// </summary>
		public DS.OID CopyObject(OID sourceObjectOID, OID destinationParentObjectOID, DS.TPropertyTag destinationContainerTag, params DS.TPropertyTag[] propertiesTagsToExclude)
		{
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( sourceObjectOID, "sourceObjectOID" , __arguments );
			ArgumentLogger.Log( destinationParentObjectOID, "destinationParentObjectOID" , __arguments );
			ArgumentLogger.Log( destinationContainerTag, "destinationContainerTag" , __arguments );
			ArgumentLogger.Log( propertiesTagsToExclude, "propertiesTagsToExclude" , __arguments );
			
			// The new OID defaults to OID.Unspecified. That is the value returned if the delegate
			// does not assign a result.
			DS.OID __retVal= Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			_Stats.DoStat( "ObjectDataManager.CopyObject", __arguments, delegate()
			{
						// The copy's new OID comes back through the captured local.
						__retVal = _Manager.CopyObject(sourceObjectOID, destinationParentObjectOID, destinationContainerTag, propertiesTagsToExclude);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetParents
		/// </summary>
		public DS.OID[] GetParents(OID[] childOIDs, DS.TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction, bool oneLevelOnly, bool includeContainerPropertyTags)
		{
			// The two bool switches are logged alongside the arrays and the restriction, so calls
			// that differ only in those switches can be told apart.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( childOIDs, "childOIDs" , __arguments );
			ArgumentLogger.Log( containerPropertyTags, "containerPropertyTags" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( oneLevelOnly, "oneLevelOnly" , __arguments );
			ArgumentLogger.Log( includeContainerPropertyTags, "includeContainerPropertyTags" , __arguments );

			DS.OID[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetParents", __arguments, delegate()
			{
						__retVal = _Manager.GetParents(childOIDs, containerPropertyTags, searchRestriction, oneLevelOnly, includeContainerPropertyTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetParents v2
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ParentAndChildren[] GetParents(OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
		{
			// This form returns ParentAndChildren groupings instead of a flat OID array, and is
			// recorded as GetParents v2.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( containerPropertyTags, "containerPropertyTags" , __arguments );
			ArgumentLogger.Log( inculdeTags, "inculdeTags" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ParentAndChildren[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetParents v2", __arguments, delegate()
			{
						__retVal = _Manager.GetParents(objectOIDs, containerPropertyTags, inculdeTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetParents v3
		/// </summary>
		public DS.OID[] GetParents(OID[] objectOIDs, DS.TPropertyTag[] containerTags, TableRestriction searchRestriction, DS.SortOrderSet sort, bool includeContainerPropertyTags)
		{
			// The argument list for this form gets the OIDs, tags, restriction and the include
			// switch. The sort order is forwarded but not logged.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( containerTags, "containerTags" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( includeContainerPropertyTags, "includeContainerPropertyTags" , __arguments );

			DS.OID[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetParents v3", __arguments, delegate()
			{
						// The sort order reaches the wrapped manager even though it is absent from
						// the argument list.
						__retVal = _Manager.GetParents(objectOIDs, containerTags, searchRestriction, sort, includeContainerPropertyTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetParentsCount
		/// </summary>
		public int[] GetParentsCount(OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
		{
			// Counts parents per object. The int array is returned exactly as the wrapped manager
			// produces it.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( containerPropertyTags, "containerPropertyTags" , __arguments );
			ArgumentLogger.Log( inculdeTags, "inculdeTags" , __arguments );

			int[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetParentsCount", __arguments, delegate()
			{
						__retVal = _Manager.GetParentsCount(objectOIDs, containerPropertyTags, inculdeTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildren
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ParentAndChildren[] GetChildren(OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
		{
			// Groups children per given object and shares its parameter shape with GetParents v2.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( containerPropertyTags, "containerPropertyTags" , __arguments );
			ArgumentLogger.Log( inculdeTags, "inculdeTags" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ParentAndChildren[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetChildren", __arguments, delegate()
			{
						__retVal = _Manager.GetChildren(objectOIDs, containerPropertyTags, inculdeTags);
			} );

			return __retVal;
		}
		

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildren
		/// </summary>
		public DS.OID[] GetChildren(OID parentObjectOID, DS.TPropertyTag containerPropertyTag, TableRestriction searchRestriction)
		{
			// This single-parent query with a restriction is recorded as GetChildren sp1, so it is
			// counted apart from the array-based GetChildren forms.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( parentObjectOID, "parentObjectOID" , __arguments );
			ArgumentLogger.Log( containerPropertyTag, "containerPropertyTag" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );

			DS.OID[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetChildren sp1", __arguments, delegate()
			{
						__retVal = _Manager.GetChildren(parentObjectOID, containerPropertyTag, searchRestriction);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildren
		/// </summary>
		public DS.OID[] GetChildren(OID parentObjectOID, DS.TPropertyTag containerPropertyTag, TableRestriction searchRestriction, bool oneLevelOnly)
		{
			// Adds the oneLevelOnly switch and is recorded as GetChildren sp2.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( parentObjectOID, "parentObjectOID" , __arguments );
			ArgumentLogger.Log( containerPropertyTag, "containerPropertyTag" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( oneLevelOnly, "oneLevelOnly" , __arguments );
			
			DS.OID[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetChildren sp2", __arguments, delegate()
			{
						__retVal = _Manager.GetChildren(parentObjectOID, containerPropertyTag, searchRestriction, oneLevelOnly);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildren
		/// </summary>
		public DS.OID[] GetChildren(OID parentObjectOID, DS.TPropertyTag containerPropertyTag, TableRestriction searchRestriction, DS.SortOrderSet sort)
		{
			// This single-parent form with a sort order is recorded as GetChildren sp3. Here,
			// unlike GetParents v3, the sort is logged.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( parentObjectOID, "parentObjectOID" , __arguments );
			ArgumentLogger.Log( containerPropertyTag, "containerPropertyTag" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( sort, "sort" , __arguments );
					
			DS.OID[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetChildren sp3", __arguments, delegate()
			{
						__retVal = _Manager.GetChildren(parentObjectOID, containerPropertyTag, searchRestriction, sort);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetParentObjectsWithDeepLevel
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ParentAndChildren[] GetParentObjectsWithDeepLevel(OID[] objectOIDs, DS.TPropertyTag[] containerTags, bool includeTags, TableRestriction searchRestriction, int deepLevelLimit)
		{
			// The depth limit is logged with the other inputs, so traversals of different depths
			// show up with different argument lists.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( containerTags, "containerTags" , __arguments );
			ArgumentLogger.Log( includeTags, "includeTags" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( deepLevelLimit, "deepLevelLimit" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ParentAndChildren[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetParentObjectsWithDeepLevel", __arguments, delegate()
			{
						// The traversal, bounded by deepLevelLimit, runs entirely in the wrapped
						// manager. The stub forwards the value unchanged.
						__retVal = _Manager.GetParentObjectsWithDeepLevel(objectOIDs, containerTags, includeTags, searchRestriction, deepLevelLimit);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildrenObjectsWithDeepLevel
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ParentAndChildren[] GetChildrenObjectsWithDeepLevel(OID[] objectOIDs, DS.TPropertyTag[] containerTags, bool includeTags, TableRestriction searchRestriction, int deepLevelLimit)
		{
			// Mirrors GetParentObjectsWithDeepLevel in the child direction, with the same five
			// logged arguments and the same forwarding.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( containerTags, "containerTags" , __arguments );
			ArgumentLogger.Log( includeTags, "includeTags" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( deepLevelLimit, "deepLevelLimit" , __arguments );
			
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ParentAndChildren[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetChildrenObjectsWithDeepLevel", __arguments, delegate()
			{
						__retVal = _Manager.GetChildrenObjectsWithDeepLevel(objectOIDs, containerTags, includeTags, searchRestriction, deepLevelLimit);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildrenCount
		/// </summary>
		public int[] GetChildrenCount(OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
		{
			// This array form returns one count per object and is recorded under the plain
			// GetChildrenCount label.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( containerPropertyTags, "containerPropertyTags" , __arguments );
			ArgumentLogger.Log( inculdeTags, "inculdeTags" , __arguments );

			int[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetChildrenCount", __arguments, delegate()
			{
						__retVal = _Manager.GetChildrenCount(objectOIDs, containerPropertyTags, inculdeTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildren v2
		/// </summary>
		public DS.OID[] GetChildren(OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction, bool oneLevelOnly, bool includeContainerPropertyTags)
		{
			// The multi-parent form with a level switch and a container-tag switch is recorded as
			// GetChildren v2.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentObjectOIDs, "parentObjectOIDs" , __arguments );
			ArgumentLogger.Log( containerPropertyTags, "containerPropertyTags" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( oneLevelOnly, "oneLevelOnly" , __arguments );
			ArgumentLogger.Log( includeContainerPropertyTags, "includeContainerPropertyTags" , __arguments );

			DS.OID[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetChildren v2", __arguments, delegate()
			{
						__retVal = _Manager.GetChildren(parentObjectOIDs, containerPropertyTags, searchRestriction, oneLevelOnly, includeContainerPropertyTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildren v3
		/// </summary>
		public DS.OID[] GetChildren(OID oid, DS.TPropertyTag tag)
		{
			// The shortest GetChildren form, with one object and one tag, is recorded as
			// GetChildren v3.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( oid, "oid" , __arguments );
			ArgumentLogger.Log( tag, "tag" , __arguments );

			DS.OID[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetChildren v3", __arguments, delegate()
			{
						__retVal = _Manager.GetChildren(oid, tag);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildren v4
		/// </summary>
		public DS.OID[] GetChildren(OID[] parentObjectOIDs, DS.TPropertyTag[] containerTags, TableRestriction searchRestriction, DS.SortOrderSet sort, bool includeContainerPropertyTags)
		{
			// The multi-parent form with sort order logs all five values and is recorded as
			// GetChildren v4.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( parentObjectOIDs, "parentObjectOIDs" , __arguments );
			ArgumentLogger.Log( containerTags, "containerTags" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( sort, "sort" , __arguments );
			ArgumentLogger.Log( includeContainerPropertyTags, "includeContainerPropertyTags" , __arguments );
			
			DS.OID[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetChildren v4", __arguments, delegate()
			{
						__retVal = _Manager.GetChildren(parentObjectOIDs, containerTags, searchRestriction, sort, includeContainerPropertyTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildrenCount v2
		/// </summary>
		public int GetChildrenCount(OID parentObjectOID, DS.TPropertyTag containerTag, TableRestriction searchRestriction)
		{
			// Returns a single count for one parent, recorded as GetChildrenCount v2.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentObjectOID, "parentObjectOID" , __arguments );
			ArgumentLogger.Log( containerTag, "containerTag" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );

			// The count defaults to zero, so a caller cannot tell a delegate that never ran from a
			// real count of zero.
			int __retVal= 0;

			_Stats.DoStat( "ObjectDataManager.GetChildrenCount v2", __arguments, delegate()
			{
						__retVal = _Manager.GetChildrenCount(parentObjectOID, containerTag, searchRestriction);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildrenCount v3
		/// </summary>
		public int GetChildrenCount(OID parentObjectOID, DS.TPropertyTag containerTag, TableRestriction searchRestriction, bool includeContainerPropertyTags)
		{
			// Adds the includeContainerPropertyTags switch to the single-parent count, recorded as
			// GetChildrenCount v3.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentObjectOID, "parentObjectOID" , __arguments );
			ArgumentLogger.Log( containerTag, "containerTag" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( includeContainerPropertyTags, "includeContainerPropertyTags" , __arguments );

			int __retVal= 0;

			_Stats.DoStat( "ObjectDataManager.GetChildrenCount v3", __arguments, delegate()
			{
						__retVal = _Manager.GetChildrenCount(parentObjectOID, containerTag, searchRestriction, includeContainerPropertyTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildrenCount v4
		/// </summary>
		public int[] GetChildrenCount(OID[][] parentObjectOIDs, DS.TPropertyTag[] containerTags, TableRestriction searchRestriction, bool includeContainerPropertyTags)
		{
			// Takes a jagged array of parent groups with one shared tag list and returns one count
			// per group, recorded as GetChildrenCount v4.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentObjectOIDs, "parentObjectOIDs" , __arguments );
			ArgumentLogger.Log( containerTags, "containerTags" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( includeContainerPropertyTags, "includeContainerPropertyTags" , __arguments );

			int[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetChildrenCount v4", __arguments, delegate()
			{
						__retVal = _Manager.GetChildrenCount(parentObjectOIDs, containerTags, searchRestriction, includeContainerPropertyTags);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildrenCount v5
		/// </summary>
		public int[] GetChildrenCount(OID[][] parentObjectOIDs, DS.TPropertyTag[][] containerTags, bool includeContainerPropertyTags, TableRestriction searchRestriction)
		{
			// Takes per-group tag arrays. The argument list holds searchRestriction before
			// includeContainerPropertyTags, which is the reverse of the parameter order.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentObjectOIDs, "parentObjectOIDs" , __arguments );
			ArgumentLogger.Log( containerTags, "containerTags" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( includeContainerPropertyTags, "includeContainerPropertyTags" , __arguments );

			int[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetChildrenCount v5", __arguments, delegate()
			{
						// The forwarded call keeps the parameter order of the signature, with the
						// switch before the restriction, whatever order the logged list uses.
						__retVal = _Manager.GetChildrenCount(parentObjectOIDs, containerTags, includeContainerPropertyTags, searchRestriction);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildrenCount v6
		/// </summary>
		public int[] GetChildrenCount(OID[][] parentObjectOIDs, DS.TPropertyTag[][] containerTags, bool[] includeContainerPropertyTags, TableRestriction searchRestriction)
		{
			// This form has one include switch per group as a bool array and is recorded as
			// GetChildrenCount v6.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentObjectOIDs, "parentObjectOIDs" , __arguments );
			ArgumentLogger.Log( containerTags, "containerTags" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( includeContainerPropertyTags, "includeContainerPropertyTags" , __arguments );

			int[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetChildrenCount v6", __arguments, delegate()
			{
						__retVal = _Manager.GetChildrenCount(parentObjectOIDs, containerTags, includeContainerPropertyTags, searchRestriction);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetObjectsInContainers
		/// </summary>
		public DS.OID[] GetObjectsInContainers(DS.TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction, DS.SortOrderSet sort)
		{
			// No parent OID is involved: the query covers the given containers, filtered and
			// sorted, and all three inputs are logged.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( containerPropertyTags, "containerPropertyTags" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );
			ArgumentLogger.Log( sort, "sort" , __arguments );
			
			DS.OID[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.GetObjectsInContainers", __arguments, delegate()
			{
						__retVal = _Manager.GetObjectsInContainers(containerPropertyTags, searchRestriction, sort);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetObjectsInContainersCount
		/// </summary>
		public int GetObjectsInContainersCount(DS.TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction)
		{
			// Counts the same set as GetObjectsInContainers, without sorting, and defaults to
			// zero.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( containerPropertyTags, "containerPropertyTags" , __arguments );
			ArgumentLogger.Log( searchRestriction, "searchRestriction" , __arguments );

			int __retVal= 0;

			_Stats.DoStat( "ObjectDataManager.GetObjectsInContainersCount", __arguments, delegate()
			{
						__retVal = _Manager.GetObjectsInContainersCount(containerPropertyTags, searchRestriction);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.AddChild
		/// </summary>
		public void AddChild(OID objectOID, DS.TPropertyTag containerPropertyTag, OID objectOIDToAdd)
		{
			// Adds one child under the given container tag. All three identifiers are logged
			// before the forwarded call.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOID, "objectOID" , __arguments );
			ArgumentLogger.Log( containerPropertyTag, "containerPropertyTag" , __arguments );
			ArgumentLogger.Log( objectOIDToAdd, "objectOIDToAdd" , __arguments );

			_Stats.DoStat( "ObjectDataManager.AddChild", __arguments, delegate()
			{
						_Manager.AddChild(objectOID, containerPropertyTag, objectOIDToAdd);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.AddChildren
		/// </summary>
		public void AddChildren(OID objectOID, DS.TPropertyTag containerPropertyTag, OID objectOIDToAdd)
		{
			// Despite the name, this overload takes a single OID to add and forwards it to the
			// wrapped manager's single-OID AddChildren.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOID, "objectOID" , __arguments );
			ArgumentLogger.Log( containerPropertyTag, "containerPropertyTag" , __arguments );
			ArgumentLogger.Log( objectOIDToAdd, "objectOIDToAdd" , __arguments );

			_Stats.DoStat( "ObjectDataManager.AddChildren", __arguments, delegate()
			{
						_Manager.AddChildren(objectOID, containerPropertyTag, objectOIDToAdd);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.AddChildren v2
		/// </summary>
		public void AddChildren(OID objectOID, DS.TPropertyTag containerPropertyTag, params OID[] objectOIDsToAdd)
		{
			// This params form adds any number of children. Calling it with no OIDs forwards an
			// empty array. It is recorded as AddChildren v2.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOID, "objectOID" , __arguments );
			ArgumentLogger.Log( containerPropertyTag, "containerPropertyTag" , __arguments );
			ArgumentLogger.Log( objectOIDsToAdd, "objectOIDsToAdd" , __arguments );

			_Stats.DoStat( "ObjectDataManager.AddChildren v2", __arguments, delegate()
			{
						_Manager.AddChildren(objectOID, containerPropertyTag, objectOIDsToAdd);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.AddChildren v3
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult2[] AddChildren(OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, OID[][][] objectOIDsToAdd)
		{
			// The three-level array pairs each object with its container tags and, per tag, the
			// OIDs to add. The per-object results come from the wrapped manager.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( containerPropertyTags, "containerPropertyTags" , __arguments );
			ArgumentLogger.Log( objectOIDsToAdd, "objectOIDsToAdd" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult2[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.AddChildren v3", __arguments, delegate()
			{
						__retVal = _Manager.AddChildren(objectOIDs, containerPropertyTags, objectOIDsToAdd);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.RemoveChildren
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult2[] RemoveChildren(OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, OID[][][] objectOIDsToRemove)
		{
			// The removal counterpart of AddChildren v3, with the same array nesting, returning
			// ObjectModificationResult2 per object.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( containerPropertyTags, "containerPropertyTags" , __arguments );
			ArgumentLogger.Log( objectOIDsToRemove, "objectOIDsToRemove" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult2[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.RemoveChildren", __arguments, delegate()
			{
						__retVal = _Manager.RemoveChildren(objectOIDs, containerPropertyTags, objectOIDsToRemove);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.RemoveChildren2
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult2[] RemoveChildren2(OID[] objectOIDs, DS.TPropertyTag containerPropertyTag, OID[][] objectOIDsToRemove)
		{
			// Uses one container tag for all objects, and one OID array of children to remove per
			// object.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( containerPropertyTag, "containerPropertyTag" , __arguments );
			ArgumentLogger.Log( objectOIDsToRemove, "objectOIDsToRemove" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult2[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.RemoveChildren2", __arguments, delegate()
			{
						__retVal = _Manager.RemoveChildren2(objectOIDs, containerPropertyTag, objectOIDsToRemove);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.RemoveChildren v2
		/// </summary>
		public void RemoveChildren(OID objectOID, DS.TPropertyTag containerPropertyTag, OID[] objectOIDsToRemove)
		{
			// This single-parent removal returns nothing and is recorded as RemoveChildren v2.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOID, "objectOID" , __arguments );
			ArgumentLogger.Log( containerPropertyTag, "containerPropertyTag" , __arguments );
			ArgumentLogger.Log( objectOIDsToRemove, "objectOIDsToRemove" , __arguments );

			_Stats.DoStat( "ObjectDataManager.RemoveChildren v2", __arguments, delegate()
			{
						_Manager.RemoveChildren(objectOID, containerPropertyTag, objectOIDsToRemove);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.RemoveChild
		/// </summary>
		public void RemoveChild(OID objectOID, DS.TPropertyTag containerPropertyTag, OID objectOIDToRemove)
		{
			// Removes exactly one child. Like the other single-item forms, it logs all three
			// identifiers.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOID, "objectOID" , __arguments );
			ArgumentLogger.Log( containerPropertyTag, "containerPropertyTag" , __arguments );
			ArgumentLogger.Log( objectOIDToRemove, "objectOIDToRemove" , __arguments );

			_Stats.DoStat( "ObjectDataManager.RemoveChild", __arguments, delegate()
			{
						_Manager.RemoveChild(objectOID, containerPropertyTag, objectOIDToRemove);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.MoveChildren
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] MoveChildren(OID[] sourceParentObjects, DS.TPropertyTag[] sourceContainerTags, OID[] destinationParentObjects, DS.TPropertyTag[] destinationContainerTags, OID[][] objectsToMoveArray)
		{
			// The array form moves several batches between parent and container pairs and returns
			// per-move results. All five arrays are logged.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( sourceParentObjects, "sourceParentObjects" , __arguments );
			ArgumentLogger.Log( sourceContainerTags, "sourceContainerTags" , __arguments );
			ArgumentLogger.Log( destinationParentObjects, "destinationParentObjects" , __arguments );
			ArgumentLogger.Log( destinationContainerTags, "destinationContainerTags" , __arguments );
			ArgumentLogger.Log( objectsToMoveArray, "objectsToMoveArray" , __arguments );

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.MoveChildren", __arguments, delegate()
			{
						__retVal = _Manager.MoveChildren(sourceParentObjects, sourceContainerTags, destinationParentObjects, destinationContainerTags, objectsToMoveArray);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.MoveChildren v2
		/// </summary>
		public void MoveChildren(OID sourceParentObject, DS.TPropertyTag sourceContainerTag, OID destinationParentObject, DS.TPropertyTag destinationContainerTag, params OID[] objectsToMove)
		{
			// This single source-to-destination form takes the OIDs to move as params, so a call
			// without any forwards an empty array.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( sourceParentObject, "sourceParentObject" , __arguments );
			ArgumentLogger.Log( sourceContainerTag, "sourceContainerTag" , __arguments );
			ArgumentLogger.Log( destinationParentObject, "destinationParentObject" , __arguments );
			ArgumentLogger.Log( destinationContainerTag, "destinationContainerTag" , __arguments );
			ArgumentLogger.Log( objectsToMove, "objectsToMove" , __arguments );

			_Stats.DoStat( "ObjectDataManager.MoveChildren v2", __arguments, delegate()
			{
						_Manager.MoveChildren(sourceParentObject, sourceContainerTag, destinationParentObject, destinationContainerTag, objectsToMove);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.MoveChild
		/// </summary>
		public void MoveChild(OID sourceParentObject, DS.TPropertyTag sourceContainerTag, OID destinationParentObject, DS.TPropertyTag destinationContainerTag, OID objectToMove)
		{
			// Moves one object. Source and destination are logged separately so that the
			// statistics can tell where the object moved from and to.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( sourceParentObject, "sourceParentObject" , __arguments );
			ArgumentLogger.Log( sourceContainerTag, "sourceContainerTag" , __arguments );
			ArgumentLogger.Log( destinationParentObject, "destinationParentObject" , __arguments );
			ArgumentLogger.Log( destinationContainerTag, "destinationContainerTag" , __arguments );
			ArgumentLogger.Log( objectToMove, "objectToMove" , __arguments );

			_Stats.DoStat( "ObjectDataManager.MoveChild", __arguments, delegate()
			{
						_Manager.MoveChild(sourceParentObject, sourceContainerTag, destinationParentObject, destinationContainerTag, objectToMove);
			} );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.CreateObject
		/// </summary>
		public DS.OID CreateObject(OID parentOID, DS.TPropertyTag containerPropertyTag, params DS.ObjectProperty[] properties)
		{
			// Starts from OID.Unspecified, which is the value returned if the delegate does not
			// run.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( parentOID, "parentOID" , __arguments );
			ArgumentLogger.Log( containerPropertyTag, "containerPropertyTag" , __arguments );
			ArgumentLogger.Log( properties, "properties" , __arguments );
			
			DS.OID __retVal= Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			_Stats.DoStat( "ObjectDataManager.CreateObject", __arguments, delegate()
			{
						// The OID of the newly created object comes from the wrapped manager.
						__retVal = _Manager.CreateObject(parentOID, containerPropertyTag, properties);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.CreateObjectsWithOID
		/// </summary>
		public bool[] CreateObjectsWithOID(OID[] parentOIDs, DS.TPropertyTag[] containerPropertyTags, OID[] objectOIDs, DS.ObjectProperty[][] properties)
		{
			// The caller supplies the OIDs for the new objects. One bool per object comes back
			// from the wrapped manager.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( parentOIDs, "parentOIDs" , __arguments );
			ArgumentLogger.Log( containerPropertyTags, "containerPropertyTags" , __arguments );
			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( properties, "properties" , __arguments );

			bool[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.CreateObjectsWithOID", __arguments, delegate()
			{
						__retVal = _Manager.CreateObjectsWithOID(parentOIDs, containerPropertyTags, objectOIDs, properties);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.CreateObjects
		/// </summary>
		public bool[] CreateObjects(OID[] parentOIDs, DS.TPropertyTag[] containerPropertyTags, DS.ObjectProperty[][] properties)
		{
			// Creates several objects without caller-chosen OIDs. It returns bools, not the new
			// OIDs.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( parentOIDs, "parentOIDs" , __arguments );
			ArgumentLogger.Log( containerPropertyTags, "containerPropertyTags" , __arguments );
			ArgumentLogger.Log( properties, "properties" , __arguments );

			bool[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.CreateObjects", __arguments, delegate()
			{
						__retVal = _Manager.CreateObjects(parentOIDs, containerPropertyTags, properties);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.CreateObjectWithOID
		/// </summary>
		public void CreateObjectWithOID(OID parentOID, DS.TPropertyTag containerPropertyTag, OID objectOID, params DS.ObjectProperty[] properties)
		{
			// Creates one object with a caller-chosen OID and returns nothing, so a failure shows
			// only through the wrapped call.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( parentOID, "parentOID" , __arguments );
			ArgumentLogger.Log( containerPropertyTag, "containerPropertyTag" , __arguments );
			ArgumentLogger.Log( objectOID, "objectOID" , __arguments );
			ArgumentLogger.Log( properties, "properties" , __arguments );

			_Stats.DoStat( "ObjectDataManager.CreateObjectWithOID", __arguments, delegate()
			{
						_Manager.CreateObjectWithOID(parentOID, containerPropertyTag, objectOID, properties);
			} );
		}
		
								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.DeleteObjects
		/// </summary>
		public bool[] DeleteObjects(params DS.OID[] objectOIDs)
		{
			// The per-object bool results are returned exactly as the wrapped manager gives them.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			
			bool[] __retVal= null;

			_Stats.DoStat( "ObjectDataManager.DeleteObjects", __arguments, delegate()
			{
						__retVal = _Manager.DeleteObjects(objectOIDs);
			} );

			return __retVal;
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetExistance
		/// </summary>
		public bool[] GetExistance(params DS.OID[] OIDs)
		{
			// Both GetExistance overloads share one label, so their counts are merged in the
			// statistics. This one calls DoStat before the check.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( OIDs, "OIDs" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetExistance", __arguments );
			return _Manager.GetExistance( OIDs );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetExistance
		/// </summary>
		public bool GetExistance(DS.OID oid)
		{
			// The single-OID form also reports under GetExistance, with a one-item argument list.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( oid, "oid" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetExistance", __arguments );
			return _Manager.GetExistance( oid );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.ChangeOIDs
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectResult[] ChangeOIDs(OID[] oldObjectOIDs, OID[] newObjectOIDs)
		{
			// No argument list is built, so the old and new OID arrays are not reported. Only the
			// label is recorded, before the call.
			_Stats.DoStat( "ObjectDataManager.ChangeOIDs" );
			return _Manager.ChangeOIDs( oldObjectOIDs, newObjectOIDs );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetObjectLocationStrings
		/// </summary>
		public string[] GetObjectLocationStrings(DS.OID[] objectOIDs, LocationStringDetection[] locationStringDetection)
		{
			// Only the OIDs are logged. locationStringDetection is forwarded without appearing in
			// the argument list.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetObjectLocationStrings", __arguments );
			return _Manager.GetObjectLocationStrings( objectOIDs, locationStringDetection );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.RestrictObjects
		/// </summary>
		public int[] RestrictObjects(OID[] objectOIDs, TableRestriction tableRestriction, DS.SortOrderSet sortOrderSet)
		{
			// All three inputs are logged. DoStat runs before the restriction and sort are applied
			// by the wrapped manager.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();
			ArgumentLogger.Log( objectOIDs, "objectOIDs" , __arguments );
			ArgumentLogger.Log( tableRestriction, "tableRestriction" , __arguments );
			ArgumentLogger.Log( sortOrderSet, "sortOrderSet" , __arguments );
			
			_Stats.DoStat( "ObjectDataManager.RestrictObjects", __arguments );
			return _Manager.RestrictObjects( objectOIDs, tableRestriction, sortOrderSet );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetObjectDisplayString
		/// </summary>
		public string GetObjectDisplayString(OID oid)
		{
			// Uses the list-only DoStat overload, called before the wrapped manager is asked for
			// the string.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( oid, "oid" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetObjectDisplayString", __arguments );
			return _Manager.GetObjectDisplayString( oid );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetObjectDisplayStrings
		/// </summary>
		public string[] GetObjectDisplayStrings(params OID[] oids)
		{
			// The batch form of GetObjectDisplayString. It returns the wrapped manager's string
			// array as-is.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( oids, "oids" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetObjectDisplayStrings", __arguments );
			return _Manager.GetObjectDisplayStrings( oids );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetObjectDisplayStringAndCategoryDisplayName
		/// </summary>
		public string GetObjectDisplayStringAndCategoryDisplayName(OID oid, out string categoryDisplayName)
		{
			// Because no anonymous method is involved, the out parameter is passed straight
			// through to the wrapped manager without a local copy.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( oid, "oid" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetObjectDisplayStringAndCategoryDisplayName", __arguments );
			return _Manager.GetObjectDisplayStringAndCategoryDisplayName( oid, out categoryDisplayName );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetObjectDisplayStringsAndCategoryDisplayNames
		/// </summary>
		public string[] GetObjectDisplayStringsAndCategoryDisplayNames(DS.OID[] oids, out string[] categoryDisplayNames)
		{
			// The out array of category names is filled directly by the wrapped manager, and only
			// the OIDs are logged.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( oids, "oids" , __arguments );

            _Stats.DoStat("ObjectDataManager.GetObjectDisplayStringsAndCategoryDisplayNames", __arguments);
			return _Manager.GetObjectDisplayStringsAndCategoryDisplayNames( oids, out categoryDisplayNames );
		}

		/// <summary>
		/// Records the access and returns the digital signature manager unwrapped, so its own calls
		/// are not counted here.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.IManager DigitalSignatureManager
		{
			get
			{
				_Stats.DoStat("ObjectDataManager.DigitalSignatureManager");
				return _Manager.DigitalSignatureManager;
			}
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetObjectDisplayNames
		/// </summary>
		public string[] GetObjectDisplayNames(params DS.OID[] oids)
		{
			// Logs the OIDs, records the label before the call, then returns the wrapped manager's
			// names.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( oids, "oids" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetObjectDisplayNames", __arguments );
			return _Manager.GetObjectDisplayNames( oids );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetObjectDisplayName
		/// </summary>
		public string GetObjectDisplayName(DS.OID oid)
		{
			// Single-OID form of GetObjectDisplayNames with its own label.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( oid, "oid" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetObjectDisplayName", __arguments );
			return _Manager.GetObjectDisplayName( oid );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetObjectSizes
		/// </summary>
		public long[] GetObjectSizes(params DS.OID[] oids)
		{
			// The sizes come back as longs, one per OID, exactly as the wrapped manager returns
			// them.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( oids, "oids" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetObjectSizes", __arguments );
			return _Manager.GetObjectSizes( oids );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.CreateDataValidator
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation.IValidator CreateDataValidator()
		{
			// Records only the label. The validator that is returned is the wrapped manager's and
			// is not wrapped.
			_Stats.DoStat( "ObjectDataManager.CreateDataValidator" );
			return _Manager.CreateDataValidator();
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.ViewsManager
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.IViewsManager ViewsManager
		{
			// Follows the lazy-wrap pattern: the views manager is wrapped in a stub that shares
			// _Stats, so calls made on it are counted.
			get
			{
				_Stats.DoStat( "ObjectDataManager.ViewsManager" );
				
				// The wrapper is built only while the cache is empty and wraps the views manager
				// that exists at that moment.
				if ( _ObjectDataManagerViewsManagerStub == null )
					_ObjectDataManagerViewsManagerStub = new ObjectDataManagerViewsManagerStub( _Manager.ViewsManager, _Stats );

				return _ObjectDataManagerViewsManagerStub;
			}
		}
		/// <summary>
		/// Holds the views wrapper. It stays null until the first ViewsManager get.
		/// </summary>
		ObjectDataManagerViewsManagerStub _ObjectDataManagerViewsManagerStub;

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetDefaultValues
		/// </summary>
		public DS.ObjectProperty[] GetDefaultValues(DS.OID categoryOID, DS.OID parentOID,DS.TPropertyTag containerTag)
		{
			// All three inputs are logged, and the default values are returned straight from the
			// wrapped manager.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( categoryOID, "categoryOID" , __arguments );
			ArgumentLogger.Log( parentOID, "parentOID" , __arguments );
			ArgumentLogger.Log( containerTag, "containerTag" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetDefaultValues", __arguments );
			return _Manager.GetDefaultValues( categoryOID, parentOID, containerTag );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetDefaultValueForField
		/// </summary>
		public DS.ObjectProperty GetDefaultValueForField(DS.OID parentCategoryOID, DS.OID attributeOID, out bool isCurrentUser, out bool isDateNow, out bool isDateToday, out bool isLinkToTheParentDocument)
		{
			// The four out flags are passed directly to the wrapped manager, which is possible
			// because no delegate captures them.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentCategoryOID, "parentCategoryOID" , __arguments );
			ArgumentLogger.Log( attributeOID, "attributeOID" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetDefaultValueForField", __arguments );
			return _Manager.GetDefaultValueForField( parentCategoryOID, attributeOID, out isCurrentUser, out isDateNow, out isDateToday, out isLinkToTheParentDocument );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetDefaultValueForField
		/// </summary>
		public DS.ObjectProperty GetDefaultValueForField(DS.OID parentCategoryOID, DS.OID attributeOID, out string macrosCode)
		{
			// This overload returns the macro code through an out string instead of four flags,
			// and shares the GetDefaultValueForField label with the flag form.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentCategoryOID, "parentCategoryOID" , __arguments );
			ArgumentLogger.Log( attributeOID, "attributeOID" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetDefaultValueForField", __arguments );
			return _Manager.GetDefaultValueForField( parentCategoryOID, attributeOID, out macrosCode );
		}

  								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.SetDefaultValueForField
		/// </summary>
		public void SetDefaultValueForField(DS.OID categoryAttributeOID, DS.TPropertyTag attributeTag, object value, DS.TPropertyTag parentAttributeTag)
		{
			// Only the OID and the attribute tag are logged. The value and the parent attribute
			// tag are forwarded but not reported.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( categoryAttributeOID, "categoryAttributeOID" , __arguments );
			ArgumentLogger.Log( attributeTag, "attributeTag" , __arguments );

			_Stats.DoStat( "ObjectDataManager.SetDefaultValueForField", __arguments );
			_Manager.SetDefaultValueForField( categoryAttributeOID, attributeTag, value, parentAttributeTag );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.FullDataSearchTagsCollection
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.IFullDataSearchTagsCollection FullDataSearchTagsCollection
		{
			// Returns the search tags collection unwrapped after recording the access.
			get
			{
				_Stats.DoStat( "ObjectDataManager.FullDataSearchTagsCollection" );
				
				return _Manager.FullDataSearchTagsCollection;
			}
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildren 2arg-restr
		/// </summary>
		public DS.OID[] GetChildren(DS.OID[] parentOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction restr)
		{
			// This three-argument array form, typed with DS.TableRestriction, is recorded as
			// GetChildren 2arg-restr and runs after DoStat.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentOIDs, "parentOIDs" , __arguments );
			ArgumentLogger.Log( containerTags, "containerTags" , __arguments );
			ArgumentLogger.Log( restr, "restr" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetChildren 2arg-restr", __arguments );
			return _Manager.GetChildren( parentOIDs, containerTags, restr );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildren 2arg-with level
		/// </summary>
		public DS.OID[] GetChildren(DS.OID[] parentOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction restr, bool oneLevelOnly)
		{
			// Adds oneLevelOnly to the three-argument form. The number of parameters keeps it
			// apart from GetChildren v2.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentOIDs, "parentOIDs" , __arguments );
			ArgumentLogger.Log( containerTags, "containerTags" , __arguments );
			ArgumentLogger.Log( restr, "restr" , __arguments );
			ArgumentLogger.Log( oneLevelOnly, "oneLevelOnly" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetChildren 2arg-with level", __arguments );
			return _Manager.GetChildren( parentOIDs, containerTags, restr, oneLevelOnly );
		}

								/// <summary>
		/// Performance statistics can be found under ObjectDataManager.GetChildren 2arg-with sorted
		/// </summary>
		public DS.OID[] GetChildren(DS.OID[] parentOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction restr, DS.SortOrderSet sortOrd)
		{
			// Adds a sort order to the three-argument form and logs it, recorded as GetChildren
			// 2arg-with sorted.
			System.Collections.Generic.List<string> __arguments= new System.Collections.Generic.List<string>();

			ArgumentLogger.Log( parentOIDs, "parentOIDs" , __arguments );
			ArgumentLogger.Log( containerTags, "containerTags" , __arguments );
			ArgumentLogger.Log( restr, "restr" , __arguments );
			ArgumentLogger.Log( sortOrd, "sortOrd" , __arguments );

			_Stats.DoStat( "ObjectDataManager.GetChildren 2arg-with sorted", __arguments );
			return _Manager.GetChildren( parentOIDs, containerTags, restr, sortOrd);
		}

		#endregion
		
		#region Construct / Ctor


		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectDataManagerStub"/> class.
		/// </summary>
		/// <param name="manager">Based Manager.</param>
		/// <param name="stats">Stats Collector.</param>
		public ObjectDataManagerStub( Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager manager, IFunctionStats stats )
		{
			// The wrapped manager is stored without a null check. Every member dereferences it, so
			// a null manager shows up on the first forwarded call.
			this._Manager = manager;
			// A null collector is rejected at construction with ArgumentNullException, so no
			// member needs to check _Stats later.
			this._Stats = stats ?? throw new System.ArgumentNullException( "stats" );
		}
		/// <summary>
		/// Every forwarded call and every lazily built sub-manager wrapper goes through this
		/// reference.
		/// </summary>
		Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _Manager= null;
		/// <summary>
		/// This collector is shared with every sub-manager stub that this instance creates, so all
		/// their statistics end up in the same place.
		/// </summary>
		IFunctionStats _Stats= null;

		#endregion
	}
}
