/*
 * Lists the folders belonging to the users picked on the wizard's SelectActors page and lets the
 * user reorder them. On each show, it reads each user's employee link and then that employee's
 * folders container, fills three per-user maps that are exposed as properties, and adds every
 * folder, distinct by display name, to the list; the whole pass is skipped while the selected
 * users stay the same. The up and down buttons move the single selected item, and page validation
 * copies the item texts, in their final order, into FolderNames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.FUIS.Wizard;
using Dravodor.TemplateLibrary;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.SetupOrderOfFolders.Wizard.Pages
{
	/// <summary>
	/// Страница диалога "Настроить порядок подразделений"
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.ToolboxItem(false)]
	internal partial class SetupOrderFoldersPage : Page
	{
		/// <summary>
		/// Property whose OID value links a user to the object whose folders container is read
		/// next.
		/// </summary>
		public readonly TPropertyTag EmployeeFolderTag = Converters.PropertyTag.FromUInt32(1715212032u);

		/// <summary>
		/// Maps each user to the folder OIDs of that user's employee object; this map and the two
		/// below are replaced rather than cleared on each rebuild, so earlier references keep their
		/// old contents.
		/// </summary>
		Dictionary<OID, OID[]> _UsersOnHisFolders = new Dictionary<OID, OID[]>(Converters.OID.EqualityComparer.Instance);

		public Dictionary<OID, OID[]> UsersOnHisFolders
		{
			get
			{
				return _UsersOnHisFolders;
			}
		}

		/// <summary>
		/// Maps each user to the employee OID read through EmployeeFolderTag, kept only for users
		/// whose employee has a folders container.
		/// </summary>
		Dictionary<OID, OID> _UserOnEmployeeFolder = new Dictionary<OID, OID>(Converters.OID.EqualityComparer.Instance);

		public Dictionary<OID, OID> UserOnEmployeeFolder
		{
			get
			{
				return _UserOnEmployeeFolder;
			}
		}

		/// Имя группы под-OID-ов - Имя под-OID - OID 
		Dictionary<OID, Dictionary<string, OID>> _UserOnHisFoldersNameAndOID = new Dictionary<OID, Dictionary<string, OID>>(Converters.OID.EqualityComparer.Instance);

		public Dictionary<OID, Dictionary<string, OID>> UserOnHisFoldersNameAndOID
		{
			get
			{
				return _UserOnHisFoldersNameAndOID;
			}
		}

		/// <summary>
		/// Selection from the last show that got past the equality check; it is compared on the
		/// next show to skip the rebuild.
		/// </summary>
		OID[] _LastSelectedUsers;

		public SetupOrderFoldersPage()
		{
			this.InitializeComponent();
			this._SubfoldersOrderList.SmallImageList = IconManager.ImageList;
			this._SubfoldersOrderList.SelectedIndexChanged += new System.EventHandler(this._SubfoldersOrderList_SelectedIndexChanged);
		}

		protected override void OnPageShown(ShowEventArgs e)
		{
			base.OnPageShown(e);
			Master.NextEnabled = true;	//п.п. 3808; default-ное значение

			SelectActors page = (SelectActors)this.GetPreviousPage(typeof(SelectActors));

			SetupOrderOfFoldersWizard wizard = this.Master as SetupOrderOfFoldersWizard;
			if (wizard == null)
			{
				throw new System.ApplicationException("wizard = null");
			}
			OID[] SelectedUsers = page.SelectedActors;
			if (Sets.Equals(_LastSelectedUsers, SelectedUsers, Converters.OID.EqualityComparer.Instance))
			{
				//10927; Дёргать форму для раскраски нужно только, когда сменяется список выбранных пользователей; нельзя позволить телу метода отрабатывать ещё раз, 
				//т.к. оно ведёт себя недетерминировано при обращении к классам-моделям ObjectModel.
				this.Master.NextEnabled = this._SubfoldersOrderList.Items.Count > 0;
				return;
			}
			// Stored before any query, so even a show that ends early counts as handled: a later
			// show with the same users only sets Next from the item count, which stays zero after
			// such an exit.
			_LastSelectedUsers = SelectedUsers;
			_SubfoldersOrderList.Items.Clear();

			IJalmeZoSession session = wizard.Session;

			// One row per requested user and one column for the single requested tag, so row i
			// matches SelectedUsers[i].
			IPropertyValueHolder[][] allValues = session.GetObjectsProperties(SelectedUsers, new TPropertyTag[] { EmployeeFolderTag });

			if (allValues == null)
			{
				this.Master.NextEnabled = false;
				return;
			}

			List<OID> EmployeeOIDs = new List<OID>();
			List<OID> CorrespondingUsers = new List<OID>();
			// Builds two parallel lists: for users A, B and C where B lacks the property,
			// EmployeeOIDs is [eA, eC] and CorrespondingUsers is [A, C], and the rows of the next
			// query line up with these indices.
			for (int i = 0; i < SelectedUsers.Length; i++)
			{
				//п.п. 3808
				if (allValues[i][0].Exists)
				{
					//все cтолбцы сформированы по запрошенным свойствам и одинаковы для всех запросов (т.е. хватит проверять только [0])
					EmployeeOIDs.Add(allValues[i][0].Property.GetoidVal());
					CorrespondingUsers.Add(SelectedUsers[i]);
				}
			}

			if (EmployeeOIDs.Count == 0)
			{
				//тогда список подразделений нужно очистить и отключить кнопку Next
				this.Master.NextEnabled = false;
				return;
			}

			allValues = session.GetObjectsProperties(EmployeeOIDs.ToArray(),
				new TPropertyTag[] { JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.FoldersContainer });

			if (allValues == null)
			{
				// Unlike the other early exits, this one leaves Next enabled with an empty list.
				return;
			}
			// The maps are replaced only here, so the early returns above leave the previous
			// selection's maps in place.
			_UsersOnHisFolders = new Dictionary<OID, OID[]>(Converters.OID.EqualityComparer.Instance); //новая структура данных
			_UserOnEmployeeFolder = new Dictionary<OID, OID >(Converters.OID.EqualityComparer.Instance);
			_UserOnHisFoldersNameAndOID = new Dictionary<OID, Dictionary<string, OID>>(Converters.OID.EqualityComparer.Instance);
			
			//данные готовы; формируется словарь: { key = user, value = OID-ы под-OID-ов }
			for (int i = 0; i < CorrespondingUsers.Count; i++)
			{
				//п.п. 3808
				if (allValues[i][0].Exists)
				{
					//При ініціалізації БД в АУ будуь проставлятись групи та користувачі та інше, що не буде мати конт. папок.
					_UsersOnHisFolders[CorrespondingUsers[i]] = allValues[i][0].Property.GetMVoidVal();
					_UserOnEmployeeFolder[CorrespondingUsers[i]] = EmployeeOIDs[i];
				}
			}

			if (_UsersOnHisFolders.Count == 0)
			{
				//20268, 20269
				//тогда список подразделений нужно очистить и отключить кнопку Next
				this.Master.NextEnabled = false;
				return;
			}

			using (new FUIS.SystemWaitCursor())
			{
				//п.п. 3808; сформируем OID-ы всех подразделений из _UsersOnHisFolders; 
				Dictionary<string, OID> OIDsOfAllObjects = new Dictionary<string, OID>();
				// Within one user, a repeated display name keeps the last OID; across users, the
				// first OID seen for a name wins, so if users A and B both have a folder named X,
				// the list shows A's.
				foreach (var f in _UsersOnHisFolders)
				{
					if (f.Value != null && f.Value.Length > 0)
					{
						Dictionary<string, OID> firstlvl = new Dictionary<string, OID>();
						string[] names = session.GetObjectsDisplayNames(f.Value);

						for (int i = 0; i < f.Value.Length; i++)
						{
							firstlvl[names[i]] = f.Value[i];
							if (!OIDsOfAllObjects.ContainsKey(names[i]))
							{
								OIDsOfAllObjects[names[i]] = f.Value[i];
							}
						}
						_UserOnHisFoldersNameAndOID[f.Key] = firstlvl;
					}
				}
				//OIDsOfAllObjects - все OIDы под-OIDОв, но неупорядоченные

				if (OIDsOfAllObjects.Count == 0)
				{
					return;
				}

				// Rebuilds the map by inserting entries in ascending display-name order under the
				// default string comparison.
				OIDsOfAllObjects =
					(from pair in OIDsOfAllObjects.OrderBy(pair => pair.Key)
					 select pair)
					 .ToDictionary(pair => pair.Key, pair => pair.Value);

				using (IObjectContainer allFolders = session.OpenDetachedObjectsContainer(Sets.GetValueArray(OIDsOfAllObjects)))
				{
					IObjectHolder[] folders = allFolders.QueryObjects(0, true);

					if (folders != null && folders.Length > 0)
					{
						for (int i = 0; i < folders.Length; i++)
						{
							IObjectHolder folder = folders[i];
							ListViewItem item = new ListViewItem(folder.DisplayName,
								IconManager.GetIconIndex(folder.Session, folder.Category, IconManager.IconTypes.CategoryObject));
							this._SubfoldersOrderList.Items.Add(item);
						}
					}
					if (this._SubfoldersOrderList.Items.Count > 0)
					{
						// Selecting the first item raises SelectedIndexChanged, which sets the up
						// and down buttons.
						this._SubfoldersOrderList.Items[0].Selected = true;
					}
				}
			}
		}

		private void _SubfoldersOrderList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this._UpdateSubfolderOrderUpDownState();
		}

		/// <summary>
		/// Both buttons need exactly one selected item; with three items, index 2 enables only Up
		/// and index 0 enables only Down.
		/// </summary>
		private void _UpdateSubfolderOrderUpDownState()
		{
			if (this._SubfoldersOrderList.SelectedIndices.Count != 1)
			{
				//Доступно только при выборе ровно одного элемента.
				this._SubfolderOrderMoveDown.Enabled = this._SubfolderOrderMoveUpButton.Enabled = false;
				return;
			}

			int index = this._SubfoldersOrderList.SelectedIndices[0];
			ListViewItem item = this._SubfoldersOrderList.Items[index];

			if (index < this._SubfoldersOrderList.Items.Count - 1)
			{
				this._SubfolderOrderMoveDown.Enabled = true;
			}
			else
			{
				this._SubfolderOrderMoveDown.Enabled = false;
			}

			if (index > 0)
			{
				this._SubfolderOrderMoveUpButton.Enabled = true;
			}
			else
			{
				this._SubfolderOrderMoveUpButton.Enabled = false;
			}
		}

		/// <summary>
		/// Moves the item by removing it and reinserting it between BeginUpdate and EndUpdate: with
		/// [A, B, C] and B selected, B is reinserted at 0, giving [B, A, C]. Reselecting it
		/// refreshes the buttons, and focus returns to the list.
		/// </summary>
		private void _SubfolderOrderMoveUpButton_Click(object sender, System.EventArgs e)
		{
			if (this._SubfoldersOrderList.SelectedIndices.Count != 1)
			{
				return;
			}
			int index = this._SubfoldersOrderList.SelectedIndices[0];
			if (index > this._SubfoldersOrderList.Items.Count - 1)
			{
				return;
			}

			this._SubfoldersOrderList.BeginUpdate();
			try
			{
				ListViewItem item = this._SubfoldersOrderList.Items[index];
				this._SubfoldersOrderList.Items.Remove(item);
				--index;
				this._SubfoldersOrderList.Items.Insert(index, item);
				this._SubfoldersOrderList.Items[index].Selected = true;
			}
			finally
			{
				this._SubfoldersOrderList.EndUpdate();
			}
			this._SubfoldersOrderList.Focus();
		}

		/// <summary>
		/// Same move in the other direction: with [A, B, C] and B selected, B is reinserted at 2,
		/// giving [A, C, B].
		/// </summary>
		private void _SubfolderOrderMoveDown_Click(object sender, System.EventArgs e)
		{
			if (this._SubfoldersOrderList.SelectedIndices.Count != 1)
			{
				return;
			}

			this._SubfoldersOrderList.BeginUpdate();
			try
			{
				int index = this._SubfoldersOrderList.SelectedIndices[0];
				ListViewItem item = this._SubfoldersOrderList.Items[index];
				this._SubfoldersOrderList.Items.Remove(item);
				++index;
				this._SubfoldersOrderList.Items.Insert(index, item);
				this._SubfoldersOrderList.Items[index].Selected = true;
			}
			finally
			{
				this._SubfoldersOrderList.EndUpdate();
			}
			this._SubfoldersOrderList.Focus();
		}

		/// <summary>
		/// Filled only by the ValidatedPage handler; the property returns a new array copy on each
		/// read.
		/// </summary>
		List<string> _FolderNames;

		/// <summary>
		///  Вернуть упорядоченный список имён подразделений для сортировки в дереве.
		/// </summary>
		public string[] FolderNames
		{
			get
			{
				return _FolderNames.ToArray();
			}
		}

		/// <summary>
		/// Copies the item texts in the list's current order; any reordering made afterwards
		/// appears only once the page is validated again.
		/// </summary>
		private void SetupOrderFoldersPage_ValidatedPage(object sender, EventArgs e)
		{
			_FolderNames = new List<string>();
			for (int i = 0; i < this._SubfoldersOrderList.Items.Count; ++i)
			{
				_FolderNames.Add(this._SubfoldersOrderList.Items[i].Text);
			}
		}
	}
}
