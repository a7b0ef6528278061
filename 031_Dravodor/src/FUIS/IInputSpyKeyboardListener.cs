namespace Dravodor.FUIS
{
    /// <summary>
    /// Receives the keyboard input seen by InputSpy on the listener's thread. Returning true
    /// swallows the key.
    /// </summary>
    public interface IInputSpyKeyboardListener
    {
        bool OnInputSpyKeyDown(InputSpyKeyEventArgs e);
        bool OnInputSpyKeyUp(InputSpyKeyEventArgs e);
    }
}
