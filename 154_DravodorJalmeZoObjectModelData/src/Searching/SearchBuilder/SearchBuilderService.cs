/*
 * A static entry point that creates expression builders, visualizers and translators, and works
 * out the result format of a search expression. Each VisualizeExpression call uses a fresh
 * visualizer with the default tab, so no format state carries over between calls.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder{
  public static class SearchBuilderService{

    public static ExpressionBuilder CreateExpressionBuilder(){ return new ExpressionBuilder(); }
    /// <summary>
    /// A null expression throws at once; otherwise a new builder is filled from the expression by
    /// LoadExpression.
    /// </summary>
    public static ExpressionBuilder CreateExpressionBuilder(Expression initialExpression){
      if (initialExpression == null) throw new ArgumentNullException("initialExpression");
      ExpressionBuilder result = CreateExpressionBuilder();
      result.LoadExpression(initialExpression);
      return result;
    }

    /// <summary>
    /// Unary and comparison expressions evaluate to Boolean, a field reference to its field format,
    /// and anything else throws InvalidOperationException.
    /// </summary>
    public static AttributeFormat GetExpressionType(Expression expression){
      if (expression is UnaryOperatorExpression){
        return AttributeFormat.Boolean;
      } else if (expression is BinaryOperatorExpression){
        BinaryOperatorExpression innerExpression = (BinaryOperatorExpression)expression;
        // Relies on the enum ordering: every operator declared up to Between counts as a plain
        // comparison; later ones throw.
        if (innerExpression.Operator <= BinaryOperator.Between)
          return AttributeFormat.Boolean;
        throw new InvalidOperationException();
      } else if (expression is FieldReferenceExpression){
        return ((FieldReferenceExpression)expression).FieldFormat;
      } else{
        throw new InvalidOperationException("Невозможно определить тип выражения.");
      }
    }

    /// <summary>
    /// The parameterless overload uses the visualizer's default tab-and-space indent.
    /// </summary>
    public static ExpressionVisualizer CreateExpressionVisualizer(){
      return new ExpressionVisualizer();
    }
    public static ExpressionVisualizer CreateExpressionVisualizer(string tab){
      return new ExpressionVisualizer(tab);
    }
    public static string VisualizeExpression(Expression expression){
      return CreateExpressionVisualizer().VisualizeExpression(expression);
    }
    public static string VisualizeExpression(ExpressionBuilder expressionBuilder){
      return CreateExpressionVisualizer().VisualizeExpression(expressionBuilder);
    }

    /// <summary>
    /// The translator receives the given site; nothing here checks it for null.
    /// </summary>
    public static ExpressionTranslator CreateExpressionTranslator(IExpressionTranslatorSite expressionTranslatorSite){
      return new ExpressionTranslator(expressionTranslatorSite);
    }

  }
}
