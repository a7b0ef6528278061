/*
 * Rejects object and container-tag pairs that are writable virtual containers. It asks the
 * injected manager which pairs are virtual and which of those are read-only, in one batch call. It
 * then walks the jagged results and throws an ArgumentException for the first pair that is virtual
 * but not read-only. Read-only virtual containers and non-virtual pairs pass.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
	using Converters = Converters;

	class VirtualContainerValidator : IVirtualContainerValidator
	{
		#region Constructors
		public VirtualContainerValidator(IVirtualContainersManagerInternal virtualContainersManager)
		{
			if(virtualContainersManager == null)
				throw new ArgumentNullException("virtualContainersManager");
			_VirtualContainersManager = virtualContainersManager;
		}
		#endregion
		#region Private variables
		private IVirtualContainersManagerInternal _VirtualContainersManager;
		#endregion
		#region Implementation of Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.IVirtualContainerValidator
		public void ValidateNotVirtualContainers(DS.OID[] objectIDs, DS.TPropertyTag[][] containerTags)
		{
			bool[][] areVirtualContainers, areReadOnlyVirtualContainers;

			areVirtualContainers = _VirtualContainersManager.AreVirtualContainers(objectIDs, containerTags, out areReadOnlyVirtualContainers);

			for(int i = 0; i < areVirtualContainers.Length; ++i)
			{
				// A null row is skipped. Row i and column j are taken as lining up with
				// objectIDs[i] and containerTags[i][j], and the read-only array is indexed the
				// same way.
				if(areVirtualContainers[i] != null)
				{
					for (int j = 0; j < areVirtualContainers[i].Length; ++j)
					{
						if (areVirtualContainers[i][j] && !areReadOnlyVirtualContainers[i][j])
						{
							throw new ArgumentException(string.Format(Resource.ObjectIsVirtualContainer, Converters.OID.ToString(objectIDs[i]), Converters.PropertyTag.ToInt32(containerTags[i][j])));
						}
					}
				}
			}
		}
		#endregion
	}
}
