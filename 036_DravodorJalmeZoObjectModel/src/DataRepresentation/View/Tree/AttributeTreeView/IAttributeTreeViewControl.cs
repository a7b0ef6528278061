using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView
{
	/// <summary>
	/// Представление атрибутов в виде дерева
	/// </summary>
	public interface IAttributeTreeViewControl
	{
		/// <summary>
		/// Добавление в дерево информации об атрибутах категории.
		/// </summary>
		/// <param name="category"> категория</param>
		void AppendAttributes(ICategoryDescriptionHolder category);

		/// <summary>
		/// Arrays are matched by index: attributes[i] belongs to attributeCategories[i] and uses
		/// settings[i].
		/// </summary>
		void AppendAttributes(IAttributeDescriptionHolder[] attributes,
			ICategoryDescriptionHolder[] attributeCategories, IFieldSettings[] settings);

		IAttributeDescriptionHolder SelectedAttribute { get; }

		/// <summary>
		/// Both out arrays are index-aligned, pairing each attribute with its category.
		/// </summary>
		void GetSelectedAttributes(out IAttributeDescriptionHolder[] attributes, out ICategoryDescriptionHolder[] categories);
		void GetNodeAttributes(TreeNode node, out IAttributeDescriptionHolder[] attributes, out ICategoryDescriptionHolder[] categories);

		/// <summary>
		/// Очистка встроенного объекта дерева
		/// </summary>
		void Clear();

		void RefreshAll();

		/// <summary>
		/// идентификатор сессии, использующейся для получения информации об атрибутах
		/// </summary>
		IJalmeZoSession Session { get; set; }

		/// <summary>
		/// Expansion, selection and check states as path strings, so the tree can be restored after
		/// reload.
		/// </summary>
		string[] ExpandedNodes { get; set; }

		/// <summary>
		/// Загружать значения атрибутов унаследованных категорий
		/// (только если это действительно необходимо)
		/// </summary>
		bool LoadAttributesFromInheritedCategories { get; set; }

		/// <summary>
		/// Отображения атрибутов с установленным флагом foHidden
		/// </summary>
		bool ShowHiddenAttributes { get; set; }

		string SelectionPath { get; set; }

		string[] CheckedNodes { get; set; }
	}
}
