/*
 * Declares a read-only contract that exposes a single DS OID value to callers.
 */
using DS;

namespace Dravodor.JalmeZo.SB.Shared.Interfaces
{
    public interface IUsersSubsystem
    {
        OID AuxilaryFoldersRoot { get; }
    }
}
