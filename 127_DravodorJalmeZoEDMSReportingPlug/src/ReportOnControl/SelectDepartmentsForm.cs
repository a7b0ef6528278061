/*
 * Shows a dialog listing the department dictionary as a checkbox tree and reports which
 * departments the user checked. The constructor keeps the session and turns the preselected ids
 * into a lookup. On Load the tree is filled from the session. If any ids were given, the tree is
 * then walked recursively to check matching nodes and expand their ancestors. SelectedDepartments
 * reads the checked nodes each time it is accessed, so it reflects the tree as it is at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.FUIS.Localization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using View = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using DS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl
{
  /// <summary>
  /// Форма для выбора подразделений
  /// </summary>
  public partial class SelectDepartmentsForm : Form
  {
    private IJalmeZoSession _Session;

    /// <summary>
    /// Used only as a set of preselected ids; the values are always null. It stays null when the
    /// constructor gets a null array, and Load tests for that before walking the tree.
    /// </summary>
    private Dictionary<OID, object> _SelectedDepartments = null;
    /// <summary>
    /// Конструктор формы
    /// </summary>
    /// <param name="session"></param>
    /// <param name="selectedDepartments"></param>
    public SelectDepartmentsForm(IJalmeZoSession session, OID[] selectedDepartments)
    {
      InitializeComponent();
      this._Session = session;

      if (selectedDepartments != null)
      {
        _SelectedDepartments = new Dictionary<OID, object>();
        for (int i = 0; i < selectedDepartments.Length; i++)
        {
          // Indexer assignment instead of Add, so a repeated id in the array overwrites rather
          // than throws.
          _SelectedDepartments[selectedDepartments[i]] = null;
        }
      }

    }

    /// <summary>
    /// Выделение вершин дерева
    /// </summary>
    /// <param name="nodes"></param>
    private void _SetCheckedNodes(TreeNodeCollection nodes)
    {
      foreach (TreeNode node in nodes)
      {
        ObjectTreeNode otn = node as ObjectTreeNode;
        if (otn != null)
        {
          // A node that is not an ObjectTreeNode is never checked, but the recursion below still
          // visits its children.
          if (_SelectedDepartments.ContainsKey(otn.Object.Id) == true)
          {
            node.Checked = true;
            // Expanding every ancestor keeps a checked node visible however deep it sits.
            _ExpandTreeNode(node);
          }
        }
        _SetCheckedNodes(node.Nodes);
      }
    }

    /// <summary>
    /// Расширение вершины
    /// </summary>
    /// <param name="node"></param>
    private void _ExpandTreeNode(TreeNode node)
    {
      // Recursion ends at a root node, whose Parent is null.
      if (node.Parent != null)
      {
        node.Parent.Expand();
        _ExpandTreeNode(node.Parent);
      }
    }


    /// <summary>
    /// Заполнение объектного контейнера значениями
    /// </summary>
    private void _LoadValueObjectContainer()
    {
      _ObjectContainerControl.Clear();

      // Формирование дополнительного списка атрибутов для отображения
      CategoriesNamesCollection additionalAttributes = new CategoriesNamesCollection();

      AttributeNamesCollection attributesNamesCategoryPhysicalPerson = additionalAttributes.Add("JalmeZo.Business logic.Department dictionary");
      attributesNamesCategoryPhysicalPerson.Add("Departments");
      attributesNamesCategoryPhysicalPerson.Add("Display name");

      AttributeNamesCollection attributesNamesCategoryOrganization = additionalAttributes.Add("JalmeZo.Business logic.Department");
      attributesNamesCategoryOrganization.Add("Departments");
      attributesNamesCategoryOrganization.Add("Display name");

      IObjectHolder fdepartament = _Session.OpenObject(DepartmentDictionary.Folder.OID);

      _ObjectContainerControl.AppendRootObject(fdepartament, additionalAttributes);
      _ObjectContainerControl.TreeView.ExpandAll();
      _ObjectContainerControl.TreeView.CollapseAll();

      // Leaves the department folder's own location as the one expanded path after the tree was
      // collapsed above.
      _ObjectContainerControl.ExpandedLocationStrings = new string[] { fdepartament.GetLocationString(LocationStringDetection.DetectBySingleContainers) };
    }

    /// <summary>
    /// Выбранные подразделения
    /// </summary>
    public OID[] SelectedDepartments
    {
      get
      {
        IObjectHolder[] departments = _ObjectContainerControl.CheckedNodes;

        // Returns an empty array rather than null when nothing is checked, so callers can test
        // Length directly.
        if (departments.Length == 0)
        {
          return new OID[0];
        }

        OID[] result = new OID[departments.Length];
        for (int i = 0; i < departments.Length; i++)
        {
        result[i] = departments[i].Id;
        }

        return result;
        
      }
    }

    private void SelectDepartmentsForm_Load(object sender, EventArgs e)
    {
      _LoadValueObjectContainer();      
      // An empty preselection array skips the tree walk, just as a null one does.
      if ((_SelectedDepartments != null) && (_SelectedDepartments.Count > 0))
      {
        _SetCheckedNodes(_ObjectContainerControl.TreeView.Nodes);
      }
    }
  }
}
