/*
 * Turns a search condition tree into the pieces a search form shows, and builds a tree back from
 * those pieces. LoadExpression splits the condition into a left operand, an optional right operand
 * and an operation. It derives the left operand's attribute format through SearchBuilderService,
 * fills AvailableOperations with the choices for that format, and then picks the SelectedOperation
 * that matches the loaded operator and negation. The user may then change SelectedOperation and
 * RightExpression. BuildExpression rebuilds a tree from them, so a loaded condition selected again
 * should come out in the same Not-wrapped or plain shape.
 */
using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder
{
    /// <summary>
    /// Designed to prepare expression given in DOM-object format for displaying in different user interfaces. To
    /// create a search expression use ExpressionBuilder class; to load and save search expressions use
    /// ExpressionSerializer class.
    /// </summary>
    public sealed class ExpressionBuilder
    {

        #region Constructors
        /// <summary>
        /// Because the constructor is internal, only code in this assembly can create a builder. A
        /// new builder has every property null or default until LoadExpression runs.
        /// </summary>
        internal ExpressionBuilder()
        {
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Initiate expression loading. You should call this method only once after the empty builder instance
        /// was created.
        /// </summary>
        /// <param name="expression">an expression to set to the builder; null is acceptable
        /// and means that the builder will be reset.</param>
        public void LoadExpression(Expression expression)
        {
            #region First of all

            // A null input clears all five properties, and the format falls back to the enum's
            // default value. After this, BuildExpression throws until an operation is chosen
            // again.
            if (expression == null)
            {
                this.LeftExpression = null;
                this.LeftExpressionFormat = default(AttributeFormat);
                this.RightExpression = null;
                this.AvailableOperations = null;
                this.SelectedOperation = null;
                return;
            }

            #endregion

            // First, take a look at the expression. It may be a binary expression.
            BinaryOperatorExpression binary = expression as BinaryOperatorExpression;
            // A bare binary condition is never negated, so it can only select an entry with IsNot
            // false.
            if (binary != null)
            {
                LeftExpression = binary.LeftExpression;
                RightExpression = binary.RightExpression;

                // This must run before _DetermineOperation, because that method walks the
                // AvailableOperations array that this call fills.
                _AnalyzeLeftExpression();

                _DetermineOperation(binary.Operator, false);

                return;
            }

            // Second, it may be an unary expression
            UnaryOperatorExpression unary = expression as UnaryOperatorExpression;
            if (unary != null)
            {
                bool isNot = false;
                // A Not wrapper turns into a negated entry, not a separate operator. For example,
                // Not(Contains(x, "a")) selects the entry for Contains with IsNot true, and
                // Not(Exists(x)) selects the entry for Exists with IsNot true.
                if (unary.Operator == UnaryOperator.Not)
                {
                    binary = unary.Expression as BinaryOperatorExpression;
                    if (binary != null)
                    {
                        LeftExpression = binary.LeftExpression;
                        RightExpression = binary.RightExpression;

                        _AnalyzeLeftExpression();

                        _DetermineOperation(binary.Operator, true);

                        return;
                    }
                    else
                    {
                        isNot = true;
                        // If the inner node is neither binary nor unary, this cast throws
                        // InvalidCastException.
                        unary = (UnaryOperatorExpression)unary.Expression;
                    }
                }
                // A unary condition without Not, such as Exists(x), keeps isNot false. Its operand
                // is the left expression, and RightExpression is not touched on this path.
                LeftExpression = unary.Expression;
                _AnalyzeLeftExpression();

                _DetermineOperation(unary.Operator, isNot);

                return;
            }

            // Finally, it's just an expression
            LeftExpression = expression;
            RightExpression = null;
            SelectedOperation = null;
            _AnalyzeLeftExpression();
        }


        #endregion

        #region Private methods
        /// <summary>
        /// This recomputes the format from the current LeftExpression and rebuilds the operation
        /// list to match. Any earlier list is replaced only when the format has a case in the
        /// switch.
        /// </summary>
        private void _AnalyzeLeftExpression()
        {
            // Determine its return type
            this.LeftExpressionFormat = SearchBuilderService.GetExpressionType(this.LeftExpression);
            _FillAvailableOperations();
        }

        /// <summary>
        /// Choose an item in AvailableOperations
        /// </summary>
        /// <param name="binaryOperator">an operator to compare with the operator of our operations</param>
        /// <param name="isNot">if the value of IsNot property of our operations must be false (false) 
        /// or true (true)</param>
        private void _DetermineOperation(BinaryOperator binaryOperator, bool isNot)
        {
            // Look through our available operations and choose an operation
            foreach (SearchBuilderOperation _operation in AvailableOperations)
            {
                // Only entries that take a right operand and share the loaded negation can match.
                // The array is scanned in order and the first fit wins, so the order of entries in
                // _FillAvailableOperations decides which label a condition gets.
                if (_operation.CanHaveRightExpression && _operation.IsNot == isNot)
                {
                    // This flag records whether ExplicitlyMatches was consulted. Only in that case
                    // are the operands copied back from the temporary expression, so any change
                    // that call makes to them is kept.
                    bool calledExplicitlyMatches = false;

                    // Create binary expression because it is easy to check matching
                    BinaryOperatorExpression _expression = new BinaryOperatorExpression(
                        this.LeftExpression, binaryOperator, this.RightExpression);

                    // When the wrapper doesn't match with its operator
                    if (_operation.BinaryOperator.Value != binaryOperator)
                    {
                        // If an entry's operator differs from the loaded one, it is still accepted
                        // when its ExplicitlyMatches call agrees.
                        if (!_operation.ExplicitlyMatches(_expression)) { continue; }
                        calledExplicitlyMatches = true;
                    }

                    // Check its right expression and maybe update it
                    if (_operation.PredefinedRightExpression == null
                        || (_expression.RightExpression != null
                        && _operation.PredefinedRightExpression.Equals(_expression.RightExpression)))
                    {
                        SelectedOperation = _operation;
                        if (calledExplicitlyMatches)
                        {
                            this.LeftExpression = _expression.LeftExpression;
                            this.RightExpression = _expression.RightExpression;
                        }
                        return;
                    }
                }
            }
            // If we are here, we didn't find a matching operation
            throw new Exception(Resource.ImpossibleToDetermineBinaryOperationInTheGivenSearchConditions);
        }

        /// <summary>
        /// The unary version accepts only entries without a right operand that have the same
        /// negation and the same unary operator, and the first such entry in array order wins. For
        /// example, Exists with isNot true selects the "absent" entry.
        /// </summary>
        private void _DetermineOperation(UnaryOperator unaryOperator, bool isNot)
        {
            // Look through our available operations and choose an operation
            foreach (SearchBuilderOperation _operation in AvailableOperations)
            {

                if (!_operation.CanHaveRightExpression && _operation.IsNot == isNot)
                {
                    if (_operation.UnaryOperator.Value == unaryOperator)
                    {
                        SelectedOperation = _operation;
                        return;
                    }
                }
            }

            // If we are here, we didn't find a matching operation
            throw new Exception(Resource.ImpossibleToDetermineUnaryOperationInTheGivenSearchConditions);
        }

        /// <summary>
        /// This maps the attribute format to the menu of operations. A format with no case here
        /// leaves AvailableOperations unchanged, which is null on a builder that has only just been
        /// loaded.
        /// </summary>
        private void _FillAvailableOperations()
        {
            switch (LeftExpressionFormat)
            {
                case AttributeFormat.String:
                case AttributeFormat.MultiText:
                case AttributeFormat.StringMultiLine:
                case AttributeFormat.Text:
                case AttributeFormat.MultiString:
                    // In this list, negation exists only as "does not contain", which is Contains
                    // with IsNot set. A loaded Not(Equals) on a string therefore finds no entry
                    // and throws.
                    AvailableOperations =
                        new SearchBuilderOperation[] { 
                            new SearchBuilderOperation(BinaryOperator.Contains, false, Resource.PropertyContains),
                            new SearchBuilderOperation(BinaryOperator.Equals, false, Resource.PropertyEqualsExact),
                            new SearchBuilderOperation(BinaryOperator.Contains, true, Resource.PropertyDoesNotContain),
                            new SearchBuilderOperation(UnaryOperator.Exists, false, Resource.PropertyExists),
                            new SearchBuilderOperation(UnaryOperator.Exists, true, Resource.PropertyAbsent),
                        };
                    break;
                case AttributeFormat.Int32:
                case AttributeFormat.Double:
                case AttributeFormat.Int16:
                case AttributeFormat.MultiCurrency:
                case AttributeFormat.Int16Hex:
                case AttributeFormat.Int32Hex:
                case AttributeFormat.Int64:
                case AttributeFormat.Currency:
                case AttributeFormat.InformationSize:
                case AttributeFormat.MultiInt32:
                case AttributeFormat.MultiDouble:
                case AttributeFormat.MultiInt16:
                case AttributeFormat.Int64Hex:
                case AttributeFormat.MultiInt16Hex:
                case AttributeFormat.MultiInt32Hex:
                case AttributeFormat.MultiInt64:
                case AttributeFormat.MultiInt64Hex:
                    // "Not greater" and "not less" are Greater and Less with IsNot set, so a
                    // loaded plain Less or Greater selects the "less" or "greater" entry.
                    AvailableOperations =
                        new SearchBuilderOperation[]
                        {
                            new SearchBuilderOperation(BinaryOperator.Equals, false, Resource.PropertyEquals),
                            new SearchBuilderOperation(BinaryOperator.Equals, true, Resource.PropertyNotEquals),
                            new SearchBuilderOperation(BinaryOperator.Greater, true, Resource.PropertyNotGreater),
                            new SearchBuilderOperation(BinaryOperator.Less, true, Resource.PropertyNotLess),
                            new SearchBuilderOperation(BinaryOperator.Greater, false, Resource.PropertyGreater),
                            new SearchBuilderOperation(BinaryOperator.Less, false, Resource.PropertyLess),
                            new SearchBuilderOperation(BinaryOperator.Between, false, Resource.PropertyBetween),
                            new SearchBuilderOperation(UnaryOperator.Exists, false, Resource.PropertyExists),
                            new SearchBuilderOperation(UnaryOperator.Exists, true, Resource.PropertyAbsent)
                        };
                    break;
                // "Not before" is a plain Greater and "not after" is a plain Less. So a loaded
                // Greater(x, date) selects "not before", and equality goes through
                // DateTimeEqualityOperation.
                case AttributeFormat.Date:
                case AttributeFormat.Time:
                case AttributeFormat.DateUTC:
                    AvailableOperations =
                        new SearchBuilderOperation[]
                        {
                            new DateTimeEqualityOperation(false, Resource.PropertyEquals),
                            new DateTimeEqualityOperation(true, Resource.PropertyNotEquals),
                            new SearchBuilderOperation(BinaryOperator.Greater, false, Resource.PropertyNotBefore),
                            new SearchBuilderOperation(BinaryOperator.Less, false, Resource.PropertyNotAfter),
                            new SearchBuilderOperation(BinaryOperator.Between, false, Resource.PropertyBetween),
                            new SearchBuilderOperation(UnaryOperator.Exists, false, Resource.PropertyExists),
                            new SearchBuilderOperation(UnaryOperator.Exists, true, Resource.PropertyAbsent)
                        };
                    break;
                // The relative-period entries come first. They are followed by Less and Greater
                // entries whose right operands are fixed relative values, and these sit before the
                // plain Less and Greater entries. A Less condition whose right operand equals one
                // of those fixed values selects that fixed entry, and any other Less falls through
                // to "not after".
                case AttributeFormat.MultiDate:
                case AttributeFormat.DateTime:
                case AttributeFormat.DateTimeUTC:
                case AttributeFormat.MultiTimeUTC:
                case AttributeFormat.MultiDateTime:
                case AttributeFormat.MultiDateUTC:
                case AttributeFormat.MultiTime:
                case AttributeFormat.MultiDateTimeUTC:
                    AvailableOperations =
                        new SearchBuilderOperation[]
                        {
                            new SearchBuilderOperation(DateTimeRelativeness.Yesterday, Resource.PropertyYesterday),
                            new SearchBuilderOperation(DateTimeRelativeness.Today, Resource.PropertyToday),
                            new SearchBuilderOperation(DateTimeRelativeness.Tomorrow, Resource.PropertyTomorrow),
                            new SearchBuilderOperation(DateTimeRelativeness.Last7Days, Resource.PropertyLast7Days),
                            new SearchBuilderOperation(DateTimeRelativeness.Next7Days, Resource.PropertyNext7Days),
                            new SearchBuilderOperation(DateTimeRelativeness.PreviousWeek, Resource.PropertyPreviousWeek),
                            new SearchBuilderOperation(DateTimeRelativeness.CurrentWeek, Resource.PropertyCurrentWeek),
                            new SearchBuilderOperation(DateTimeRelativeness.NextWeek, Resource.PropertyNextWeek),
                            new SearchBuilderOperation(DateTimeRelativeness.PreviousMonth, Resource.PropertyPreviousMonth),
                            new SearchBuilderOperation(DateTimeRelativeness.CurrentMonth, Resource.PropertyCurrentMonth),
                            new SearchBuilderOperation(DateTimeRelativeness.NextMonth, Resource.PropertyNextMonth),
                            new SearchBuilderOperation(BinaryOperator.Less, false,
                                new RelativeDateTimeExpression(DateTimeRelativeness.LessThanToday), Resource.LessThanToday),
                            new SearchBuilderOperation(BinaryOperator.Greater, false,
                                new RelativeDateTimeExpression(DateTimeRelativeness.GreaterThanToday), Resource.GreaterThanToday),
                            new SearchBuilderOperation(BinaryOperator.Less, false,
                                new RelativeDateTimeExpression(DateTimeRelativeness.LessThanNow), Resource.LessThanNow),
                            new SearchBuilderOperation(BinaryOperator.Greater, false,
                                new RelativeDateTimeExpression(DateTimeRelativeness.GreaterThanNow), Resource.GreaterThanNow),
                            new SearchBuilderOperation(BinaryOperator.LessNDays, false, Resource.LessNDays),
                            new SearchBuilderOperation(BinaryOperator.GreaterNDays, false, Resource.GreaterNDays),
                            new DateTimeEqualityOperation(false, Resource.PropertyEquals),
                            new DateTimeEqualityOperation(true, Resource.PropertyNotEquals),
                            new SearchBuilderOperation(BinaryOperator.Greater, false, Resource.PropertyNotBefore),
                            new SearchBuilderOperation(BinaryOperator.Less, false, Resource.PropertyNotAfter),
                            new SearchBuilderOperation(BinaryOperator.Between, false, Resource.PropertyBetween),
                            new SearchBuilderOperation(UnaryOperator.Exists, false, Resource.PropertyExists),
                            new SearchBuilderOperation(UnaryOperator.Exists, true, Resource.PropertyAbsent)
                        };
                    break;
                // Reference-like formats offer the unary EqualsI next to binary Equals and Not
                // Equals, plus the existence checks.
                case AttributeFormat.ObjectReference:
                case AttributeFormat.ObjectReferences:
                case AttributeFormat.ObjectContainer:
                case AttributeFormat.ObjectParent:
                case AttributeFormat.ObjectReferencesSingleLine:
                case AttributeFormat.LinkedDocumentsSingleLine:
                case AttributeFormat.MultiDitionary:
                case AttributeFormat.ChildDocument:
                    AvailableOperations =
                        new SearchBuilderOperation[]
                        {
                            new SearchBuilderOperation(UnaryOperator.EqualsI, false, Resource.PropertyEqualsI),
                            new SearchBuilderOperation(BinaryOperator.Equals, false, Resource.PropertyEquals),
                            new SearchBuilderOperation(BinaryOperator.Equals, true, Resource.PropertyNotEquals),
                            new SearchBuilderOperation(UnaryOperator.Exists, false, Resource.PropertyExists),
                            new SearchBuilderOperation(UnaryOperator.Exists, true, Resource.PropertyAbsent)
                        };
                    break;
                // Boolean attributes get only equality, inequality and the existence checks.
                case AttributeFormat.Boolean:
                    AvailableOperations =
                        new SearchBuilderOperation[]
                        {
                            new SearchBuilderOperation(BinaryOperator.Equals, false, Resource.PropertyEquals),
                            new SearchBuilderOperation(BinaryOperator.Equals, true, Resource.PropertyNotEquals),
                            new SearchBuilderOperation(UnaryOperator.Exists, false, Resource.PropertyExists),
                            new SearchBuilderOperation(UnaryOperator.Exists, true, Resource.PropertyAbsent)
                        };
                    break;
            }
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets an expression of the object we are going to search by.
        /// </summary>
        public Expression LeftExpression { get; private set; }

        /// <summary>
        /// Gets LeftExpression format
        /// </summary>
        public AttributeFormat LeftExpressionFormat { get; private set; }

        /// <summary>
        /// This holds the operation menu for the current LeftExpressionFormat. It is null after a
        /// reset or when a format has no case in the switch.
        /// </summary>
        public SearchBuilderOperation[] AvailableOperations { get; private set; }

        /// <summary>
        /// Callers may replace this with any entry, for example from AvailableOperations.
        /// BuildExpression requires it to be non-null.
        /// </summary>
        public SearchBuilderOperation SelectedOperation { get; set; }

        /// <summary>
        /// The user-supplied right operand. BuildExpression ignores it when the selected operation
        /// has a predefined right operand.
        /// </summary>
        public Expression RightExpression { get; set; }

        #endregion

        #region Public methods
        /// <summary>
        /// Build an expression in DOM format using its operator and operands specified by the user
        /// </summary>
        /// <returns>an expression in DOM format</returns>
        public Expression BuildExpression()
        {
            // BuildExpression throws at once when no operation is selected. This is the case after
            // a null load or after loading a plain operand.
            if (this.SelectedOperation == null) { throw new InvalidOperationException(Resource.OperationWasNotSet); }

            BinaryOperator? binaryOperator = SelectedOperation.BinaryOperator;
            UnaryOperator? unaryOperator = SelectedOperation.UnaryOperator;

            // If the operation builds the expression itself, that non-null result is returned
            // unchanged. IsNot is not applied to it here.
            Expression expression = SelectedOperation.BuildExpression(LeftExpression, RightExpression);

            if (expression == null)
            {
                // The binary operator is checked first, so an operation that has both operators
                // set is built as binary.
                if (binaryOperator != null)
                {
                    // Ensure we have the right operand and create a binary expression
                    Expression rightExpression = SelectedOperation.PredefinedRightExpression ?? RightExpression;
                    if (rightExpression == null)
                    {
                        throw new InvalidOperationException(Resource.RightExpressionWasNotGiven);
                    }
                    else
                    {
                        expression = new BinaryOperatorExpression(LeftExpression, (BinaryOperator)binaryOperator,
                            rightExpression);
                    }
                }
                else if (unaryOperator != null)
                {
                    // Create a unary expression
                    expression = new UnaryOperatorExpression((UnaryOperator)unaryOperator,
                        LeftExpression);
                }
                else
                {
                    // This is reached when the operation has neither a binary nor a unary operator
                    // and its own BuildExpression returned null.
                    throw new InvalidOperationException();
                }

                // Negation is expressed as an outer Not. For example, "does not contain" yields
                // Not(Contains(left, right)), which LoadExpression's Not branch maps back to the
                // same entry.
                if (SelectedOperation.IsNot)
                {
                    expression = new UnaryOperatorExpression(UnaryOperator.Not, expression);
                }
            }

            return expression;
        }

        #endregion
    }
}
