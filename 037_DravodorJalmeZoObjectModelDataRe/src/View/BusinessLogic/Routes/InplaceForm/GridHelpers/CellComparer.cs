/*
 * Orders grid rows that are either route headers or points on a route, keeping points grouped with
 * their route. Compare maps each row's tag to its route and orders by route sort index, then
 * within one route by cell value and point sort index. SortingRangeRows must run before a sort so
 * the stored direction can invert the index comparisons.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers
{
  using System;
  using System.Collections;
  using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;

  using XPoint = System.Drawing.Point;
  using SourceGrid;
  using SCell = SourceGrid.Cells.Cell;

  internal class CellComparer : IComparer
  {
    #region Fields

    /// <summary>
    /// Compares the cells' own values; used only within one route.
    /// </summary>
    private IComparer _BaseComparer = new ValueCellComparer();

    #endregion Fields

    #region Methods
    /// <summary>
    /// Defaults to false, so index comparisons stay inverted until an ascending sort is recorded.
    /// </summary>
    private bool _Ascending;

    public void SortingRangeRows(object sender, SortRangeRowsEventArgs e)
    {
      _Ascending = e.Ascending;
    }
    public int Compare(object x, object y)
    {
      SCell cellA = x as SCell;
      SCell cellB = y as SCell;

      BaseRouteInfoHolder routeHolderA = (cellA.Row as RowInfo).Tag as BaseRouteInfoHolder;
      BaseRouteInfoHolder routeHolderB = (cellB.Row as RowInfo).Tag as BaseRouteInfoHolder;

      // True when both rows are points; both are then mapped to their routes and reach the shared
      // comparison.
      bool bBoth = routeHolderA == null && routeHolderB == null;

      int iResult = 0;
      if (routeHolderA == null)
      {
        routeHolderA = ((BaseRoutePointInfoHolder)(cellA.Row as RowInfo).Tag).Route;

        if (routeHolderB != null && !bBoth)
        {
          iResult = _CompareRoutes(routeHolderA, routeHolderB);

          // A point compared with the header of its own route never yields zero; the sign depends
          // only on direction.
          if (iResult == 0)
          {
            if (_Ascending == false)
              return -1;
            else
              return 1;
          }
          else
            return iResult;
        }
      }

      if (routeHolderB == null)
      {
        routeHolderB = ((RoutePointInfoHolder)(cellB.Row as RowInfo).Tag).Route;
        
        if (routeHolderA != null && !bBoth)
        {
          iResult = _CompareRoutes(routeHolderA, routeHolderB);

          if (iResult == 0)
          {
            if (_Ascending == false)
              return 1;
            else
              return -1;
          }
          else
            return iResult;
        }
      }


      // usporedi same routes
      iResult = _CompareRoutes(routeHolderA, routeHolderB);
      if (iResult != 0)
        return iResult;

      // nisu header cells - vec poredaj points, imaju istu routu
      return _CompareRoutePoints(cellA, cellB);
    }

    private int _CompareRoutes(BaseRouteInfoHolder routeHolderA, BaseRouteInfoHolder routeHolderB)
    {
      // Negated for descending, so indices 2 and 5 give -1 ascending and 1 descending.
      int iResult = routeHolderA.SortIndex.CompareTo(routeHolderB.SortIndex);

      if (_Ascending == false)
        return iResult * -1;

      return iResult;
    }

    private int _CompareRoutePoints(SCell a, SCell b)
    {
      // Not inverted by direction, unlike the index comparisons.
      int iRes = _BaseComparer.Compare(a, b);
      if (iRes != 0)
        return iRes;
      
      BaseRoutePointInfoHolder routePointHolderA = (a.Row as RowInfo).Tag as BaseRoutePointInfoHolder;
      BaseRoutePointInfoHolder routePointHolderB = (b.Row as RowInfo).Tag as BaseRoutePointInfoHolder;

      // Two header rows of the same route compare as equal here.
      if (routePointHolderA == null || routePointHolderB == null)
        return iRes;

      iRes = routePointHolderA.SortIndex.CompareTo(routePointHolderB.SortIndex);
      if (_Ascending == false)
        return iRes * -1;

      return iRes;
    }
    #endregion Methods
  }
}
