namespace Dravodor.JalmeZo.ObjectModel.Data.Views
{
	using ApplicationServer.ObjectDataManagment.Views;
	using ExpressionMetadata = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.ExpressionTranslator.ExpressionMetadata;

	/// <summary>
	/// Class holding variuos settings for a view.
	/// </summary>
	public class ViewInformation
	{
		/// <summary>
		/// Gets or sets the ViewDescriptor that defines the view.
		/// </summary>
		public ViewDescriptor ViewDescriptor { get; set; }

		/// <summary>
		/// Gets or sets the columns used in the view.
		/// </summary>
		public IFieldSettings[] Columns { get; set; }
		
		/// <summary>
		/// Gets or sets the expression tree used to search in the view.
		/// </summary>
		public ExpressionMetadata Expression { get; set; }
		
		/// <summary>
		/// Gets or sets the type of look use for the columns in the view.
		/// </summary>
		public ColumnSizeMode ColumnSizeMode { get; set; }
		
		/// <summary>
		/// Gets or sets the columns for mobile items.
		/// </summary>
		public IFieldSettings[] MobileColumns { get; set; }
		
		/// <summary>
		/// Gets or sets the name of the selected quick searching field.
		/// </summary>
		public string QuickSearchSelectedFieldName { get; set; }
	}
}
