/*
 * Describes a search condition that applies one unary operator to a single operand expression.
 * Both properties are settable, so the parameterless constructor leaves them unset for later
 * assignment, while the second constructor fills both at once.
 */
using UnaryOperator = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom.UnaryOperator;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom
{
    public class UnaryOperatorExpression : Expression
    {
        #region Public Methods...

        public UnaryOperatorExpression()
        {
        }

        public UnaryOperatorExpression(UnaryOperator unaryOperator, Expression expression)
        {
            Operator = unaryOperator;
            Expression = expression;
        }

        #endregion Public Methods...
        #region Public Properties...

        public UnaryOperator Operator { get; set; }
        public Expression Expression { get; set; }

        #endregion Public Properties...
    }
}
