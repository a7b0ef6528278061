/*
 * Entry kinds in a page index: left, right, number, current, dots.
 */
namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer
{
    public enum PageIndexItemType
    {
        Left,
        Right,
        Number,
        Current,
        Dots
    }
}
