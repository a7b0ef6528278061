using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.Scanner
{
    /// <summary>
    /// Scanner page of the application settings. The client keeps no scanner options of its own:
    /// the device and the scan settings are chosen in the scanner's dialogs each time scanning
    /// starts, so the page only says so and has nothing to save.
    /// </summary>
    [ToolboxItem(false), Browsable(false)]
    public class ScannerControl : BaseGlobalSettingsControl
    {
        public ScannerControl()
        {
            var label = new Label();
            label.Dock = DockStyle.Top;
            label.Padding = new Padding(8);
            label.AutoSize = true;
            label.Text = Resources.ScannerSettingsInformation;
            Controls.Add(label);
        }

        public override bool CanSave
        {
            get { return false; }
        }

        public override Control SettingsControl
        {
            get { return this; }
        }
    }
}
