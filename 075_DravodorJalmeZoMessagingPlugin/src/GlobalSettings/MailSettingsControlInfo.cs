/*
 * Describes the mail settings page to the global settings host. It supplies the page's identity,
 * caption, description, priority and large image, and builds a fresh MailSettingsControl whenever
 * CreateInstance is called.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin.GlobalSettings
{
    using ComMessaging = Dravodor.JalmeZo.ApplicationServer.Messaging;
    using JalmeZoData = Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZoRepresentation = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using JalmeZoPlugins = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using JalmeZoPluginsGlobalSettings = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;

    public class MailSettingsControlInfo : JalmeZoPluginsGlobalSettings.IGlobalSettingsInfo
    {
        #region IGlobalSettingsInfo Members

        public string UniqueName
        {
            // The full type name is the key, so renaming this class or moving it to another
            // namespace changes the value the host receives.
            get { return typeof (MailSettingsControlInfo).FullName; }
        }

        public string DisplayName
        {
            get { return Resource.MailGlobalSettinsControlText ; }
        }

        public string Description
        {
            get { return Resource.MailGlobalSettinsControlDescription; }
        }

        public JalmeZoPlugins.Forms.FormPriority Priority
        {
            get { return JalmeZoPlugins.Forms.FormPriority.Normal; }
        }

        public System.Drawing.Image Image
        {
            get
            {
                return Resource.MailImageBig;
            }
        }

        public JalmeZoPluginsGlobalSettings.IGlobalSettingsControl CreateInstance()
        {
            // Each call returns a new control. Its constructor only fills the body type list, and
            // the mail settings are read later, when Initialize is given a session.
            return new MailSettingsControl();
        }

        #endregion
    }
}
