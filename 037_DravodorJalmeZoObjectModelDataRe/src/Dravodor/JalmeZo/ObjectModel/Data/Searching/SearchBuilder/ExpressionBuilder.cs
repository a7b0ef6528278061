/*
 * Turns a search expression tree into an editable left expression, optional right expression and
 * selected operation, and turns those parts back into a tree. LoadExpression unpacks plain binary,
 * plain unary and Not-wrapped forms. It then calls _AnalyzeLeftExpression, which gets the left
 * format from SearchBuilderService and fills AvailableOperations, before _DetermineOperation picks
 * the first matching entry from that list. That order is required, because the search reads
 * AvailableOperations. BuildExpression reverses the process: it lets SelectedOperation build the
 * tree, or otherwise assembles a binary or unary node and wraps it in Not when the operation is
 * negated.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Services.Types;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder
{
    /// <summary>
    /// Builds a search expression for the given windows form search binding.
    /// </summary>
    public sealed class ExpressionBuilder
    {
        #region Constructor

        // This constructor is to ensure that ExpressionBuilder would not
        // be inherited or directly created.
        internal ExpressionBuilder()
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Loads the expression structure to the builder for modification.
        /// </summary>
        /// <param name="expression">An expression to be edited.</param>
        public void LoadExpression(Dom.Expression expression)
        {
            // A null expression clears every property, including the format back to Undefined, so
            // no state from an earlier load survives.
            if (expression == null)
            {
                LeftExpression = null;
                LeftExpressionFormat = AttributeFormat.Undefined;
                RightExpression = null;
                AvailableOperations = null;
                SelectedOperation = null;
                return;
            }

            // For a plain binary node such as Left Contains Right, both operands are copied and
            // the search looks for a non-negated operation that takes a right expression.
            Dom.BinaryOperatorExpression binExpression = expression as Dom.BinaryOperatorExpression;
            if (binExpression != null)
            {
                LeftExpression = binExpression.LeftExpression;
                RightExpression = binExpression.RightExpression;
                this._AnalyzeLeftExpression();
                this._DetermineOperation(binExpression.Operator, false);
                return;
            }

            Dom.UnaryOperatorExpression unExpression = expression as Dom.UnaryOperatorExpression;
            // A unary node is either a bare operator over one operand or a Not wrapper that must
            // be looked through.
            if (unExpression != null)
            {
                bool isNot = false;

                // Negation is not a separate menu item: Not(Left Equals Right) becomes Equals with
                // isNot true, which selects the "not equals" entry.
                if (unExpression.Operator == Dom.UnaryOperator.Not)
                {
                    binExpression = unExpression.Expression as Dom.BinaryOperatorExpression;

                    if (binExpression != null)
                    {
                        LeftExpression = binExpression.LeftExpression;
                        RightExpression = binExpression.RightExpression;
                        this._AnalyzeLeftExpression();
                        this._DetermineOperation(binExpression.Operator, true);
                        return;
                    }

                    // When Not does not wrap a binary node, the inner node is cast to a unary
                    // node; any other inner type makes this cast throw.
                    isNot = true;
                    unExpression = (Dom.UnaryOperatorExpression)unExpression.Expression;
                }

                // For example, Not(Exists(x)) ends here with x as the left expression, Exists as
                // the operator and isNot true, which selects the "absent" entry. The right
                // expression is left as it was.
                LeftExpression = unExpression.Expression;
                this._AnalyzeLeftExpression();
                this._DetermineOperation(unExpression.Operator, isNot);
                return;
            }

            // Any other node, such as a bare property, becomes the whole left side with no
            // operation selected, although the available operations are still filled for it.
            LeftExpression = expression;
            RightExpression = null;
            SelectedOperation = null;
            this._AnalyzeLeftExpression();
        }


        /// <summary>
        /// Analyzes the left expression, determines its format and gets
        /// the list of available operations for it.
        /// </summary>
        private void _AnalyzeLeftExpression()
        {
            // The format alone decides which operations are offered, so this call must come before
            // any _DetermineOperation call.
            LeftExpressionFormat = SearchBuilderService.GetExpressionType(LeftExpression);
            this._FillAvailableOperations();
        }

        /// <summary>
        /// Determines the seleceted operation based on the given parameters
        /// and part of the expression.
        /// </summary>
        /// <param name="binaryOperator">Binary operator of the expression.</param>
        /// <param name="isNot">Not operator of the expression.</param>
        private void _DetermineOperation(Dom.BinaryOperator binaryOperator, bool isNot)
        {
            // A null list, which happens for formats with no operations, makes the loop do nothing
            // and ends in the exception below. List order matters because the first match wins.
            foreach (SearchBuilderOperation op in AvailableOperations ?? new SearchBuilderOperation[0])
            {
                // Unary-only entries are skipped here; only entries that accept a right expression
                // can match a binary node.
                if (!op.CanHaveRightExpression)
                    continue;

                // The negation flag must agree, so Equals and "not equals" never match each other.
                if (op.IsNot != isNot)
                    continue;

                bool adjustBounds = false;
                // A trial expression is built so that ExplicitlyMatches can inspect the loaded
                // operands together with the operator.
                Dom.BinaryOperatorExpression testExpr = new Dom.BinaryOperatorExpression(
                    LeftExpression, binaryOperator, RightExpression);

                // An entry with a different operator can still be chosen if ExplicitlyMatches
                // accepts the trial expression. The builder then takes its operands from testExpr.
                if (op.BinaryOperator.Value != binaryOperator)
                {
                    // If the operator differs, the operation may still match
                    // the expression explicitly.
                    if (!op.ExplicitlyMatches(testExpr))
                        continue;

                    adjustBounds = true;
                }

                // An entry with a predefined right side matches only when the loaded right
                // expression equals it. A missing right expression never matches such an entry.
                if (op.PredefinedRightExpression != null && (testExpr.RightExpression == null ||
                    !op.PredefinedRightExpression.Equals(testExpr.RightExpression)))
                    continue;

                SelectedOperation = op;

                if (adjustBounds)
                {
                    LeftExpression = testExpr.LeftExpression;
                    RightExpression = testExpr.RightExpression;
                }

                return;
            }

            // Reached when no entry fits, including when no operations exist for the format.
            throw new Exception(Resource.ImpossibleToDetermineBinaryOperationInTheGivenSearchConditions);
        }

        /// <summary>
        /// Determines the seleceted operation based on the given parameters
        /// and part of the expression.
        /// </summary>
        /// <param name="unaryOperator">Unary operator of the expression.</param>
        /// <param name="isNot">Not operator of the expression.</param>
        private void _DetermineOperation(Dom.UnaryOperator unaryOperator, bool isNot)
        {
            // Mirrors the binary search, but only entries without a right expression are
            // considered.
            foreach (SearchBuilderOperation op in AvailableOperations ?? new SearchBuilderOperation[0])
            {
                if (op.CanHaveRightExpression)
                    continue;

                if (op.IsNot != isNot)
                    continue;

                // The unary operator must match exactly; there is no explicit-match fallback here.
                if (op.UnaryOperator.Value != unaryOperator)
                    continue;

                SelectedOperation = op;
                return;
            }

            // Thrown for a unary node whose operator and negation fit no listed operation.
            throw new Exception(Resource.ImpossibleToDetermineUnaryOperationInTheGivenSearchConditions);
        }

        /// <summary>
        /// Fills the available operations array based on the type of the left expression.
        /// </summary>
        private void _FillAvailableOperations()
        {
            // Reset first, so a format that no case handles leaves the list null.
            AvailableOperations = null;

            switch (LeftExpressionFormat)
            {
                case (AttributeFormat)1002:
                case (AttributeFormat)1010:
                case (AttributeFormat)1211:
                    // These formats offer equality, its negation, and existence or absence.
                    AvailableOperations = new SearchBuilderOperation[]{
						new SearchBuilderOperation(Dom.BinaryOperator.Equals, false, Resource.PropertyEquals),
						new SearchBuilderOperation(Dom.BinaryOperator.Equals, true, Resource.PropertyNotEquals),
						
						new SearchBuilderOperation(Dom.UnaryOperator.Exists, false, Resource.PropertyExists),
						new SearchBuilderOperation(Dom.UnaryOperator.Exists, true, Resource.PropertyAbsent)
					};
                    break;

                case (AttributeFormat)1000:
                case (AttributeFormat)1111:
                case (AttributeFormat)1112:
                case (AttributeFormat)1177:
                case (AttributeFormat)1200:
                    // These formats offer substring containment, exact equality, non-containment,
                    // and existence or absence.
                    AvailableOperations = new SearchBuilderOperation[]{
						new SearchBuilderOperation(Dom.BinaryOperator.Contains, false, Resource.PropertyContains),
                        new SearchBuilderOperation(Dom.BinaryOperator.Equals, false, Resource.PropertyEqualsExact),
						new SearchBuilderOperation(Dom.BinaryOperator.Contains, true, Resource.PropertyDoesNotContain),

						new SearchBuilderOperation(Dom.UnaryOperator.Exists, false, Resource.PropertyExists),
						new SearchBuilderOperation(Dom.UnaryOperator.Exists, true, Resource.PropertyAbsent)
					};
                    break;

                case (AttributeFormat)1007:
                case (AttributeFormat)1008:
                case (AttributeFormat)1009:
                case (AttributeFormat)1017:
                case (AttributeFormat)1037:
                case (AttributeFormat)1038:
                case (AttributeFormat)1047:
                case (AttributeFormat)1048:
                case (AttributeFormat)1050:
                case (AttributeFormat)1207:
                case (AttributeFormat)1208:
                case (AttributeFormat)1209:
                case (AttributeFormat)1218:
                case (AttributeFormat)1237:
                case (AttributeFormat)1238:
                case (AttributeFormat)1247:
                case (AttributeFormat)1248:
                    // These formats add ordering. "Not greater" and "not less" are kept as negated
                    // Greater and Less entries rather than separate operators.
                    AvailableOperations = new SearchBuilderOperation[]{
						new SearchBuilderOperation(Dom.BinaryOperator.Equals, false, Resource.PropertyEquals),
						new SearchBuilderOperation(Dom.BinaryOperator.Equals, true, Resource.PropertyNotEquals),
						new SearchBuilderOperation(Dom.BinaryOperator.Greater, true, Resource.PropertyNotGreater),
						new SearchBuilderOperation(Dom.BinaryOperator.Less, true, Resource.PropertyNotLess),
						new SearchBuilderOperation(Dom.BinaryOperator.Greater, false, Resource.PropertyGreater),
						new SearchBuilderOperation(Dom.BinaryOperator.Less, false, Resource.PropertyLess),
						new SearchBuilderOperation(Dom.BinaryOperator.Between, false, Resource.PropertyBetween),
						
						new SearchBuilderOperation(Dom.UnaryOperator.Exists, false, Resource.PropertyExists),
						new SearchBuilderOperation(Dom.UnaryOperator.Exists, true, Resource.PropertyAbsent)
					};
                    break;

                // These formats get no operations, so AvailableOperations stays null. Loading any
                // operator expression over them throws.
                case (AttributeFormat)1003:
                case (AttributeFormat)1005:
                case (AttributeFormat)1006:
                case (AttributeFormat)1049:
                case (AttributeFormat)1202:
                case (AttributeFormat)1203:
                case (AttributeFormat)1205:
                case (AttributeFormat)1206:
                case (AttributeFormat)1210:
                    // There are no operations for these formats.
                    break;

                case (AttributeFormat)1001:
                case (AttributeFormat)1004:
                case (AttributeFormat)1201:
                case (AttributeFormat)1204:
                    // These formats offer relative time ranges, equality entries of type
                    // DateTimeEqualityOperation, negated Less and Greater labelled "not before"
                    // and "not after", Between, and existence or absence.
                    AvailableOperations = new SearchBuilderOperation[]{
						new SearchBuilderOperation(Dom.DateTimeRelativeness.AnyTime, Resource.PropertyAnyTime),
						new SearchBuilderOperation(Dom.DateTimeRelativeness.Yesterday, Resource.PropertyYesterday),
						new SearchBuilderOperation(Dom.DateTimeRelativeness.Today, Resource.PropertyToday),
						new SearchBuilderOperation(Dom.DateTimeRelativeness.Tomorrow, Resource.PropertyTomorrow),
						new SearchBuilderOperation(Dom.DateTimeRelativeness.Last7Days, Resource.PropertyLast7Days),
						new SearchBuilderOperation(Dom.DateTimeRelativeness.Next7Days, Resource.PropertyNext7Days),
						new SearchBuilderOperation(Dom.DateTimeRelativeness.PreviousWeek, Resource.PropertyPreviousWeek),
						new SearchBuilderOperation(Dom.DateTimeRelativeness.CurrentWeek, Resource.PropertyCurrentWeek),
						new SearchBuilderOperation(Dom.DateTimeRelativeness.NextWeek, Resource.PropertyNextWeek),
						new SearchBuilderOperation(Dom.DateTimeRelativeness.PreviousMonth, Resource.PropertyPreviousMonth),
						new SearchBuilderOperation(Dom.DateTimeRelativeness.CurrentMonth, Resource.PropertyCurrentMonth),
						new SearchBuilderOperation(Dom.DateTimeRelativeness.NextMonth, Resource.PropertyNextMonth),
						new DateTimeEqualityOperation(false, Resource.PropertyEquals),
						new DateTimeEqualityOperation(true, Resource.PropertyNotEquals),
						new SearchBuilderOperation(Dom.BinaryOperator.Less, true, Resource.PropertyNotBefore),
						new SearchBuilderOperation(Dom.BinaryOperator.Greater, true, Resource.PropertyNotAfter),
						new SearchBuilderOperation(Dom.BinaryOperator.Between, false, Resource.PropertyBetween),
						
						new SearchBuilderOperation(Dom.UnaryOperator.Exists, false, Resource.PropertyExists),
						new SearchBuilderOperation(Dom.UnaryOperator.Exists, true, Resource.PropertyAbsent)
					};
                    break;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the left expression specified for the builder.
        /// </summary>
        public Dom.Expression LeftExpression
        {
            // Changed only by LoadExpression and by the bound adjustment in _DetermineOperation.
            get;
            private set;
        }

        /// <summary>
        /// Gets the attribute format of the specified left expression.
        /// </summary>
        public AttributeFormat LeftExpressionFormat
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the array of available operations for the left expression.
        /// </summary>
        public SearchBuilderOperation[] AvailableOperations
        {
            // Null when nothing has been loaded or the format has no operations.
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the operation selected by the user for the expression.
        /// </summary>
        public SearchBuilderOperation SelectedOperation
        {
            // Publicly settable, so callers may pick any operation; BuildExpression uses whatever
            // is set.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the right expression of the builder. It can be a constant value
        /// or a property.
        /// </summary>
        public Dom.Expression RightExpression
        {
            // Settable by callers. It is ignored when the selected operation has a predefined
            // right expression or is unary.
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the expression based on the given options.
        /// </summary>
        /// <returns>Built expression.</returns>
        public Dom.Expression BuildExpression()
        {
            // Nothing can be built until an operation is chosen, whether by loading or by the
            // caller.
            if (SelectedOperation == null)
                throw new InvalidOperationException(Resource.OperationWasNotSet);

            Dom.BinaryOperator? binaryOperator = SelectedOperation.BinaryOperator;
            Dom.UnaryOperator? unaryOperator = SelectedOperation.UnaryOperator;
            // The operation gets the first chance to build the whole tree. A null result means the
            // generic assembly below is used.
            Dom.Expression result = SelectedOperation.BuildExpression(LeftExpression, RightExpression);

            if (result == null)
            {
                if (binaryOperator != null)
                {
                    // A predefined right side takes precedence over the caller's value. For
                    // example, an entry with a fixed right expression ignores RightExpression
                    // completely.
                    var expr = SelectedOperation.PredefinedRightExpression ?? RightExpression;
                    if (expr == null)
                        throw new InvalidOperationException(Resource.RightExpressionWasNotGiven);

                    // For example, Left with Greater and a constant right side gives Left Greater
                    // constant.
                    result = new Dom.BinaryOperatorExpression(LeftExpression, binaryOperator.Value, expr);
                }
                else if (unaryOperator != null)
                    result = new Dom.UnaryOperatorExpression(unaryOperator.Value, LeftExpression);
                else
                    throw new InvalidOperationException();

                // Negation is added only on this fallback path. A tree returned by the operation
                // itself is used as returned.
                if (SelectedOperation.IsNot)
                    result = new Dom.UnaryOperatorExpression(Dom.UnaryOperator.Not, result);
            }

            return result;
        }

        #endregion
    }
}
