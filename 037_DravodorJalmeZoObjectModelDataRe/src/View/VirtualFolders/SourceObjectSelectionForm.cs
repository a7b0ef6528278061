/*
 * Shows a dialog with a checkbox tree of objects that lets the user pick source objects, and
 * writes the picked set back as location strings. Before the dialog loads, the caller must set
 * Session; it may also set FolderRootOID and SelectedLocationStrings. On load, the tree roots are
 * chosen either from FolderRootOID or from the user's rights, and nodes matching
 * SelectedLocationStrings are checked. While the dialog closes, every checked node is converted to
 * a generic location string and stored back in SelectedLocationStrings. The root OID is then
 * reset, so it must be set again before each showing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders
{
	[DesignTimeVisible(false)]
	public class SourceObjectSelectionForm : Form
	{
		/// <summary>
		/// Left Unspecified, the load handler picks the roots from the session user's rights
		/// instead of from a single folder.
		/// </summary>
		private OID _FolderRootOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

		/// <summary>
		/// Форма выбора исходных объектов
		/// </summary>
		public SourceObjectSelectionForm()
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);
		}

		#region Properties

		/// <summary>
		/// The load handler opens objects through this session, so it must be set before the form
		/// is shown.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IJalmeZoSession Session { get; set; }

		#endregion

		#region Form Events

		private void SourceObjectSelectionForm_Load(object sender, EventArgs e)
		{
			// At design time there is no session, so nothing is loaded.
			if(DesignMode)
			{
				return;
			}

			AcceptButton = _AcceptButton;
			CancelButton = _CancelButton;

			//фильтруем информацию о доступных объектах
			var roots = new List<OID>(3);

			if(_FolderRootOID.IsUnspecified())
			{
				// The check is made for a single group, so element 0 of the returned array is that
				// group's answer. Administrators get only the global root, which covers
				// everything.
				if(Session.IsUserInGroups(new[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
				{
					roots.Add(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.RootObjectOID);
				}
				else
				{
					OID privateId = Session.UserPrivateRootOID;
					if(!privateId.IsEmptyOrUnspecified())
					{
						roots.Add(privateId);
					}

					OID publicId = Session.UserPublicRootOID;
					// The public root is skipped when it equals the private root, so the same tree
					// does not appear twice.
					if(!publicId.IsEmptyOrUnspecified() && !roots.Contains(publicId))
					{
						roots.Add(publicId);
					}

					OID[] additionalOIDs = Session.UserPublicRoot2OIDs;
					if(additionalOIDs != null)
					{
						roots.AddRange(additionalOIDs);
					}
				}
			}
			else
			{
				roots.Add(_FolderRootOID);
			}

			//выставляем информацию о доступных объектах
			foreach(OID rootId in roots)
			{
				// Each root is opened in the session and marked as a root before its subtree is
				// appended to the tree control.
				IObjectHolder root = Session.OpenObject(rootId);
				root.SetRoot();
				_ObjectsTreeViewControl.AppendRootObject(root, null);
			}
			// This runs after all roots are appended, because the lookup can only find nodes under
			// roots already in the tree.
			_LoadCheckBoxes();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void _LoadCheckBoxes()
		{
			if(SelectedLocationStrings == null || SelectedLocationStrings.Length == 0)
			{
				return;
			}

			foreach(string ls in SelectedLocationStrings)
			{
				BasicTreeNode onode;
				try
				{
					// Any lookup that throws is skipped, so a string that no longer resolves
					// leaves its node unchecked instead of breaking the load.
					onode = _ObjectsTreeViewControl.FindNodeByLocationString(ls);
				}
				catch
				{
					continue;
				}

				onode.Checked = true;
				// Scrolls to the node and expands its ancestors, so the checked node can be seen.
				onode.EnsureVisible();
			}
		}

		private IEnumerable<BasicTreeNode> _GetCheckedNodes()
		{
			return _GetCheckedNodes(_ObjectsTreeViewControl.TreeView.Nodes);
		}

		/// <summary>
		/// Walks the tree depth-first in pre-order and descends into every node, checked or not, so
		/// a checked child under an unchecked parent is still yielded. Nodes that are not
		/// BasicTreeNode are never yielded, but their children are still visited.
		/// </summary>
		private IEnumerable<BasicTreeNode> _GetCheckedNodes(TreeNodeCollection nodes)
		{
			foreach(TreeNode node in nodes)
			{
				if(node.Checked)
				{
					var onode = node as BasicTreeNode;
					if(onode != null)
					{
						yield return onode;
					}
				}

				foreach(BasicTreeNode n in _GetCheckedNodes(node.Nodes))
				{
					yield return n;
				}
			}
		}

		#endregion

		#region Доступные настройки

		/// <summary>
		/// Сюда будет сделана запись о выбранных пользователем объектах.
		/// </summary>
		public string[] SelectedLocationStrings { get; set; }

		/// <summary>
		/// Заголовок формы
		/// </summary>
		public string FormCaption
		{
			set { Text = value; }
		}

		/// <summary>
		/// Корневой объекат
		/// </summary>
		public OID FolderRootOID
		{
			set { _FolderRootOID = value; }
		}

		public TreeView ObjectsTreeView
		{
			get { return _ObjectsTreeViewControl.TreeView; }
		}

		#endregion

		#region Перегрузка методов управления (закрытие, сворачивание...)

		/// <summary>
		/// Формирует стоку настроек перед закрытием
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// The selection is rebuilt from the current checks whichever button closes the form,
			// so SelectedLocationStrings ends up as an empty array, not null, when nothing is
			// checked.
			_SetSelectedLocationStrings();
			base.OnClosing(e);
		}

		/// <summary>
		/// Формирует стоку настроек перед закрытием
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			_SetSelectedLocationStrings();
			// Resetting the root makes the next showing fall back to rights-based roots unless
			// FolderRootOID is set again.
			_FolderRootOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		}

		/// <summary>
		/// Заполняет строку о выбранных пользователем объектах, перобразуя каждый в клиентскую строку
		/// </summary>
		private void _SetSelectedLocationStrings()
		{
			var values = new List<string>();
			foreach(BasicTreeNode node in _GetCheckedNodes())
			{
				string locationString = node.LocationString;
				// Each node's string is stored in generic form rather than as the node's own
				// LocationString.
				locationString = LocationStringUtility.ConvertToGeneric(locationString);
				values.Add(locationString);
			}
			SelectedLocationStrings = values.ToArray();
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private ObjectsTreeViewControl _ObjectsTreeViewControl;
		private System.Windows.Forms.Button _AcceptButton;
		private System.Windows.Forms.Button _CancelButton;

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SourceObjectSelectionForm));
            this._AcceptButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ObjectsTreeViewControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl();
            this.SuspendLayout();
            // 
            // _AcceptButton
            // 
            resources.ApplyResources(this._AcceptButton, "_AcceptButton");
            this._AcceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._AcceptButton.Name = "_AcceptButton";
            this._AcceptButton.UseVisualStyleBackColor = true;
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _ObjectsTreeViewControl
            // 
            resources.ApplyResources(this._ObjectsTreeViewControl, "_ObjectsTreeViewControl");
            this._ObjectsTreeViewControl.AllowDrop = true;
            this._ObjectsTreeViewControl.CheckBoxes = true;
            this._ObjectsTreeViewControl.DragNDropEnabled = false;
            this._ObjectsTreeViewControl.HideContainerCheckBoxes = true;
            this._ObjectsTreeViewControl.Name = "_ObjectsTreeViewControl";
            // 
            // SourceObjectSelectionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ObjectsTreeViewControl);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._AcceptButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SourceObjectSelectionForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SourceObjectSelectionForm_Load);
            this.ResumeLayout(false);

        }

		#endregion
	}
}
