using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace JalmeZo.Client.Tests
{
	public class ExploreTests
	{
		static void Dump(Control c, StringBuilder sb, int depth)
		{
			sb.Append(new string(' ', depth * 2)).Append(c.GetType().FullName).Append(" '").Append(c.Name).Append("' \"").Append(c.Text).Append("\" ")
			  .Append(c.Bounds).Append(" vis=").Append(c.Visible).Append(" dock=").Append(c.Dock).AppendLine();
			foreach (Control child in c.Controls) Dump(child, sb, depth + 1);
		}

		static void DumpItems(ToolStripItemCollection items, StringBuilder sb, int depth)
		{
			foreach (ToolStripItem i in items)
			{
				sb.Append(new string(' ', depth * 2)).Append(i.GetType().Name).Append(" '").Append(i.Name).Append("' \"").Append(i.Text).Append("\" vis=").Append(i.Available).Append(" en=").Append(i.Enabled);
				var mi = i as ToolStripMenuItem;
				if (mi != null) sb.Append(" keys=").Append(mi.ShortcutKeys);
				sb.AppendLine();
				var dd = i as ToolStripDropDownItem;
				if (dd != null) DumpItems(dd.DropDownItems, sb, depth + 1);
			}
		}

		static TreeNode Find(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode n in nodes) { if (n.Text == text) return n; var f = Find(n.Nodes, text); if (f != null) return f; }
			return null;
		}

		[Fact]
		public void Explore()
		{
			using (var client = new LoggedInClient())
			{
				var sb = new StringBuilder();
				var tree = client.Browser.ObjectsTree.TreeView;
				client.OnUi(() => { foreach (TreeNode n in tree.Nodes) n.Expand(); });
				System.Threading.Thread.Sleep(2000);
				client.OnUi(() => { tree.SelectedNode = Find(tree.Nodes, "Folders"); });
				System.Threading.Thread.Sleep(4000);
				client.OnUi(() =>
				{
					sb.AppendLine("=== after Folders");
					Dump(client.Browser, sb, 0);
					DumpItems(client.Browser.MainMenuStrip.Items, sb, 0);
					sb.AppendLine("=== context");
					DumpItems(((Control)client.Browser.ObjectsTree).ContextMenuStrip.Items, sb, 0);
					var grid = Descendants(client.Browser).OfType<DataGridView>().FirstOrDefault(g => g.Visible);
					if (grid != null)
						for (int r = 0; r < grid.RowCount; r++)
							sb.Append("ROW ").AppendLine(string.Join(" | ", Enumerable.Range(0, grid.ColumnCount).Select(c => grid.Columns[c].HeaderText + "=" + grid[c, r].Value)));
				});
				client.OnUi(() => { var n = Find(tree.Nodes, "Folders"); n.Expand(); });
				System.Threading.Thread.Sleep(2000);
				client.OnUi(() => { tree.SelectedNode = Find(tree.Nodes, "Inbox"); });
				System.Threading.Thread.Sleep(4000);
				client.OnUi(() =>
				{
					sb.AppendLine("=== after Inbox");
					Dump(client.Browser, sb, 0);
				});
				LoggedInClient.Screenshot("cl/explore3");
				File.WriteAllText("/tmp/cl/dump.txt", sb.ToString() + "\n---TRACE---\n" + client.TraceText);
			}
		}

		static System.Collections.Generic.IEnumerable<Control> Descendants(Control c)
		{
			foreach (Control child in c.Controls) { yield return child; foreach (var d in Descendants(child)) yield return d; }
		}
	}
}
