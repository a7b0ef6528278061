namespace Dravodor.JalmeZo.Feedback
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resource
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Resource()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Feedback.Resource", typeof(Resource).Assembly);
					resourceMan = temp;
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

		/// <summary>
		///   Looks up a localized string similar to Вход администратора.
		/// </summary>
		internal static string ADMIN_ENTERING
		{
			get
			{
				return ResourceManager.GetString("ADMIN_ENTERING", resourceCulture);
			}
		}
		/// <summary>
		///   Looks up a localized string similar to Демо-версия JalmeZo.
		/// </summary>
		internal static string JALMEZO_DEMO
		{
			get
			{
				return ResourceManager.GetString("JALMEZO_DEMO", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Демо-версия RalteVan.
		/// </summary>
		internal static string RALTEVAN_DEMO
		{
			get
			{
				return ResourceManager.GetString("RALTEVAN_DEMO", resourceCulture);
			}
		}

	}
}
