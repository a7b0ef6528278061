#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType
{
  #region public Class FunctionsColumnValueProvider : IColumnValueProvider

  /// <summary>
  /// Поставщик значений для функций.
  /// </summary>
  public class FunctionsColumnValueProvider : IColumnValueProvider
  {
    #region Private Fields

    /// <summary>
    /// Поставщик по умолчанию.
    /// </summary>
    private IColumnValueProvider _ColumnValueProvider;

    /// <summary>
    /// Контрол.
    /// </summary>
    private ObjectContainerControl _ObjectContainerControl;

    /// <summary>
    /// Сессия.
    /// </summary>
    private IJalmeZoSession _JalmeZoSession;

    /// <summary>
    /// Есть ли какие-либо из расширенных категорий.
    /// </summary>
    private Dictionary<DS.OID, object> _ExtendedCategoriesOIDs = new Dictionary<DS.OID, object>(EqualityComparer.Instance);

    /// <summary>
    /// Вычисленные категории (например, по наследованию).
    /// </summary>
    private Dictionary<DS.OID, object> _InheritanceCategoriesOIDs = new Dictionary<DS.OID, object>(EqualityComparer.Instance);

    /// <summary>
    /// Раздел категорий объекта.
    /// </summary>
    private Dictionary<DS.OID, object> _CategoriesOIDs = new Dictionary<DS.OID, object>(EqualityComparer.Instance);

    /// <summary>
    /// Объект синхронизации доступа к словарям категорий.
    /// </summary>
    private readonly object _SyncRoot = new object();

    #endregion

    #region Constructor : FunctionsColumnValueProvider()

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="objectContainerControl"></param>
    public FunctionsColumnValueProvider(ObjectContainerControl objectContainerControl)
    {
      // The control's default provider is wrapped, and every member not about the checkbox column
      // delegates to it.
      _ColumnValueProvider = objectContainerControl.DefaultColumnValueProvider;
      _ObjectContainerControl = objectContainerControl;
      _ObjectContainerControl.DataGridView.KeyPress += DataGridView_KeyPress;
    }

    #endregion

    #region Private : DataGridView_KeyPress()

    /// <summary>
    /// Нажатие клавиши.
    /// </summary>
    private void DataGridView_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Space toggles every selected row, not just the current one. It requires a current cell
      // outside column 0.
      if (e.KeyChar == ' ' && _ObjectContainerControl.DataGridView.CurrentCell != null &&
        _ObjectContainerControl.DataGridView.CurrentCell.ColumnIndex != 0)
      {
        // Marking the key as handled keeps the grid from also processing the space itself.
        e.Handled = true;
        _SelectCategoriesItems(SelectionProviderHelper.GetSelectedOIDs(_ObjectContainerControl.Selection).ToArray());
      }
    }

    #endregion

    #region Implementation IColumnValueProvider : EditingControlShowing(), CacheData(), CellContentClick(), CellContentDoubleClick(), CellValueCommited(), CellParsing(), CellEndEdit(), CellBeginEdit()

    /// <summary>
    /// Set context menu options when editing begins.
    /// </summary>
    public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
    {
      _ColumnValueProvider.EditingControlShowing(e);
    }

    /// <summary>
    /// Cache data.
    /// </summary>
    /// <param name="firstRow">The first row.</param>
    /// <param name="lastRow">The last row.</param>
    /// <param name="cachedObjects">Cached objects.</param>
    public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
    {
      _ColumnValueProvider.CacheData(firstRow, lastRow, cachedObjects);
    }

    /// <summary>
    /// Обработка события CellContentClick.
    /// </summary>
    /// <param name="rowObject">Объект строки.</param>
    /// <param name="columnFieldSettings">Настройка колонки.</param>
    /// <param name="e">Аргументы.</param>
    public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
    {
      // Column 0 is the category checkbox column. Clicks there toggle the row's category, and all
      // other columns fall through to the default provider.
      if (e.ColumnIndex == 0)
      {
        _SelectCategoriesItems(rowObject.Id);
      }
      else
        _ColumnValueProvider.CellContentClick(rowObject, columnFieldSettings, e);
    }

    /// <summary>
    /// Обработка события CellContentDoubleClick.
    /// </summary>
    /// <param name="rowObject">Объект строки.</param>
    /// <param name="columnFieldSettings">Настройка колонки.</param>
    /// <param name="e">Аргументы.</param>
    public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
    {
      _ColumnValueProvider.CellContentDoubleClick(rowObject, columnFieldSettings, e);
    }

    /// <summary>
    /// Обработка события CellValueCommited.
    /// </summary>
    /// <param name="rowObject">Объект строки.</param>
    /// <param name="columnFieldSettings">Настройка колонки.</param>
    /// <param name="e">Аргументы.</param>
    public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
    {
      _ColumnValueProvider.CellValueCommited(rowObject, columnFieldSettings, e);
    }

    /// <summary>
    /// Обработка события CellParsing.
    /// </summary>
    /// <param name="rowObject">Объект строки.</param>
    /// <param name="columnFieldSettings">Настройка колонки.</param>
    /// <param name="e">Аргументы.</param>
    public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
    {
      _ColumnValueProvider.CellParsing(rowObject, columnFieldSettings, e);
    }

    /// <summary>
    /// Обработка события CellEndEdit.
    /// </summary>
    /// <param name="rowObject">Объект строки.</param>
    /// <param name="columnFieldSettings">Настройка колонки.</param>
    /// <param name="e">Аргументы.</param>
    public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
    {
      _ColumnValueProvider.CellEndEdit(rowObject, columnFieldSettings, e);
    }

    /// <summary>
    /// Обработка события CellBeginEdit.
    /// </summary>
    /// <param name="rowObject">Объект строки.</param>
    /// <param name="columnFieldSettings">Настройка колонки.</param>
    /// <param name="e">Аргументы.</param>
    public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
    {
      _ColumnValueProvider.CellBeginEdit(rowObject, columnFieldSettings, e);
    }
    
    #endregion

    #region public bool DontShowInheritance { get; set; }

    /// <summary>
    /// Не показывать в видомом выборе категории, полученные по наследованию.
    /// Значения по умолчанию: нет.
    /// </summary>
    public bool DontShowInheritance { get; set; }

    #endregion

    #region public QueryCellValue()

    /// <summary>
    /// Запрос значения ячейки.
    /// </summary>
    /// <returns></returns>
    public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
    {
      // Only column 0 is computed here. All other columns come from the wrapped default provider.
      if (e.ColumnIndex == 0)
      {
        lock (_SyncRoot)
        {
          // The inherited state takes precedence over the chosen state. A category that is both
          // chosen and inherited shows Indeterminate unless DontShowInheritance is set, in which
          // case it shows Checked.
          if (!DontShowInheritance && _InheritanceCategoriesOIDs.ContainsKey(rowObject.Id))
          {
            return CheckState.Indeterminate;
          }
          else if (_CategoriesOIDs.ContainsKey(rowObject.Id))
          {
            return CheckState.Checked;
          }
          else
          {
            return CheckState.Unchecked;
          }
        }
      }
      
      return _ColumnValueProvider.QueryCellValue(rowObject, columnFieldSettings, e);
    }

    #endregion

    #region Implementation IColumnValueProvider : CellClick(), CellMouseMove(), MouseMove()

    /// <summary>
    /// Обработка события CellClick.
    /// </summary>
    /// <param name="rowObject">Объект строки.</param>
    /// <param name="columnFieldSettings">Настройка колонки.</param>
    /// <param name="e">Аргументы.</param>
    public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
    {
      _ColumnValueProvider.CellClick(rowObject, columnFieldSettings, e);
    }

    /// <summary>
    /// Обработка события CellMouseMove.
    /// </summary>
    /// <param name="rowObject">Объект строки.</param>
    /// <param name="columnFieldSettings">Настройка колонки.</param>
    /// <param name="e">Аргументы.</param>
    public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
    {
      _ColumnValueProvider.CellMouseMove(rowObject, columnFieldSettings, e);
    }

    /// <summary>
    /// Обработка события MouseMove.
    /// </summary>
    /// <param name="dataGridView">DataGridView.</param>
    /// <param name="e">Аргументы.</param>
    public void MouseMove(DataGridView dataGridView, MouseEventArgs e)
    {
      _ColumnValueProvider.MouseMove(dataGridView, e);
    }

    #endregion

    #region public Initialize()

    /// <summary>
    /// Инициализация.
    /// </summary>
    /// <param name="jalmeZoSession">Сессия.</param>
    /// <param name="extendedCategoriesOIDs">Категории, которые учитывать.</param>
    public void Initialize(IJalmeZoSession jalmeZoSession, params DS.OID[] extendedCategoriesOIDs)
    {
      _JalmeZoSession = jalmeZoSession;

      // Each call replaces the extended set completely. Passing null or no arguments leaves it
      // empty, and then no category is ever shown as inherited.
      lock (_SyncRoot)
      {
        _ExtendedCategoriesOIDs.Clear();
        if (extendedCategoriesOIDs != null)
        {
          _ExtendedCategoriesOIDs.FillDictionary(extendedCategoriesOIDs);
        }
      }
    }

    #endregion
    
    #region public CategoriesOIDs { get; set; }

    /// <summary>
    /// Идентификаторы категорий.
    /// </summary>
    public DS.OID[] CategoriesOIDs
    {
      get
      {
        // This returns a fresh array of the chosen keys. Inherited-only categories are not
        // included.
        lock (_SyncRoot)
        {
          return _CategoriesOIDs.GetKeyArray();
        }
      }
      set
      {
        // The session is needed for the inheritance query. Assignments made before Initialize are
        // ignored, and the previous selection is kept.
        if (_JalmeZoSession == null)
        {
          return;
        }
        lock (_SyncRoot)
        {
          // Both sets are cleared before the refill, so assigning null leaves nothing chosen and
          // nothing inherited.
          _Clear();
          if (value == null)
          {
            return;
          }
          _CategoriesOIDs.FillDictionary(value);

          _FillInheritanceCategoriesOID();
        }
      }
    }

    #endregion

    #region Private : _Clear(), _FillInheritanceCategoriesOID(), _SelectCategoriesItems()

    /// <summary>
    /// Очистить.
    /// </summary>
    private void _Clear()
    {
      _CategoriesOIDs.Clear();
      _InheritanceCategoriesOIDs.Clear();
    }

    /// <summary>
    /// Заполнить категории, полученные в ходе наследования.
    /// </summary>
    private void _FillInheritanceCategoriesOID()
    {
      List<DS.OID> sourceOIDs = new List<DS.OID>();
      List<DS.OID> includedOIDs = new List<DS.OID>();
      foreach (var categoryOID in _CategoriesOIDs)
      {
        // This builds parallel pairs of (chosen category, extended category), one per combination.
        // For example, 2 chosen and 3 extended categories give 6 pairs. When the extended set
        // contains Categories.CategoryObjectOID, no pairs are built at all, so nothing is marked
        // as inherited.
        if (!_ExtendedCategoriesOIDs.ContainsKey(Categories.CategoryObjectOID))
        {
          foreach (var extendedCategoriesOID in _ExtendedCategoriesOIDs)
          {
            sourceOIDs.Add(categoryOID.Key);
            includedOIDs.Add(extendedCategoriesOID.Key);
          }
        }
      }

      // The result is index-aligned with the two lists, so result[i] answers the question for pair
      // i.
      bool[] result = _JalmeZoSession.CategoriesManager.IsOrInheritedFrom(sourceOIDs.ToArray(), includedOIDs.ToArray());

      for (int i = 0; i < includedOIDs.Count; i++)
      {
        // A pair whose two sides are the same category is skipped, so a chosen category is not
        // also shown as inherited from itself. An extended category related to several chosen ones
        // is stored once, because the dictionary key is overwritten.
        if (!sourceOIDs[i].IsEquals(includedOIDs[i]) && result[i])
          _InheritanceCategoriesOIDs[includedOIDs[i]] = null;
      }
    }

    /// <summary>
    /// Переключить состояние выбранных категорий.
    /// </summary>
    private void _SelectCategoriesItems(params DS.OID[] categoriesOIDs)
    {
      if (categoriesOIDs == null)
      {
        return;
      }

      // The toggle and the inheritance query run on a pool thread so the server call in
      // IsOrInheritedFrom does not block the grid. Because of this, the repaint below has to be
      // marshalled back to the UI thread.
      ThreadPool.QueueUserWorkItem(a =>
      {
        lock (_SyncRoot)
        {
          bool succeeded = false;
          foreach (DS.OID categoryOID in categoriesOIDs)
          {
            // Categories marked as inherited are not toggled. Their box stays indeterminate until
            // the inheritance no longer applies.
            if (!_InheritanceCategoriesOIDs.ContainsKey(categoryOID))
            {
              // Remove returns false when the category was not chosen, and it is then added, so each
              // call flips membership. If the same OID appears twice in the input it flips twice,
              // ending unchanged, but still counts as a change.
              if (!_CategoriesOIDs.Remove(categoryOID))
              {
                _CategoriesOIDs[categoryOID] = null;
              }
              succeeded = true;
            }
          }
          // If every requested category was inherited, nothing changed, so there is no recompute, no
          // repaint and no event.
          if (!succeeded)
          {
            return;
          }

          // The setter rebuilds state from the array: it clears both dictionaries, refills the
          // chosen set and recomputes the inherited set. The key array is taken before the clear, so
          // the toggled selection survives. If no session has been set, the setter returns at once
          // and the inherited marks are not recomputed.
          CategoriesOIDs = _CategoriesOIDs.GetKeyArray();
        }
        _DoInvalidateDataGridView();
    });
    }

    #endregion

    #region Private : _DoInvalidateDataGridView()

    /// <summary>
    /// Обновить отображение DataGridView.
    /// </summary>
    private void _DoInvalidateDataGridView()
    {
      // When called off the UI thread, this re-enters itself through the control's thread. The
      // repaint and the OnCategoriesOIDsChanged notification therefore always run on the UI
      // thread.
      if (_ObjectContainerControl.InvokeRequired)
      {
        SynchronizeInvoker.Invoke(_ObjectContainerControl, () =>
        {
          _DoInvalidateDataGridView();
        });
        return;
      }

      _ObjectContainerControl.DataGridView.Invalidate();
      _ObjectContainerControl.DataGridView.Update();
      _FireOnCategoriesOIDsChanged();
    }

    #endregion

    #region publlic event EventHandler OnCategoriesOIDsChanged;

    /// <summary>
    /// Произошло событие OnCategoriesOIDsChanged.
    /// </summary>
    public event EventHandler OnCategoriesOIDsChanged;

    /// <summary>
    /// Событие OnCategoriesOIDsChanged.
    /// </summary>
    private void _FireOnCategoriesOIDsChanged()
    {
      // The null check covers the case where no listener is subscribed.
      if (OnCategoriesOIDsChanged != null)
      {
        OnCategoriesOIDsChanged(this, EventArgs.Empty);
      }
    }
    #endregion

    #region public bool ContainsCategories { get; }

    /// <summary>
    /// True - для данного документа необходимо показывать категории.
    /// </summary>
    public bool ContainsCategories
    {
      get
      {
        // With no extended categories set through Initialize, this is false.
        if (_ExtendedCategoriesOIDs == null || _ExtendedCategoriesOIDs.Count == 0)
        {
          return false;
        }
        else
        {
          return true;
        }
      }
    }

    #endregion
  }

  #endregion
}
