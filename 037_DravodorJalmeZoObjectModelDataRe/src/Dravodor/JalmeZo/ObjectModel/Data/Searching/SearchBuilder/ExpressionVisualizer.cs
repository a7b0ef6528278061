using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder
{

    /// <summary>
    /// Класс визуализатор выражений поиска. Представляет выражения в удобных для пользователя формах, включая недопустимые в основном
    /// наборе выражений.
    /// </summary>
    public sealed class ExpressionVisualizer
    {
        /// <summary>
        /// Format of the attribute currently being shown. It is saved before nested calls and
        /// restored in finally, so primitive values inherit it only within their own operator.
        /// </summary>
        AttributeFormat? _Format;
        #region Constructors

        /// <summary>
        /// Конструктор
        /// </summary>
        internal ExpressionVisualizer()
        {
            Tab = "\t ";
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Символ разделяющий элементы выражения.
        /// </summary>
        public string Tab { get; set; }
        #endregion

        #region Public methods

        /// <summary>
        /// Визуализация для выражения следующей структуры:
        /// 
        /// - бинарный оператор(левый операнд - выражение ссылающееся на атрибут, правый операнд - константное выражение).
        /// 
        /// Если такое выражение не входит в эту структуру,то для него строится строковое представление согласно его типу.  
        /// </summary>
        /// <param name="expression">Выражение поиска</param>
        /// <returns>Текстовое представление выражения</returns>
        public string VisualizeExpression(Expression expression)
        {
            BinaryOperatorExpression binaryOperator = expression as BinaryOperatorExpression;
            if (binaryOperator != null)
            {
                AttributeFormat? prevFormat = _Format;
                try
                {
                    FieldReferenceExpression attrExpression = binaryOperator.LeftExpression as FieldReferenceExpression;
                    if (attrExpression == null)
                    {
                        // The attribute can sit on either side, so the right operand is checked
                        // when the left is not a field reference.
                        attrExpression = binaryOperator.RightExpression as FieldReferenceExpression;
                    }
                    if (attrExpression != null && attrExpression.Attribute != null)
                    {
                        _Format = attrExpression.Attribute.Format ;
                    }
                    ExpressionBuilder expressionBuilder = SearchBuilderService.CreateExpressionBuilder(binaryOperator);
                    string text =  VisualizeExpression(expressionBuilder);
                    return text;
                }
                finally
                {
                    _Format = prevFormat;
                }

            }

            if (expression is UnaryOperatorExpression)
            {
                ExpressionBuilder unaryExpressionBuilder = SearchBuilderService.CreateExpressionBuilder(expression);
                return VisualizeExpression(unaryExpressionBuilder);
            }

            FieldReferenceExpression fieldExpression = expression as FieldReferenceExpression;
            if (fieldExpression != null)
            {
                // Throws NullReferenceException when Attribute is null, unlike the binary branch,
                // which checks for it.
                return fieldExpression.Attribute.DisplayName;
            }

            RangeExpression rangeExpression = expression as RangeExpression;
            if (rangeExpression != null)
            {
                return String.Format("{0} {1} {2}", VisualizeExpression(rangeExpression.StartExpression), Resource.BetweenSeparator, VisualizeExpression(rangeExpression.EndExpression));
            }

            MultiOperatorExpression multiOperatorExpression = expression as MultiOperatorExpression;
            if (multiOperatorExpression != null)
            {
                List<string> expressionStrings = new List<string>();

                foreach (Expression subExpression in multiOperatorExpression.Expressions)
                {
                    // Единственное ограничение продритая в коде:
                    // В одном выражении может быть только один опреротор И или ИЛИ.
                    expressionStrings.Add(VisualizeExpression(subExpression));
                }

                string multiOperatorText;
                switch (multiOperatorExpression.Operator)
                {
                    case MultiOperator.Or:
                        multiOperatorText = Resource.OrLowCase;
                        break;
                    case MultiOperator.And:
                    default:
                        multiOperatorText = Resource.AndLowCase;
                        break;
                }
                // Example: ["a", "b"] with Or and Tab "\t " gives "a\t or" + newline + "b", using
                // the Resource text for the word. Operators other than Or display as And.
                multiOperatorText = Tab + multiOperatorText + Environment.NewLine;
                return String.Join(multiOperatorText, expressionStrings.ToArray());
            }

            FormattedPrimitiveValueExpression formattedValueExpression = expression as FormattedPrimitiveValueExpression;
            if (formattedValueExpression != null && formattedValueExpression.DisplayName != null)
            {
                return formattedValueExpression.DisplayName;
            }

            PrimitiveValueExpression operandExpression = expression as PrimitiveValueExpression;
            if (operandExpression != null)
            {
                object value = operandExpression.Value;
                if (value is bool)
                {
#pragma warning disable 612
                    bool b = (bool)value;
                    // A bool is always shown as the resource text, even when a format is set.
                    return b ? Resource.TrueValue : Resource.FalseValue;
#pragma warning restore 612
                }
                else
                {
                    if (_Format != null)
                    {
                        // Hex output for integer formats: an I4 value of 255 displays as "0xFF". A
                        // value whose boxed type does not match the format throws
                        // InvalidCastException. Other formats fall through to ToString.
                        switch (_Format.Value)
                        {
                            case AttributeFormat.I2:
                                return "0x" + ((Int16)value).ToString("X");
                            case AttributeFormat.I4:
                                return "0x" + ((Int32)value).ToString("X");
                            case AttributeFormat.I8:
                                return "0x" + ((Int64)value).ToString("X");
                            case AttributeFormat.Date:
                                DateTime date = (DateTime)value;
                                return date.ToShortDateString();
                            case AttributeFormat.Time:
                                return ((DateTime)value).ToShortTimeString();
                        }
                    }
                    return value.ToString();
                }
                
            }

            // Reached for unknown expression types. A null expression throws
            // NullReferenceException here, from GetType.
            throw new InvalidOperationException(String.Format("Unknown DOM expression type {0}.", expression.GetType()));
        }

        /// <summary>
        /// Визуализация для выражения следующей структуры левый операнд  выражения - выражение ссылающееся на атрибут.
        ///  
        /// Каждый атрибут формата MV допускает применение оператора ИЛИ к разным его значениям.
        /// Атрибут типа F2 This select (FS) 0 or More допускает выполнение операций И и ИЛИ.
        /// 
        /// Все остальные атрибуты(типизированые) допускают только И.Чтобы показать ИЛИ при выборе его из списка, необходимо перевот.
        /// 
        /// Может быть только одно применение операторов ИЛИ или И у одного атрибута.
        /// 
        /// power=петух AND мотор SPowerBox OR rpm=12   то такое выражение не допустимо.
        /// 
        /// Например:
        /// 
        /// Правильно: complectSPowerDuo OR SPowerBox OR SPowerBox2 ( допустимо для всех возможных операций MV атрибутов) 
        /// лошадиная-сила-мотора>=12 AND лошадиная-сила-мотора<=1200   ( допустимо не допустимо неограниченное количество раз)
        /// 
        /// 
        /// Неправильно:
        /// complectX OR x2>=12 AND x2<=20
        /// </summary>
        /// <param name="expressionBuilder">Выражение поиска</param>
        /// <returns>Текстовое представление выражения</returns>
        public string VisualizeExpression(ExpressionBuilder expressionBuilder)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(VisualizeExpression(expressionBuilder.LeftExpression));

            SearchBuilderOperation selectedOperation = expressionBuilder.SelectedOperation;
            if (selectedOperation != null)
            {
                sb.Append(Tab).Append(selectedOperation.DisplayName);
                // The right side is shown only when the operation takes an editable value and a
                // right expression exists.
                if (selectedOperation.IsRightExpressionEditable)
                {
                    Expression rightExpression = expressionBuilder.RightExpression;
                    if (rightExpression != null)
                    {
                        AttributeFormat? prevFormat = _Format;
                        try
                        {
                            // An explicit format on the operation overrides the left expression's
                            // format for the right operand only.
                            AttributeFormat? format = expressionBuilder.SelectedOperation.ExplicitFormat;
                            if (format != null)
                            {
                                _Format = format.Value;
                            }
                            else
                            {
                                _Format = expressionBuilder.LeftExpressionFormat;
                            }
                            sb.Append(Tab).Append(VisualizeExpression(rightExpression));
                        }
                        finally
                        {
                            _Format = prevFormat;
                        }


                    }
                }
            }

            return sb.ToString();
        }
        #endregion
    }
}
