/*
 * Query node for a range between two expressions, a start bound and an end bound. ToString renders
 * both bounds as readable text.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	/// <summary>
	/// Represents any class that specifies a range expression.
	/// использовать для поиска в диапазонах
	/// </summary>
	[Serializable]
	public class RangeExpression : Expression
	{
		public RangeExpression()
		{
		}

        public RangeExpression(Expression startExpression, Expression endExpression)
        {
            StartExpression     = startExpression;
            EndExpression       = endExpression;
        }


        public Expression StartExpression
        {
        	get;
        	set;
        }
        
        
        public Expression EndExpression
        {
        	get;
        	set;
        }


        public override string ToString()
        {
            // Both bounds must be set to be rendered; if either is null, a fixed message is
            // returned instead. For example, bounds 1 and 10 give "from 1 to 10".
            if (StartExpression == null || EndExpression == null)
            {
                return "RangeExpression is empty";
            }
			
            return string.Format("from {0} to {1}", StartExpression.ToString(), EndExpression.ToString());
        }
	}
}
