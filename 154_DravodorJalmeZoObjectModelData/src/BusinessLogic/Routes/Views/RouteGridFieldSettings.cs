/*
 * Holds one route grid column: the property tag shown, its header text, its display position,
 * whether it is visible, and its width.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.Views
{
    public class RouteGridFieldSettings
    {
        public RouteGridFieldSettings()
        {
            // Width -1 marks an unset width; the manager replaces it only with a loaded width
            // above zero.
            Width = -1;
        }

        public RouteGridFieldSettings(DS.TPropertyTag tag, string displayName, int index, bool visible)
        {
            Tag = tag;
            DisplayName = displayName;
            Index = index;
            Visible = visible;
            Width = -1;
        }

        public DS.TPropertyTag Tag { get; set; }

        public int Index { get; set; }

        public bool Visible { get; set; }

        public string DisplayName { get; set; }

        public int Width { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
