using System;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom
{
    /// <summary>
    /// Refers to a JalmeZo attribute on an entity.
    /// </summary>
    public class FieldReferenceExpression : Expression
    {
        /// <summary>
        /// Constructor for creating a new instance of the
        /// FieldReferenceExpression class.
        /// </summary>
        protected FieldReferenceExpression()
        {
        }

        /// <summary>
        /// Constructor for creating a new instance of the
        /// FieldReferenceExpression class with the specified Attribute.
        /// </summary>
        /// <param name="attribute">The attribute that 
        /// this FieldReferenceExpression will refer to.</param>
        public FieldReferenceExpression(IAttributeDescriptionHolder attribute)
        {
            this.Attribute = attribute;
        }

        /// <summary>
        /// The attribute this FieldReferenceExpression referers to.
        /// </summary>
        public IAttributeDescriptionHolder Attribute
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a String that represents the current Object.
        /// </summary>
        /// <returns>A String that represents the current Object.</returns>
        public override string ToString()
        {
            // Without an attribute the default type name is shown.
            if (this.Attribute == null) 
                return base.ToString();
            else 
                return this.Attribute.DisplayName;
        }
    }
}
