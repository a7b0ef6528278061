using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
    using Settings = ApplicationSettings.ProcessorAcceleration.Settings;

    /// <summary>
    /// Applies the interface text size chosen in the application settings
    /// (InterfaceElementsTextSize, in points) to forms, controls and tool strips.
    /// A size of 0 keeps the fonts the designer gave.
    /// </summary>
    public static class FontApplier
    {
        /// <summary>
        /// The font of the chosen text size, or the default control font when no size is chosen.
        /// </summary>
        public static Font GetFont()
        {
            int size = Settings.Default.InterfaceElementsTextSize;
            return size > 0 ? new Font(Control.DefaultFont.FontFamily, size) : Control.DefaultFont;
        }

        /// <summary>
        /// Gives the control the chosen font; its child controls take it over as their ambient font.
        /// </summary>
        public static void ApplyFont(Control control)
        {
            if (Settings.Default.InterfaceElementsTextSize > 0)
                control.Font = GetFont();
        }

        public static void ApplyFontToolStrip(ToolStrip toolStrip)
        {
            if (Settings.Default.InterfaceElementsTextSize > 0)
                toolStrip.Font = GetFont();
        }

        public static void ApplyFontToolStripItem(ToolStripItem item)
        {
            if (Settings.Default.InterfaceElementsTextSize > 0)
                item.Font = GetFont();
        }

        /// <summary>
        /// Applies the font to a wizard and grows the wizard in proportion to the larger text.
        /// </summary>
        public static void ApplyWizardSize(Form wizard)
        {
            int size = Settings.Default.InterfaceElementsTextSize;
            float baseSize = Control.DefaultFont.SizeInPoints;
            if (size > baseSize)
            {
                wizard.Font = GetFont();
                wizard.Size = new Size((int)(wizard.Width * size / baseSize), (int)(wizard.Height * size / baseSize));
            }
        }
    }
}
