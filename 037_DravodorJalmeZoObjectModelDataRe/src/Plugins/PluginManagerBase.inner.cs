using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.FUIS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins
{
	/// <summary>
	/// Явл¤етс¤ базовым классом, который обеспечивает минимально необходимый функционал дл¤ регистрации расширений документе, типа категории или метода TypeDeterminant
	/// Ёкземпл¤р этого класса должен быть создан до запуска самого приложение ('Program.Main())
	/// </summary>
	internal class PluginManagerBase : IPluginManagerBase
	{
		/// <summary>
		/// Readonly. Category, CategoryDescriptionHolder and CategoryContext all return this same
		/// instance.
		/// </summary>
		private readonly ICategoryDescriptionHolder _CategoryDescriptionHolder;

		/// <summary>Gets the internal Document Category descriptor</summary>
		protected ICategoryDescriptionHolder Category
		{
			get
			{
				return _CategoryDescriptionHolder;
			}
		}

		public ICategoryDescriptionHolder CategoryDescriptionHolder
		{
			get
			{
				return _CategoryDescriptionHolder;
			}
		}

		/// <summary>
		/// Standard constructor
		/// </summary>
		/// <param name="categoryDescriptionHolder">The category.</param>
		public PluginManagerBase( ICategoryDescriptionHolder categoryDescriptionHolder )
		{
			_CategoryDescriptionHolder = categoryDescriptionHolder;
		}

		public ICategoryDescriptionHolder CategoryContext
		{
			get
			{
				return Category;
			}
		}

		#region IPluginManagerBase Members
		/// <summary>
		/// Returns the Document Category list
		/// </summary>
		/// <param name="includeParentCategories">
		/// If true  return all parent's of the category;
		/// if false return only own document category.
		/// This list is necessary for JalmeZoCategory  TypeDeterminant and Document Extension 
		/// </param>
		/// <returns>List of Document categories</returns>
		public string[] GetExtensionsCategoryNames( bool includeParentCategories )
		{
			// Only null when the constructor got null, and it cannot change afterwards.
			if ( CategoryContext == null )
				throw new System.InvalidOperationException(); //"Manager for context is not initialized"

			// Used as a set, so a parent with the category's own name, or two parents with one
			// name, give a single entry.
			Dictionary<string, object> categories = new Dictionary<string, object>();

			//Registering document category
			categories[CategoryContext.Name] = null;

			//Registering all parents document categories
			ICategoryDescriptionHolder[] parents = CategoryContext.ParentCategories;
			// Both operands are evaluated, but neither dereferences parents. With
			// includeParentCategories false only the category's own name is returned.
			if ( parents != null & includeParentCategories )
			{
				foreach ( ICategoryDescriptionHolder parent in parents )
					categories[parent.Name] = null; //For hash table
			}

			return TemplateLibrary.Sets.GetKeyArray( categories );
		}
		#endregion
	}
}
