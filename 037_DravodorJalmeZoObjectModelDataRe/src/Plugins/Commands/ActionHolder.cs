/*
 * Wraps one Dravodor.FUIS.Action behind the IAction interface. Each property get and set, and each
 * Create method, forwards straight to the wrapped action, so the holder keeps no state of its own
 * besides that reference. ActionManager.CreateCompatibleActionInterface picks this class for
 * actions that have neither a menu path nor a child list. Disposing the holder disposes the
 * wrapped action as well.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
	/// <summary>
	/// Represent Action without children.
	/// </summary>
	internal class ActionHolder : IAction, IDisposable
	{
		/// <summary>
		/// No null check is made here, so callers must pass a non-null action for any member to
		/// work.
		/// </summary>
		public ActionHolder(Dravodor.FUIS.Action action)
		{
			_Action = action;
		}

		#region IAction Members

		public int MergeIndex
		{
			get { return _Action.MergeIndex;}
			set {_Action.MergeIndex = value;}
		}

		public string Text
		{
			get{ return _Action.Text;}
			set {_Action.Text = value;}
		}

		public string Name
		{
			get {return _Action.Name;}
			set {_Action.Name = value;}
		}

		public string Description
		{
			get{return _Action.Description;}
			set {_Action.Description = value;}
		}

		public Image Image
		{
			get{return _Action.Image;}
			set{_Action.Image = value;}
		}

		public System.Drawing.Color ImageTransparentColor
		{
			get{return _Action.ImageTransparentColor;}
			set{_Action.ImageTransparentColor = value;}
		}

		public Shortcut Shortcut
		{
			get{return _Action.Shortcut;}
			set{_Action.Shortcut = value;}
		}

		public bool Visible
		{
			get{ return _Action.Visible;}
			set{_Action.Visible = value;}
		}

		public bool Enabled
		{
			get { return _Action.Enabled;}
			set { _Action.Enabled = value;}
		}

		public ToolStripButton CreateToolStripButton()
		{
			return _Action.CreateToolStripButton();
		}

		public bool IsSeparator
		{
			get { return _Action.IsSeparator; }
			set { _Action.IsSeparator = value; }
		}

		public ToolStripItemDisplayStyle DisplayStyle
		{
			get { return _Action.DisplayStyle; }
			set { _Action.DisplayStyle = value; }
		}

		public ToolStripMenuItem CreateToolStripMenuItem()
		{
			return _Action.CreateToolStripMenuItem();
		}

		public ToolStripSeparator CreateToolStripSeparator()
		{
			return _Action.CreateToolStripSeparator();
		}

		public bool VisibleInToolbar
		{
			get { return _Action.VisibleInToolbar; }
			set { _Action.VisibleInToolbar = value; }
		}

		#endregion

		/// <summary>
		/// Read directly by ActionHolder2 and MenuActionHolder. Dispose sets it to null, after
		/// which no member may be used.
		/// </summary>
		protected Dravodor.FUIS.Action _Action;



		/// <summary>
		/// Only the disposing path releases the action. The null check turns a second Dispose call
		/// into a no-op.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing && _Action != null)
			{
				_Action.Dispose();
				_Action = null;
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

		#endregion

		/// <summary>
		/// Example: Text "Open" and Name "FileOpen" give "Open. FileOpen".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}. {1}", this.Text, this.Name);
		}
	}
}
