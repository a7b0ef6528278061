/*
 * Saves and restores which branches of a WinForms tree are expanded, as paths of node texts joined
 * by backslashes. BuildExpandedLocationStrings walks the expanded nodes and, through
 * BuildNodeLocationString, records a path for each deepest expanded node. FindNode later follows
 * such a path, expanding each ancestor, to reach the node again.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.SettingsHelper
{
  internal class NodeLocationHelper
  {
    private const string SLASH_CHAR = "\\";

    public NodeLocationHelper()
    {
    }

    public bool BuildExpandedLocationStrings(TreeNode node, TreeNodeCollection nodesCollection, ref StringCollection strCol)
    {
      bool haveExpandedInside = false;
      for (int i = 0; i < nodesCollection.Count; i++)
      {
        // Only expanded nodes that have children are descended. A node is recorded only when none
        // of its own children qualifies, so for an expanded A containing an expanded B, "A\B\" is
        // stored but "A\" is not.
        if (nodesCollection[i].IsExpanded && nodesCollection[i].Nodes.Count > 0)
        {
          haveExpandedInside = true;
          this.BuildExpandedLocationStrings(nodesCollection[i], nodesCollection[i].Nodes, ref strCol);
        }
      }

      // With a null node nothing is recorded for this level, even when nothing below it is
      // expanded.
      if (!haveExpandedInside && node != null)
      {
        StringBuilder strBuilder = new StringBuilder();
        BuildNodeLocationString(node, ref strBuilder);

        strCol.Add(strBuilder.ToString());
      }
      return haveExpandedInside;
    }

    public void BuildNodeLocationString(TreeNode node, ref StringBuilder strBuilder)
    {
      if (node == null)
        return;
      
      // Each level prepends its text and a backslash, so a path always ends with a backslash, for
      // example "Root\Child\".
      strBuilder.Insert(0, node.Text + SLASH_CHAR);
      TreeNode parentNode = node.Parent;
      if (parentNode == null)
        return;

      BuildNodeLocationString(parentNode, ref strBuilder);
    }

    public bool FindNode(TreeNodeCollection nodesCollection, string locationString, out TreeNode node)
    {
      if (String.IsNullOrEmpty(locationString))
      {
        node = null;
        return false;
      }

      // Paths are split on backslashes, so node texts must not contain one. When several siblings
      // have the same text, the first match is taken.
      int slashPos = locationString.IndexOf(SLASH_CHAR);
      string nodeText = (slashPos == -1) ? locationString : locationString.Substring(0, slashPos);

      for (int i = 0; i < nodesCollection.Count; i++)
      {
        if (nodesCollection[i].Text != nodeText)
          continue;

        node = nodesCollection[i];

        // Trace for "A\B\": slashPos is 1 and another backslash follows at 3, so A is expanded and
        // "B\" is searched among A's children. There no backslash follows the first one, so B is
        // returned.
        if (locationString.IndexOf(SLASH_CHAR, slashPos + 1) == -1)
          return true;

        node.Expand();
        return FindNode(nodesCollection[i].Nodes, locationString.Substring(slashPos + 1), out node);
      }

      // Fails when a segment has no matching node; ancestors expanded on the way stay expanded.
      node = null;
      return false;
    }
  }
}
