using Dravodor.FUIS.ControlsGrid.Interface;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// Data site used until the owner sets its own: it allows every change and every new row.
    /// </summary>
    internal class DefaultControlsGridDataSite : IControlsGridDataSite
    {
        public void BeforeValueChanging(IControlsGridRow row, object newValue, out bool cancel)
        {
            cancel = false;
        }

        public void AfterValueChanged(IControlsGridRow row)
        {
        }

        public void BeforeRowAdd(IControlsGridRow row, out bool cancel)
        {
            cancel = false;
        }

        public void AfterRowAdd(IControlsGridRow row)
        {
        }
    }
}
