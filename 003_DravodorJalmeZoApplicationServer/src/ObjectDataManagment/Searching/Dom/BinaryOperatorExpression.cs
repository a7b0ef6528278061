using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.LockUI.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	/// <summary>
	/// Return object of parser.ParseQueryExpression.
	/// This is the binary operator expression; e.g. (a = b). This object can be used as expression item for OQL-query
	///  constructing or the element of MultiOperatorExpression.
	/// </summary>
	[Serializable]
	public class BinaryOperatorExpression : Expression
	{
		#region Constructor
		
		public BinaryOperatorExpression()
		{
		}
		
		/// <summary>
		/// Operands may be any Expression subtype. Null operands are accepted, and ToString only
		/// shortens its output when it sees one.
		/// </summary>
		public BinaryOperatorExpression(Expression leftExpression, BinaryOperator binaryOperator, Expression rightExpression)
		{
			LeftExpression	=	leftExpression;
			Operator		=	binaryOperator;
			RightExpression	=	rightExpression;
		}
		
		#endregion
		
		
		#region Методы и свойства
		
		public Expression LeftExpression 
		{
			get;
			set;
		}
		
		
		public BinaryOperator Operator 
		{
			get;
			set;
		}
		
		
		public Expression RightExpression 
		{
			get;
			set;
		}
		
		
		/// <summary>
		/// With either operand missing, only the operator name is printed. Otherwise the result
		/// reads "left op right", and each side uses its own ToString.
		/// </summary>
		public override string ToString()
		{
			if (LeftExpression == null || RightExpression == null)
			{
				return Operator.ToString();
			}
			
			return string.Format("{0} {1} {2}", LeftExpression, Operator, RightExpression);
		}
		
		#endregion
	}
}
