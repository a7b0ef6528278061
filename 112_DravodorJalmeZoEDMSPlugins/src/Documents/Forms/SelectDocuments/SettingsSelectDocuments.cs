// No part held these settings; written from their caller (SelectRegisteredDocumentsForm restores its size and location
// from them when it opens and stores them back in ApplySettings), in the form of the Visual Studio settings classes.
using System.Configuration;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms.SelectDocuments
{
    /// <summary>
    /// User settings of the document selection forms.
    /// </summary>
    internal sealed class SettingsSelectDocuments : ApplicationSettingsBase
    {
        private static readonly SettingsSelectDocuments _Default = (SettingsSelectDocuments)Synchronized(new SettingsSelectDocuments());

        public static SettingsSelectDocuments Default
        {
            get { return _Default; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("300, 150")]
        public Size SelectRegisteredDocumentsForm_Size
        {
            get { return (Size)this["SelectRegisteredDocumentsForm_Size"]; }
            set { this["SelectRegisteredDocumentsForm_Size"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Point SelectRegisteredDocumentsForm_Location
        {
            get { return (Point)this["SelectRegisteredDocumentsForm_Location"]; }
            set { this["SelectRegisteredDocumentsForm_Location"] = value; }
        }
    }
}
