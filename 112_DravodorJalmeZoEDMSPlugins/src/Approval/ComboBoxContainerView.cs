/*
 * Shows the objects of an object container as combo box items and maps OIDs to the selected item.
 * Callers set ObjectContainer, Restriction and SortOrders, then call ReloadItems. ReloadItems
 * pushes the sort orders and restriction into the container, queries its objects, fills Items and
 * indexes each holder by Id in a dictionary. SelectedObjectOID reads the selected holder's Id.
 * When it is set, it looks the OID up in that dictionary, so setting it has an effect only after a
 * reload. The control owns the queried holders: _ClearItems disposes them on every reload and on
 * disposal.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using SortOrder = DS.SortOrder;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
	/// <summary>
	/// Представление объекта-контейнера в листинге.
	/// </summary>
	class ComboBoxContainerView : ComboBox
	{
		private IObjectContainer _ObjectContainer;
		private TableRestriction _Restriction;
		private IObjectHolder[] _ObjectsInContainer;
		private SortOrder[] _SortOrders;
		/// <summary>
		/// Index of the loaded holders by Id, compared through the OID comparer so that lookups
		/// match by value. Only ReloadItems fills it, and _ClearItems empties it.
		/// </summary>
		private Dictionary<OID, IObjectHolder> _DictionaryObjectsInContainer = new Dictionary<OID, IObjectHolder>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

		#region .ctor's
		/// <summary>
		/// Создает экземпляр.
		/// </summary>
		public ComboBoxContainerView()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Создает экземпляр.
		/// </summary>
		/// <param name="container">Instance of <see cref="IContainer"/>.</param>
		public ComboBoxContainerView(IContainer container)
		{
			// Registers the control with the designer container so that it is disposed along with
			// it.
			container.Add(this);
			this.InitializeComponent();
		}

		#endregion
		
		#region Properties
		/// <summary>
		/// Объект-контейнер.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IObjectContainer ObjectContainer
		{
			get { return this._ObjectContainer; }
			// Only stores the container; the items stay as they are until ReloadItems runs.
			set
			{
				this._ObjectContainer = value;
			}
		}

		/// <summary>
		///  Параметры фильтра объектов.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TableRestriction Restriction
		{
			get { return this._Restriction; }
			set
			{
				this._Restriction = value;
			}
		}

		/// <summary>
		/// OID выбранного объекта.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public OID SelectedObjectOID
		{
			get
			{
				// With no container or no selection (index -1), the unspecified OID is returned
				// instead of an item Id.
				if (this._ObjectContainer == null || this.SelectedIndex < 0)
				{
					return Objects.UnspecifiedObjectOID;
				}

				IObjectHolder objectHolder = this.SelectedItem as IObjectHolder;

				if (objectHolder == null)
				{
					return Objects.UnspecifiedObjectOID;
				}

				return objectHolder.Id;
			}
			set
			{
				IObjectHolder item;
				// An OID not found among the loaded holders leaves the current selection
				// unchanged.
				if (this._DictionaryObjectsInContainer.TryGetValue(value, out item))
				{
					this.SelectedItem = item;
				}
			}
		}

		/// <summary>
		/// Порядок сортировки контейнера.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SortOrder[] SortOrders
		{
			get { return this._SortOrders; }
			set
			{
				this._SortOrders = value;
			}
		}

		#endregion
		/// <summary>
		/// Перезагружает содержимое ComboBox.
		/// </summary>
		public void ReloadItems()
		{
			this._ClearItems();

			if (this._ObjectContainer == null)
			{
				return;
			}

			// The container's sort orders are replaced, not merged; with null or empty SortOrders
			// the query runs with none.
			this._ObjectContainer.SortOrders.Clear();

			if (this.SortOrders != null && this.SortOrders.Length > 0)
			{
				for (int i = 0; i < this.SortOrders.Length; i++)
				{
					this._ObjectContainer.SortOrders.Add(this.SortOrders[i]);
				}
			}

			this._ObjectContainer.Restriction = this._Restriction;

			this._ObjectContainer.ReSetFetchedAttributes(PropertyTags.DisplayName);
			// The holders returned below are disposed by _ClearItems, either on the next reload or
			// on disposal of the control.
			this._ObjectContainer.AutoDisposeQueryObjects = false;

			this._ObjectsInContainer = this._ObjectContainer.QueryObjects(0, true);

			this.Items.AddRange(this._ObjectsInContainer);

			for(int i=0; i<this._ObjectsInContainer.Length;i++)
			{
				// If two holders share an Id, the later one wins in the dictionary while both stay
				// in Items.
				this._DictionaryObjectsInContainer[this._ObjectsInContainer[i].Id] = this._ObjectsInContainer[i];
			}
		}

		private void _ClearItems()
		{
			this.Items.Clear();
			this._DictionaryObjectsInContainer.Clear();

			if (this._ObjectsInContainer != null)
			{
				for (int i = 0; i < this._ObjectsInContainer.Length; i++)
				{
					this._ObjectsInContainer[i].Dispose();
					this._ObjectsInContainer[i] = null;
				}

				this._ObjectsInContainer = null;
			}
		}
		#region Component Designer generated code

		/// <summary>
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				this._ClearItems();
				this._ObjectContainer = null;
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

	}
}
