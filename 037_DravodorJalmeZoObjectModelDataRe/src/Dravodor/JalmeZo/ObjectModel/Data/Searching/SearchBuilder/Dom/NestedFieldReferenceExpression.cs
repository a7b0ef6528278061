/*
 * Field reference expression node that adds nothing to its base.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom
{
	public class NestedFieldReferenceExpression :
		FieldReferenceExpression
	{
		public NestedFieldReferenceExpression()
		{
		}
	}
}
