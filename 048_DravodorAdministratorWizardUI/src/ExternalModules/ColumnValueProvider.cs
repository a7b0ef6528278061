/*
 * Wraps another IColumnValueProvider and forwards every grid event and cell query to it, changing
 * only the values shown for three module columns. QueryCellValue turns the StartupType and
 * ModuleStatus attributes into display strings through ModuleProperty and draws the Category
 * column as an icon bitmap. All other columns, and the Category column of rows whose status is
 * NoAssembly, get the wrapped provider's value. The class keeps no state of its own beyond the
 * wrapped provider.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using ModuleInfo = Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using System.Drawing.Imaging;
using System.Drawing;

namespace Dravodor.AdministratorWizard.UI.ExternalModules
{
    public class ColumnValueProvider : IColumnValueProvider
    {
        /// <summary>
        /// Receives every call this class does not answer itself; it is only assigned in the
        /// constructor.
        /// </summary>
        private IColumnValueProvider _ColumnValueProviderBase;

        public ColumnValueProvider(IColumnValueProvider columnValueProviderBase)
        {
            _ColumnValueProviderBase = columnValueProviderBase;
        }

        #region IColumnValueProvider Members

        public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            _ColumnValueProviderBase.EditingControlShowing(e);
        }

        public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
        {
            _ColumnValueProviderBase.CacheData(firstRow, lastRow, cachedObjects);
        }

        public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _ColumnValueProviderBase.CellContentClick(rowObject, columnFieldSettings, e);
        }
        public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _ColumnValueProviderBase.CellContentDoubleClick(rowObject, columnFieldSettings, e);
        }
        public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            _ColumnValueProviderBase.CellValueCommited(rowObject, columnFieldSettings, e);
        }

        public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
        {
            _ColumnValueProviderBase.CellParsing(rowObject, columnFieldSettings, e);
        }
        public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _ColumnValueProviderBase.CellEndEdit(rowObject, columnFieldSettings, e);
        }
        public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
        {
            _ColumnValueProviderBase.CellBeginEdit(rowObject, columnFieldSettings, e);
        }

        /// <summary>
        /// Chooses by the column's attribute name; each enum case reads the raw row value, converts
        /// it with ModuleProperty.GetEnumValue, passing Undefined or Unrecognized as the fallback
        /// argument, and maps the enum to its display string.
        /// </summary>
        public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            switch (columnFieldSettings.Attribute.Name)
            {
                case ModuleInfo.Attibutes.StartupType:
                    {
                        var enumValue = ModuleProperty.GetEnumValue<ModuleInfo.StartupTypeEnum>(rowObject[ModuleInfo.Attibutes.StartupType], ModuleInfo.StartupTypeEnum.Undefined);
                        return ModuleProperty.GetStartupTypeString(enumValue);
                    }
                case ModuleInfo.Attibutes.ModuleStatus:
                    {
                        var enumValue = ModuleProperty.GetEnumValue<ModuleInfo.StatusEnum>(rowObject[ModuleInfo.Attibutes.ModuleStatus], ModuleInfo.StatusEnum.Unrecognized);
                        return ModuleProperty.GetStatusString(enumValue);
                    }
                case ModuleInfo.Attibutes.Category:
                    {
                        // The status column is read here even though Category was requested; rows
                        // whose status resolves to NoAssembly keep the wrapped provider's category
                        // value instead of the icon.
                        if (ModuleProperty.GetEnumValue<ModuleInfo.StatusEnum>(rowObject[ModuleInfo.Attibutes.ModuleStatus], ModuleInfo.StatusEnum.Unrecognized) == ModuleInfo.StatusEnum.NoAssembly)
                            return _ColumnValueProviderBase.QueryCellValue(rowObject, columnFieldSettings, e);

                        // The icon is loaded from an embedded resource found relative to
                        // IconManager's type and added to the shared ImageList, so it comes back
                        // as an Image at the list's image size.
                        using (System.Drawing.Icon ico = new System.Drawing.Icon(typeof(IconManager), @"Icons.component_red.ico"))
                            IconManager.ImageList.Images.Add(ico);
                        // Add appends to the end, so the new image sits at Count - 1: with five
                        // images already present it lands at index 5, is copied, and RemoveAt(5)
                        // brings the count back to five, leaving the shared list as it was.
                        int iIcon = IconManager.ImageList.Images.Count - 1;
                        Bitmap _Icon = new Bitmap(IconManager.ImageList.Images[iIcon]);
                        IconManager.ImageList.Images.RemoveAt(iIcon);
                        ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
                        // Using the same colour as both the low and the high key makes exactly the
                        // pixels of IconManager.BackColor transparent when the copy is drawn
                        // below.
                        attributes.SetColorKey(IconManager.BackColor, IconManager.BackColor);
                        Bitmap bmp = new Bitmap(_Icon.Width, _Icon.Height);

                        using (var gfx = Graphics.FromImage(bmp))
                        {
                            gfx.DrawImage(_Icon, new Rectangle(0, 0, _Icon.Width, _Icon.Height),0,0,_Icon.Width,_Icon.Height, GraphicsUnit.Pixel, attributes);
                        }
                        _Icon.Dispose();
                        attributes.Dispose();

                        // The intermediate bitmap and attributes are disposed here, while a new
                        // bitmap is created and returned on each query for this column.
                        return bmp;
                    }
                default:
                    {
                        return _ColumnValueProviderBase.QueryCellValue(rowObject, columnFieldSettings, e);
                    }
            }

        }


        public void CellClick(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder rowObject, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.IDataGridViewFieldSettings columnFieldSettings, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            _ColumnValueProviderBase.CellClick(rowObject, columnFieldSettings, e);
        }

        public void CellMouseMove(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder rowObject, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.IDataGridViewFieldSettings columnFieldSettings, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            _ColumnValueProviderBase.CellMouseMove(rowObject, columnFieldSettings, e);
        }

        public void MouseMove(System.Windows.Forms.DataGridView dataGridView, System.Windows.Forms.MouseEventArgs e)
        {
            _ColumnValueProviderBase.MouseMove(dataGridView, e);
        }

        #endregion
    }

}
