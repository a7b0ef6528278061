namespace Dravodor.FUIS
{
    /// <summary>
    /// Receives the mouse input seen by InputSpy on the listener's thread. Returning true
    /// swallows the input.
    /// </summary>
    public interface IInputSpyMouseListener
    {
        bool OnInputSpyMouseDown(InputSpyMouseEventArgs e);
        bool OnInputSpyMouseUp(InputSpyMouseEventArgs e);
        bool OnInputSpyMouseMove(InputSpyMouseEventArgs e);
        bool OnInputSpyMouseWheel(InputSpyMouseEventArgs e);
    }
}
