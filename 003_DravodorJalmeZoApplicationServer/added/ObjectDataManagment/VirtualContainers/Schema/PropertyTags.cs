namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema
{
	using DS;

	/// <summary>
	/// Tags of virtual containers: a container object lists its filter objects, and each filter
	/// names the container tag it fills, whether objects may be created in it and the objects it
	/// searches. No part held these tags; the ids are this build's own, next to the other system
	/// tags.
	/// </summary>
	public static class PropertyTags
	{
		/// <summary>The filter objects of a virtual container; PT_MV_OID.</summary>
		public static readonly TPropertyTag FilterContainer = new TPropertyTag(ptmvOID.ConstVal, -4050);
		/// <summary>Whether objects may be created in the container the filter fills; PT_BOOLEAN.</summary>
		public static readonly TPropertyTag FilterEnableCreation = new TPropertyTag(ptBoolean.ConstVal, -4049);
		/// <summary>The container tag the filter fills, as its 32-bit value; PT_LONG.</summary>
		public static readonly TPropertyTag FilterContainerTag = new TPropertyTag(ptLong.ConstVal, -4048);
		/// <summary>Objects the filter searches without their children; PT_MV_OID.</summary>
		public static readonly TPropertyTag FilterSourcesToNotProcessChildren = new TPropertyTag(ptmvOID.ConstVal, -4047);
		/// <summary>Objects the filter searches together with their children; PT_MV_OID.</summary>
		public static readonly TPropertyTag FilterSourcesToProcessChildren = new TPropertyTag(ptmvOID.ConstVal, -4046);
		/// <summary>The filter's restriction (a serialized RestrictionContent), read and written as a stream; PT_BINARY.</summary>
		public static readonly TPropertyTag FilterRestriction = new TPropertyTag(ptBinary.ConstVal, -4045);
	}
}
