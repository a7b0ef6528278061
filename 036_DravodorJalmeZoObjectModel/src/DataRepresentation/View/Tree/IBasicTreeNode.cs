/*
 * Declares a tree node wrapper that exposes its TreeNode and a Refresh call.
 */
using System.Windows.Forms;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree
{
	public interface IBasicTreeNode
	{
		void Refresh();

		TreeNode TreeNode { get; }
	}
}
