/*
 * Describes one choice in the search builder: a unary or binary operator, a negation flag, a
 * display name and an optional fixed right operand. Derived flags tell callers such as the
 * expression visualizer whether a right operand exists and whether the user may edit it.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
using Dom = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder{
  public class SearchBuilderOperation{

    public SearchBuilderOperation(UnaryOperator unaryOperator,
      bool isNot, string displayName){
      UnaryOperator = unaryOperator;
      IsNot = isNot;
      DisplayName = displayName;
    }
    public SearchBuilderOperation(BinaryOperator binaryOperator,
      bool isNot, string displayName){
      BinaryOperator = binaryOperator;
      IsNot = isNot;
      DisplayName = displayName;
    }
    public SearchBuilderOperation(BinaryOperator binaryOperator,
      bool isNot, Expression predefinedRightExpression, string displayName) : 
      this(binaryOperator, isNot, displayName){
      PredefinedRightExpression = predefinedRightExpression;
    }
    /// <summary>
    /// Relative date choices become an Equals operation whose right side is a fixed
    /// RelativeDateTimeExpression, so IsRightExpressionEditable is false for them.
    /// </summary>
    public SearchBuilderOperation(DateTimeRelativeness dateTimeRelativeness, string displayName) :
      this(Dom.BinaryOperator.Equals, false, new RelativeDateTimeExpression(dateTimeRelativeness), displayName) {}

    public UnaryOperator? UnaryOperator { get; private set; }
    public BinaryOperator? BinaryOperator { get; private set; }
    public bool IsNot { get; private set; }
    public string DisplayName { get; private set; }

    /// <summary>
    /// Only binary operations have a right operand; a predefined right operand also makes it
    /// non-editable.
    /// </summary>
    public bool CanHaveRightExpression { get { return BinaryOperator != null; } }
    public bool IsRightExpressionEditable {
      get { return (CanHaveRightExpression && PredefinedRightExpression == null); }
    }
    public bool IsRange{
      get{
        return (BinaryOperator != null && BinaryOperator == Dom.BinaryOperator.Between);
      }
    }
    public bool IsDays{
      get{
        return (BinaryOperator != null && (
          BinaryOperator == Dom.BinaryOperator.LessNDays || BinaryOperator == Dom.BinaryOperator.GreaterNDays));
      }
    }
    public Expression PredefinedRightExpression{ get; private set; }

    public override string ToString() {
      // A null or empty display name falls back to the type name from object.ToString.
      return (DisplayName != null && DisplayName.Length > 0) ? DisplayName : base.ToString();
    }

    /// <summary>
    /// The base versions build nothing and match nothing; subclasses override them.
    /// </summary>
    public virtual Expression BuildExpression(Expression leftExpression, Expression rightExpression){
      return null;
    }

    public virtual bool ExplicitlyMatches(Expression expression){
      return false;
    }

  }
}
