namespace Dravodor.FUIS.Wizard.Blocks
{
    /// <summary>
    /// Marks a page that is itself the action it supplies (the page also implements IAction).
    /// The actions page takes such a page as one action.
    /// </summary>
    public interface IActionSupplier
    {
    }
}
