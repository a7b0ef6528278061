/*
 * Fills a column record with fallback values, which the settings collection keeps as its default
 * scheme until Load replaces it with the first stored element; Add copies its widths, alignment,
 * sort, visibility, format and colour into each new column.
 */
#region Using Directives


#endregion

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
    /// <summary>
    /// Класс, информация о колонках по умолчанию. Server DataSet.xml
    /// </summary>
    public class DefaultColumnScheme : FieldAttributes
    {
        #region ctor

        /// <summary>
        /// Defailt constructor
        /// </summary>
        public DefaultColumnScheme()
        {
            this.DisplayName = "";
            this.DisplayLabel = "";
            this.DisplayFormat = "";
            // New columns start 120 wide, with 20 as the minimum and 2048 as the maximum.
            this.Width = 120;
            this.MinimumWidth = 20;
            this.ColumnWidthMax = 2048;
            this.ColumnAlignment = "ColumnAlignmentLeft";
            this.DisplayFormat = "";
            this.KindType = (int)EKindType.kindtypeValue;
            this.Kind = "";
            this.SortOrderXML = -1;
            this.SortIndex = 0;
            this.Type = "A";
            this.Guid = "";
            this.Format = null;
            this.BkColor = null;
            this.Visible = true;
            this.Removable = true;
            this.Version = 2;
        }

        #endregion ctor
    }
}
