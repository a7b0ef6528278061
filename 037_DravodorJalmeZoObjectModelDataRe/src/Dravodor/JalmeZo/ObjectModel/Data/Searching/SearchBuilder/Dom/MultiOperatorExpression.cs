using System.Collections.Generic;

using MultiOperator = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom.MultiOperator;
namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom
{
    /// <summary>
    /// Represents the expression with more than 2 operands in it.
    /// It is used for AND and OR operators.
    /// </summary>
    public class MultiOperatorExpression : Expression
    {
        /// <summary>
        /// The list is created once and exposed without a setter, so callers change the operands in
        /// place.
        /// </summary>
        private List<Expression> _Expressions = new List<Expression>();


        /// <summary>
        /// Initializes a new instance of the MultiOperatorExpression class.
        /// </summary>
        public MultiOperatorExpression()
        {
        }

        /// <summary>
        /// Initializes a new instance of the MultiOperatorExpression class.
        /// </summary>
        /// <param name="multiOperator">Operator for multi operator expression.</param>
        /// <param name="expressions">Sequence for expressions in multi operator expression.</param>
        public MultiOperatorExpression(MultiOperator multiOperator, params Expression[] expressions)
        {
            this.Operator = multiOperator;
            // A null params array makes AddRange throw ArgumentNullException; an empty call leaves
            // the list empty.
            this.Expressions.AddRange(expressions);
        }

        /// <summary>
        /// Gets or sets the multi operator of the expression.
        /// </summary>
        public MultiOperator Operator
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the list of the expressions.
        /// </summary>
        public List<Expression> Expressions
        {
            get
            {
                return this._Expressions;
            }
        }
    }
}
