#region Using Directives

using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.Nomenclature
{
	/// <summary>
	/// Информация за формата за входящо изходящо журналиране
	/// </summary>
	public class EntryInplaceFormInfo : IFormInfoOverride, IFormInfo, IExtensionContextInfo, ICommandsInfo
	{
		/// <summary>
		/// Уникално име на формата
		/// </summary>
		public static readonly string UniqueName = typeof(EntryInplaceForm).FullName;

		#region IFormInfoOverride Members

		/// <summary>
		/// Контекст на кои поддиректории да се покаже формата.
		/// </summary>
		public FormContext Context
		{
			// The form applies to objects only.
			get { return FormContext.Inplace; }
		}

		/// <summary>
		/// Връща приоритет на формата.
		/// </summary>
		public FormPriority Priority
		{
			get { return FormPriority.Normal; }
		}

		/// <summary>
		/// Създава форма за представяне на директория по зададеното уникално име.
		/// </summary>
		/// <returns>Обекта реализиращ IForm интерфейса.</returns>
		public IForm CreateInstance()
		{
			// Each call returns a fresh form.
			return new EntryInplaceForm();
		}

		/// <summary>
		/// Клонира структурата с информация за форма.
		/// </summary>
		/// <returns>Връща null.</returns>
		public IFormInfo Clone()
		{
			// Cloning is not supported.
			return null;
		}

		/// <summary>
		/// Иконата, с която е представена формата
		/// </summary>
		public Image Icon
		{
			get { return null; }
		}

		#endregion

		#region IExtensionContextInfo Members

		/// <summary>
		/// Уникалното име на формата.
		/// </summary>
		string IExtensionContextInfo.UniqueName
		{
			get { return UniqueName; }
		}


		/// <summary>
		/// Наименованието на формата
		/// </summary>
		string IExtensionContextInfo.Name
		{
			get { return Resources.EntryInplaceFormName; }
		}

		/// <summary>
		/// Описание за формата.
		/// </summary>
		public string Description
		{
			get { return Resources.EntryInplaceFormDescription; }
		}

		/// <summary>
		/// На категории от какъв тип се показва/скрива формата. Ако е празен списъка форматa се показва върху всиички Category-и.
		/// </summary>
		public string[] CategoryNames
		{
			// The form is offered only for the Nomenclature Record category.
			get { return new[] { "JalmeZo.Business logic.Nomenclature.Record" }; }
		}

		/// <summary>
		/// На родителски Category-и  какъв тип се показва/скрива формата. Ако е NULL се поддържа на всички атрибути.
		/// </summary>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		/// <summary>
		/// Масив от имена на overridenable инфо задания.
		/// </summary>
		public string[] OverridenFromsUniqueNames
		{
			// Lists the DocumentsTransferJournal form, which has the same class name but a
			// different namespace, as the form this one overrides.
			get { return new[] { DocumentsTransferJournal.EntryInplaceForm.UniqueName }; }
		}

		/// <summary>
		/// Връща описанието на действия, които реализира разширението.
		/// </summary>
		public IActionInfo[] ActionInfos
		{
			get
			{
				var list = new List<IActionInfo>();
				// A new array is built on each call. It holds only the standard properties-control
				// actions.
				list.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);
				return list.ToArray();
			}
		}

		#endregion
	}
}
