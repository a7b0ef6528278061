using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View
{
	/// <summary>
	/// <see cref="IPartialFormInfo"/>
	/// </summary>
	public class ViewPartialFormInfo : IPartialFormInfo, IFormInfoOverride, IToolBarInfo
	{
		/// <summary>
		/// <see cref="IFormInfo.UniqueName"/>
		/// </summary>
		public static string FormUniqueName = typeof(ViewPartialFormInfo).FullName;

		/// <summary>
		/// <see cref="IFormInfo.URL"/>
		/// </summary>
		public string URL
		{
			get
			{
				// The path names a view embedded in the plug-in assembly by its full resource
				// name, so renaming the assembly, namespace or cshtml file breaks the form.
				return "~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View._Show.cshtml";
			}
		}

		/// <summary>
		/// <see cref="IPartialFormInfo.Position"/>
		/// </summary>
		public PositionEnum Position
		{
			get
			{
				return PositionEnum.Top;
			}
		}

		/// <summary>
		/// <see cref="IPartialFormInfo.PositionIndex"/>
		/// </summary>
		public int PositionIndex
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// <see cref="IFormInfo.Name"/>
		/// </summary>
		public string Name
		{
			get
			{
				// Returns a resource key, not display text.
				return "Resources.ApprovalRoutePointPartialName";
			}
		}

		/// <summary>
		/// <see cref="IFormInfo.Description"/>
		/// </summary>
		public string Description
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// <see cref="IFormInfo.UniqueName"/>
		/// </summary>
		public string UniqueName
		{
			get
			{
				// Returns the static full type name, so moving or renaming this class changes the
				// identity other forms refer to.
				return FormUniqueName;
			}
		}

		/// <summary>
		/// <see cref="IFormInfo.Icon"/>
		/// </summary>
		public string Icon
		{
			get
			{
				// The icon is served from a path built from the assembly's resource name.
				return "/Content/Temp/JalmeZo.Web.ObjectContainer.Content.Images.viewEdit_16x16.png";
			}
		}

		/// <summary>
		/// <see cref="IFormInfo.CategoryNames"/>
		/// </summary>
		public string[] CategoryNames
		{
			get
			{
				// Only objects of this category get the form; the name must match the category
				// name exactly.
				return new[] { "JalmeZo.System.Views.View" };
			}
		}

		/// <summary>
		/// <see cref="IPartialFormInfo.CreateObjectController(ApplicationController, PartialFormModel)"/>
		/// </summary>
		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
		{
			return new ViewPartialObjectController(this, applicationController, partialFormModel);
		}

		/// <summary>
		/// <see cref="IFormInfoOverride.OverridenFromsUniqueNames"/>
		/// </summary>
		public string[] OverridenFromsUniqueNames
		{
			get
			{
				// The generic object-properties form is replaced by this one for the listed
				// category, so this string must match that form's unique name exactly.
				return new[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" };
			}
		}

		/// <summary>
		/// <see cref="IToolBarInfo.ToolBarUrl"/>
		/// </summary>
		public string ToolBarUrl
		{
			get
			{
				return "~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Buttons._ViewButtons.cshtml";
			}
		}
	}
}
