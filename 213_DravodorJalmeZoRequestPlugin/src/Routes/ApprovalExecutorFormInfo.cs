using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;


namespace Dravodor.JalmeZo.Request.Plugin.Routes
{
	/// <summary>
	/// Информация о загрузчике формы согласования обращений
	/// </summary>
	public class ApprovalExecutorFormInfo : IFormInfoOverride
	{
		/// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => Dravodor.JalmeZo.EDMS.Plugins.Approval.ApprovalBaseFormActions.ActionInfos;

		#region Constants 

		/// <summary>
		/// Уникальное имя загрузчика формы
		/// </summary>
		public static readonly string UniqueName = "Request.ApprovalExecutorForm";

		#endregion

		#region IExtensionInfo

		/// <summary>
		/// Контекст выполнения
		/// </summary>
		public FormContext Context
		{
			get
			{
				// Belongs to the document card, the same context as the approval form it replaces.
				return (FormContext.Inplace);
			}
		}

		/// <summary>
		/// Приоритет загрузчика
		/// </summary>
		public FormPriority Priority
		{
			get
			{
				return (FormPriority.Normal);
			}
		}

		/// <summary>
		/// Получение экземпляра формы
		/// </summary>  
		public IForm CreateInstance()
		{
			return (new ApprovalExecutorForm());
		}

		/// <summary>
		/// Создание копии информации формы
		/// </summary>
		/// <returns>Копия информации формы</returns>
		public IFormInfo Clone()
		{
			// Информация формы "неизменяемая"
			return (null);
		}

		/// <summary>
		/// Значок загрузчика формы
		/// </summary>
		public Image Icon
		{
			get
			{
				// Unlike the other loaders, this one supplies an icon.
				return (Resources.image_Approval);
			}
		}

		/// <summary>
		/// Уникальное имя загрузчика формы
		/// </summary>
		string IExtensionContextInfo.UniqueName
		{
			get
			{
				// A fixed literal, not a type name, so renaming the form class leaves this key
				// unchanged.
				return (UniqueName);
			}
		}

		/// <summary>
		/// Мнемоническое имя загрузчика формы
		/// </summary>
		public string Name
		{
			get
			{
				return (Resources.ApprovalAuthorForm_Text);
			}
		}

		/// <summary>
		/// Описание загрузчика формы
		/// </summary>
		public string Description
		{
			get
			{
				return (Resources.ApprovalAuthorForm_Description);
			}
		}

		/// <summary>
		/// Категории атрибутов
		/// </summary>
		public string[] CategoryNames
		{
			get
			{
				return (
					new string[] 
					{
						"Dravodor.JalmeZo.Request.Approval",
					});
			}
		}

		/// <summary>
		/// Возвращает перечень имен атрибутов для указанной категории
		/// </summary>
		/// <param name="categoryName">Имя категории атрибутов</param>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// Нет имен атрибутов
			return (null);
		}

		/// <summary>
		/// Уникальные имена перегружаемых форм
		/// </summary>
		public string[] OverridenFromsUniqueNames
		{
			get
			{
				// Refers by full namespace to the base approval loader of the same class name,
				// whose form this one replaces.
				return (new string[] { Dravodor.JalmeZo.EDMS.Plugins.Approval.ApprovalExecutorFormInfo.UniqueName });
			}
		}

		#endregion
	}
}
