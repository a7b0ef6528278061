using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace JalmeZo.Web.Routes.Models.Approval
{
	/// <summary>
	/// Класс, содержащий информацию о форме "Состояние согласования". 
	/// </summary>
	class ResultOfApprovalPartialFormInfo : IPartialFormInfo, IFormInfoOverride
	{
		/// <summary>
		/// Название формы, используемое для загрузки формы.
		/// </summary>
		/// <returns></returns>
		public static string FormUniqueName = typeof(ResultOfApprovalPartialFormInfo).FullName;

		#region Implementation of IFormInfo

		/// <summary>
		/// Пусть до файла формы
		/// </summary>
		public string URL
		{
			get { return "~/Plugin/JalmeZo.Web.Routes.dll/JalmeZo.Web.Routes.Views.Approval._ResultOfApproval.cshtml"; }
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
			get { return 5; }
		}

		/// <summary>
		/// Имя формы, используемое для вывода на экран
		/// </summary>
		public string Name
		{
			get { return Resources.ResultOfApprovalPartialName; }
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
			get { return "/Content/Temp/JalmeZo.Web.Routes.Content.Images.users_checks.png"; }
		}

		/// <summary>
		/// Категории с которыми форма работает, если форма не характерна ни к одной из категорий, то атрибут не указывается
		/// </summary>
		public string[] CategoryNames
		{
			get
			{
				// This form serves both signature categories listed.
				return new[]
				{
					"JalmeZo.EDMS.Approval.Signature",
					"JalmeZo.EDMS.Approval.Vise of signature"
				};
			}
		}

		/// <summary>
		///     Создать объект PartialFormController.
		/// </summary>
		/// <returns></returns>
		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
		{
			// Reuses the approval controller, which only passes through to the base route point
			// controller.
			return new AprovalRoutePointPartialObjectController(this, applicationController, partialFormModel);
		}

		/// <summary>
		/// Replaces only the standard object properties form.
		/// </summary>
		public string[] OverridenFromsUniqueNames
		{
            get
            {
                return new string[]
                {
                    ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo.FormUniqueName,
                };
            }
		}
		#endregion
	}
}
