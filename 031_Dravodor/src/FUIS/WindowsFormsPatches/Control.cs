using System.Reflection;

namespace Dravodor.FUIS.WindowsFormsPatches
{
    /// <summary>
    /// Fixes for standard controls.
    /// </summary>
    public static class Control
    {
        private static readonly PropertyInfo _DoubleBufferedProperty =
            typeof(System.Windows.Forms.Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Stops the control from flickering while it repaints by switching on its (protected)
        /// double buffering.
        /// </summary>
        public static void Unflick(System.Windows.Forms.Control control)
        {
            _DoubleBufferedProperty.SetValue(control, true, null);
        }
    }
}
