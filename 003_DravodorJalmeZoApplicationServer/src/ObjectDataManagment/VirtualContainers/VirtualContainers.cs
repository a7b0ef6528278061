namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
	using System;
	using Ch.Elca.Iiop.Idl;
	using FD;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using DS;

	
	/// <summary> HelperInterface: IManager </summary>
	public interface IManager {  
	  /// <summary> Proxied method: CreateFilter </summary>
	  OID CreateFilter(OID virtualContainerOID, FilterInfo filterInfo); /// <summary> Proxied method: AddFilter </summary>
	  void AddFilter(OID virtualContainerOID, OID filterOID); /// <summary> Proxied method: AddFilters </summary>
	  bool[] AddFilters(OID virtualContainerOID, params OID[] filterOIDs); /// <summary> Proxied method: RemoveFilter </summary>
	  void RemoveFilter(OID virtualContainerOID, OID filterOID); /// <summary> Proxied method: RemoveFilters </summary>
	  bool[] RemoveFilters(OID virtualContainerOID, params OID[] filterOIDs); /// <summary> Proxied method: ChangeFilter </summary>
	  void ChangeFilter(FilterInfo filterInfo); /// <summary> Proxied method: AddFilterSource </summary>
	  void AddFilterSource(OID filterOID, OID sourceObjectID, bool processChildren); /// <summary> Proxied method: AddFilterSources </summary>
	  /// <summary>
	  /// sourceObjectIDs and processChildren are parallel arrays, one processChildren flag per
	  /// source.
	  /// </summary>
	  void AddFilterSources(OID filterOID, OID[] sourceObjectIDs, bool[] processChildren); /// <summary> Proxied method: RemoveFilterSource </summary>
	  void RemoveFilterSource(OID filterOID, OID sourceObjectID); /// <summary> Proxied method: RemoveFilterSources </summary>
	  void RemoveFilterSources(OID filterOID, params OID[] sourceObjectIDs); /// <summary> Proxied method: GetFilterInfo </summary>
	  FilterInfo GetFilterInfo(OID filterOID); /// <summary> Proxied method: GetFilterInfos </summary>
	  FilterInfo[] GetFilterInfos(params OID[] filterOIDs); /// <summary> Proxied method: GetFilterInfos </summary>
	  FilterInfo[] GetFilterInfos(OID virtualContainerOID); /// <summary> Proxied method: GetFilterInfos </summary>
	  /// <summary>
	  /// This overload narrows the lookup to one container tag of the object. The single-argument
	  /// form above takes no tag.
	  /// </summary>
	  FilterInfo[] GetFilterInfos(OID virtualContainerOID, TPropertyTag containerTag); /// <summary> Proxied method: GetFilterOIDs </summary>
	  OID[] GetFilterOIDs(OID virtualContainerOID); /// <summary> Proxied method: GetFilterOIDs </summary>
	  OID[] GetFilterOIDs(OID virtualContainerOID, TPropertyTag containerTag); /// <summary> Proxied method: IsVirtualContainer </summary>
	  bool IsVirtualContainer(OID objectID, TPropertyTag containerTag); /// <summary> Proxied method: IsVirtualContainer </summary>
	  bool[] IsVirtualContainer(OID objectID, params TPropertyTag[] containerTags); /// <summary> Proxied method: AreVirtualContainers </summary>
	  bool[] AreVirtualContainers(OID[] objectIDs, TPropertyTag containerTag); /// <summary> Proxied method: AreVirtualContainers </summary>
	  /// <summary>
	  /// The result is a two-level bool array for objectIDs × containerTags, indexed in input
	  /// order.
	  /// </summary>
	  bool[][] AreVirtualContainers(OID[] objectIDs, TPropertyTag[] containerTags); /// <summary> Proxied method: RestrictionFromContent </summary>
	  TableRestriction RestrictionFromContent(RestrictionContent content, ISession session); /// <summary> Proxied method: RestrictionFromXml </summary>
	  TableRestriction RestrictionFromXml(object restrictionXml); /// <summary> Proxied method: GetRealObjectSourceOID </summary>
	  OID GetRealObjectSourceOID(OID containerObjectOID, TPropertyTag containerTag);
	}

	/// <summary>
	/// This enum has no access modifier, so it is internal to its assembly. unknown is -1, so
	/// default(ConditionValue) is vBoolean (0).
	/// </summary>
	enum ConditionValue {
		unknown = -1,      // Значение неопознано.
		vBoolean = 0,      // Значение типа Boolean.
		vText = 1,         // Значение типа Text.
		vLong = 2,         // Значение типа Long (numeric).
		vDouble = 3,       // Значение типа Double (numeric).
		vCurrency = 4,     // Значение типа Currency.
		vDateTime = 5,     // Значение типа DateTime.
		vDictionary = 6,   // Имя поля (Dictionary).
		vBinaryString = 7, // Бинарная строка (для последующей обработки).
		vCurrentDateString = 8, // Строка, обозначающая текущую дату.
		vExtended = 9      // Значение, формируемое при помощи внешнего обработчика.
	}
	  
}
