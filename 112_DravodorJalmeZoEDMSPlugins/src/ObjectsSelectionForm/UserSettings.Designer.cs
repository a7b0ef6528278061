namespace Dravodor.JalmeZo.EDMS.Plugins.ObjectsSelectionForm
{
	
	
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
	[global::System.Configuration.SettingsProviderAttribute(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
	internal sealed partial class UserSettings : global::System.Configuration.ApplicationSettingsBase {
		
		private static UserSettings defaultInstance = ((UserSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new UserSettings())));
		
		public static UserSettings Default {
			get {
				return defaultInstance;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("582, 278")]
		public global::System.Drawing.Size ObjectsSelectionModificationForm_Size {
			get {
				return ((global::System.Drawing.Size)(this["ObjectsSelectionModificationForm_Size"]));
			}
			set {
				this["ObjectsSelectionModificationForm_Size"] = value;
			}
		}
	}
}
