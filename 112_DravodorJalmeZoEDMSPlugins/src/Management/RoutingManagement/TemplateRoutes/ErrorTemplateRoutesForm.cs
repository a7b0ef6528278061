/*
 * Shows a modal list of routes that failed a check: one row per dictionary entry, with the
 * object's display name, its identifier string and the error text. The constructor only stores the
 * session and the map of identifier to error text. The Load handler builds the rows and attaches a
 * context menu to the list. That menu's single item copies the selected row's identifier to the
 * clipboard. Each row keeps its DS.OID in Tag, so the copy handler reads the identifier directly
 * instead of parsing the displayed text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using DS;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes
{
	/// <summary>
	/// Представляет окно со списком шаблонов маршрутов, которые содержат ошибки.
	/// </summary>
    public partial class ErrorTemplateRoutesForm : Form
    {
		/// <summary>
		/// Сессия работы с СД.
		/// </summary>
        private IJalmeZoSession _Session;
		/// <summary>
		/// Информация об ошибках найденных шаблонов.
		/// </summary>
        private Dictionary<DS.OID, string> _TemplateRouteOIDs;
		
		/// <summary>
		/// Контекстное меню списка.
		/// </summary>
        private ContextMenu _ContextMenu;
        /// <summary>
        /// Menu item created in Load; its Click handler copies the identifier of the selected row.
        /// </summary>
        private MenuItem _CopyIdentifierMenuItem;
		
		
		/// <summary>
		/// Инициализирует экземпляр класса.
		/// </summary>
		/// <param name="session">Сессия работы с СД.</param>
		/// <param name="templateRouteOIDs">Информация об ошибках найденных шаблонов.</param>
        public ErrorTemplateRoutesForm(IJalmeZoSession session, Dictionary<DS.OID, string> templateRouteOIDs)
        {
            InitializeComponent();
            // Nothing is read from these values here; the list is filled in Load, so the
            // dictionary must still hold its entries when the form is shown.
            _Session = session;
            _TemplateRouteOIDs = templateRouteOIDs;
        }
		
		private void ErrorTemplateRoutesForm_Load(object sender, EventArgs e)
        {
            _ContextMenu = new ContextMenu();
            if (_ContextMenu.MenuItems != null && _ContextMenu.MenuItems.Count > 0)
            {
                _ContextMenu.MenuItems.Clear();
            }
            // The menu is built in Load and attached to the list view, so it opens only over the
            // list.
            _CopyIdentifierMenuItem = new MenuItem(Resource.CopyIdentifierText);
            _ContextMenu.MenuItems.Add(_CopyIdentifierMenuItem);
            _TemplateRoutesListView.ContextMenu = _ContextMenu;
            _CopyIdentifierMenuItem.Click += new EventHandler(_CopyIdentifierMenuItem_Click);
			
			// One row per key, in the dictionary's enumeration order; keys are unique, so no route
			// is listed twice. Tag keeps the OID for the copy handler, and Text fills column 0
			// with the session's display name.
			foreach (KeyValuePair<DS.OID, string> templateRoute in _TemplateRouteOIDs)
			{
				ListViewItem item = new ListViewItem()
				{
					Tag = templateRoute.Key,
					Text = _Session.GetObjectDisplayName(templateRoute.Key),
				};
				// Sub-items fill the designer's columns in order: column 1 gets the identifier
				// string, column 2 the error text.
				item.SubItems.Add(templateRoute.Key.ToStringRepresentation());
				item.SubItems.Add(templateRoute.Value);
				_TemplateRoutesListView.Items.Add(item);
			}
			// Widths are fitted after all rows are added, so each of the three columns matches its
			// longest cell.
			_TemplateRoutesListView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
			_TemplateRoutesListView.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
			_TemplateRoutesListView.AutoResizeColumn(2, ColumnHeaderAutoResizeStyle.ColumnContent);
		}

        private void _CopyIdentifierMenuItem_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected and index 0 is that row; with no
            // selection nothing is copied.
            if (_TemplateRoutesListView.SelectedItems == null || _TemplateRoutesListView.SelectedItems.Count == 0)
                return;

            Clipboard.SetText(((DS.OID)_TemplateRoutesListView.SelectedItems[0].Tag).ToStringRepresentation(), TextDataFormat.Text);
        }
    }
}
