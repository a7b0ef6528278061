using System;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
	/// <summary>
	/// A virtual container's filter: the filter object, the container tag it fills, its
	/// restriction and the objects it searches. Null Sources means none chosen; an empty array
	/// means the whole database.
	/// </summary>
	[Serializable]
	public struct FilterInfo
	{
		public DS.OID FilterOID;
		public string Name;
		public DS.TPropertyTag ContainerTag;
		public RestrictionContent RestrictionContent;
		public FilterSource[] Sources;
		public bool EnableCreation;

		public FilterInfo(DS.OID filterOID, string name, DS.TPropertyTag containerTag, RestrictionContent restrictionContent, FilterSource[] sources)
		{
			FilterOID = filterOID;
			Name = name;
			ContainerTag = containerTag;
			RestrictionContent = restrictionContent;
			Sources = sources;
			EnableCreation = false;
		}

		/// <summary>
		/// Makes every given object a source, all with the same children flag.
		/// </summary>
		public void SetFilterSources(DS.OID[] sourceOIDs, bool processChildren)
		{
			Sources = new FilterSource[sourceOIDs.Length];
			for (int i = 0; i < sourceOIDs.Length; i++)
				Sources[i] = new FilterSource(sourceOIDs[i], processChildren);
		}
	}
}
