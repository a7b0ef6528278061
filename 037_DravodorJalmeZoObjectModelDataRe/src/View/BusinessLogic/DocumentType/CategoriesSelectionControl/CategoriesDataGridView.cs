using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoriesSelectionControl
{
    /// <summary>
    /// Read-only grid of categories (icon and name), each row keeping its category OID; a
    /// category stands in the list at most once.
    /// </summary>
    [ToolboxItem(false)]
    public class CategoriesDataGridView : DataGridView
    {
        private IJalmeZoSession _Session;
        private readonly DataGridViewImageColumn _IconColumn = new DataGridViewImageColumn();
        private readonly DataGridViewTextBoxColumn _NameColumn = new DataGridViewTextBoxColumn();

        public CategoriesDataGridView()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            ReadOnly = true;
            RowHeadersVisible = false;
            ColumnHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = System.Drawing.SystemColors.Window;

            _IconColumn.Width = 20;
            _IconColumn.Resizable = DataGridViewTriState.False;
            _NameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Columns.AddRange(new DataGridViewColumn[] { _IconColumn, _NameColumn });
        }

        /// <summary>
        /// Raised after a category has been added to the list.
        /// </summary>
        public event CategoryChangeEventHandler OnCategoryAdded;

        /// <summary>
        /// Raised after a category has been removed from the list.
        /// </summary>
        public event CategoryChangeEventHandler OnCategoryRemoved;

        /// <summary>
        /// The session the categories are read from; the list is emptied.
        /// </summary>
        public void Initialize(IJalmeZoSession session)
        {
            _Session = session;
            Rows.Clear();
        }

        public OID[] CategoriesOIDs
        {
            get
            {
                List<OID> result = new List<OID>();
                foreach (DataGridViewRow row in Rows)
                    result.Add((OID)row.Tag);
                return result.ToArray();
            }
        }

        public OID[] SelectedCategoriesOIDs
        {
            get
            {
                List<OID> result = new List<OID>();
                foreach (DataGridViewRow row in SelectedRows)
                    result.Add((OID)row.Tag);
                return result.ToArray();
            }
        }

        public OID GetCategoryOIDWithIndex(int index)
        {
            return GetCategoryOIDAssocWithRow(Rows[index]);
        }

        public OID GetCategoryOIDAssocWithRow(DataGridViewRow dataGridViewRow)
        {
            return dataGridViewRow != null && dataGridViewRow.Tag is OID ? (OID)dataGridViewRow.Tag : ApplicationServer.Converters.OID.Unspecified;
        }

        public void AddCategories(params OID[] categoriesOIDs)
        {
            if (categoriesOIDs == null)
                return;
            foreach (OID categoryOID in categoriesOIDs)
                AddCategory(categoryOID);
        }

        /// <summary>
        /// Adds the category unless it is in the list already.
        /// </summary>
        public void AddCategory(OID categoryOID)
        {
            if (_FindRow(categoryOID) != null)
                return;

            ICategoryDescriptionHolder category = _Session.CategoriesManager.GetCategories(categoryOID)[0];
            int index = Rows.Add(
                category == null ? null : IconManager.ImageList.Images[IconManager.GetIconIndex(_Session, category, IconManager.IconTypes.CategoryObject)],
                category == null ? ApplicationServer.Converters.OID.ToString(categoryOID) : category.DisplayName);
            Rows[index].Tag = categoryOID;

            if (OnCategoryAdded != null)
                OnCategoryAdded(this, new CategoryDataGridViewEvent(categoryOID));
        }

        public void RemoveCategories(OID[] categoriesOIDs)
        {
            if (categoriesOIDs == null)
                return;
            foreach (OID categoryOID in categoriesOIDs)
                RemoveCategory(categoryOID);
        }

        public void RemoveCategory(OID categoryOID)
        {
            DataGridViewRow row = _FindRow(categoryOID);
            if (row == null)
                return;
            Rows.Remove(row);

            if (OnCategoryRemoved != null)
                OnCategoryRemoved(this, new CategoryDataGridViewEvent(categoryOID));
        }

        /// <summary>
        /// Empties the list without raising OnCategoryRemoved.
        /// </summary>
        public void Clear()
        {
            Rows.Clear();
        }

        private DataGridViewRow _FindRow(OID categoryOID)
        {
            foreach (DataGridViewRow row in Rows)
            {
                if (row.Tag is OID && DS.OIDExtensions.IsEquals((OID)row.Tag, categoryOID))
                    return row;
            }
            return null;
        }
    }
}
