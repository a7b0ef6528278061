using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Containers;

using DS;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

namespace JalmeZo.Web.Vchasno.Models
{
	/// <summary>
    /// Модель представления формы для отображения секции записей рассылки документа в Вчасно.
	/// </summary>
    public class MultisideRecordsPartialFormInfo : IPartialContainerInfo, JalmeZo.Web.Modules.IControllerFormInfo
	{
		/// <summary>
		/// The full type name serves as the form key and stays stable unless the class is renamed
		/// or moved.
		/// </summary>
		public static string FormUniqueName = typeof(MultisideRecordsPartialFormInfo).FullName;

		#region IToolBarInfo interface

		/// <summary>
		/// Путь к файлу панели инструментов, в данном случае пусто.
		/// </summary>
		public string ToolBarUrl
		{
			get
			{
				return string.Empty;
			}
		}

		#endregion

		#region IFormInfo interface

		/// <summary>
		/// Путь к частичному представлению формы
		/// </summary>
		public string URL
		{
			get
			{
                return "~/Views/_VchasnoMultisideRecordsPartialForm.cshtml";
			}
		}
		/// <summary>
		/// Позиция формы, в данном случае формы в верхней части карточки.
		/// </summary>
		public PositionEnum Position
		{
			get
			{
				return PositionEnum.Top;
			}
		}
		/// <summary>
		/// Индекс позиции формы в верхней части карточки.
		/// </summary>
		public int PositionIndex
		{
			get
			{
				// Place among the top-position forms on the card.
				return 7;
			}
		}
		/// <summary>
		/// Наименование формы.
		/// </summary>
		public string Name
		{
			get
			{
                return Resources.MultisideRecordsContainerFormName;
			}
		}
		/// <summary>
		/// Описание формы.
		/// </summary>
		public string Description
		{
			get
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Уникальный ключ формы, в данном случае полное имя типа модели представления формы.
		/// </summary>
		public string UniqueName
		{
			get
			{
				return FormUniqueName;
			}
		}
		/// <summary>
		/// Содержимое контрола иконки формы, в данном случае ссылка на статическое содержимое.
		/// </summary>
		public string Icon
		{
			get
			{
                return "/Content/Temp/JalmeZo.Web.Vchasno.Content.Images.document_exchange.png";
			}
		}
		public string[] CategoryNames
		{
			get
			{
                // The section is offered only for documents of this category.
                return new string[] { "JalmeZo.Vchasno.Outgoing.Multiside.Document" };
			}
		}

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // A container form has no object controller of its own; its records use their own
            // form.
            return null;
        }
		#endregion

		#region IPartialContainerInfo interface

        public string ContainerTag
        {
            get 
            {
                // Binds the container to the document's records attribute, the same tag the record
                // controller queries for children.
                return Document.Attributes.Records.Tag.ToStringRepresentation();
            }
        }

        public string ContainerAttributeName
        {
            get 
            {
                return "Vchasno multiside records"; 
            }
        }

		public string ControllerName
		{
			get
			{
				// Controller and action that render the container's contents.
				return "Vchasno";
			}
		}

		public string ActionName
		{
			get
			{
                return "MultisideRecordsForm";
			}
		}

		/// <summary>
		/// Удалять ли форму из карточки при первом отображении карточки документа. 
        /// Для контейнерных форм это значение всегда false.
		/// </summary>
		public bool ShowInLoad { get { return false; } }

        /// <summary>
        /// Only members of this group are shown the section.
        /// </summary>
        public DS.OID[] UserGroups
        {
            get
            {
                return new DS.OID[] {
                    Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Groups.VchasnoOperators
                };
            }
        }
		#endregion
	}
}
