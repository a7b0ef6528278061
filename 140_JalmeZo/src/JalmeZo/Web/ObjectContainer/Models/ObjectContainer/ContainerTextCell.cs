/*
 * Holds one cell's text, its Readed flag and its column's ColumnInfo.
 */
#region Using Directives


#endregion

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer
{
    public class ContainerTextCell
    {
        public string Text;
        public bool Readed;
        public ColumnInfo ColumnInfo;
    }
}
