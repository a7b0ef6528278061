using BinaryOperator = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom.BinaryOperator;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom
{
    /// <summary>
    /// Бинарный оператор.
    /// </summary>
    /// <remarks>
    /// В выражении поиска бинарный оператор представлен бинарной операцией сравнения.
    /// </remarks>
    public class BinaryOperatorExpression : Expression
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public BinaryOperatorExpression()
        {
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="leftExpression">Левая часть оператора.</param>
        /// <param name="binaryOperator">Бинарный оператор.</param>
        /// <param name="rightExpression">Правая часть оператора.</param>
        public BinaryOperatorExpression(Expression leftExpression, BinaryOperator binaryOperator, Expression rightExpression)
        {
            LeftExpression = leftExpression;
            Operator = binaryOperator;
            RightExpression = rightExpression;
        }

        /// <summary>
        /// Левая часть бинарной операции.
        /// </summary>
        public Expression LeftExpression { get; set; }

        /// <summary>
        /// Бинарный оператор.
        /// </summary>
        public BinaryOperator Operator { get; set; }

        /// <summary>
        /// Правая часть бинарной операции.
        /// </summary>
        public Expression RightExpression { get; set; }
    }
}
