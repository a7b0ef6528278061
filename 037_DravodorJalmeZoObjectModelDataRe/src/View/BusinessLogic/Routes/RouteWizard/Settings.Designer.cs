namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard
{
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;
    using Dravodor.FUIS.Settings;

    #region Settings

    [GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [SettingsProvider(typeof(CachedSettingsProvider))]
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("True")]
        public bool StartRouteOnFinish
        {
            get
            {
                return ((bool)(this["StartRouteOnFinish"]));
            }
            set
            {
                this["StartRouteOnFinish"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("False")]
        public bool CloseMainFormAfterFinished {
            get {
                return ((bool)(this["CloseMainFormAfterFinished"]));
            }
            set {
                this["CloseMainFormAfterFinished"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("True")]
        public bool ApplyToAllExecutors
        {
            get
            {
                return ((bool)(this["ApplyToAllExecutors"]));
            }
            set
            {
                this["ApplyToAllExecutors"] = value;
            }
        }
    }

    #endregion
}
