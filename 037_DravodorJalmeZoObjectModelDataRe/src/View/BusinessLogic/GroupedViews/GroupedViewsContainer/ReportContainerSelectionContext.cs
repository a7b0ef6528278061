/*
 * Keeps the current and previous grouped-view selection with their indexes, and raises cancellable
 * BeforeSelect and AfterSelect events. Both events pass SelectedGroupedView as the sender, not
 * this context.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer
{
    using System.ComponentModel;

    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.GroupedViews.GroupedViewsContainer;

    internal class ReportContainerSelectionContext
    {
        public IGroupedViewControl LastSelectedGroupedView { get; set; }

        public int LastSelectedIndex { get; set; }

        public IGroupedViewControl SelectedGroupedView { get; set; }

        public int SelectedIndex { get; set; }

        public event CancelEventHandler BeforeSelect;

        /// <summary>
        /// Returns true when there is no handler or Cancel ends false; all handlers share one args
        /// object, so the last handler to set Cancel decides.
        /// </summary>
        public bool OnBeforeSelect()
        {
            CancelEventArgs args = new CancelEventArgs();

            if (BeforeSelect != null)
            {
                BeforeSelect(this.SelectedGroupedView, args);
            }

            return !args.Cancel;
        }

        public event System.EventHandler AfterSelect;

        public void OnAfterSelect()
        {
            if (AfterSelect != null)
            {
                AfterSelect(this.SelectedGroupedView, System.EventArgs.Empty);
            }
        }
    }
}
