using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using System.Drawing;
using GridRow = SourceGrid.Grid.GridRow;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers
{
    /// <summary>
    /// Encapsulates rout info row holder.
    /// </summary>
    internal class RouteInfoHolder : BaseRouteInfoHolder
    {
        /// <summary>
        /// Route image.
        /// </summary>
        private Image _Image;

        /// <summary>
        /// Gets image (state image) for the route.
        /// </summary>
        public Image Image
        {
            // Null until assigned. The setter is internal, so only this assembly sets the route's
            // state image.
            get { return _Image; }
            internal set { _Image = value; }
        }
    }
}
