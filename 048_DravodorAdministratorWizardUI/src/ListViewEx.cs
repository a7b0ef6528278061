/*
 * List view that lets subscribers veto an item state change before it happens. WndProc intercepts
 * the reflected notify message and reads its header. For an item-changing notification whose mask
 * includes state, it reads the full list-view notification and raises ItemSelectionChanging with
 * the item index and the old and new states. A cancelled change is answered with a result of 1
 * instead of being passed on.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.AdministratorWizard.UI
{
	public class ListViewExItemSelectionChangingEventArgs : CancelEventArgs
	{
		int _index;
		int _newState;
		int _oldState;

		internal ListViewExItemSelectionChangingEventArgs(int index, int newState, int oldState)
		{
			_index = index;
			_newState = newState;
			_oldState = oldState;
		}

		internal int Index
		{
			get { return _index; }
		}

		internal int NewState
		{
			get { return _newState; }
		}

		internal int OldState
		{
			get { return _oldState; }
		}
	}

	public class ListViewEx : ListView
	{
		public delegate void ItemSelectionChangingEventHandler(object sender, ListViewExItemSelectionChangingEventArgs e);

		protected const int WM_USER = 0x400;
		protected const int WM_NOTIFY = 0x4E;
		protected const int OCM__BASE = 0x2000;
		/// <summary>
		/// Windows Forms reflects a parent's notify message back to the child control as OCM__BASE
		/// plus WM_NOTIFY, and that is the message WndProc checks for.
		/// </summary>
		protected const int OCM_NOTIFY = OCM__BASE + WM_NOTIFY;
		protected const int LVN_FIRST = -100;
		protected const int LVN_ITEMCHANGING = LVN_FIRST;
		protected const int LVIF_STATE = 0x0008;
		protected const int LVIS_SELECTED = 0x0002;

		private System.ComponentModel.IContainer components;

		protected struct NMHDR
		{
			internal IntPtr _hwndFrom;
			internal IntPtr _idFrom;
			internal int _code;
		}

		protected struct POINT
		{
			internal int _x;
			internal int _y;
		}

		/// <summary>
		/// Field order follows the native NMLISTVIEW layout so GetLParam can marshal the
		/// notification into it.
		/// </summary>
		protected struct NMLISTVIEW
		{
			internal NMHDR _hdr;
			internal int _iItem;
			internal int _iSubItem;
			internal int _uNewState;
			internal int _uOldState;
			internal int _uChanged;
			internal POINT _ptAction;
			internal int _lParam;
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == OCM_NOTIFY)
			{
				NMHDR eventdata = (NMHDR)m.GetLParam(typeof(NMHDR));
				if (eventdata._code == LVN_ITEMCHANGING)
				{
					NMLISTVIEW nmlistview = (NMLISTVIEW)m.GetLParam(typeof(NMLISTVIEW));
					// Item changes that do not involve state go straight to the base handler.
					if ((nmlistview._uChanged & LVIF_STATE) != 0)
					{
						ListViewExItemSelectionChangingEventArgs ea = new ListViewExItemSelectionChangingEventArgs(
						nmlistview._iItem, nmlistview._uNewState, nmlistview._uOldState);
						OnItemSelectionChanging(ea);
						if (ea.Cancel)
						{
							// A non-zero result for an item-changing notification makes the list
							// view block the change, and returning early skips base processing.
							m.Result = new IntPtr(1);
							return;
						}
					}
				}
			}
			base.WndProc(ref m);
		}

		public event ItemSelectionChangingEventHandler ItemSelectionChanging;
		protected virtual void OnItemSelectionChanging(ListViewExItemSelectionChangingEventArgs e)
		{
			if (ItemSelectionChanging != null)
				ItemSelectionChanging(this, e);
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
