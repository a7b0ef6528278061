/*
 * Shows a set of category OIDs as rows in a details list view and reports selection by OID.
 * Callers set HideOIDs first, then call Initialize or InitializeFormParentCategory. Both append
 * the OIDs that are not hidden to _AllCategories and then call _Initialize, which fetches icon,
 * names, description and abstract flag for all of them in one request. It adds a row for each
 * non-abstract category and drops abstract ones from _AllCategories. Each row's Tag holds its OID,
 * which SelectedCategories and the ItemSelectionChanged event read back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using TPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using TCategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
	public partial class CategoriesList : UserControl
	{
		/// <summary>
		/// Carries the OID taken from the Tag of the row whose selection changed, and whether that
		/// row is now selected.
		/// </summary>
		public class CategoriesViewItemSelectionChangedEventArgs: EventArgs
		{
			private DS.OID _Item;
			private bool _IsSelected;

			public CategoriesViewItemSelectionChangedEventArgs(DS.OID item, bool isSelected)
			{
				_Item = item;
				_IsSelected = isSelected;
			}

			public bool IsSelected
			{
				get { return _IsSelected; }
			}

			public DS.OID Item
			{
				get { return _Item; }
			}

		}

		public delegate void CategoriesViewItemSelectionChangedEventHandler(object sender, CategoriesViewItemSelectionChangedEventArgs e);

		/// <summary>
		/// OIDs loaded by the initialize methods, in request order; after _Initialize only
		/// non-abstract ones remain. Rows added straight through AddItem are not recorded here, so
		/// Items leaves them out. Calls accumulate: initializing twice appends a second batch.
		/// </summary>
		private List<DS.OID> _AllCategories = new List<DS.OID>();

		/// <summary>
		/// Set of OIDs to skip, used only as keys. It is checked when OIDs are appended, so setting
		/// HideOIDs after initializing removes no rows.
		/// </summary>
		private Dictionary<DS.OID, object> _HideOID = new Dictionary<DS.OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

		private object _SelectedIndexChangedKey = new object();
		public CategoriesList()
		{
			InitializeComponent();
		}

		public void InitializeFormParentCategory(IJalmeZoSession session, DS.OID categoryOID)
		{
			#region Получение копии существующих категорь в форме (параметр метода InitializeFormParentCategory)


			// Children are appended first and the parent category itself last, each skipped if
			// hidden.
			DS.OID[] results = session.ObjectDataCategoriesManager.GetChildCategories(
				categoryOID,
				false);

			for (int i = 0; i < results.Length; i++)
			{
				if (!_HideOID.ContainsKey(results[i]))
					_AllCategories.Add(results[i]);
			}

			if (!_HideOID.ContainsKey(categoryOID))
				_AllCategories.Add(categoryOID);

			#endregion

			_Initialize(session);
		}

		public void Initialize(IJalmeZoSession sessionHolder, params DS.OID[] categoryOIDs)
		{
            foreach (DS.OID id in categoryOIDs)
            {
                if (!_HideOID.ContainsKey(id))
                    _AllCategories.Add(id);
            }

			_Initialize(sessionHolder);
		}

		private void _Initialize(IJalmeZoSession sessionHolder)
		{

			_ListChildCategories.SmallImageList = IconManager.ImageList;

            ICategoryDescriptionHolder category = sessionHolder.CategoriesManager.FindCategories("JalmeZo.System.Category")[0];

			// Each row's columns follow the tag order here: 0 icon, 1 display name, 2 description,
			// 3 unique name, 4 abstract flag. Row i is read together with _AllCategories[i], so
			// the rows are taken to follow the order of the OIDs passed.
			IPropertyValueHolder[][] allProperties = sessionHolder.GetObjectsProperties(
				_AllCategories.ToArray(),
				TCategoryPropertyTags.Icon,
				TPropertyTags.DisplayName,
				TPropertyTags.Description,
				TCategoryPropertyTags.UniqueName,
				TCategoryPropertyTags.Abstract);

			// Abstract OIDs are collected here and removed only after the row loop. Removing them
			// earlier would shift _AllCategories and pair later property rows with the wrong OID.
			List<DS.OID> abstractCategories = new List<DS.OID>();

			for (int i = 0; i < allProperties.Length; i++)
			{
				if ((allProperties[i][4].Exists)
					&& (allProperties[i][4].Property.GetbVal()))
				{
					abstractCategories.Add(_AllCategories[i]);
				}
			}

			for (int i = 0; i < allProperties.Length; i++)
			{
				CategoriesListItem newItem = new CategoriesListItem();

				newItem.DisplayName = (allProperties[i][1].Exists) ? allProperties[i][1].Property.GetstrVal() : string.Empty;
				newItem.Description = (allProperties[i][2].Exists) ? allProperties[i][2].Property.GetstrVal() : string.Empty;
				newItem.Name = (allProperties[i][3].Exists) ? allProperties[i][3].Property.GetwstrVal() : string.Empty;
				// A missing abstract flag counts as not abstract, so the category gets a row.
				bool isAbstractCategory = allProperties[i][4].Exists && allProperties[i][4].Property.GetbVal();

                newItem.CategoryOID = _AllCategories[i];

				if (isAbstractCategory == false)
				{
					byte[] Icon = null;
					bool iconReadFromStream = false;

					// When the icon comes back as an error value with this particular code, the
					// icon is read from the object's binary stream instead of taken from the
					// batched result.
					if (allProperties[i][0].Property.Discriminator == DS.ptError.ConstVal)
					{

						if (allProperties[i][0].Property.GetlErr() == -2147220731)
						{
							using (IObjectHolder categoryObject = sessionHolder.OpenObject(newItem.CategoryOID))
							{
                                using (ApplicationServer.IO.StreamEx categoryIconStream = 
									new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(
										categoryObject[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Icon]
										.OpenStream(
										ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read,
										true)))
								{
									Icon = new byte[categoryIconStream.Length];
									int offset = 0;
									// Read may return fewer bytes than asked, so the loop keeps
									// reading until the buffer is full; if the stream ends early,
									// the remaining bytes stay zero.
									while (offset < Icon.Length)
									{
										int read = categoryIconStream.Read(Icon, offset, Icon.Length - offset);
										if (read <= 0)
											break;
										offset += read;
									}
									iconReadFromStream = true;
								}
							}
						}
					}
					// Otherwise the batched value is used when present; with no icon at all the
					// row falls back to image index 0.
					if ((!iconReadFromStream) && (allProperties[i][0].Exists))
					{
						Icon = allProperties[i][0].Property.GetbinVal();
					}
					if (Icon != null)
					{
						newItem.ImageIndex = IconManager.GetIconIndex(sessionHolder, newItem.CategoryOID, Icon, IconManager.IconTypes.CategoryObject);
					}
					else
						newItem.ImageIndex = 0;



					AddItem(newItem);
				}


			}

			for (int i = 0; i < abstractCategories.Count; i++)
			{
				_AllCategories.Remove(abstractCategories[i]);
			}

		}

		/// <summary>
		/// Adds one row: display name as text, then description and unique name as subitems,
		/// matching the column order, with the OID in Tag. The list view sorts ascending, so the
		/// row is placed by display name rather than at the end.
		/// </summary>
		public void AddItem(CategoriesListItem categoriesListItem)
		{
			ListViewItem newItem = _ListChildCategories.Items.Add(categoriesListItem.DisplayName, categoriesListItem.ImageIndex);
			newItem.SubItems.Add(categoriesListItem.Description);
			newItem.SubItems.Add(categoriesListItem.Name);

            newItem.Tag = categoriesListItem.CategoryOID;
		}

		[Browsable(true)]
		[Category("CategoriesList")]
		[Description("Дает возможность выбирать несколько категорий одновременно")]
		public bool MultiSelect
		{
			get
			{
				return _ListChildCategories.MultiSelect;
			}
			set
			{
				_ListChildCategories.MultiSelect = value;
			}

		}

		public DS.OID[] HideOIDs
		{
			set
			{
				// A null or empty array leaves the current set unchanged instead of clearing it.
				// An array with a repeated OID makes Dictionary.Add throw after the set was
				// cleared, leaving it partly filled.
				if ((value != null) && (value.Length > 0))
				{
					_HideOID.Clear();
					foreach (DS.OID item in value)
					{
						_HideOID.Add(item, null);
					}
				}
			}
		}

		public ListView ChildCategoriesList
		{
			get { return _ListChildCategories;}
		}

		[Browsable(false)]
		public DS.OID[] Items
		{
			get
			{
				return _AllCategories.ToArray();
			}
		}

		[Browsable(false)]
		public DS.OID[] SelectedCategories
		{
			// Returns null, not an empty array, when nothing is selected.
			get
			{
				if (_ListChildCategories.SelectedItems.Count > 0)
				{
					List<DS.OID> selectedCategories = new List<DS.OID>(_ListChildCategories.SelectedItems.Count);
					for (int i = 0; i < _ListChildCategories.SelectedItems.Count; i++)
					{
						selectedCategories.Add((DS.OID)_ListChildCategories.SelectedItems[i].Tag);
					}
					return selectedCategories.ToArray();
				}
				else
				{
					return null;
				}
			}
		}

		[Browsable(true)]
		[Category("CategoriesList")]
		[Description("Событие смены выбранной категории")]
		public event CategoriesViewItemSelectionChangedEventHandler ItemSelectionChanged
		{
			add
			{
				Events.AddHandler(_SelectedIndexChangedKey, value);
			}
			remove
			{
				Events.RemoveHandler(_SelectedIndexChangedKey, value);
			}
		}

		/// <summary>
		/// Re-raises the list view's per-row notification with the row's OID; the cast relies on
		/// each Tag holding an OID, as it does for rows added through AddItem.
		/// </summary>
		private void _ListChildCategories_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
				CategoriesViewItemSelectionChangedEventHandler handler = (CategoriesViewItemSelectionChangedEventHandler)Events[_SelectedIndexChangedKey];
				if (handler != null)
				{
					handler(this, new CategoriesViewItemSelectionChangedEventArgs((DS.OID)e.Item.Tag, e.IsSelected));
				}
		}

		private void _ListChildCategories_DoubleClick(object sender, EventArgs e)
		{
			OnDoubleClick(e);
		}

		/// <summary>
		/// Indices are positions in the sorted list view. A too-large index throws only when it is
		/// reached, so earlier entries are already applied. A negative index passes the check and
		/// fails in the list view's indexer.
		/// </summary>
		public void SelectItems(int[] indeces, bool[] selected)
		{
			if (indeces.Length != selected.Length)
			{
				throw new ArgumentOutOfRangeException("indeces.Length != selected.Length");
			}

			for (int i = 0; i < indeces.Length; i++)
			{
				if (_ListChildCategories.Items.Count > indeces[i])
				{
					_ListChildCategories.Items[indeces[i]].Selected = selected[i];
				}
				else
				{
					throw new ArgumentOutOfRangeException("indeces");
				}
			}
		}

	}
}
