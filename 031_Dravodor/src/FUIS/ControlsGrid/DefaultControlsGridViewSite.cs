using Dravodor.FUIS.ControlsGrid.Interface;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// View site used until the owner sets its own: fixed row gaps, no reaction to row changes.
    /// </summary>
    internal class DefaultControlsGridViewSite : IControlsGridViewSite
    {
        public void AfterRowVisibleChanged(IControlsGridRow row)
        {
        }

        public void AfterRowDisplayIndexChanged(IControlsGridRow row, int index)
        {
        }

        /// <summary>
        /// Gap between rows in normal mode.
        /// </summary>
        public int GridSeporatorHeight
        {
            get { return 2; }
        }

        /// <summary>
        /// Larger gap in design mode, which leaves room to drop a dragged row between two others.
        /// </summary>
        public int GridDesignModeSeporatorHeight
        {
            get { return 6; }
        }
    }
}
