namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching
{
	  using System;
	  using Ch.Elca.Iiop.Idl;
	  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
	  using FD;
	  using DS;

	  
	  /// <summary> HelperInterface: IExpressionTranslatorSite </summary>
	  public interface IExpressionTranslatorSite {  
	    /// <summary> Proxied method: BuildSubObjectRestriction </summary>
	    TableRestriction BuildSubObjectRestriction(FieldReferenceExpression fieldReferenceExpression, string formattedValue);
	  }
	  /// <summary> HelperInterface: IFullDataSearchTagsCollection </summary>
	  public interface IFullDataSearchTagsCollection : System.ICloneable {  
	    /// <summary> Proxied method: Tags { get; } </summary>
	    TPropertyTag[] Tags { get; } /// <summary> Proxied method: AddRange </summary>
	    /// <summary>
	    /// The collection is ICloneable, so give a caller its own copy through Clone and do not
	    /// share one instance that AddRange or Remove would change.
	    /// </summary>
	    void AddRange(params TPropertyTag[] tags); /// <summary> Proxied method: Remove </summary>
	    void Remove(TPropertyTag tag); /// <summary> Proxied method: Contains </summary>
	    bool Contains(TPropertyTag tag);
	  }
	  



	  /// <summary> HelperInterface: IExpressionTranslatorSite2 </summary>
	  public interface IExpressionTranslatorSite2 : IExpressionTranslatorSite {  
	    /// <summary> Proxied method: UserSession { get; } </summary>
	    ISession UserSession { get; }
	  }
	

}

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	using System;

	  
	/// <summary>
	/// None of these Dom enums has explicit values, so declaration order fixes the numbers
	/// (Positive 0, Negative 1). Inserting or reordering members changes every stored or
	/// transmitted value after it.
	/// </summary>
	public enum OperationSign 
	{
	  Positive,
	  Negative
	}

	public enum DateTimeRelativeness 
	{
	  /// <summary>
	  /// Numbered by order from AnyTime 0 to GreaterThanNow 15. Add new members only at the end.
	  /// </summary>
	  AnyTime,
	  Yesterday,
	  Today,
	  Tomorrow,
	  Last7Days,
	  Next7Days,
	  PreviousWeek,
	  CurrentWeek,
	  NextWeek,
	  PreviousMonth,
	  CurrentMonth,
	  NextMonth,
	  LessThanToday,
	  GreaterThanToday,
	  LessThanNow,
	  GreaterThanNow
	}
	
	public enum BinaryOperator 
	{
		/// <summary>
		/// Contains is 0, so it is the default operator. Reordering renumbers the rest.
		/// </summary>
		Contains,
		Equals,
		Greater,
		Less,
		Between,
		LessNDays,
		GreaterNDays
	}
	
	public enum UnaryOperator 
	{
		Not,
		Exists,
		EqualsI
	}
	
	public enum MultiOperator 
	{
		And,
		Or
	}
	  
}
