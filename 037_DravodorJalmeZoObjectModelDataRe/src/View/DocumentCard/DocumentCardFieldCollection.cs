/*
 * Keeps the fields of a document card in insertion order, each tied to a row of the card view's
 * ControlsGrid, plus a lookup of fields by attribute tag. Every addition goes through InternalAdd.
 * It builds the label and edit cells, either through the view's data site (which may veto the row)
 * or through ControlsGridCellFactory. It then adds the grid row and styles and sizes it, and
 * registers the field in both the list and the tag map. Removals drop the grid row first, then
 * update the list and the map. Add and AddRange raise CollectionChanged, Clear raises it only when
 * fields were removed, and InternalAddRange, Remove and RemoveAt raise none.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentsLibrary;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration;
using Dravodor.FUIS.ControlsGrid;
using Dravodor.FUIS.ControlsGrid.Interface;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
	/// <summary>
	/// Коллекция полей в документной карточке
	/// </summary>
	class DocumentCardFieldCollection: IDocumentCardFieldCollection
	{
		/// <summary>
		/// The view provides the grid, the data site, the object holder, the session and the
		/// tooltip that every added row uses.
		/// </summary>
		private readonly IDocumentCardView _DocumentCardView;
		/// <summary>
		/// Holds fields in insertion order; it backs the int indexer, IndexOf, Contains, CopyTo and
		/// enumeration.
		/// </summary>
		private readonly List<IDocumentCardGridField> _DocumentCardFieldList = new List<IDocumentCardGridField>();
    /// <summary>
    /// Maps attribute tags to fields; it is kept in step with the list on add, Remove and Clear.
    /// </summary>
    private readonly Dictionary<DS.TPropertyTag, IDocumentCardGridField> _TagToField;

		public DocumentCardFieldCollection(IDocumentCardView documentCardView)
		{
			_DocumentCardView = documentCardView;
      // Keys are compared with PropertyTag.EqualityComparer.Instance rather than the default
      // equality of the tag type.
      _TagToField =
        new Dictionary<DS.TPropertyTag, IDocumentCardGridField>(PropertyTag.EqualityComparer.Instance);
    }


		/// <summary>
		/// Returns null without touching the grid when attribute is null, when the data site yields
		/// no edit cell, or when BeforeRowAdd cancels. Otherwise the field is in the grid, the list
		/// and the tag map before it is returned.
		/// </summary>
		protected IDocumentCardGridField InternalAdd(IAttributeDescriptionHolder attribute, AttributeDescription2 attributeDescription, ApplicationServer.UserSettings.IUserSettingsManager settingsManager)
		{
			if (attribute == null)
				return null;
			DocumentCardField newField = new DocumentCardField(null, attribute, attributeDescription, _DocumentCardView);
      IControlsGridCellLabel label;
      IControlsGridCellEdit edit;
      // With a data site, cells come from it and it may veto the row. Without one, the factory
      // builds cells from the attribute alone.
      if (_DocumentCardView.DocumentCardDataSite != null)
      {

        label = _DocumentCardView.DocumentCardDataSite.CreateControlsGridCellLabel(newField);
        edit = _DocumentCardView.DocumentCardDataSite.CreateControlsGridCellEdit(newField, settingsManager);
        if (edit == null) 
          return null;
        bool value;
        // A true out value cancels the addition; the field built above is simply dropped.
        _DocumentCardView.DocumentCardDataSite.BeforeRowAdd(_DocumentCardView.ObjectHolder, newField, out value);
        if (value)
          return null;
      }
      else
      {
        label = ControlsGridCellFactory.CreateControlsGridCellLabel(attribute);
        edit = ControlsGridCellFactory.CreateControlsGridCellEdit(attribute, settingsManager);
      }
      // The row is added before the field is registered so that AfterRowAdd can receive the row
      // and its index.
      ControlsGridRow column = _DocumentCardView.ControlsGrid.Rows.Add(label, edit);
      newField.ControlsGridRow = column;

      // The row's Tag points back to its field.
      column.Tag = newField;
      // Only Add passes a null description, because InternalAddRange always supplies one. The
      // session is then queried by attribute OID, and the result is used only if exactly one
      // description returns.
      if (attributeDescription == null) // попытка определить сжатые свойства
      {
        AttributeDescription2[] descs = attribute.Session.CategoriesManager.GetAttributesDescription2(new[] { attribute.AttributeDescription.AttributeOID });
        if (descs != null && descs.Length == 1)
          attributeDescription = descs[0];
      }
      if (attributeDescription != null)
      {
        // применяем дополнительные свойства объекта,
        newField.ApplyAttributeDescription2(attributeDescription, _DocumentCardView.ObjectHolder.Session);
      }
      // Sizing only runs when a label control exists and a text size setting is positive.
      if (label.Control != null)
      {
        // переопределяем шрифт (иначе все будет в Tahoma)
        FontApplier.ApplyFont(label.Control);
        // подгоняем высоту надписи под текст
        if (ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize > 0)
        {
          ControlsGridCellLabelBase controlsGridCellLabelBase = label as ControlsGridCellLabelBase;
          if (controlsGridCellLabelBase != null)
          {
            int labelHeight = controlsGridCellLabelBase.GetLabelHeight(label.Control);
            // The label only grows. For example, a measured height of 30 on a 20-pixel control
            // gives a size of 35 by 30.
            if (labelHeight > label.Control.Size.Height)
              label.Control.Size = new System.Drawing.Size(35, labelHeight);
          }
        }
        // переопределяем шрифт (иначе опять все будет в Tahoma)
        FontApplier.ApplyFont(label.Control);
        _DocumentCardView.ToolTip.SetToolTip(label.Control, attribute.AttributeDescription.Description);
      }
      _DocumentCardFieldList.Add(newField);
			// Indexer assignment lets a duplicate tag replace the earlier mapping without an
			// exception, while the list keeps both fields.
			_TagToField[attribute.Tag] = newField;
      if (_DocumentCardView.DocumentCardDataSite != null)
      {
        _DocumentCardView.DocumentCardDataSite.AfterRowAdd(_DocumentCardView.ObjectHolder, newField, column, column.Index);
      }
      // Hidden fields keep the grid's default row height.
      if (!newField.Hidden)
      {
        // еще два частных случая
        if (attribute.Format == Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.StringMultiLine ||
            attribute.Format == Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.Text)
        {
          int numberOfLines = DocumentsLibraryHelper.GetNumberOfLinesInMultilineField(attribute.Session);
          // A line count of zero leaves the row height unchanged.
          if (numberOfLines != 0)
          {
            float height = newField.ControlsGridRow.Edit.Control.Font.GetHeight();
            // For example, a font height of 13 with 3 lines gives 13*3+13 = 52.
            float desiredHeight = height * numberOfLines + height; // + 1 строка, чтоб была кнопка.
            newField.ControlsGridRow.Height = (int) desiredHeight;
          }
        }
      }
			return newField;
		}

		/// <summary>
		/// Removes only the grid row and detaches it from the field; the caller updates the list
		/// and the map. Items that are not DocumentCardField return false.
		/// </summary>
		private bool _RemoveInternal(IDocumentCardGridField item)
		{
			DocumentCardField field = item as DocumentCardField;
			if (field == null)
				return false;
			// The index is read before ControlsGridRow is cleared, since the row is needed to find
			// it.
			int index = field.ControlsGridRow.Index;
			field.ControlsGridRow = null;
			_DocumentCardView.ControlsGrid.Rows.RemoveAt(index);
			return true;
		}

		/// <summary>
		/// The list and the map are updated only if the grid row was removed; no CollectionChanged
		/// is raised.
		/// </summary>
		public bool Remove(IDocumentCardGridField item)
		{
			if (_RemoveInternal(item))
			{
        if (item != null && item.Attribute != null && _TagToField.ContainsKey(item.Attribute.Tag))
          _TagToField.Remove(item.Attribute.Tag);
				_DocumentCardFieldList.Remove(item);
				return true;
			}
			return false;
		}

		public void RemoveAt(int index)
		{
			IDocumentCardGridField item = this[index];
			Remove(item);
		}

		/// <summary>
		/// The loop only removes grid rows and leaves the list unchanged while enumerating; both
		/// collections are emptied afterwards. The event fires only if the list was non-empty.
		/// </summary>
		public void Clear()
		{
			int prev = _DocumentCardFieldList.Count;
			foreach (var field in _DocumentCardFieldList)
			{
				_RemoveInternal(field);
			}
      _TagToField.Clear();
			_DocumentCardFieldList.Clear();
      if (prev != _DocumentCardFieldList.Count)
        RaiseCollectionChanged();
		}

		public IDocumentCardGridField Add(IAttributeDescriptionHolder attribute)
		{
      // CollectionChanged fires even when InternalAdd rejected the attribute and null is returned.
      var value = InternalAdd(attribute, null, null);
      RaiseCollectionChanged();
      return value;
		}

    /// <summary>
    /// Rejected attributes appear as null entries in the result, at the same positions.
    /// CollectionChanged fires once per attribute.
    /// </summary>
    public virtual IDocumentCardGridField[] AddRange(IAttributeDescriptionHolder[] attributes)
    {
      if (attributes == null)
        return null;
      List<IDocumentCardGridField> result = new List<IDocumentCardGridField>();
      for (int i = 0; i < attributes.Length; i++)
      {
        result.Add(this.Add(attributes[i]));
      }
      return result.ToArray();
    }

		public IDocumentCardGridField this[int index]
		{
			get
			{
				// A negative index passes this check, so List's indexer throws
				// ArgumentOutOfRangeException instead.
				if (index >= _DocumentCardFieldList.Count)
					throw new IndexOutOfRangeException();
				return _DocumentCardFieldList[index];
			}
		}

    public IDocumentCardGridField this[DS.TPropertyTag tag]
    {
      get
      {
        IDocumentCardGridField result;
        // Yields null for an unknown tag.
        _TagToField.TryGetValue(tag, out result);
        return result;
      }
    }

		public int IndexOf(IDocumentCardGridField item)
		{
			return _DocumentCardFieldList.IndexOf(item);
		}


		public int Count
		{
			get { return _DocumentCardFieldList.Count; }
		}

		public bool Contains(IDocumentCardGridField item)
		{
			return _DocumentCardFieldList.Contains(item);
		}

		public void CopyTo(IDocumentCardGridField[] array, int arrayIndex)
		{
			_DocumentCardFieldList.CopyTo(array, arrayIndex);
		}

    /// <summary>
    /// Возникает, когда коллекция изменяется
    /// </summary>
    public event EventHandler CollectionChanged;

    /// <summary>
    /// Оповещает о изменении коллекции
    /// </summary>
    private void RaiseCollectionChanged()
    {
      if (this.CollectionChanged != null)
        this.CollectionChanged(this, EventArgs.Empty);
    }

    #region IEnumerable<IDocumentCardGridField> Members

    public IEnumerator<IDocumentCardGridField> GetEnumerator()
    {
      return _DocumentCardFieldList.GetEnumerator();
    }
    #endregion

    #region IEnumerable Members
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return _DocumentCardFieldList.GetEnumerator();
    }
    #endregion


    /// <summary>
    /// Adds fields in bulk without raising CollectionChanged. Descriptions are taken from
    /// IFieldSettings2 entries that have both an attribute and a description, and later entries
    /// win. jalmeZoSession must be non-null.
    /// </summary>
    internal void InternalAddRange(Data.IJalmeZoSession jalmeZoSession, IAttributeDescriptionHolder[] attributes, IFieldSettingsCollection fieldSettingsCollection)
    {
      if (attributes == null)
        return;
      Dictionary<IAttributeDescriptionHolder, AttributeDescription2> dictionary = new Dictionary<IAttributeDescriptionHolder, AttributeDescription2>();
      if (fieldSettingsCollection != null)
      {
        foreach (IFieldSettings fieldSettings in fieldSettingsCollection)
        {
          IFieldSettings2 fieldSettings2 = fieldSettings as IFieldSettings2;
          if (fieldSettings2 != null && fieldSettings2.Attribute != null && fieldSettings2.AttributeDescription2 != null)
            dictionary[fieldSettings2.Attribute] = fieldSettings2.AttributeDescription2;
        }
      }
      ApplicationServer.UserSettings.IUserSettingsManager settingsManager = jalmeZoSession.UserSettingsManager;
      for (int i = 0; i < attributes.Length; i++)
      {
        AttributeDescription2 attributeDescription;
        // An attribute without settings gets an empty AttributeDescription2, so InternalAdd never
        // queries the session for it.
        if (!dictionary.TryGetValue(attributes[i], out attributeDescription))
          attributeDescription = new AttributeDescription2();
        InternalAdd(attributes[i], attributeDescription, settingsManager);
      }
    }
  }
}
