using System;
using System.Runtime.InteropServices;
using Dravodor.TemplateLibrary;

namespace Dravodor.Deployment.InstallRetinue.MSI
{
  /// <summary>
  /// Wrapper for hiding the MSI progress window. 
  /// </summary>
  public class MSIWindowHider : Disposable
  {
    #region Interop stuff

    [DllImport("user32")]
    static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    [DllImport("user32")]
    static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
    [DllImport("user32")]
    static extern bool SetForegroundWindow(IntPtr hWnd);

    const int SW_HIDE = 0;
    const int SW_SHOWNORMAL = 1;
    const int SW_SHOWNOACTIVATE = 4;
    const int SW_SHOW = 5;
    const int SW_RESTORE = 9;
    #endregion

    /// <summary>
    /// Class constructor: Hides the progress window.
    /// </summary>
    /// <param name="windowCaption">Window caption to hide.</param>
    public MSIWindowHider(string windowCaption)
    {
      // Instances share static state, so hides nest with the static Hide and Show calls.
      Hide(windowCaption);
    }

    /// <summary>
    /// Class constructor: Hides the progress window.
    /// </summary>
    public MSIWindowHider() : this(null) { }

    /// <summary>
    /// Class destructor: shows the progress window again.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposing any instance shows the window at once, whatever the nesting count.
      ExplicitShow();
    }

    static void _InternalShow()
    {
      if (_MSIWindowHandle == IntPtr.Zero)
        return;
      // SW_SHOW makes the window visible, SW_RESTORE brings it back from a minimized state, then
      // it is moved to the foreground.
      ShowWindow(_MSIWindowHandle, SW_SHOW);
      ShowWindow(_MSIWindowHandle, SW_RESTORE);
      SetForegroundWindow(_MSIWindowHandle);
    }

    /// <summary>
    /// Show the progress window once every hide operation has been matched by a show.
    /// </summary>
    public static void Show()
    {
      // Each Show undoes one Hide. The window reappears only when the count returns to zero, e.g.
      // two Hides then two Shows.
      if (_RecursionCount <= 0 || --_RecursionCount != 0)
        return;
      _InternalShow();
    }

    /// <summary>
    /// Explictly show the progress window, regardless of recursion count and other hide operations.
    /// If the window is currently shown, then nothing is done.
    /// </summary>
    public static void ExplicitShow()
    {
      if (_RecursionCount > 0)
      {
        _InternalShow();
        // Resets nesting so later Show calls start from zero.
        _RecursionCount = 0;
      }
    }

    /// <summary>
    /// Hide the progress window.
    /// </summary>
    public static void Hide()
    {
      Hide(null);
    }

    /// <summary>
    /// Hide the progress window.
    /// </summary>
    /// <param name="windowCaption">Window caption to hide.</param>
    public static void Hide(string windowCaption)
    {
      // Only the outermost Hide looks up the window. The count still rises if no window is found.
      if (_RecursionCount++ != 0)
        return;
      // A null caption matches any window of this class.
      _MSIWindowHandle = FindWindow("MsiDialogCloseClass", windowCaption);
      if (_MSIWindowHandle == IntPtr.Zero)
        return;
      ShowWindow(_MSIWindowHandle, SW_HIDE);
    }

    private static IntPtr _MSIWindowHandle;
    private static int _RecursionCount;
  }
}
