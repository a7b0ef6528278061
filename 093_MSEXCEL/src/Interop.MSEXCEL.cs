/*
 * Holds integer enums for subtotal position, column data formats, drawing-object display, query
 * source, and web formatting and selection, with every member given an explicit value.
 */
namespace MSEXCEL
{
	public enum xLSubtototalLocationType
	{
		xlAtTop = 1,
		xlAtBottom = 2
	}

	public enum xlColumnDataType
	{
		xlGeneralFormat = 1,
		xlTextFormat = 2,
		xlMDYFormat = 3,
		xlDMYFormat = 4,
		xlYMDFormat = 5,
		xlMYDFormat = 6,
		xlDYMFormat = 7,
		xlYDMFormat = 8,
		xlSkipColumn = 9,
		xlEMDFormat = 10
	}

	public enum xlDisplayDrawingObjects
	{
		/// <summary>
		/// This value is negative and out of order with its siblings, so conversions from int must
		/// use these exact numbers.
		/// </summary>
		xlDisplayShapes = -4104,
		xlHide = 3,
		xlPlaceholders = 2
	}

	public enum xlQueryType
	{
		xlODBCQuery = 1,
		xlDAORecordSet = 2,
		/// <summary>
		/// There is no member for 3, so casting 3 gives an unnamed value.
		/// </summary>
		xlWebQuery = 4,
		xlOLEDBQuery = 5,
		xlTextImport = 6,
		xlADORecordset = 7
	}

	public enum xlWebFormatting
	{
		xlWebFormattingAll = 1,
		xlWebFormattingRTF = 2,
		xlWebFormattingNone = 3
	}

	public enum xlWebSelectionType
	{
		xlEntirePage = 1,
		xlAllTables = 2,
		xlSpecifiedTables = 3
	}
}
