using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Routes.Models.RoutePoint.Collaborators;

namespace JalmeZo.Web.Routes.Models.CopyReference
{
	/// <summary>
	/// Класс, содержащий информацию о форме "Точка маршрута - Рассылка ссылок" .
	/// </summary>
	public class CopyReferenceRoutePointPartialFormInfo : IPartialFormInfo, IFormInfoOverride
	{
		/// <summary>
		/// Название формы, используемое для загрузки формы.
		/// </summary>
		/// <returns></returns>
		public static string FormUniqueName = typeof (CopyReferenceRoutePointPartialFormInfo).FullName;

		/// <summary>
		///  Свойство для сохрания Исполнителя документа (Ссылка)
		/// </summary>
		public static string ExecutorRefProperyName = "ExecutorRef";

		/// <summary>
		///  Свойство для сохрания папки (Ссылка)
		/// </summary>
		public static string FolderRefProperyName = "FolderRef";

		/// <summary>
		///  Свойство для сохрания папки (Текст)
		/// </summary>
		public static string FoldertxtProperyName = "FolderTxt";

		/// <summary>
		/// Свойство для сохранения параметра поиска в департаменте Исполнителя
		/// </summary>
		public static string ExecutorDeptProperyName = "ExecutorDept";

		/// <summary>
		/// Свойство для сохранения параметра поиска в папке Исполнителя
		/// </summary>
		public static string ExecutorFolderProperyName = "ExecutorFolder";

		#region Implementation of IFormInfo

		/// <summary>
		/// Пусть до файла формы
		/// </summary>
		public string URL
		{
			// Path of the view for the link distribution route point.
			get { return "~/Views/CopyReference/_CopyReferenceRoutePointShow.cshtml"; }
		}

		public PositionEnum Position
		{
			get { return PositionEnum.Left; }
		}

		/// <summary>
		/// Индекс позиции формы.
		/// </summary>
		/// <value></value>
		/// <returns>Возвращает значение, показывающее индекс позиции формы.Если положение не имеет значения, то возвращается -1.</returns>
		public int PositionIndex
		{
			// Position index among the left-hand forms; -1 would mean the position does not
			// matter.
			get { return 1; }
		}

		/// <summary>
		/// Имя формы, используемое для вывода на экран
		/// </summary>
		public string Name
		{
			get
			{
				// Read from the resources, so the localized text is the name shown on screen.
				return Resources.CopyReferenceRoutePointPartialName;
			}
		}

		/// <summary>
		/// Описание формы, используемое при сообщении об ошибках
		/// </summary>
		public string Description
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Уникальное имя формы, используемое для загрузки формы
		/// </summary>
		public string UniqueName
		{
			get { return FormUniqueName; }
		}

		/// <summary>
		/// Иконка формы, используемая для вывода в заголовке формы
		/// </summary>
		public string Icon
		{
			get { return "/Content/Temp/JalmeZo.Web.DocumentCard.Content.Images.Dictionary_Document_16.png"; }
		}
		/// <summary>
		/// Категории с которыми форма работает, если форма не характерна ни к одной из категорий, то атрибут не указывается
		/// </summary>
		public string[] CategoryNames
		{
			get
			{
				// Must match the category name exactly for this form to be used with link
				// distribution points.
				return new[] { "JalmeZo.EDMS.Routes.Copy reference point" };
			}
		}

		/// <summary>
		///     Создать объект PartialFormController.
		/// </summary>
		/// <returns></returns>
		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
		{
			// Each call creates a new controller for the given model.
			return new CopyReferenceRoutePointPartialObjectController(this, applicationController, partialFormModel);

		}

		/// <summary>
		/// Replaces the standard object properties form and the collaborators container for this
		/// category.
		/// </summary>
		public string[] OverridenFromsUniqueNames
		{
			get
			{
				return new string[] { ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo.FormUniqueName, CollaboratorsPartialContainerInfo.FormUniqueName };
			}
		}
		#endregion

	}
}
