using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentRegistration
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentRegistration.Resources", typeof(Resources).Assembly);
				}

				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>
		///   Looks up a localized string similar to Необходимо ввести регистрационный номер..
		/// </summary>
		internal static string YouMustEnterRegNumber_Msg
		{
			get { return ResourceManager.GetString("YouMustEnterRegNumber_Msg", resourceCulture); }
		}

		/// <summary>
		///   Looks up a localized string similar to Не указана категория регистрации..
		/// </summary>
		internal static string CategoryNotSet_Msg
		{
			get { return ResourceManager.GetString("CategoryNotSet_Msg", resourceCulture); }
		}

		/// <summary>
		///   Looks up a localized string similar to Регистрационный номер уже используется в документе "{0}"..
		/// </summary>
		internal static string RegNumberAlreadyUsed_Msg
		{
			get { return ResourceManager.GetString("RegNumberAlreadyUsed_Msg", resourceCulture); }
		}

		/// <summary>
		///   Looks up a localized string similar to Регистрационный номер уже используется в документе "{0}". Хотите использовать этот номер?.
		/// </summary>
		internal static string RegNumberAlreadyUsed_Question
		{
			get { return ResourceManager.GetString("RegNumberAlreadyUsed_Question", resourceCulture); }
		}

		/// <summary>
		///   Looks up a localized string similar to Регистрационная запись не связана с документом..
		/// </summary>
		internal static string NoLinkToDocument
		{
			get { return ResourceManager.GetString("NoLinkToDocument", resourceCulture); }
		}
	}
}
