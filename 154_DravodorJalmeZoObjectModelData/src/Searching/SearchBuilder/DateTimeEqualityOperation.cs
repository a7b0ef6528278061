/*
 * Turns a date equality search into an inclusive Between range and can recognise such a range
 * again afterwards. BuildExpression reads the right-hand DateTime and, for fields formatted as
 * DateTime, DateTimeUTC or MultiDateTime, spans that single second; for any other left expression
 * it spans the whole calendar day. Both bounds pass through ExpressionTranslator.ToDatabaseTime,
 * and the result is wrapped in Not when IsNot is set. ExplicitlyMatches checks a Between
 * expression for the same shapes and, on a match, rewrites its right side to the start value in
 * place.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
using DataExpression = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom.Expression;
using Dom = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder
{
    internal sealed class DateTimeEqualityOperation : SearchBuilderOperation
    {
        /// <summary>
        /// The base receives BinaryOperator.Equals, although BuildExpression itself always emits a
        /// Between expression.
        /// </summary>
        public DateTimeEqualityOperation(bool isNot, string displayName)
            : base(Dom.BinaryOperator.Equals, isNot, displayName)
        {
        }

        /// <summary>
        /// Same as the other constructor, but also hands the base a fixed right expression.
        /// </summary>
        public DateTimeEqualityOperation(bool isNot, DataExpression predefinedRightExpression, string displayName)
            : base(Dom.BinaryOperator.Equals, isNot, predefinedRightExpression, displayName)
        {
        }

        /// <summary>
        /// A null right expression throws InvalidOperationException, so callers must always provide
        /// a value.
        /// </summary>
        public override DataExpression BuildExpression(DataExpression leftExpression, DataExpression rightExpression)
        {
            if (rightExpression == null)
                throw new InvalidOperationException("Right expression is not specified.");

            // The right expression must be a PrimitiveValueExpression that boxes a DateTime; any
            // other expression type or value type makes this cast throw.
            var rightDate = (DateTime) ((PrimitiveValueExpression) rightExpression).Value;

            // combined date's time fields are unspecified/zero
            var startDate = new DateTime(rightDate.Year, rightDate.Month, rightDate.Day, 0, 0, 0, 0, rightDate.Kind);
            // end date inclusively means the last millisecond of the same day
            DateTime endDate = new DateTime(rightDate.Year, rightDate.Month, rightDate.Day, 23, 59, 59, 999, rightDate.Kind);

            // Only a FieldReferenceExpression with one of the three date-time formats narrows the
            // range; other formats and non-field expressions keep the whole-day bounds.
            var fieldReference = leftExpression as FieldReferenceExpression;
            if (fieldReference != null)
                switch (fieldReference.FieldFormat)
                {
                    case AttributeFormat.DateTime:
                    case AttributeFormat.DateTimeUTC:
                    case AttributeFormat.MultiDateTime:
                        // Example: a value at 14:30:15.250 gives 14:30:15.000 to 14:30:15.999,
                        // dropping the milliseconds. Without a field format the same value gives
                        // 00:00:00.000 to 23:59:59.999 of that day. The Kind is kept in both
                        // cases.
                        startDate = new DateTime(rightDate.Year, rightDate.Month, rightDate.Day, rightDate.Hour,
                                                 rightDate.Minute, rightDate.Second, 0, rightDate.Kind);
                        endDate = new DateTime(rightDate.Year, rightDate.Month, rightDate.Day, rightDate.Hour,
                                               rightDate.Minute, rightDate.Second, 999, rightDate.Kind);
                        break;
                }
            // Both bounds are converted with ToDatabaseTime, using the left expression, before
            // being wrapped, and Between treats them as inclusive.
            DataExpression expression = new BinaryOperatorExpression(leftExpression, Dom.BinaryOperator.Between,
                                                                     new RangeExpression(
                                                                         new PrimitiveValueExpression(
                                                                             ExpressionTranslator.ToDatabaseTime(
                                                                                 startDate, leftExpression)),
                                                                         new PrimitiveValueExpression(
                                                                             ExpressionTranslator.ToDatabaseTime(endDate,
                                                                                                                 leftExpression))));

            // Negation wraps the whole range, so a negated search excludes the entire day or
            // second.
            if (IsNot)
                expression = new UnaryOperatorExpression(Dom.UnaryOperator.Not, expression);
            return expression;
        }

        /// <summary>
        /// Returns true only for a Between whose range has two PrimitiveValueExpression bounds
        /// holding DateTime values in one of the shapes BuildExpression produces. Any other shape
        /// returns false without changes.
        /// </summary>
        public override bool ExplicitlyMatches(DataExpression expression)
        {
            var operatorExpression = expression as BinaryOperatorExpression;
            if (operatorExpression == null)
                return false;
            if (operatorExpression.Operator != Dom.BinaryOperator.Between)
                return false;
            var rangeExpression = operatorExpression.RightExpression as RangeExpression;
            if (rangeExpression == null)
                return false;
            var startValueExpression = rangeExpression.StartExpression as PrimitiveValueExpression;
            if (startValueExpression == null)
                return false;
            var endValueExpression = rangeExpression.EndExpression as PrimitiveValueExpression;
            if (endValueExpression == null)
                return false;
            if (!(startValueExpression.Value is DateTime))
                return false;
            if (!(endValueExpression.Value is DateTime))
                return false;
            var rightStartDate = (DateTime)startValueExpression.Value;
            var rightEndDate = (DateTime)endValueExpression.Value;


            // A null field reference maps to a null format, so non-field left expressions take the
            // default whole-day branch.
            var fieldReference = operatorExpression.LeftExpression as FieldReferenceExpression;
            switch (fieldReference != null ? fieldReference.FieldFormat : (AttributeFormat?)null)
                {
                    case AttributeFormat.DateTime:
                    case AttributeFormat.DateTimeUTC:
                    case AttributeFormat.MultiDateTime:
                        // Second precision: the start must end in .000 and the end in .999, with
                        // every component from year to second equal. For example, 14:30:15.000 to
                        // 14:30:15.999 matches.
                        if (rightStartDate.Millisecond != 0)
                            return false;
                        if (rightEndDate.Millisecond != 999)
                            return false;

                        if (rightStartDate.Year != rightEndDate.Year ||
                            rightStartDate.Month != rightEndDate.Month ||
                            rightStartDate.Day != rightEndDate.Day ||
                            rightStartDate.Hour != rightEndDate.Hour ||
                            rightStartDate.Minute != rightEndDate.Minute ||
                            rightStartDate.Second != rightEndDate.Second)
                            return false;
                        break;
                    default:
                        // Day precision: the start must be exactly midnight, the end 23:59:59.999,
                        // and both must fall on the same year, month and day.
                        if (rightStartDate.Hour != 0 ||
                            rightStartDate.Minute != 0 ||
                            rightStartDate.Second != 0 ||
                            rightStartDate.Millisecond != 0)
                            return false;
                        if (rightEndDate.Hour != 23 ||
                            rightEndDate.Minute != 59 ||
                            rightEndDate.Second != 59 ||
                            rightEndDate.Millisecond != 999)
                            return false;

                        if (rightStartDate.Year != rightEndDate.Year ||
                            rightStartDate.Month != rightEndDate.Month ||
                            rightStartDate.Day != rightEndDate.Day)
                            return false;
                        break;
                }

            // Change BinaryOperatorExpression, because DateTime range is only temporary implementation
            operatorExpression.RightExpression = startValueExpression;
            // Because the range is gone after the rewrite, calling ExplicitlyMatches again on the
            // same expression fails at the RangeExpression check and returns false.
            return true;
        }
    }
}
