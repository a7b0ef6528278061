using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	/// <summary>
	/// Return object of parser.ParseQueryExpression.
	/// This is the field reference expression; e.g. [Due Date]. This object can be used as expression item for OQL-query
	///  constructing or the element of BinaryOperatorExpression.
	/// Данный класс позволяет выполнять запросы по "падпутям"
	/// </summary>
	[Serializable]
	public class FieldReferenceExpression : Expression
	{
		/// <summary>
		/// This is the parent in a sub-path chain. When it is non-null, ToString prefixes the
		/// parent's text and a backslash.
		/// </summary>
		public FieldReferenceExpression ParentFieldReferenceExpression
		{
			get;
			set;
		}
		
		
		public string FieldUniqueName
		{
			get;
			set;
		}

        public string FieldCategoryNameName{get; set;}
        public string FieldDisplayName { get; set; }
		


		/// <summary>
		/// This is the string form of FieldTag used for XML. It converts through PropertyTag in
		/// both directions, because FieldTag is not serialized.
		/// </summary>
		public string FieldTagString
		{
			get
			{
				return PropertyTag.ToString(FieldTag);
			}
			
			set
			{
				FieldTag	=	PropertyTag.FromString(value);
			}
		}

    
		[XmlIgnore()]	
		public DS.TPropertyTag FieldTag
		{
			get;
			set;
		}
		
		public AttributeFormat FieldFormat
		{
			get;
			set;
		}
		
		
		/// <summary>
		/// DisplayName is preferred over UniqueName at each level. For example, a parent "Author"
		/// with child "Email" gives "Author\Email".
		/// </summary>
		public override string ToString()
		{
			if (ParentFieldReferenceExpression != null)
			{
                return string.Format("{0}\\{1}", ParentFieldReferenceExpression.ToString(), (FieldDisplayName != null) ? FieldDisplayName : FieldUniqueName);
			}
			
			return (FieldDisplayName != null) ? FieldDisplayName : FieldUniqueName;
		}
		
		
		public FieldReferenceExpression()
		{
		}
	}
}
