/*
 * Holds one grid column together with a property tag and an integer index; it only stores these
 * three values and has no behaviour of its own.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers
{
  using System.Windows.Forms;
  using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;

  internal class ColumnInfo
  {
    #region Properties
    #region Column

    public SourceGrid.Grid.GridColumn Column
    {
      get;
      set;
    }

    #endregion Column

    #region Tag

    public TPropertyTag Tag
    {
      get;
      set;
    }

    #endregion Tag

    #region Index

    public int Index
    {
      get;
      set;
    }

    #endregion Index
    #endregion Properties
  }
}
