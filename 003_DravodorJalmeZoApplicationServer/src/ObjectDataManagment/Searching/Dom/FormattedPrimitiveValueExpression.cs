using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	/// <summary>
	/// Return object of parser.ParseQueryExpression.
	/// This is the primitive constant value expression with a display name.
	/// </summary>
	[Serializable]
	public class FormattedPrimitiveValueExpression : PrimitiveValueExpression
	{
		public FormattedPrimitiveValueExpression()
		{
		}

        /// <summary>
        /// The display name is only stored for presentation. Value is handled by the base class.
        /// </summary>
        public FormattedPrimitiveValueExpression(object value, string displayName) : base(value)
        {
            DisplayName = displayName;
        }


        public string DisplayName
        {
            get;
            set;
        }
	}
}
