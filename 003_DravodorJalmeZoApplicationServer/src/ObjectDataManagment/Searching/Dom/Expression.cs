/*
 * Abstract base of the search query tree. The XmlInclude list names the derived node types that
 * XmlSerializer may meet behind a member typed as Expression.
 */
using System;
using DS;
using System.Xml.Serialization;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	/// <summary>
	/// Корневой класс дерева запроса.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(BinaryOperatorExpression)), XmlInclude(typeof(FieldReferenceExpression)), XmlInclude(typeof(MultiOperatorExpression)), XmlInclude(typeof(PrimitiveValueExpression)), XmlInclude(typeof(RangeExpression)), XmlInclude(typeof(RelativeDateTimeExpression)), XmlInclude(typeof(UnaryOperatorExpression)), XmlInclude(typeof(FormattedPrimitiveValueExpression)), XmlInclude(typeof(NDaysExpression))]
	public abstract class Expression
	{
		/// <summary>
		/// Protected, so only derived node types can be created.
		/// </summary>
		protected Expression()
		{
		}
	}
}
