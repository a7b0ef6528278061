/*
 * Shows the children of the session dictionary object in an object container grid, with category
 * and display-name columns sorted by display name, and lets the administrator delete the selected
 * entries. The constructor builds the designer controls first, then the context menu, then opens
 * the dictionary and loads the grid. The Delete key, the context menu item and the toolbar button
 * all route to one delete call. The delete commands are enabled only while the grid reports a
 * selection.
 */
using System;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.FUIS.HelpLink;
using SortOrder = System.Windows.Forms.SortOrder;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.AdministratorWizard.UI.UserSessions
{
  /// <summary>
  /// Контейнер сессий.
  /// </summary>
  public partial class UserSessionsContainer : UserControl, IHelpLink
  {
    /// <summary>
    /// Администраторская сессия.
    /// </summary>
    private IDravodorAdministrativeSession _DravodorAdministrativeSession;

    /// <summary>
    /// Держатель объекта сессии.
    /// </summary>
    private IObjectHolder _ObjectHolder;

    /// <summary>
    /// Контекстное меню.
    /// </summary>
    private ContextMenuStrip _ContextMenuStrip;

    /// <summary>
    /// ToolStripItem для удаления.
    /// </summary>
    private ToolStripItem _ToolStripItemDelete;

    /// <summary>
    /// Категория отчетов.
    /// </summary>
    private ICategoryDescriptionHolder _CategoryReport;

    /// <summary>
    /// Категория системных объектов.
    /// </summary>
    private ICategoryDescriptionHolder _CategorySystem;
    /// <summary>
    /// Загрузить категорию.
    /// </summary>
    private void _LoadCategory()
    {
      // The lookup runs only while a category is missing. Both fields are set together, so once
      // found they stay cached for later calls.
      if (_CategoryReport == null || _CategorySystem == null)
      {
        var categories = _ObjectHolder.Session.CategoriesManager.FindCategories(new[] { "JalmeZo.System.Object", "JalmeZo.System.Category" });
        // Unless exactly two non-null categories come back, both fields stay null, and
        // _LoadUserSessionContainer then adds no columns.
        if (categories.Length != 2 || categories[0] == null || categories[1] == null)
          return;
        _CategoryReport = categories[0];
        _CategorySystem = categories[1];
      }
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="dravodorAdministrativeSession">Администраторская сессия.</param>
    public UserSessionsContainer(IDravodorAdministrativeSession dravodorAdministrativeSession)
    {
      // InitializeComponent must run first: the context menu reads the toolbar button's text and
      // image and attaches itself to the container control, and all of these are created there.
      InitializeComponent();
      _InitializeContextMenuStrip();
      _DravodorAdministrativeSession = dravodorAdministrativeSession;
      // With no session or no dictionary object, the control stays empty and no grid handlers are
      // attached.
      if (_DravodorAdministrativeSession == null)
        return;
      _ObjectHolder = _DravodorAdministrativeSession.JalmeZoSession.OpenObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.UserSessionsDictionary);
      if (_ObjectHolder == null)
        return;
      _LoadUserSessionContainer();
      // Sets the initial button state before the selection events are wired.
      _UpdateButtons();
      _ObjectContainerControl.DataGridView.SelectionChanged += DataGridView_SelectionChanged;
      _ObjectContainerControl.DataGridView.KeyDown += DataGridView_KeyDown;
    }

    private void DataGridView_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
        DeleteUserSession();
    }

    /// <summary>
    /// Инициализировать контекстное меню.
    /// </summary>
    private void _InitializeContextMenuStrip()
    {
      _ContextMenuStrip = new ContextMenuStrip();
      // The menu item copies the toolbar button's text and image, so both delete commands look
      // alike.
      _ToolStripItemDelete = _ContextMenuStrip.Items.Add(_DeleteToolStripButton.Text, _DeleteToolStripButton.Image);
      _ToolStripItemDelete.Click += _ToolStripItemDelete_Click;
      _ObjectContainerControl.ContextMenuStrip = _ContextMenuStrip;
    }

    /// <summary>
    /// Нажатие кнопки удаления в контекстном меню.
    /// </summary>
    /// <param name="sender">Отправитель.</param>
    /// <param name="e">Параметры информации события.</param>
    private void _ToolStripItemDelete_Click(object sender, EventArgs e)
    {
      DeleteUserSession();
    }

    /// <summary>
    /// Изменение выделенного в контейнере.
    /// </summary>
    /// <param name="sender">Отправитель.</param>
    /// <param name="e">Параметры информации события.</param>
    private void DataGridView_SelectionChanged(object sender, EventArgs e)
    {
      _UpdateButtons();
    }

    /// <summary>
    /// Загрузить контейнер сессий пользователя.
    /// </summary>
    private void _LoadUserSessionContainer()
    {
      _LoadCategory();
      if (_CategorySystem != null && _CategoryReport != null)
      {
        _ObjectContainerControl.Columns.Add(_CategorySystem[PropertyTags.ObjectCategoryOID]);
        _ObjectContainerControl.Columns.Add(_CategoryReport[DravodorAdministratorWizardUI.PropertyTags.PR_DISPLAY_NAME]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        // Columns[1] is the display-name column added just above, so rows are sorted by display
        // name in ascending order.
        _ObjectContainerControl.Sort(new[] { _ObjectContainerControl.Columns[1] }, new[] { SortOrder.Ascending });
      }
      // The container is assigned even when the columns were not added.
      _ObjectContainerControl.ObjectContainer = _ObjectHolder[DravodorAdministratorWizardUI.PropertyTags.Objects].OpenChildrenObjectsContainer();
    }

    /// <summary>
    /// Обновить доступность кнопок.
    /// </summary>
    private void _UpdateButtons()
    {
      // One chained assignment gives the toolbar button and the menu item the same state: enabled
      // when the selection reports a first index other than -1.
      _DeleteToolStripButton.Enabled = _ToolStripItemDelete.Enabled = _ObjectContainerControl.Selection.GetFirstSelectedIndex() == -1 ? false : true;
    }

    /// <summary>
    /// Нажатие кнопки удаления.
    /// </summary>
    /// <param name="sender">Отправитель.</param>
    /// <param name="e">Параметры информации события.</param>
    private void _DeleteToolStripButton_Click(object sender, EventArgs e)
    {
      DeleteUserSession();
    }

    /// <summary>
    /// Удалить пользовательскую сессию.
    /// </summary>
    private void DeleteUserSession()
    {
      // The Shift state is read at the moment of deletion, whether the call came from the key, the
      // menu or the button. It is passed to DeleteObject together with the grid and the dictionary
      // holder.
      var shiftKeyDown = new Microsoft.VisualBasic.Devices.Keyboard().ShiftKeyDown;
      DravodorAdministratorWizardUI.DeleteObject(_ObjectContainerControl, _ObjectHolder, shiftKeyDown);
    }

    #region Члены IHelpLink

    /// <summary>
    /// Ссылка на справку.
    /// </summary>
    public string Url
    {
      // A fixed help identifier; UserSessionsControlHolder returns it as its own Url once the
      // container exists.
      get { return "000000041A6BB460BE074D69B923BD42D0403446"; }
    }

    #endregion
  }
}
