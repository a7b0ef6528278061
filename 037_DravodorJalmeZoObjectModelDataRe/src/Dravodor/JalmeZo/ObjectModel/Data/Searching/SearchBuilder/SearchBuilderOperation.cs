/*
 * Describes one operation a search builder can offer, either unary or binary, with an optional
 * negation flag and a display name used by ToString. The constructor used decides which operator
 * property is set, and that in turn drives the derived flags. CanHaveRightExpression depends only
 * on a binary operator being present. IsRightExpressionEditable further requires that no
 * predefined right operand was given. Derived classes can override BuildExpression and
 * ExplicitlyMatches to supply their own expression logic.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder
{
    public class SearchBuilderOperation
    {
        #region Public Methods...

        public SearchBuilderOperation(UnaryOperator unaryOperator, bool isNot, string displayName)
        {
            UnaryOperator = unaryOperator;
            IsNot = isNot;
            DisplayName = displayName;
        }

        public SearchBuilderOperation(BinaryOperator binaryOperator, bool isNot, string displayName)
        {
            BinaryOperator = binaryOperator;
            IsNot = isNot;
            DisplayName = displayName;
        }

        public SearchBuilderOperation(BinaryOperator binaryOperator, bool isNot, Expression predefinedRightExpression, string displayName)
            : this(binaryOperator, isNot, displayName)
        {
            PredefinedRightExpression = predefinedRightExpression;
        }

        /// <summary>
        /// Builds an Equals comparison whose right side is fixed to a relative date expression, so
        /// IsRightExpressionEditable is false and the user cannot edit the operand.
        /// </summary>
        public SearchBuilderOperation(DateTimeRelativeness dateTimeRelativeness, string displayName)
            : this(Dom.BinaryOperator.Equals, false, new RelativeDateTimeExpression(dateTimeRelativeness), displayName)
        {
        }

        #endregion Public Methods...
        #region Public Properties...

        public UnaryOperator? UnaryOperator { get; private set; }
        public BinaryOperator? BinaryOperator { get; private set; }
        public bool IsNot { get; private set; }
        public string DisplayName { get; private set; }

        public bool CanHaveRightExpression
        {
            get
            {
                return BinaryOperator.HasValue;
            }
        }

        public bool IsRightExpressionEditable
        {
            get
            {
                // For example, the relative-date constructor sets a predefined right expression,
                // so this returns false even though a binary operator exists.
                return CanHaveRightExpression && (PredefinedRightExpression == null);
            }
        }

        public bool IsRange
        {
            get
            {
                return (BinaryOperator != null) && (BinaryOperator.Value == SearchBuilder.Dom.BinaryOperator.Between);
            }
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(DisplayName))
            {
                return DisplayName;
            }

            return base.ToString();
        }

        public Expression PredefinedRightExpression { get; private set; }

        public ApplicationServer.ObjectDataManagment.Categories.AttributeFormat? ExplicitFormat { get; set; }

        #endregion Public Properties...
        #region Public Virtual Methodss...

        /// <summary>
        /// The base implementation returns null and matches nothing, so only a derived class can
        /// turn an operation into an expression.
        /// </summary>
        public virtual Expression BuildExpression(Expression leftExpression, Expression rightExpression)
        {
            return null;
        }

        public virtual bool ExplicitlyMatches(Expression expression)
        {
            return false;
        }

        #endregion Public Virtual Methodss...
    }
}
