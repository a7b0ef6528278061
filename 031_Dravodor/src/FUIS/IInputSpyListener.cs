namespace Dravodor.FUIS
{
    /// <summary>
    /// A listener registered with InputSpy for both mouse and keyboard input.
    /// </summary>
    public interface IInputSpyListener : IInputSpyMouseListener, IInputSpyKeyboardListener
    {
    }
}
