using System;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Attributes;
using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom;
using Dravodor.JalmeZo.ObjectModel.UserInterface.Controls.SearchBuilder;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder
{
	/// <summary>
	/// Обеспечивает доступ к функциям элемента управления "Конструктор условий поиска".
	/// </summary>
	public static class SearchBuilderService
	{
		/// <summary>
		/// Создает построитель выражения.
		/// </summary>
		public static ExpressionBuilder CreateExpressionBuilder()
		{
			return new ExpressionBuilder();
		}

		/// <summary>
		/// Создает построитель выражения и инициализирует его значением указанного выражения.
		/// </summary>
		/// <param name="initialExpression">Выражение, значением которого необходимо инициализировать построитель.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="initialExpression"/> is a null reference.</exception>
		public static ExpressionBuilder CreateExpressionBuilder(Expression initialExpression)
		{
			// A null expression is rejected here so the builder is never returned
			// half-initialised.
			if (initialExpression == null)
				throw new ArgumentNullException("initialExpression");

			// The builder is created before loading so the loaded content replaces its empty
			// initial state.
			ExpressionBuilder result = CreateExpressionBuilder();
			result.LoadExpression(initialExpression);

			return result;
		}

		/// <summary>
		/// Определяет тип выражения.
		/// </summary>
		/// <param name="expression">Выражение, тип которого необходимо определить.</param>
		/// <exception cref="System.InvalidOperationException">Ошибка в ходе определения типа выражения.</exception>
		public static AttributeFormat GetExpressionType(Expression expression)
		{
			// Any unary operator expression yields SmallInt, whatever its operand is.
			UnaryOperatorExpression unaryOperatorExpression = expression as UnaryOperatorExpression;
			if (unaryOperatorExpression != null)
				return AttributeFormat.SmallInt;

			// Comparison operators also yield SmallInt, the same as unary ones; any other binary
			// operator throws rather than guessing a type.
			BinaryOperatorExpression binaryOperatorExpression = expression as BinaryOperatorExpression;
			if (binaryOperatorExpression != null)
				switch (binaryOperatorExpression.Operator)
				{
					case BinaryOperator.Contains:
					case BinaryOperator.Equals:
					case BinaryOperator.Greater:
					case BinaryOperator.Less:
					case BinaryOperator.Between:
						return AttributeFormat.SmallInt;
					// Adding a new BinaryOperator value makes this method throw until it is listed
					// here.
					default:
						throw new System.InvalidOperationException();
				}

			// A field reference takes its type from the referenced attribute, not from the
			// operator rules above.
			FieldReferenceExpression fieldReference = expression as FieldReferenceExpression;
			if (fieldReference != null)
			{
				// Если задан конкретный формат атрибута, выдаем его.
				if (fieldReference.Attribute.Format != AttributeFormat.Unknown)
					return fieldReference.Attribute.Format;
				// Если нет, то возвращаем формат по умолчанию для данного тега.
				else
					return Dravodor.JalmeZo.ApplicationServer.Converters.AttributeFormat.GetFormatByTagType(fieldReference.Attribute.Tag.Type);
			}

			// Reached for null and for any expression type other than unary, binary or field
			// reference.
			throw new System.InvalidOperationException("Невозможно определить тип выражения.");
		}

		/// <summary>
		/// Создает визуализатор выражения.
		/// </summary>
		public static ExpressionVisualizer CreateExpressionVisualizer()
		{
			return new ExpressionVisualizer();
		}

		/// <summary>
		/// Визуализирует указанное выражение.
		/// </summary>
		/// <param name="expression">Выражение, которое необходимо визуализировать.</param>
		public static string VisualizeExpression(Expression expression)
		{
			// Each call builds a fresh visualizer, so no state is shared between calls.
			return CreateExpressionVisualizer().VisualizeExpression(expression);
		}

		/// <summary>
		/// Визуализирует выражение, содержимое которого расположено в построителе выражений.
		/// </summary>
		/// <param name="expressionBuilder">Визуальный построитель выражения, содержимое которого необходимо визуализировать.</param>
		public static string VisualizeExpression(ExpressionBuilder expressionBuilder)
		{
			return CreateExpressionVisualizer().VisualizeExpression(expressionBuilder);
		}

		/// <summary>
		/// Создает транслятор выражений.
		/// </summary>
		public static ExpressionTranslator CreateExpressionTranslator()
		{
			return new ExpressionTranslator();
		}
	}
}
