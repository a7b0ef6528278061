using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom
{
    /// <summary>
    /// This class represents a range expression between two expressions
    /// </summary>
    public class RangeExpression
        :Expression
    {
        /// <summary>
        /// Parameterless constructor leaves both ends null so the bounds can be set later through
        /// the properties.
        /// </summary>
        public RangeExpression()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="RangeExpression"/> class
        /// </summary>
        public RangeExpression(Expression startExpression, Expression endExpression)
        {
            // Either end may be null; no check is made here.
            StartExpression = startExpression;
            EndExpression = endExpression;
        }

        /// <summary>
        /// Gets or sets the start expression of the range
        /// </summary>
        public Expression StartExpression { get; set; }

        /// <summary>
        /// Gets or sets the ending expression of the range
        /// </summary>
        public Expression EndExpression { get; set; }
    }
}
