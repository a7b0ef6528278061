/*
 * Turns a search DOM expression tree into readable text by recursing on the expression type and
 * joining the parts with the Tab string and localized words. Binary and unary expressions are
 * rewrapped into an ExpressionBuilder and printed as left side, operation name and optional right
 * side. The _Format field carries the compared field's attribute format down the recursion for
 * printing values, and each method that changes it restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder{
  public sealed class ExpressionVisualizer{
  
    // Формат атрибута, запрашиваемого в настоящий момент
    private AttributeFormat? _Format;


    internal ExpressionVisualizer() : this("\t ") { }
    internal ExpressionVisualizer(string tab){
      Tab = tab;
    }

    public string Tab { get; set; }

    public string VisualizeExpression(Expression expression){
      if (expression is BinaryOperatorExpression){
        // Выполняем преобразование в сложное выражение для выяснения типа выражения
        BinaryOperatorExpression innerExpression = (BinaryOperatorExpression)expression;
        // Запоминаем формат выражения
        AttributeFormat? lastFormat = _Format;
        try{
          // Определяем новый формат выражения
          FieldReferenceExpression firstFieldReference =
            innerExpression.LeftExpression as FieldReferenceExpression;
          // The field reference may sit on either side; when both sides are fields, the left one
          // wins.
          if (firstFieldReference == null)
            firstFieldReference = innerExpression.RightExpression as FieldReferenceExpression;
          if (firstFieldReference != null)
            _Format = firstFieldReference.FieldFormat;
          // Пересоздаём заново выражение в качестве конструктора составных выражений
          return VisualizeExpression(SearchBuilderService.CreateExpressionBuilder(innerExpression));
        } finally{
          _Format = lastFormat;
        }
      } else if (expression is UnaryOperatorExpression){
        return VisualizeExpression(SearchBuilderService.CreateExpressionBuilder(expression));
      } else if (expression is FieldReferenceExpression){
        return expression.ToString();
      } else if (expression is RangeExpression){
        RangeExpression rangeExpression = (RangeExpression)expression;
        string startString = VisualizeExpression(rangeExpression.StartExpression);
        string endString = VisualizeExpression(rangeExpression.EndExpression);
        // Start "1" and end "5" give "1", the BetweenSeparator text and "5", separated by single
        // spaces.
        return string.Format("{0} {1} {2}", startString, Resource.BetweenSeparator, endString);
      } else if (expression is NDaysExpression){
        NDaysExpression nDaysExpression = (NDaysExpression)expression;
        // Only the whole-day part of the interval is shown: Positive with 3 days gives "+3", and
        // any other sign gives "-3".
        return
          (nDaysExpression.Operation == OperationSign.Positive ? "+" : "-")
          + nDaysExpression.Interval.Days.ToString();
      } else if (expression is MultiOperatorExpression){
        MultiOperatorExpression multiOperatorExpression = (MultiOperatorExpression)expression;
        List<string> operandExpressions = new List<string>();
        foreach (Expression operandExpression in multiOperatorExpression.Expressions)
          operandExpressions.Add(VisualizeExpression(operandExpression));
        string wordSeparator;
        switch (multiOperatorExpression.Operator){
          case MultiOperator.And: wordSeparator = Resource.AndLowCase; break;
          case MultiOperator.Or: wordSeparator = Resource.OrLowCase; break;
          default: wordSeparator = Resource.AndLowCase; break;
        }
        // With the default Tab, operands A and B joined by And read A, tab, space, the localized
        // and, newline, B; an empty operand list gives an empty string.
        wordSeparator = Tab + wordSeparator + Environment.NewLine;
        return string.Join(wordSeparator, operandExpressions.ToArray());
      } else if (expression is FormattedPrimitiveValueExpression
        && ((FormattedPrimitiveValueExpression)expression).DisplayName != null){
        // Reached only with a non-null DisplayName, which is returned in place of the raw value;
        // otherwise the later type checks apply.
        FormattedPrimitiveValueExpression fpve = (FormattedPrimitiveValueExpression)expression;
        return fpve.DisplayName;
      } else if (expression is PrimitiveValueExpression){
        PrimitiveValueExpression primitiveValueExpression = (PrimitiveValueExpression)expression;
        object value = primitiveValueExpression.Value;
        // Обрабатываем в соответствии с форматом атрибута
        if (value is bool){
          return ((bool)value) ? Resource.TrueValue : Resource.FalseValue;
        } else if (_Format != null){
          // The value's runtime type must match the format's cast, or the unboxing throws;
          // Int32Hex with 255 gives "0xFF". Formats not listed here fall through to ToString.
          switch (_Format){
            case AttributeFormat.Int16Hex:
              return "0x" + ((short)value).ToString("X");
            case AttributeFormat.Int32Hex:
              return "0x" + ((int)value).ToString("X");
            case AttributeFormat.Int64Hex:
              return "0x" + ((long)value).ToString("X");
            case AttributeFormat.Date:
            case AttributeFormat.DateTime:
              return ((DateTime)value).ToShortDateString();
            case AttributeFormat.Time:
            case AttributeFormat.TimeUTC:
            case AttributeFormat.MultiTime:
              return ((DateTime)value).ToShortTimeString();
          }
        }
        return value.ToString();
      } else{
        throw new InvalidOperationException(string.Format("Unknown DOM expression type {0}.",
          expression.GetType()));
      }
    }

    /// <summary>
    /// Left text X, operation Y and right text Z give X, Tab, Y, Tab, Z; the right part is left out
    /// when no operation is selected, when the operation is not editable, or when the right
    /// expression is null.
    /// </summary>
    public string VisualizeExpression(ExpressionBuilder expressionBuilder){
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      sb.Append(VisualizeExpression(expressionBuilder.LeftExpression));
      SearchBuilderOperation operation = expressionBuilder.SelectedOperation;
      if (operation != null){
        sb.Append(Tab).Append(operation.DisplayName);
        if (operation.IsRightExpressionEditable){
          Expression rightExpression = expressionBuilder.RightExpression;
          if (rightExpression != null){
            AttributeFormat? lastFormat = _Format;
            try{
              // The right side is formatted with the builder's left-expression format, and the
              // previous format is put back afterward even when an exception is thrown.
              _Format = expressionBuilder.LeftExpressionFormat;
              sb.Append(Tab).Append(VisualizeExpression(rightExpression));
            } finally{
              _Format = lastFormat;
            }
          }
        }
      }

      return sb.ToString();
    }

  }
}
