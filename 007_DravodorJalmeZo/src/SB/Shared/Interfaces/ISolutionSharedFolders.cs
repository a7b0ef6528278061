/*
 * Exposes two folder object ids, TaskArchive and AuxilaryFoldersRoot, as read-only properties.
 */
using DS;

namespace Dravodor.JalmeZo.SB.Shared.Interfaces
{
	public interface ISolutionSharedFolders
	{
		OID TaskArchive { get; }
		OID AuxilaryFoldersRoot { get; }
	}
}
