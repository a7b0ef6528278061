using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree
{
    /// <summary>
    /// Raised before a root node (one session's objects) leaves the objects tree.
    /// </summary>
    public class RootRemoveCancelEventArgs : CancelEventArgs
    {
        public RootRemoveCancelEventArgs(IRootObjectTreeNode rootObjectTreeNode)
        {
            RootObjectTreeNode = rootObjectTreeNode;
        }

        public IRootObjectTreeNode RootObjectTreeNode { get; private set; }
    }
}
