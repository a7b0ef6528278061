/*
 * Registers RouteForm as the form for route objects, in place of the standard designer form, and
 * declares the actions it adds. The host creates the form through CreateInstance and identifies it
 * by the unique name it shares with RouteForm. ActionInfos returns the base designer actions plus
 * two entries, whose names RouteForm.ActionPerform dispatches on: the route-closed notification
 * and show-all-parents. Clone and Icon both return null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.EDMS.Plugins;
using Dravodor.JalmeZo.EDMS.Plugins.Vise;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes
{
	/// <summary>
	/// Информация о форме согласования.
	/// </summary>
	public class RouteFormInfo : IFormInfoOverride
	{
		#region IFormInfo members
		#region JalmeZo.Business logic.Routes.Route.Forms.Context
		/// <summary>
		/// Контекст формы.
		/// </summary>
		public FormContext Context
		{
			get
			{
				return FormContext.Inplace;
			}
		}
		#endregion
		#region JalmeZo.Business logic.Routes.Route.Implementation.RouteDesignerFormInfo.Priority
		/// <summary>
		/// Приоритет формы.
		/// </summary>
		/// <value>Приоритет формы.</value>
		public FormPriority Priority
		{
			get { return FormPriority.Normal; }
		}
		#endregion
		
		#region JalmeZo.Business logic.Routes.Route.Implementation.RouteDesignerFormInfo.CreateInstance
		/// <summary>
		/// Создать контрол, реализующий форму.
		/// </summary>
		/// <returns>Контрол, реализующий форму.</returns>
		public IForm CreateInstance()
		{
			// Each call builds a new form; nothing is cached here.
			return new RouteForm();
		}
		#endregion

		#region JalmeZo.Business logic.Routes.Route.Implementation.RouteDesignerFormInfo.Clone
		/// <summary>
		/// Получить копию информации о форме.
		/// </summary>
		/// <returns>Информация о форме.</returns>
		public IFormInfo Clone()
		{
			return null;
		}
		#endregion

		#region JalmeZo.Business logic.Routes.Route.Implementation.RouteDesignerFormInfo.Icon
		/// <summary>
		/// Иконка формы согласования.
		/// </summary>
		/// <value>Иконка формы согласования.</value>
		public Image Icon
		{
			get
			{
				return null;
			}
		}
		#endregion
		#endregion

		#region IContextInfo members
		#region JalmeZo.Business logic.Routes.Route.Forms.UniqueName
		string IExtensionContextInfo.UniqueName
		{
			// This reads RouteForm.UniqueName directly, so the registration and the form always
			// use the same full type name.
			get { return RouteForm.UniqueName; }
		}
		#endregion

		#region JalmeZo.Business logic.Routes.Route.Implementation.Route.Forms.Name
		/// <summary>
		/// Имя формы.
		/// </summary>
		/// <value>Имя формы.</value>
		public string Name
		{
			get
			{
				return Resources.RouteFormText;
			}
		}
		#endregion

		#region JalmeZo.Business logic.Routes.Route.Implementation.RouteDesignerFormInfo.Description
		/// <summary>
		/// Описание формы.
		/// </summary>
		/// <value>Описание формы.</value>
		public string Description
		{
			get { return Resources.RouteFormDescription; }
		}
		#endregion
		#endregion

		#region IFormInfo members
		#region JalmeZo.Business logic.Routes.Route.Implementation.RouteDesignerFormInfo.CategoriesNames
		/// <summary>
		/// Имена категорий объектов, для которых может быть открыта данная форма.
		/// </summary>
		/// <value>Имена категорий объектов.</value>
		public string[] CategoryNames
		{
			// A single category is listed: the route category from the routes schema.
			get { return new string[]{Route.Category.Name}; }
		}
		#endregion

		#region JalmeZo.Business logic.Routes.Route.Implementation.RouteDesignerFormInfo.GetCategoryAttributeNames
		/// <summary>
		/// Получить имена атрибутов объектов заданной категории, для которых данная форма может быть открыта.
		/// </summary>
		/// <returns>Имена атрибутов.</returns>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// The same attribute path is returned whatever categoryName is passed, including a
			// name not listed in CategoryNames.
			return new string[] { "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Routes.Route\\Route points" };
		}
		#endregion

		#region JalmeZo.Business logic.Routes.Route.Implementation.RouteDesignerFormInfo.OverridenFromsUniqueName
		/// <summary>
		/// Имя переопределяемой формы.
		/// </summary>
		/// <value>Имя переопределяемой формы.</value>
		public string[] OverridenFromsUniqueNames
		{
			get
			{
				// Names the standard designer form as the one this form overrides.
				return new string[] { FormsNames.DesignerForm.UniqueName };
			}
		}
		#endregion
		#endregion

		#region IFormInfoOverride members
		#region JalmeZo.Business logic.Routes.Route.Implementation.RouteFormInfo.ActionInfos
		/// <summary>
		/// Информация об определяемых формой действиях.
		/// </summary>
		/// <value>Информация об определяемых формой действиях.</value>
		public IActionInfo[] ActionInfos
		{
			get
			{
				// A fresh list is built on every read. It starts with the base designer actions so
				// that they come before the two added entries.
				global::System.Collections.Generic.List<IActionInfo> commandsInfos = new global::System.Collections.Generic.List<IActionInfo>();
				commandsInfos.AddRange(global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form.DesignerFormActions.ActionInfos);

				#region JalmeZo.Business logic.Routes.Route.Actions.ActionAdditionalApprovalsBteweenNotesInfo
				// The name given here is the one RouteForm looks up to toggle, enable and check
				// this action, so the two must stay equal.
				ActionInfo notifyStageClosedInfo = new ActionInfo(ActionNames.RouteClosedNotification,
																		Resources.ActionRouteClosedNotificationText,
																		Resources.ActionRouteClosedNotificationText,
																		global::Dravodor.JalmeZo.EDMS.Plugins.Vise.Resource.ImageNotify,
																		-1,
																		ToolStripItemDisplayStyle.Image,
																		true,
																		StandardMenuNames.MenuItemFile,
																		null,
																		false,
																		Shortcut.None,
																		-1);

				commandsInfos.Add(notifyStageClosedInfo);
				#endregion

				#region JalmeZo.Business logic.Routes.Route.Actions.ActionShowAllParentsInfo
				// RouteForm.ActionPerform dispatches on this name to show every parent of the
				// route; this action displays both its image and its text.
				ActionInfo showAllParentsActionInfo = new ActionInfo(ActionNames.ActionShowAllParentsName,
					Resources.ShowParentsText,
					Resources.ShowParentsText,
					global::Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.image_find,
					-1,
					ToolStripItemDisplayStyle.ImageAndText,
					false,
					StandardMenuNames.MenuItemFile,
					null,
					true,
					Shortcut.None,
					3);

				commandsInfos.Add(showAllParentsActionInfo);
				#endregion
				// Callers receive a new array on each read, so changing it does not affect later
				// reads.
				return commandsInfos.ToArray();
			}
		}
		#endregion
		#endregion
	}
}
