/*
 * Changes Cursor.Current for the lifetime of the object and restores the cursor that was current
 * before when disposed, so it fits a using block; SystemWaitCursor presets the wait cursor.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.FUIS
{
    public class SystemCursorChanger : IDisposable
    {
        private Cursor _OldCursor;

        public SystemCursorChanger(Cursor newCursor)
        {
            _OldCursor = Cursor.Current;
            Cursor.Current = newCursor;
        }

        public void Dispose()
        {
            Cursor.Current = _OldCursor;
        }
    }

    public class SystemWaitCursor : SystemCursorChanger
    {
        public SystemWaitCursor()
            : base(Cursors.WaitCursor)
        { }
    }
}
