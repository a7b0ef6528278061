/*
 * Adds usage statistics to a virtual container manager by wrapping another IManager. Each method
 * reports a fixed label to IFunctionStats and then forwards its arguments unchanged to the inner
 * manager, returning its result as is. Overloads are counted apart through " v2" and " v3"
 * suffixes on their labels.
 */
using DS;
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;

namespace Dravodor.JalmeZo.Client.Performance {

	/// <summary>
	/// Implements the same IManager contract as the object it wraps, so it can replace that object
	/// wherever the interface is used.
	/// </summary>
	public class VirtualContainersManagerStub : IManager {

		/// <summary>
		/// Manager that performs every operation; this class only forwards to it.
		/// </summary>
		private IManager _Manager;

		/// <summary>
		/// Receives exactly one DoStat call per forwarded method call.
		/// </summary>
		private IFunctionStats _Stats;

		/// <summary>
		/// Throws ArgumentNullException for a null stats; manager is stored without a check.
		/// </summary>
		public VirtualContainersManagerStub
		(
			IManager manager,
			IFunctionStats stats
		) {
            _Manager = manager;
            _Stats = stats ?? throw new ArgumentNullException("stats");
		}

		/// <summary>
		/// The label is reported before forwarding, so failed calls are counted too.
		/// </summary>
		public OID CreateFilter(OID virtualContainerOID, FilterInfo filterInfo) {
			_Stats.DoStat("VirtualContainersManager.CreateFilter");
			return this._Manager.CreateFilter(virtualContainerOID, filterInfo);
		}

		public void AddFilter(OID virtualContainerOID, OID filterOID) {
			_Stats.DoStat("VirtualContainersManager.AddFilter");
			this._Manager.AddFilter(virtualContainerOID, filterOID);
        }

		/// <summary>
		/// The params array is forwarded as is, so a call with no filter OIDs passes an empty
		/// array.
		/// </summary>
		public bool[] AddFilters(OID virtualContainerOID, params OID[] filterOIDs) {
			_Stats.DoStat("ObjectDataManager.VirtualContainersManager.AddFilters");
			return this._Manager.AddFilters(virtualContainerOID, filterOIDs);
		}

		public void RemoveFilter(OID virtualContainerOID, OID filterOID) {
			_Stats.DoStat("VirtualContainersManager.RemoveFilter");
			this._Manager.RemoveFilter(virtualContainerOID, filterOID);
        }

		public bool[] RemoveFilters(OID virtualContainerOID, params OID[] filterOIDs) {
			_Stats.DoStat("VirtualContainersManager.RemoveFilters");
			return this._Manager.RemoveFilters(virtualContainerOID, filterOIDs);
		}

		public void ChangeFilter(FilterInfo filterInfo) {
			_Stats.DoStat("VirtualContainersManager.ChangeFilter");
			this._Manager.ChangeFilter(filterInfo);
        }

		public void AddFilterSource(OID filterOID, OID sourceObjectID, bool processChildren) {
			_Stats.DoStat("VirtualContainersManager.AddFilterSource");
			this._Manager.AddFilterSource(filterOID, sourceObjectID, processChildren);
        }

		/// <summary>
		/// The two arrays are forwarded together unchanged; pairing sources with their
		/// processChildren flags is left to the inner manager.
		/// </summary>
		public void AddFilterSources(OID filterOID, OID[] sourceObjectIDs, bool[] processChildren) {
			_Stats.DoStat("VirtualContainersManager.AddFilterSources");
			this._Manager.AddFilterSources(filterOID, sourceObjectIDs, processChildren);
        }

		public void RemoveFilterSource(OID filterOID, OID sourceObjectID) {
			_Stats.DoStat("VirtualContainersManager.RemoveFilterSource");
			this._Manager.RemoveFilterSource(filterOID, sourceObjectID);
        }

		public void RemoveFilterSources(OID filterOID, params OID[] sourceObjectIDs) {
			_Stats.DoStat("VirtualContainersManager.RemoveFilterSources");
			this._Manager.RemoveFilterSources(filterOID, sourceObjectIDs);
        }

		public FilterInfo GetFilterInfo(OID filterOID) {
			_Stats.DoStat("VirtualContainersManager.GetFilterInfo");
			return this._Manager.GetFilterInfo(filterOID);
		}

		public FilterInfo[] GetFilterInfos(params OID[] filterOIDs) {
			_Stats.DoStat("VirtualContainersManager.GetFilterInfos");
			return this._Manager.GetFilterInfos(filterOIDs);
		}

		/// <summary>
		/// The GetFilterInfos labels follow the signatures: the plain label for an OID list, " v2"
		/// for one container and " v3" for a container plus a tag.
		/// </summary>
		public FilterInfo[] GetFilterInfos(OID virtualContainerOID) {
			_Stats.DoStat("VirtualContainersManager.GetFilterInfos v2");
			return this._Manager.GetFilterInfos(virtualContainerOID);
		}

		public FilterInfo[] GetFilterInfos(OID virtualContainerOID, TPropertyTag containerTag) {
			_Stats.DoStat("VirtualContainersManager.GetFilterInfos v3");
			return this._Manager.GetFilterInfos(virtualContainerOID, containerTag);
		}

		public OID[] GetFilterOIDs(OID virtualContainerOID) {
			_Stats.DoStat("VirtualContainersManager.GetFilterOIDs");
			return this._Manager.GetFilterOIDs(virtualContainerOID);
		}

		public OID[] GetFilterOIDs(OID virtualContainerOID, TPropertyTag containerTag) {
			_Stats.DoStat("VirtualContainersManager.GetFilterOIDs v2");
			return this._Manager.GetFilterOIDs(virtualContainerOID, containerTag);
		}

		public bool IsVirtualContainer(OID objectID, TPropertyTag containerTag) {
			_Stats.DoStat("VirtualContainersManager.IsVirtualContainer");
			return this._Manager.IsVirtualContainer(objectID, containerTag);
		}

		/// <summary>
		/// The params tag array is forwarded unchanged, and the inner manager returns the results
		/// as a bool array.
		/// </summary>
		public bool[] IsVirtualContainer(OID objectID, params TPropertyTag[] containerTags) {
			_Stats.DoStat("VirtualContainersManager.IsVirtualContainer v2");
			return this._Manager.IsVirtualContainer(objectID, containerTags);
		}

		public bool[] AreVirtualContainers(OID[] objectIDs, TPropertyTag containerTag) {
			_Stats.DoStat("VirtualContainersManager.AreVirtualContainers");
			return this._Manager.AreVirtualContainers(objectIDs, containerTag);
		}

		public bool[][] AreVirtualContainers(OID[] objectIDs, TPropertyTag[] containerTags) {
			_Stats.DoStat("VirtualContainersManager.AreVirtualContainers v2");
			return this._Manager.AreVirtualContainers(objectIDs, containerTags);
		}

		/// <summary>
		/// Both the content and the session are passed through; this class does not use the session
		/// itself.
		/// </summary>
		public TableRestriction RestrictionFromContent(RestrictionContent content, ISession session) {
			_Stats.DoStat("VirtualContainersManager.RestrictionFromContent");
			return this._Manager.RestrictionFromContent(content, session);
		}

		/// <summary>
		/// The XML argument is typed object and goes to the inner manager without being inspected.
		/// </summary>
		public TableRestriction RestrictionFromXml(object restrictionXml) {
			_Stats.DoStat("VirtualContainersManager.RestrictionFromXml");
			return this._Manager.RestrictionFromXml(restrictionXml);
		}

		public OID GetRealObjectSourceOID(OID containerObjectOID, TPropertyTag containerTag) {
			_Stats.DoStat("VirtualContainersManager.GetRealObjectSourceOID");
			return this._Manager.GetRealObjectSourceOID(containerObjectOID, containerTag);
		}
	}
}
