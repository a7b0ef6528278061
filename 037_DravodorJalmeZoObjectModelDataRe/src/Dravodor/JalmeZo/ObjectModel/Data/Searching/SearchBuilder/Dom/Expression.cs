
/*
 * Declares an Expression class that has no fields, properties or behavior.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom
{
    public class Expression
    {
        public Expression()
        {

        }

    }

}
