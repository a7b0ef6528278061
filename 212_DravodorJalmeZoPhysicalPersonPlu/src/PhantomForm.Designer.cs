using System;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Primitives;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Dialog;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Features;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SchemeComponent;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Dialog;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Navigator;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.SchemeComponent;

using Dravodor.JalmeZo.ApplicationServer.Interfaces;
using Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Descriptions;
using Dravodor.JalmeZo.ApplicationServer.Utility;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
	/// <summary>
	/// Заглушка, в котором будет происходить фильтрация. 
	/// Создана, что бы избежать вызова PhysicalPersonPropertiesControl, а так же, для решения 
	/// проблемы, когда при открытии справочника, переключение на другую вкладку 
	/// еще до загрузки таблицы документов, 
	/// приводило к появлению вкладки Records в справочнике
	/// </summary>
	public class PhantomForm : BasePropertiesControl
	{
		private const string ObjectWithUniqueNameCategory = "JalmeZo.System.Data.Object with unique name";

		protected IObjectContainerInplaceForm _DocumnetsInplaceForm = null;

		private System.ComponentModel.IContainer components;

		public PhantomForm()
		{
			InitializeComponent();
		}

		protected override string FormUniqueName
		{
			get
			{
				return PhantomFormInfo.UniqueName;
			}
		}

		/// <summary>
		/// Без корневого контрола форма не будет активизироваться окружением
		/// </summary>
		public override Control Control
		{
			get
			{
				return null;
			}
		}

		public override void InstallInContainerComplete(IInplaceFormView  inplaceFormView)
		{
			// При этом методе будет инициализирована коллекция дочерних форм
			base.InstallInContainerComplete(inplaceFormView);

			IInplaceFormView[] inplaceFormViews = base.InplaceFormCollectionContainer.FindFormView("Records");
			if (inplaceFormViews == null || inplaceFormViews.Length == 0) return;
			IInplaceFormView historyInplaceRecordsFormView = inplaceFormViews[0];
			if (historyInplaceRecordsFormView == null) return;
			_DocumnetsInplaceForm = historyInplaceRecordsFormView.InplaceForm as IObjectContainerInplaceForm;
			_DocumnetsInplaceForm.BeforeLoadObjectContainerColumns += new System.ComponentModel.CancelEventHandler(historyInplaceForm_BeforeLoadObjectContainerColumns);
		}

		/// <summary>
		/// При загрузке производим скрытие непонятных системных форм редактирования
		/// </summary>
		public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			_HideSystemForms();
			base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
		}

		void historyInplaceForm_BeforeLoadObjectContainerColumns(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (base.ObjectHolder == null || _DocumnetsInplaceForm == null)
				return;
			e.Cancel = true;
			ICategoryDescriptionHolder containerViewCategory = base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.Documents].Attribute.ViewCategory;
			ICategoryDescriptionHolder categoryDescription = base.ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { ObjectWithUniqueNameCategory })[0];
			IDataGridViewFieldSettings firstFieldSettings;

			// Заполняем значениями колонки филдов
			_DocumnetsInplaceForm.ObjectContainerView.Columns.Clear();
			firstFieldSettings = _DocumnetsInplaceForm.ObjectContainerView.Columns.Add(categoryDescription[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName]);
			for (int i = 0; i < containerViewCategory.Attributes.Length; i++)
			{
				if (categoryDescription[containerViewCategory.Attributes[i].Tag] != null) continue;
				_DocumnetsInplaceForm.ObjectContainerView.Columns.Add(containerViewCategory.Attributes[i]);
			}
			firstFieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

			// Сортируем
			_DocumnetsInplaceForm.ObjectContainerView.Sort(new IDataGridViewFieldSettings[] { firstFieldSettings }, new SortOrder[] { SortOrder.Ascending });
		}

		private void _HideSystemForms()
		{
			IInplaceFormView form = base.InplaceFormCollectionContainer.GetFormView("Object base properties form");
			if (form != null) form.Enabled = false;
		}

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}     
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
		#endregion
	}
}
