namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment
{
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.6.0.0")]
	[global::System.Configuration.SettingsProviderAttribute(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
	internal sealed class MasterSettings : global::System.Configuration.ApplicationSettingsBase
	{
		private static MasterSettings defaultInstance = ((MasterSettings)(global::System.Configuration.SettingsBase.Synchronized(new MasterSettings())));

		public static MasterSettings Default {
			get {
				return defaultInstance;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::System.Collections.Specialized.StringCollection ImpExpWizard_ExcludedCategories {
			get {
				return ((global::System.Collections.Specialized.StringCollection)(this["ImpExpWizard_ExcludedCategories"]));
			}
			set {
				this["ImpExpWizard_ExcludedCategories"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool AddDeploymentOptionToContextMenu {
			get {
				return ((bool)(this["AddDeploymentOptionToContextMenu"]));
			}
			set {
				this["AddDeploymentOptionToContextMenu"] = value;
			}
		}
	}
}
