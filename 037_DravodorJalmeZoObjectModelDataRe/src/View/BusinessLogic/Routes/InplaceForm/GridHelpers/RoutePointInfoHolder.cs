using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using System.Drawing;
using GridRow = SourceGrid.Grid.GridRow;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers
{
    /// <summary>
    /// Encapsulates point route info holder.
    /// </summary>
    internal class RoutePointInfoHolder : BaseRoutePointInfoHolder
    {
        /// <summary>
        /// Point state image.
        /// </summary>
        private Image _PointStateImage;

        /// <summary>
        /// Gets image for the state of the point in the route.
        /// </summary>
        public Image PointStateImage
        {
            // Null until assigned. The setter is internal, so only this assembly sets the image
            // for the point's state.
            get { return _PointStateImage; }
            internal set { _PointStateImage = value; }
        }
    }
}
