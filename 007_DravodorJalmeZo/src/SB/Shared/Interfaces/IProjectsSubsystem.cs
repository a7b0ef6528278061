/*
 * Exposes two project archive folder ids and the tag for designed document types.
 */
using DS;

namespace Dravodor.JalmeZo.SB.Shared.Interfaces
{
	public interface IProjectsSubsystem
	{
		OID ProjectsArchiveFolderID { get; }
		OID ProjectsSignedArchiveFolderID { get; }
		TPropertyTag DesignedDocTypes { get; }
	}
}
