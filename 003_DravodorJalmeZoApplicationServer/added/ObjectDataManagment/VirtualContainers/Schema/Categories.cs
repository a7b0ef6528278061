namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema
{
	/// <summary>
	/// Category of the filter objects a virtual container lists. No part held it; the OID is this
	/// build's own.
	/// </summary>
	public static class Categories
	{
		public static readonly DS.OID CategoryVirtualContainerFilterOID = Converters.OID.FromString("0000000431BAF1AF916D43B2A7FC291E62330964");
	}
}
