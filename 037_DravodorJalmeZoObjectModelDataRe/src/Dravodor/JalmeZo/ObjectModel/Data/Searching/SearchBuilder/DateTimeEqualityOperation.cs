/*
 * Implements a date-only "equals" search operation. BuildExpression turns one DateTime value into
 * a Between range covering its whole calendar day, wrapped in Not when the operation is negated.
 * ExplicitlyMatches works the other way: it recognizes such a day-long range and rewrites the
 * expression in place so its right side holds a single date again. Both constructors share
 * _Initialize, so every instance uses the Date attribute format.
 */
using System;

using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder {
    /// <summary>
    /// Определяет операцию равная для атрибутов типа дата.
    /// </summary>
    internal sealed class DateTimeEqualityOperation : SearchBuilderOperation {
        #region Constructors.
        /// <summary>
        /// Инициализирует новый экземпляр класса.
        /// </summary>
        /// <param name="isNot">true, если операция равная является отриданием.</param>
        public DateTimeEqualityOperation(bool isNot, string displayName)
            : base(BinaryOperator.Equals, isNot, displayName) {
            this._Initialize();
        }


        /// <summary>
        /// Инициализирует новый экземпляр клсаа с указанием правого выражения.
        /// </summary>
        /// <param name="isNot"></param>
        /// <param name="predefinedRightExpression"></param>
        public DateTimeEqualityOperation(bool isNot, Expression predefinedRightExpression, string displayName)
            : base(BinaryOperator.Equals, isNot, predefinedRightExpression, displayName) {
            this._Initialize();
        }


        /// <summary>
        /// Инициализация операции.
        /// </summary>
        private void _Initialize() {
            // The Date format makes the operation treat the attribute as a date.
            this.ExplicitFormat = AttributeFormat.Date;
        }
        #endregion


        #region Methods.
        /// <summary>
        /// Создает выражение на основе указанного левого и правого выражения.
        /// </summary>
        /// <param name="leftExpression">Левое выражение.</param>
        /// <param name="rightExpression">Правое выражение.</param>
        /// <returns>Построенное выражение. Как правило бинарыне или унарное выражение.</returns>
        public override Expression BuildExpression(Expression leftExpression, Expression rightExpression) {
            // A null right side is rejected here, because the day bounds below are built from its
            // value.
            if (rightExpression == null) {
                throw new InvalidOperationException("Правое выражение не задано.");
            }
            //
            PrimitiveValueExpression primitiveValueExpr = (PrimitiveValueExpression)rightExpression;
            // Both casts throw if the right side is not a PrimitiveValueExpression or its Value is
            // not a DateTime, so callers must pass a boxed DateTime.
            DateTime dt = (DateTime)primitiveValueExpr.Value;
            // The time of day is dropped; for example, a value at 14:30 gives bounds 00:00:00.000
            // and 23:59:59.999 on the same day. Keeping dt.Kind gives both bounds the same kind as
            // the input.
            DateTime parsedStartTime = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0, dt.Kind);
            DateTime parsedEndTime = new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59, 999, dt.Kind);

            // The single value becomes a range, so any moment within the day satisfies the
            // equality.
            Expression retv = new BinaryOperatorExpression(leftExpression, BinaryOperator.Between, new RangeExpression(new PrimitiveValueExpression(parsedStartTime), new PrimitiveValueExpression(parsedEndTime)));
            // Negation wraps the whole Between, so the result matches values outside that day.
            if (this.IsNot) {
                retv = new UnaryOperatorExpression(UnaryOperator.Not, retv);
            }
            //
            return retv;
        }


        /// <summary>
        /// Утверждает, что указанное выражение явно соответствует данной операции.
        /// </summary>
        /// <param name="expression"></param>
        /// <returns>true, если выражение соответствует операции, иначе false.</returns>
        public override bool ExplicitlyMatches(Expression expression) {
            // Each step returns false as soon as the shape differs from what BuildExpression
            // produces, so only that exact form is accepted.
            RangeExpression rangeExpr;
            PrimitiveValueExpression leftPrimitiveValueExpr, rightPrimitiveValueExpr;
            DateTime parsedStartTime, parsedEndTime;
            BinaryOperatorExpression binaryOperatorExpr = expression as BinaryOperatorExpression;
            if (binaryOperatorExpr == null) {
                return false;
            }
            if (binaryOperatorExpr.Operator != BinaryOperator.Between) {
                return false;
            }
            rangeExpr = binaryOperatorExpr.RightExpression as RangeExpression;
            if (rangeExpr == null) {
                return false;
            }

            leftPrimitiveValueExpr = rangeExpr.StartExpression as PrimitiveValueExpression;
            if (leftPrimitiveValueExpr == null) {
                return false;
            }
            rightPrimitiveValueExpr = rangeExpr.EndExpression as PrimitiveValueExpression;
            if (rightPrimitiveValueExpr == null) {
                return false;
            }

            if (!(leftPrimitiveValueExpr.Value is DateTime)) {
                return false;
            }
            if (!(rightPrimitiveValueExpr.Value is DateTime)) {
                return false;
            }

            parsedStartTime = (DateTime)leftPrimitiveValueExpr.Value;
            parsedEndTime = (DateTime)rightPrimitiveValueExpr.Value;
            // The bounds must be exact midnight and 23:59:59.999, the same values BuildExpression
            // writes.
            if (parsedStartTime.Hour != 0 || parsedStartTime.Minute != 0 || parsedStartTime.Second != 0 || parsedStartTime.Millisecond != 0) {
                return false;
            }
            if (parsedEndTime.Hour != 23 || parsedEndTime.Minute != 59 || parsedEndTime.Second != 59 || parsedEndTime.Millisecond != 999) {
                return false;
            }
            // Both bounds must fall on the same calendar day; a range spanning two days is not
            // treated as a date equality.
            if (parsedStartTime.Year != parsedEndTime.Year || parsedStartTime.Month != parsedEndTime.Month || parsedStartTime.Day != parsedEndTime.Day) {
                return false;
            }

            // After a match, the passed expression is changed: its range is replaced by the start
            // value while the operator stays Between. The caller's expression therefore differs
            // after a true result.
            binaryOperatorExpr.RightExpression = leftPrimitiveValueExpr;
            return true;
        }
        #endregion
    }
}
