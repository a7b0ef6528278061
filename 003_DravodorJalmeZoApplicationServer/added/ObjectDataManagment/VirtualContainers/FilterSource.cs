using System;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
	/// <summary>
	/// An object whose contents a filter searches, with or without its child objects.
	/// </summary>
	[Serializable]
	public struct FilterSource
	{
		public DS.OID SourceOID;
		public bool ProcessChildren;

		public FilterSource(DS.OID sourceOID, bool processChildren)
		{
			SourceOID = sourceOID;
			ProcessChildren = processChildren;
		}
	}
}
