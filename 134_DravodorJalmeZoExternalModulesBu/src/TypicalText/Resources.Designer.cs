namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string LoadingSchemaFinish => ResourceManager.GetString("LoadingSchemaFinish", resourceCulture);

		internal static string LoadingSchemaStart => ResourceManager.GetString("LoadingSchemaStart", resourceCulture);

		internal static string RigthForTypicalTextFinish => ResourceManager.GetString("RigthForTypicalTextFinish", resourceCulture);

		internal static string RigthForTypicalTextStart => ResourceManager.GetString("RigthForTypicalTextStart", resourceCulture);

		internal Resources()
		{
		}
	}
}
