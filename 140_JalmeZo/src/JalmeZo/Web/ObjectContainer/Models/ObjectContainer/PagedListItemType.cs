/*
 * Entry kinds in a paged list: left, right, number, current, dots.
 */
namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer
{
    public enum PagedListItemType
    {
        Left,
        Right,
        Number,
        Current,
        Dots
    }
}
