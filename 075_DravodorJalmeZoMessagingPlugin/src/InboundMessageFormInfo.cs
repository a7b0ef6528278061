using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
namespace Dravodor.JalmeZo.Messaging.Plugin
{
	/// <summary>
	/// Информация об окне просмотра сообщений.
	/// </summary>
	public class InboundMessageFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
	{
		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public InboundMessageFormInfo()
		{
		}

		/// <summary>
		/// Создание новой формы.
		/// </summary>
		public IForm CreateInstance()
		{
			// A new form is returned on each call.
			return new InboundMessageForm();
		}

		/// <summary>
		/// Уникальный идентификатор формы.
		/// </summary>
		public string UniqueName
		{
			get
			{
				// Delegates to the form so the registration name and the form's own name cannot
				// drift apart.
				return InboundMessageForm.UniqueName;
			}
		}

		/// <summary>
		/// Описание.
		/// </summary>
		public string Description
		{
			get
			{
				return Resource.InboundFormDesc;
			}
		}

		/// <summary>
		/// Имя формы.
		/// </summary>
		public string Name
		{
			get
			{
				return Resource.InboundFormText;
			}
		}

		/// <summary>
		/// Категории которые поддерживает форма.
		/// </summary>
		public string[] CategoryNames
		{
			get
			{
				// Covers plain messages, inbound messages and delivery reports, so all of them
				// open in this read-only view.
				return new string[] {
					Message.CategoryName,
					InboundMessage.CategoryName,
					DeliveryReport.Category.CategoryName
				};
			}
		}

		/// <summary>
		/// Контекст использования формы.
		/// </summary>
		public FormContext Context
		{
			get
			{
				return FormContext.Inplace;
			}
		}

		/// <summary>
		/// Приоритет использования формы.
		/// </summary>
		public FormPriority Priority
		{
			get
			{
				// Low priority, so a form registered with a higher priority for the same
				// categories can be chosen instead.
				return FormPriority.Low;
			}
		}

		/// <summary>
		/// Создает клона настоящего класса.
		/// </summary>
		public IFormInfo Clone()
		{
			// Returns null instead of a copy.
			return null;
		}

		/// <summary>
		/// Иконка формы.
		/// </summary>
		public Image Icon
		{
			get
			{
				return Resource.ImageMail;
			}
		}

		/// <summary>
		/// Возвращает атрибуты.
		/// </summary>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// Returns null for every category.
			return null;
		}
		/// <summary>
		/// Информация о действиях.
		/// </summary>
		public IActionInfo[] ActionInfos
		{
			get
			{
				// A new array on each read.
				List<IActionInfo> lst = new List<IActionInfo>();
				lst.AddRange(InboundMessageFormActions.ActionInfos);
				return lst.ToArray();
			}
		}
	}
}
