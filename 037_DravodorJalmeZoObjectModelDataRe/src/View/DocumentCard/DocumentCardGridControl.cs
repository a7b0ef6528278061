using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
using Dravodor.FUIS.ControlsGrid;
using Dravodor.FUIS.ControlsGrid.Interface;
using Dravodor.TemplateLibrary;
using Settings=Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Settings;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
	/// <summary>
	/// Документная карточка с ControlsGrid в качестве компоновщика полей
	/// </summary>
	public class DocumentCardGridControl : UserControl, IDocumentCardView
	{
		/// <summary>
		/// Конструктор.
		/// </summary> 
		public DocumentCardGridControl()
		{
			InitializeComponent();
			// The default site is a field initializer, so it already exists here. If it is
			// replaced with null, rows are built by ControlsGridCellFactory without site hooks.
			this.DocumentCardDataSite = this.DefaultDocumentCardDataSite;
      _DocumentCardFieldCollection = new DocumentCardFieldCollection(this);
		}

		#region IDocumentCardView Members

		/// <summary>
		/// коллекция полей в документной карточке
		/// </summary>
		public IDocumentCardFieldCollection Fields
		{
			get { return _DocumentCardFieldCollection; }
		}

		/// <summary>
		/// получить компоновщик.
		/// </summary>
		public Dravodor.FUIS.ControlsGrid.ControlsGrid ControlsGrid
		{
			get { return _ControlsGrid; }
		}

	  private IObjectHolder _ObjectHolder;
	  private readonly DocumentCardFieldCollection _DocumentCardFieldCollection;

	  /// <summary>
	  /// Gets the object holder.
	  /// </summary>
	  /// <value>The object holder.</value>
	  public IObjectHolder ObjectHolder
	  {
	    get { return _ObjectHolder; }
	  }

	  /// <summary>
		/// Загружает объект в карточку.
		/// </summary>
		/// <param name="objectHolder">объект, который необходимо загрузить в карточку</param>
		/// <param name="fieldSettingsCollection">The field settings collection.</param>
		/// <param name="fields">массив свойств объекта, которые необходимо загруить</param>
		public void LoadObject(IObjectHolder objectHolder, IAttributeDescriptionHolder[] fields, IFieldSettingsCollection fieldSettingsCollection)
		{
			// A null holder or category leaves the current object and rows untouched. A null or
			// empty fields array loads every attribute of the category.
			if (objectHolder == null || objectHolder.Category == null)
				return;
	    _ObjectHolder = objectHolder;
      IAttributeDescriptionHolder[] loadingAttributes = fields;
      if (loadingAttributes == null || loadingAttributes.Length == 0)
        loadingAttributes = _ObjectHolder.Category.Attributes;
      _LoadFields(loadingAttributes, fieldSettingsCollection);
      // Fields are created before values are loaded, because ReloadValues fills only rows that
      // already exist.
      this.ReloadValues(loadingAttributes);
		}

    /// <summary>
    /// Reloads the values.
    /// </summary>
    /// <param name="attributes">The attributes.</param>
    public void ReloadValues(IAttributeDescriptionHolder[] attributes)
    {
      if (this.ObjectHolder == null)
        return;
      // Two passes. The first queries every cell only to collect referenced OIDs; the dictionary
      // acts as a set, so duplicates are kept once. Those objects' categories and
      // display-attribute values are then fetched in one batch each. The returned properties are
      // discarded; the fetch is made so the second pass can be served from data already loaded.
      // Because of this, QueryCellValue is called twice per field. Unlike InternalAdd, this
      // requires DocumentCardDataSite to be non-null.
      this.ObjectHolder.ReSetFetchedAttributes(attributes);
      // встраиваем механизм кеша записей
      // создаем параметры обработки кэша
      Dictionary<DS.OID, object> iDsForAdress = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
      foreach (IDocumentCardGridField field in this._DocumentCardFieldCollection)
      {
        if (field != null && field.ControlsGridRow != null)
        {
          object valueForCalc = this.DocumentCardDataSite.QueryCellValue(ObjectHolder, field, null);
          // Only values that are plain OIDs are prefetched; any other value type goes straight to
          // the second pass.
          if (valueForCalc is DS.OID) // Вот его легко закешировать в первую очередь
            iDsForAdress[(DS.OID)valueForCalc] = null;
        }
      }
      DS.OID[] ids = Sets.GetKeyArray(iDsForAdress);
      if (ids.Length != 0)
      {
        Data.ICategoryDescriptionHolder[] categoryDescription =
          ObjectHolder.Session.CategoriesManager.GetObjectsCategories(ids);
        Dictionary<DS.TPropertyTag, object> otherTags = new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
        foreach (Data.ICategoryDescriptionHolder holder in categoryDescription)
        {
          if (holder.DisplayAttribute != null)
          {
            otherTags[holder.DisplayAttribute.Tag] = null;
          }
        }
        // Skipped when none of the referenced categories has a display attribute.
        if (otherTags.Count != 0)
          this.ObjectHolder.Session.GetObjectsProperties(ids, Sets.GetKeyArray(otherTags));
      }
      // всё, закешировали
      foreach (IDocumentCardGridField field in this._DocumentCardFieldCollection)
      {
        if (field != null && field.ControlsGridRow != null)
        {
          // Работает так: функция обработчик вызывает функцию получения значения. 
          object newValue = this.DocumentCardDataSite.QueryCellValue(ObjectHolder, field, null);
          field.Value = newValue;
        }
      }
    }

    /// <summary>
		/// Производит загрузку полей в карточку.
		/// </summary>
		private void _LoadFields(IAttributeDescriptionHolder[] attributes, IFieldSettingsCollection fieldSettingsCollection)
		{
			if (_ObjectHolder == null || attributes == null || attributes.Length == 0)
				return;
      this._DocumentCardFieldCollection.InternalAddRange(this.ObjectHolder.Session, attributes, fieldSettingsCollection);
		}

		#region IDocumentCardView Members


    /// <summary>
    /// Можно ли сохранить описание объекта. Зависит от состояния каторчки.
    /// </summary>
    public bool CanSave
    {
      get { return false; }
    }

    /// <summary>
    /// Process the object.
    /// </summary>
    /// <param name="objectHolder">parameters for call back info about record in list view</param>
    public void SaveObject(IObjectHolder objectHolder)
    {
      
    }

    /// <summary>
    /// Call if handling create/save completed. 
    /// </summary>
    public void SaveComplited()
    {
    }

    #endregion
    #region ILoadingView Members

    /// <summary>
    /// Обеспечивает корректное окончение работы.
    /// </summary>
    public void Shutdown()
    {
      _ToolTip.RemoveAll();
      // Clear removes every row from the grid and raises CollectionChanged if any fields were
      // present.
      this.Fields.Clear(); // не факт что нужно, но в свойства низзя хорошие снапшоты делать, если значения все еще фокусированные.
    }
    #endregion
    #endregion

    #region Members used for adopting/customization document card

    /// <summary>
    /// выполняет действия по адаптации/модификации карточки
    /// </summary>

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IDocumentCardDataSite DocumentCardDataSite { get; set; }

    /// <summary>
    /// Определяет карточку по умолчанию
    /// </summary>
    public IDocumentCardDataSite DefaultDocumentCardDataSite
    {
      get { return _DefaultDocumentCardDataSite; }
    }

    /// <summary>
    /// служит для работы с всплывающими подсказками
    /// </summary>
    public ToolTip ToolTip
    {
      get { return _ToolTip; }
    }

    /// <summary>
    /// Только для чтения или нет
    /// </summary>
    public bool ReadOnly
    {
      get { return _ControlsGrid.ReadOnly; }
      set { _ControlsGrid.ReadOnly = value; }
    }

    public void ActivateField(IDocumentCardField fieldForActivation)
    {
      IDocumentCardGridField field = fieldForActivation as IDocumentCardGridField;
      // The field must still have its grid row, because ControlsGridRow is dereferenced without a
      // check.
      if (field == null || field.ControlsGridRow.Edit == null || field.ControlsGridRow.Edit.Control == null)
        return;
      // Scrolling comes first so the focused editor is visible.
      _ControlsGrid.ScrollControlIntoView(field.ControlsGridRow.Edit.Control);
      field.ControlsGridRow.Edit.Control.Focus();
    }

    #endregion



	  /// <summary>
	  /// Clean up any resources being used.
	  /// </summary>
	  protected override void Dispose(bool disposing)
	  {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._ControlsGrid = new Dravodor.FUIS.ControlsGrid.ControlsGrid();
      this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.SuspendLayout();
      // 
      // _ControlsGrid
      // 
      this._ControlsGrid.AllowedRepositionRows = true;
      this._ControlsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this._ControlsGrid.AutoScroll = true;
      this._ControlsGrid.Location = new System.Drawing.Point(0, 0);
      this._ControlsGrid.Name = "_ControlsGrid";
      this._ControlsGrid.ReadOnly = false;
      this._ControlsGrid.Size = new System.Drawing.Size(348, 190);
      this._ControlsGrid.TabIndex = 0;
      // 
      // DocumentCardGridControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._ControlsGrid);
      this.Name = "DocumentCardGridControl";
      this.Size = new System.Drawing.Size(348, 190);
      this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer components;
    private Dravodor.FUIS.ControlsGrid.ControlsGrid _ControlsGrid;
    private ToolTip _ToolTip;
    private readonly DefaultDocumentCardDataSite _DefaultDocumentCardDataSite = new DefaultDocumentCardDataSite();
    #endregion


  }
}
