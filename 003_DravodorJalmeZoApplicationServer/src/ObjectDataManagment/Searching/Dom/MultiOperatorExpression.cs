/*
 * Combines any number of subexpressions under one multi-operator. The methods here never edit the
 * array in place: AddExpressions, Clear and RemoveExpressionAt each build a new array and assign
 * it to Expressions. ToString wraps each part in parentheses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	/// <summary>
	///	For multiple conditions criteria (with "AND" or "OR" operator)
	/// </summary>
	[Serializable]
	public class MultiOperatorExpression : Expression
	{
		public MultiOperatorExpression()
		{
		}
		
		
		public MultiOperatorExpression(MultiOperator multiOperator, params Expression[] expressions)
		{
			Operator		=	multiOperator;
			Expressions		=	expressions;
		}
		
		
		public MultiOperator Operator
		{
			get;
			set;
		}
		
		
		/// <summary>
		/// These entries list the allowed element types for XML. FormattedPrimitiveValueExpression
		/// is not listed.
		/// </summary>
		[XmlArrayItem(Type=typeof(BinaryOperatorExpression))]
		[XmlArrayItem(Type=typeof(NDaysExpression))]
		[XmlArrayItem(Type=typeof(FieldReferenceExpression))]
		[XmlArrayItem(Type=typeof(MultiOperatorExpression))]
		[XmlArrayItem(Type=typeof(PrimitiveValueExpression))]
		[XmlArrayItem(Type=typeof(RangeExpression))]
		[XmlArrayItem(Type=typeof(RelativeDateTimeExpression))]
		[XmlArrayItem(Type=typeof(UnaryOperatorExpression))]
		public Expression[] Expressions
		{
			get;
			set;
		}
		
		
		public override string ToString()
		{
			if (Expressions == null)
			{
				return string.Empty;
			}
			
			StringBuilder result	=	new StringBuilder();
			
			foreach (Expression expression in Expressions)
			{
				// Skips the separator before the first part. Later parts get the operator's text
				// with no spaces, so parts a and b give "( a )X( b )", where X is the operator
				// text.
				if (result.Length != 0)
				{
					result.Append(Operator);
				}
				
				result.Append("( ");
				result.Append(expression.ToString());
				result.Append(" )");
			}
			
			return result.ToString();
		}
		
		
		public void AddExpressions(params Expression[] expressions)
		{
			// A null Expressions counts as empty, and appending to a copy leaves any array read
			// earlier from Expressions unchanged.
			List<Expression> list	=	(Expressions != null) ? new List<Expression>(Expressions) : new List<Expression>();
			list.AddRange(expressions);
			Expressions		=	list.ToArray();
		}
		
		
		public void Clear()
		{
			// Uses an empty array rather than null; ToString returns an empty string in either
			// case.
			Expressions		=	new Expression[0];
		}
		
		
		public void RemoveExpressionAt(int index)
		{
			// index must lie within the current array, or List.RemoveAt throws
			// ArgumentOutOfRangeException.
			List<Expression> list	=	new System.Collections.Generic.List<Expression>(Expressions);
			list.RemoveAt(index);
			Expressions = list.ToArray();
		}
	}
}
