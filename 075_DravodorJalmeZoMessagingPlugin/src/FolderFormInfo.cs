using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder;
using System.Collections.Generic;


namespace Dravodor.JalmeZo.Messaging.Plugin
{
	/// <summary>
      /// Содержит информацию о форме группы сообщений.
      /// </summary>
      public class FolderFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
      {

		/// <summary>
		/// Уникальный идентификатор формы.
		/// </summary>
		public static string UniqueName = typeof(FolderForm).FullName;

		#region IFormInfo Members

		/// <summary>
		/// Контекст, в котором используется форма.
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
				// Core priority, unlike the Low priority used by the inbound message view.
				return FormPriority.High;
			}
		}

		/// <summary>
		/// Создает экземпляр формы.
		/// </summary>
		/// <returns>Экземпляр формы.</returns>
		public IForm CreateInstance()
		{
			return new FolderForm();
		}

		/// <summary>
		/// "Клонирует" информацию о форме ("Прототип").
		/// </summary>
		public IFormInfo Clone()
		{
			// Cloning is not supported, and any call throws.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Иконка формы.
		/// </summary>
		public Image Icon
		{
			get
			{
				return Resource.image_MessagesFolder;
			}
		}

		#endregion

		#region IExtensionContextInfo Members

		/// <summary>
		/// Explicit implementation that returns the same static name, so both interfaces report one
		/// identifier.
		/// </summary>
		string IExtensionContextInfo.UniqueName
		{
			get
			{
				return UniqueName;
			}
		}

		/// <summary>
		/// Название формы.
		/// </summary>
		public string Name
		{
			get
			{
				return Resource.FolderFormName;
			}
		}

		/// <summary>
		/// Описание формы.
		/// </summary>
		public string Description
		{
			get
			{
				return Resource.FolderFormDescription;
			}
		}

		/// <summary>
		/// Категории, поддерживаемые формой.
		/// </summary>
		public string[] CategoryNames
		{
			get
			{
				// The form is offered only for the messages folder category.
				return new string[] { MessagesFolder.Category.Name };
			}
		}

		/// <summary>
		/// Returns null rather than an empty array for every category.
		/// </summary>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		#endregion IExtensionContextInfo Members


		#region ICommandsInfo Members

		/// <summary>
		/// Информация о командах формы.
		/// </summary>
		public IActionInfo[] ActionInfos
		{
			get
			{
				// Exposes only the shared folder control commands, in a new array on each read.
				List<IActionInfo> lst = new List<IActionInfo>();

				lst.AddRange(ObjectModel.DataRepresentation.View.BusinessLogic.Folder.FolderControlActions.ActionInfos);

				return lst.ToArray();
			}
		}

		#endregion ICommandsInfo Members

	}
}
