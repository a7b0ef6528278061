/*
 * Extends global settings information with a read-only license key string.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings
{
    public interface IGlobalSettingsInfo2 : IGlobalSettingsInfo
    {
        string LicenseKey { get; }
    }
}
