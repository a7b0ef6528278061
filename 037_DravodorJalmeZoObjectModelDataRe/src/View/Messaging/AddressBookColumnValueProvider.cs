/*
 * Wraps another column value provider and hands every grid event to it unchanged, except for cell
 * value queries. For rows whose object is in the user category, the email address column shows the
 * user's login string instead of the stored value. For those rows the address type column shows
 * the fixed type. In every other case the query also goes to the wrapped provider, so this class
 * only overrides what those two columns display.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
  public class AddressBookColumnValueProvider : IColumnValueProvider
  {
    #region Private members
    /// <summary>
    /// The wrapped provider receives every call. No member checks it for null, so a null passed to
    /// the constructor only fails later, at the first grid event.
    /// </summary>
    private IColumnValueProvider _DefaultColumnValueProvider;

    #endregion

    public AddressBookColumnValueProvider(IColumnValueProvider defaultColumnValueProvider)
    {
      this._DefaultColumnValueProvider = defaultColumnValueProvider;
    }

    #region Implementation of IColumnValueProvider

    /// <summary>
    /// This member and every other member apart from QueryCellValue pass their arguments straight
    /// through. Behaviour for editing, clicks, parsing and caching is therefore exactly that of the
    /// wrapped provider.
    /// </summary>
    public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
    {
      _DefaultColumnValueProvider.EditingControlShowing(e);
    }

    public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
    {
      _DefaultColumnValueProvider.CacheData(firstRow, lastRow, cachedObjects);
    }

    public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
    {
      _DefaultColumnValueProvider.CellContentClick(rowObject, columnFieldSettings, e);
    }

    public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
    {
      _DefaultColumnValueProvider.CellContentDoubleClick(rowObject, columnFieldSettings, e);
    }

    public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
    {
      _DefaultColumnValueProvider.CellValueCommited(rowObject, columnFieldSettings, e);
    }

    public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
    {
      _DefaultColumnValueProvider.CellParsing(rowObject, columnFieldSettings, e);
    }

    public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
    {
      _DefaultColumnValueProvider.CellEndEdit(rowObject, columnFieldSettings, e);
    }

    public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
    {
      _DefaultColumnValueProvider.CellBeginEdit(rowObject, columnFieldSettings, e);
    }

    public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
    {
      // We need to update user services data in address book in some cases
      // 1-st case: PR_EMAIL_ADDRESS == UserLogin property
      // 2-st case: PR_ADDR_TYPE == 'JALMEZO' 
      // if object is user
      if (rowObject.Session.CategoriesManager.IsObjectBelongToCategory(rowObject.Id, Categories.CategoryUserOID))
      {
        // first case...
        if (columnFieldSettings.Attribute.Tag.IsEquals(AddressContainerObject.Attributes.PR_EMAIL_ADDRESS.Tag))
        {
          var userLoginProperty = rowObject[PropertyTags.UserLogin];
          // The login is returned only when the property is present and its tag type is 30.
          // Otherwise the email column drops out of this branch and is answered by the wrapped
          // provider at the end.
          if (userLoginProperty != null && userLoginProperty.Exists && userLoginProperty.Tag.Type == 30)
          {
            return userLoginProperty.StringValue;
          }
        }
          // second case ...
        else if (columnFieldSettings.Attribute.Tag.IsEquals(AddressContainerObject.Attributes.PR_ADDR_TYPE.Tag))
        {
          // Users always show the fixed type "JALMEZO", whatever value is stored.
          return "JALMEZO";
        }
      }

      // This line is reached for non-user rows, for any other column, and for a user's email
      // column when no usable login property exists.
      return _DefaultColumnValueProvider.QueryCellValue(rowObject, columnFieldSettings, e);
    }

    public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
    {
      _DefaultColumnValueProvider.CellClick(rowObject, columnFieldSettings, e);
    }

    public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
    {
      _DefaultColumnValueProvider.CellMouseMove(rowObject, columnFieldSettings, e);
    }

    public void MouseMove(DataGridView dataGridView, MouseEventArgs e)
    {
      _DefaultColumnValueProvider.MouseMove(dataGridView, e);
    }

    #endregion
  }
}
