/*
 * Exposes one read-only flag telling whether duplicates were found.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.SEV.Duplicates
{
    internal interface IDuplicatesFound
    {
        bool DuplicatesFound { get; }
    }
}
