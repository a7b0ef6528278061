namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	/// <summary>
	/// Marks an expression node that ExpressionTranslator returns as it is, without wrapping it
	/// in a sub-object (meta data) lookup.
	/// </summary>
	public interface IMetaDataSkipable
	{
	}
}
