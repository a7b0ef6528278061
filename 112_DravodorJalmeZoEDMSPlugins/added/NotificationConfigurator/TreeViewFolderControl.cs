// TreeViewFolderControl, which 112's NotificationConfiguratorControl places twice (an employee template's folders and a department
// template's) and no part held: 037's object trees show a session's or an object's containers and hand back no ticked objects.
// Written from its callers: the folders of the template TemplateOID (its required, department and public folders, each with its
// subfolders), of CategoryDescription's category, with check boxes; ChekedOIDs are the ticked folders (those the tree doesn't show
// are kept), AfterNodeCheked tells of a tick the user changed.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.EDMS.Plugins.NotificationConfigurator
{
	public class TreeViewFolderControl : UserControl
	{
		static readonly DS.TPropertyTag[] TemplateFolders =
		{
			BL.EmployeeTemplate.Attributes.RequiredFolders.Tag, BL.EmployeeTemplate.Attributes.DepartmentFolders.Tag,
			BL.EmployeeTemplate.Attributes.PublicFolders.Tag, BL.DepartmentTemplate.Attributes.RequiredFolders.Tag,
			BL.DepartmentTemplate.Attributes.PublicFolders.Tag
		};

		readonly TreeView _Tree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };
		readonly List<DS.OID> _Cheked = new List<DS.OID>();
		DS.OID _TemplateOID = OID.Unspecified;
		bool _Filling;

		public event EventHandler AfterNodeCheked;

		public TreeViewFolderControl()
		{
			Controls.Add(_Tree);
			_Tree.AfterCheck += _Tree_AfterCheck;
		}

		public IJalmeZoSession Session { get; set; }

		public ICategoryDescriptionHolder CategoryDescription { get; set; }

		public DS.OID[] ChekedOIDs
		{
			get { return _Cheked.ToArray(); }
			set
			{
				_Cheked.Clear();
				if (value != null)
					_Cheked.AddRange(value);
				_Filling = true;
				try { _Check(_Tree.Nodes); }
				finally { _Filling = false; }
			}
		}

		public DS.OID TemplateOID
		{
			get { return _TemplateOID; }
			set
			{
				_TemplateOID = value;
				_Filling = true;
				_Tree.BeginUpdate();
				try
				{
					_Tree.Nodes.Clear();
					if (Session != null && !OID.IsUnspecified(value))
						_AddFolders(_Tree.Nodes, Session.ObjectDataManager.GetChildren(new[] { value }, TemplateFolders, default(DS.TableRestriction)));
					_Tree.ExpandAll();
				}
				finally
				{
					_Tree.EndUpdate();
					_Filling = false;
				}
			}
		}

		void _AddFolders(TreeNodeCollection nodes, DS.OID[] folders)
		{
			if (folders == null || folders.Length == 0)
				return;
			DS.OID[] categories = Session.CategoriesManager.GetObjectsCategoryOIDs(folders);
			string[] names = Session.ObjectDataManager.GetObjectDisplayNames(folders);
			for (int i = 0; i < folders.Length; i++)
			{
				if (CategoryDescription != null && !Session.CategoriesManager.IsOrInheritedFrom(categories[i], CategoryDescription.Id))
					continue;
				TreeNode node = nodes.Add(names[i]);
				node.Tag = folders[i];
				node.Checked = _Cheked.Exists(folder => OID.Equals(folder, folders[i]));
				_AddFolders(node.Nodes, Session.ObjectDataManager.GetChildren(folders[i], BL.Folder.Attributes.Folders.Tag));
			}
		}

		void _Check(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				node.Checked = _Cheked.Exists(folder => OID.Equals(folder, (DS.OID)node.Tag));
				_Check(node.Nodes);
			}
		}

		void _Tree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (_Filling)
				return;
			DS.OID folder = (DS.OID)e.Node.Tag;
			_Cheked.RemoveAll(o => OID.Equals(o, folder));
			if (e.Node.Checked)
				_Cheked.Add(folder);
			AfterNodeCheked?.Invoke(this, EventArgs.Empty);
		}
	}
}
