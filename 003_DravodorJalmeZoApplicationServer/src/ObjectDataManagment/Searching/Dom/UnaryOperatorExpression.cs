using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	/// <summary>
	/// Return object of parser.ParseQueryExpression.
	/// This is the unary operator expression; e.g. NOT (a = b). This object can be used as expression item for OQL-query
	///  constructing or the element of MultiOperatorExpression and BinaryOperatorExpression.
	/// </summary>
	[Serializable]
	public class UnaryOperatorExpression : Expression
	{
		public UnaryOperatorExpression()
		{
			
		}
		
		
		#region Constructor
		
		public UnaryOperatorExpression(UnaryOperator unaryOperator, Expression expression)
		{
			Operator	=	unaryOperator;
			Expression	=	expression;
		}
		
		#endregion
		
		
        public UnaryOperator Operator
        {
        	get;
        	set;
        }
        
        
		public Expression Expression
		{
			get;
			set;
		}
		
		
		#region ToString()
		
		/// <summary>
		/// This prints "op (expr)". Without an operand, only the operator is printed.
		/// </summary>
		public override string ToString()
		{
			if (Expression == null)
			{
				return Operator.ToString();
			}
			
			return string.Format("{0} ({1})", Operator, Expression);
		}
		
		#endregion
	}
}
