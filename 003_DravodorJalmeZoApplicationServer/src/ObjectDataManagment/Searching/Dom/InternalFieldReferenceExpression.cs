using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	/// <summary>
	/// Return object of parser.ParseQueryExpression.
	/// This is the field reference expression; e.g. [Due Date]. This object can be used as expression item for OQL-query
	///  constructing or the element of BinaryOperatorExpression.
	/// </summary>
	[Serializable]
	public class InternalFieldReferenceExpression : FieldReferenceExpression, IMetaDataSkipable
	{
		/// <summary>
		/// The copy takes every field except ParentFieldReferenceExpression, so the new reference
		/// has no parent chain. A null argument throws.
		/// </summary>
		public InternalFieldReferenceExpression(FieldReferenceExpression other)
		{
            FieldCategoryNameName = other.FieldCategoryNameName;
            FieldDisplayName = other.FieldDisplayName;
			FieldFormat	=	other.FieldFormat;
			FieldTag	=	other.FieldTag;
			FieldUniqueName	=	other.FieldUniqueName;
		}
	}
}
