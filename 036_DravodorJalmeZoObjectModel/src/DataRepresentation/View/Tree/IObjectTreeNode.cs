/*
 * Extends IBasicTreeNode with a read-only IObjectHolder for the node.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree
{
	public interface IObjectTreeNode: IBasicTreeNode
	{
		IObjectHolder Object { get;}
	}

}
