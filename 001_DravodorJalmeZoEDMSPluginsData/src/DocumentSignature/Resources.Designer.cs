using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentSignature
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
					resourceMan = new ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentSignature.Resources", typeof(Resources).Assembly);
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
		///   Looks up a localized string similar to {0}, {1}.
		/// </summary>
		internal static string DocumentSignatureDisplayNameFormat
		{
			get { return ResourceManager.GetString("DocumentSignatureDisplayNameFormat", resourceCulture); }
		}
	}
}
