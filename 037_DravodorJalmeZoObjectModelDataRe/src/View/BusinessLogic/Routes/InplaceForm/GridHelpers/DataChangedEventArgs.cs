using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers
{
    /// <summary>
    /// Data changed event holder.
    /// </summary>  
    public class DataChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Context of data change.
        /// </summary>
        private DataChangedContext _Context;

        /// <summary>
        /// Rows to be updated.
        /// </summary>
        private SourceGrid.Grid.GridRow[] _Rows;

        /// <summary>
        /// Inits a new instance of <see cref="DataChangedEventArgs"/>
        /// </summary>
        /// <param name="context">
        /// Data changing context.
        /// </param>
        /// <param name="rows">
        /// Effected rows.
        /// </param>
        public DataChangedEventArgs(DataChangedContext context, SourceGrid.Grid.GridRow[] rows)
        {
            // Both values are stored as given, with no null check.
            _Context = context;
            // The array is kept by reference, not copied, so later changes the caller makes to it
            // show through Rows.
            _Rows = rows;
        }

        /// <summary>
        /// Gets rows to be updated.
        /// </summary>
        public SourceGrid.Grid.GridRow[] Rows
        {
            get
            {
                // Returns the same array instance passed to the constructor, or null if null was
                // passed.
                return _Rows;
            }
        }

        /// <summary>
        /// Gets data changing context.
        /// </summary>
        public DataChangedContext Context
        {
            get
            {
                return _Context;
            }
        }
    }
}
