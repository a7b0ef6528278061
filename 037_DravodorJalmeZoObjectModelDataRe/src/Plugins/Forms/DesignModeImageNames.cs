/*
 * Holds four string keys that name design-mode images; the fields are public, static and writable,
 * so assigning one changes the key for every reader.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    internal class DesignModeImageNames
    {
        #region Fields

        public static string Visible = "DesignMode.Visible";
        public static string Unvisible = "DesignMode.Unvisible";
        public static string CannotHide = "DesignMode.CannotHide";
        public static string UnvisibleCannotChange = "DesignMode.UnvisibleCannotChange";

        #endregion end Fields

        #region Constructors

        public DesignModeImageNames()
        {
        }
        #endregion end Constructors
    }
}
