/*
 * Lets the user choose which route grid columns are visible and in what order, with a live grid
 * preview. On activation the column settings are loaded from the object holder; those whose tag
 * IsIgnoredTag reports are kept aside, the rest fill a checkable list, and the data holder
 * previews the full set. Reordering or checking items sets the local dirty flag, raises
 * DirtyChanged and rebuilds the preview, while column width changes only mark dirty. Saving
 * rebuilds the settings from the aside list plus the list view, in list order, and writes them
 * back. The list and width handlers are attached in ActivateRoutine and detached in Shutdown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers;
using ViewsResource = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views.Resource;
using ViewsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.Views
{
	[Browsable(false)]
	[ToolboxItem(false)]
	public partial class RoutesViewsManager : BasePropertiesControl
	{
		public RoutesViewsManager()
		{
			InitializeComponent();

			_DataHolder = new DataHolder(_SourceGrid, null);

			FontApplier.ApplyFont(this);
		}

		#region LocalDeclarations

		public static String UniqueName = typeof(RoutesViewsManager).FullName;

		private DataHolder _DataHolder;
		private Boolean _Dirty;

		/// <summary>
		/// Settings with ignored tags never appear in the list view but are put first in every
		/// rebuilt settings array, so saving keeps them.
		/// </summary>
		private List<RouteGridFieldSettings> _DefaultRouteGridFieldSettings = new List<RouteGridFieldSettings>();

		#endregion

		#region Overrides

		protected override String FormUniqueName
		{
			get { return UniqueName; }
		}

		public override System.Drawing.Icon FormIcon
		{
			get
			{
				return (ViewsResource.IconForm);
			}
			set
			{
				base.FormIcon = value;
			}
		}

		protected override String FormText
		{
			get
			{
				if (ObjectHolder != null)
				{
					return (String.Format(ViewsResource.FormCaptionText, Resource.MessageBoxCaption));
				}

				return (String.Empty);
			}
		}

		protected override String CreationFormText
		{
			get { return (FormText); }
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			// A new object gets the caption as its display name and the session's act-as user as
			// its user before its settings are loaded.
			if (ObjectHolder.IsNew)
			{
				ObjectHolder[PropertyTags.DisplayName].StringValue = Resource.MessageBoxCaption;

				ObjectHolder[ViewsSchema.UserView.Attributes.User.Tag].OID = ((ISessionHolder)ObjectHolder).Session.ActAsUserOID;
			}

			RouteGridFieldSettings[] fieldSettings = RouteGridFieldSettingsManager.LoadColumnsSettings(ObjectHolder);

			_ReloadItems(fieldSettings);

			_AdviceEvents();
		}

		private void _AdviceEvents()
		{
			// Attached after the first _ReloadItems, so filling the list during activation does
			// not run _ListView_ItemChecked.
			_ListView.ItemChecked += _ListView_ItemChecked;
			_DataHolder.ColumnsWidthChanged += _DataHolder_ColumnsWidthChanged;
		}

		private void _UndviceEvents()
		{
			_ListView.ItemChecked -= _ListView_ItemChecked;
			_DataHolder.ColumnsWidthChanged -= _DataHolder_ColumnsWidthChanged;
		}

		private void _ReloadItems(RouteGridFieldSettings[] routeGridFieldSettings)
		{
			_DefaultRouteGridFieldSettings.Clear();
			_ListView.Clear();

			// With null input both lists stay empty and LoadColumns is skipped, so the preview
			// keeps its earlier columns.
			if (routeGridFieldSettings == null) return;

			foreach (RouteGridFieldSettings routeGridFieldSetting in routeGridFieldSettings)
			{
				if (RouteGridFieldSettingsManager.IsIgnoredTag(routeGridFieldSetting.Tag))
				{
					_DefaultRouteGridFieldSettings.Add(routeGridFieldSetting);
				}
				else
				{
					var item = new ListViewItem { Tag = routeGridFieldSetting, Checked = routeGridFieldSetting.Visible, Text = routeGridFieldSetting.DisplayName };

					_ListView.Items.Add(item);
				}
			}

			// The preview gets the whole array, ignored-tag settings included.
			_DataHolder.LoadColumns(routeGridFieldSettings);
		}

		public override bool Dirty
		{
			// True when either the base control or this control's own column edits are unsaved.
			get { return base.Dirty || _Dirty; }
		}

		protected override void SaveRoutine()
		{
			base.SaveRoutine();

			// Runs before the settings are gathered, so the data holder's width update comes
			// first.
			_DataHolder.ChangeAllElementsWidth();

			RouteGridFieldSettingsManager.SaveColumnsSettings(ObjectHolder, _GetRouteGridFieldSettings());
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();

			_Dirty = false;
		}

		public override void Shutdown()
		{
			base.Shutdown();

			_UndviceEvents();
		}

		private RouteGridFieldSettings[] _GetRouteGridFieldSettings()
		{
			List<RouteGridFieldSettings> list = new List<RouteGridFieldSettings>();

			// These keep their own Index and Visible values; only list items are renumbered.
			list.AddRange(_DefaultRouteGridFieldSettings);

			for (Int32 i = 0; i < _ListView.Items.Count; i++)
			{
				RouteGridFieldSettings routeGridFieldSetting = _ListView.Items[i].Tag as RouteGridFieldSettings;

				// Numbering starts at 3, so list items 0, 1, 2 get Index 3, 4, 5. The objects
				// stored in Tag are changed in place, so each preview refresh also rewrites them.
				routeGridFieldSetting.Index = i + 3;
				routeGridFieldSetting.Visible = _ListView.Items[i].Checked;

				list.Add(routeGridFieldSetting);
			}

			return (list.ToArray());
		}

		#endregion

		#region EventHandlers

		private void _UpButton_Click(object sender, EventArgs e)
		{
			_SelectedItemUp();
		}

		private void _SelectedItemUp()
		{
			if ((_ListView.SelectedItems == null) || (_ListView.SelectedItems.Count < 1)) return;

			ListViewItem item = _ListView.SelectedItems[0];

			Int32 itemIndex = item.Index;

			_ListView.Items.RemoveAt(itemIndex);
			// Relies on the up button being disabled at the first item, since index 0 would give
			// Insert a position of -1.
			_ListView.Items.Insert(itemIndex - 1, item);

			item.Focused = true;
			_ListView.Focus();

			_Dirty = true;
			RaiseDirtyChanged(EventArgs.Empty);

			_UpdatePrivew();
		}

		private void _UpdatePrivew()
		{
			_DataHolder.ReloadColumns(_GetRouteGridFieldSettings());
		}

		private void _SelectedItemDown()
		{
			if ((_ListView.SelectedItems == null) || (_ListView.SelectedItems.Count == 0)) return;

			ListViewItem item = _ListView.SelectedItems[0];

			Int32 itemIndex = item.Index;

			_ListView.Items.RemoveAt(itemIndex);
			// Relies on the down button being disabled at the last item, since that index plus one
			// is past the end after the removal.
			_ListView.Items.Insert(itemIndex + 1, item);

			item.Focused = true;
			_ListView.Focus();

			_Dirty = true;
			RaiseDirtyChanged(EventArgs.Empty);

			_UpdatePrivew();
		}

		private void _ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// No selection or several selected items disable both move buttons. Example with five
			// items: index 0 enables only Down, index 4 only Up, index 2 both.
			if (_ListView.SelectedIndices.Count != 1)
			{
				_UpButton.Enabled = false;
				_DownButton.Enabled = false;
				return;
			}

			Int32 itemIndex = _ListView.SelectedIndices[0];

			if (itemIndex == 0)
			{
				_UpButton.Enabled = false;
				_DownButton.Enabled = true;
			}
			else if (itemIndex == _ListView.Items.Count - 1)
			{
				_UpButton.Enabled = true;
				_DownButton.Enabled = false;
			}
			else
			{
				_UpButton.Enabled = true;
				_DownButton.Enabled = true;
			}
		}

		private void _DownButton_Click(object sender, EventArgs e)
		{
			_SelectedItemDown();
		}

		private void _DefaultButton_Click(object sender, EventArgs e)
		{
			// Replaces the list, the ignored-tag list and the preview with the default settings;
			// this handler does not set _Dirty itself.
			_ReloadItems(RouteGridFieldSettingsManager.CreateDefaultSettings());
		}

		private void _ListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			_Dirty = true;
			RaiseDirtyChanged(EventArgs.Empty);

			_UpdatePrivew();
		}

		/// <summary>
		/// Width changes mark the control dirty without rebuilding the preview.
		/// </summary>
		private void _DataHolder_ColumnsWidthChanged(object sender, EventArgs e)
		{
			_Dirty = true;
			RaiseDirtyChanged(EventArgs.Empty);
		}

		#endregion
	}
}
