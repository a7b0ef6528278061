/*
 * Query node naming a relative date range by one DateTimeRelativeness value. Equality and hashing
 * depend only on that value, so two nodes with the same value compare equal and hash alike, for
 * example as dictionary keys.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
using System;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	/// <summary>
	/// Return object of parser.ParseQueryExpression.
	/// Искать:	Сегодня/Вчера/Этота неделя/Прошлая неделя/Этот месяц/Предыдущий месяц/Этот год/Предыдущий год
	/// 		который лежит в диапазоне следующего свойства
	/// </summary>
	[Serializable]
	public class RelativeDateTimeExpression : Expression, IEquatable<RelativeDateTimeExpression>
	{
		#region Constructor
		
		public RelativeDateTimeExpression()
		{
		}

        public RelativeDateTimeExpression(DateTimeRelativeness dateTimeRelativeness)
        {
            DateTimeRelativeness        	= dateTimeRelativeness;
        }

		#endregion
		
		
		#region Свойства
		
		public DateTimeRelativeness DateTimeRelativeness
		{
			get;
			set;
		}
		
		#endregion
        
        
		#region Методы и свойства

        public override bool Equals(object obj)
        {
            // The as cast yields null both for a null argument and for an object of another type,
            // and both cases count as not equal.
            var other   = obj as RelativeDateTimeExpression;
            

            if (other == null)
            {
            	return false;
            }
                

            return Equals(other);
        }


        /// <summary>
        /// Kept consistent with Equals: nodes that are equal share the enum value's hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return DateTimeRelativeness.GetHashCode();
        }


        public bool Equals(RelativeDateTimeExpression other)
        {
            return DateTimeRelativeness == other.DateTimeRelativeness;
        }
		

        public override string ToString()
        {
            // Renders only the enum member's name.
            return string.Format("{0}", DateTimeRelativeness);
        }
        
        #endregion
	}
}
