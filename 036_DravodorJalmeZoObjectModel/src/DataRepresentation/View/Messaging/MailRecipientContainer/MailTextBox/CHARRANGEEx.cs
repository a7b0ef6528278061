using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    /// <summary>
    /// A character range of a rich edit control (the Win32 CHARRANGE: first and last-plus-one
    /// character position).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CHARRANGEEx
    {
        public int cpMin;
        public int cpMax;

        public CHARRANGEEx(int min, int max)
        {
            cpMin = min;
            cpMax = max;
        }
    }
}
