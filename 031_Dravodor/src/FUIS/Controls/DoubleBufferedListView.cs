using System.Windows.Forms;

namespace Dravodor.FUIS.Controls
{
    /// <summary>
    /// ListView painted through a back buffer, so large lists do not flicker while updating.
    /// </summary>
    public class DoubleBufferedListView : ListView
    {
        public DoubleBufferedListView()
        {
            DoubleBuffered = true;
        }
    }
}
