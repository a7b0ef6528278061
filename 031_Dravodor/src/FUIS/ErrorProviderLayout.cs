/*
 * Moves the error icon of every given control over the control's own bounds by giving it a
 * negative icon padding.
 */
using System.Windows.Forms;

namespace Dravodor.FUIS
{
    public static class ErrorProviderLayout
    {
        #region Public Static Member Functions
        public static void SetInternalLayout(ErrorProvider errorProvider, int kerning, params Control[] controls)
        {
            // The padding is the icon width plus one, made negative, then moved by kerning.
            // Example: a 16-pixel icon with kerning 0 gives -17, and kerning 2 gives -15.
            int leftPadding = -errorProvider.Icon.Width - 1 + kerning;
            for (int i = 0; i < controls.Length; i++)
            { errorProvider.SetIconPadding(controls[i], leftPadding); }
        }
        public static void SetInternalLayout(ErrorProvider errorProvider, params Control[] controls)
        { SetInternalLayout(errorProvider, 0, controls); }
        #endregion
    }
}
