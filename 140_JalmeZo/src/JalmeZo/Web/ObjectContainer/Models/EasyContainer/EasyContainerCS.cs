/*
 * Settings objects for a grid: container-level columns, row data and view names, and per-row state
 * read by the row helpers.
 */
using System.Linq;

namespace JalmeZo.Web.ObjectContainer.Models.EasyContainer
{
	public class EasyContainerSettings
	{
		public EasyColumnSettings[] Columns { get; set; }
		public object[] RowsData { get; set; }
		public string MainDivID { get; set; }
		public string RowView { get; set; }
		public bool ShowCheckbox { get; set; }

		/// <summary>
		/// Sum of column widths, or 0 when there are no columns; widths 100 and 50 give 150.
		/// </summary>
		public int EasyContainerWidth
		{
			get
			{
				if (this.Columns == null || this.Columns.Length == 0)
				{
					return 0;
				}
				return this.Columns.Sum(item => item.Width);
			}
		}
	}

	public class EasyContainerRowSettings
	{
		public EasyColumnSettings[] Columns { get; set; }
		public bool ShowCheckbox { get; set; }
		public bool SingleSelect { get; set; }
		public object Value { get; set; }
		public int Index { get; set; }
	}
}
