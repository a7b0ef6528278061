/*
 * Internal contract giving column display data for a NodeType and attribute descriptions for given
 * column names.
 */
using Dravodor.JalmeZo.ObjectModel.Data;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Columns
{
  internal interface IColumnNames
  {
    ColumnData[] GetDisplayNames(NodeType nodeType);
    IAttributeDescriptionHolder[] GetUserAttributes(string[] columnNames);
  }
}
