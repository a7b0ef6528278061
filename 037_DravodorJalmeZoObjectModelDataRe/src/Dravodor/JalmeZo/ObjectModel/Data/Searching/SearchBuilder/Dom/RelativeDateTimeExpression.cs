/*
 * Search-expression node holding one DateTimeRelativeness value, with both equality and hashing
 * based on that value.
 */
using System;

using DateTimeRelativeness = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom.DateTimeRelativeness;
namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom
{
    public class RelativeDateTimeExpression : Expression , IEquatable<RelativeDateTimeExpression>
    {
        public RelativeDateTimeExpression()
        {
        }

        public RelativeDateTimeExpression(DateTimeRelativeness dateTimeRelativeness)
        {
            this.DateTimeRelativeness = dateTimeRelativeness;
        }

        public DateTimeRelativeness DateTimeRelativeness { get; set; }

        #region Члены IEquatable<RelativeDateTimeExpression>

        public override bool Equals(object obj)
        {
            // The as cast makes null and objects of other types unequal; a matching instance goes
            // on to the typed Equals.
            RelativeDateTimeExpression relativeDateTimeExpressionObj = obj as RelativeDateTimeExpression;
            if (relativeDateTimeExpressionObj == null)
                return false;

            return Equals(relativeDateTimeExpressionObj);
        }

        public override int GetHashCode()
        {
            // Hashes the same property that Equals compares, so equal expressions get equal
            // hashes; changing the property after adding an instance to a hash set changes its
            // hash.
            return DateTimeRelativeness.GetHashCode();
        }


        public bool Equals(RelativeDateTimeExpression other)
        {
            if ((object)other == null)
                return false;

            return this.DateTimeRelativeness == other.DateTimeRelativeness;
        }

        #endregion
    }
}
