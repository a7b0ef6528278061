/*
 * Forces an ErrorProvider to redraw a control's error icon by clearing the error, letting pending
 * messages run through Application.DoEvents, then setting the same text again. Only a non-null
 * error text is reapplied.
 */
using System.Windows.Forms;

namespace Dravodor.FUIS
{
    public static class ErrorProviderDrawing
    {
        #region Public Static Member Functions
        public static void Redraw(ErrorProvider errorProvider, Control control)
        {
            string errorText = errorProvider.GetError(control);
            if (errorText != null)
            {
                ErrorBlinkStyle oldBlinkStyle = errorProvider.BlinkStyle;
                bool dontBlink = oldBlinkStyle == ErrorBlinkStyle.NeverBlink;
                // Blinking is switched off while the error is removed and restored, and the
                // finally block puts the old style back even if SetError or DoEvents throws. A
                // provider already set to NeverBlink is left untouched.
                if (!dontBlink)
                { errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink; }
                try
                {
                    errorProvider.SetError(control, null);
                    Application.DoEvents();
                    errorProvider.SetError(control, errorText);
                }
                finally
                {
                    if (!dontBlink)
                    { errorProvider.BlinkStyle = oldBlinkStyle; }
                }
            }
        }
        #endregion
    }
}
