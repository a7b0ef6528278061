/*
 * Shows two lists of message records, incoming from the download status and outgoing from the
 * upload status, fetched from a dashboard manager that the session's external module manager
 * supplies. ActivateRoutine gets the manager, wires the handlers, loads both lists once and starts
 * a one-second timer. The timer counts ticks to show a countdown and reloads after 15 of them,
 * while the refresh button reloads on demand at most once every two seconds. Context menus copy or
 * remove the selected rows, reading each row's MessageInfo from its Tag. Shutdown unhooks the
 * handlers and disposes the manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using BrimeTro.ExternalModule;
using Dravodor.TemplateLibrary;
using System.Linq;

namespace BrimeTro.Plugin
{
	public class PortalOBTELIXDashboardForm : BasePropertiesControl
	{
		/// <summary>
		/// With the timer's 1000 ms interval, 15 ticks give an automatic reload about every 15
		/// seconds.
		/// </summary>
		private const int _TICKS_FOR_NEXT_UPDATE = 15;

		private DateTime _LastUpdate;
		/// <summary>
		/// Shared by the tick handler and _ReloadStatus. The tick takes it and then calls
		/// _ReloadStatus, which takes it again; Monitor locks are reentrant, so this does not
		/// deadlock.
		/// </summary>
		private Object _LockRoot = new Object();
		private int _TicksForNextUpdate;
		private IDashBoardManager _DashboardManager;
		private DateTime _LastRefreshTime;

		public PortalOBTELIXDashboardForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The getter always returns the same resource icon, and the setter discards any value
		/// assigned.
		/// </summary>
		public override Icon FormIcon
		{
			get
			{
				return Resource.icon_PortalDashboard;
			}
			set
			{
			}
		}

		/// <summary>
		/// Sets _LastRefreshTime to MinValue so the first refresh-button click is not throttled.
		/// The manager must be fetched before _ReloadStatus, which calls into it; if it comes back
		/// null, that reload fails inside its own try, stops the timer and shows the error.
		/// </summary>
		protected override void ActivateRoutine()
		{
			_LabelIncomingHint.Visible = false;
			_LabelOutgoingHint.Visible = false;
			_LastRefreshTime = DateTime.MinValue;
			_RemoveFromOutgoingQueueMenuItem.Visible = false;
			_RemoveFromIncomingQueueMenuItem.Visible = false;

			base.ActivateRoutine();

			_DashboardManager = (IDashBoardManager)Session.ExternalModuleManager.GetExternalModuleInterface("BrimeTro", typeof(IDashBoardManager).ToString());

			_SubscribeEvents();

			_ReloadStatus();

			_TimerRefresh.Enabled = true;
		}

		private void _SubscribeEvents()
		{
			_TimerRefresh.Tick += _TimerRefresh_Tick;
			_CopyToolStripMenuItemIncoming.Click += _CopyToolStripMenuItemIncoming_Click;
			_CopyToolStripMenuItemOutgoing.Click += _CopyToolStripMenuItemOutgoing_Click;
			// Unsubscribing later with a new EventHandler instance still works because delegates
			// compare equal when their target and method match.
			_RemoveFromOutgoingQueueMenuItem.Click += new EventHandler(_RemoveFromOutgoingQueueMenuItem_Click);
			_RemoveFromIncomingQueueMenuItem.Click += new EventHandler(_RemoveFromIncomingQueueMenuItem_Click);
			_ContextMenuStripIncoming.Opening += _ContextMenuStripIncoming_Opening;
			_ContextMenuStripOutgoing.Opening += _ContextMenuStripOutgoing_Opening;
			_ButtonRefresh.Click += _ButtonRefresh_Click;
		}

		private void _UnsubscribeEvents()
		{
			_TimerRefresh.Tick -= _TimerRefresh_Tick;
			_TimerRefresh.Enabled = false;
			_CopyToolStripMenuItemIncoming.Click -= _CopyToolStripMenuItemIncoming_Click;
			_CopyToolStripMenuItemOutgoing.Click -= _CopyToolStripMenuItemOutgoing_Click;
			_RemoveFromOutgoingQueueMenuItem.Click -= new EventHandler(_RemoveFromOutgoingQueueMenuItem_Click);
			_RemoveFromIncomingQueueMenuItem.Click -= new EventHandler(_RemoveFromIncomingQueueMenuItem_Click);
			_ContextMenuStripIncoming.Opening -= _ContextMenuStripIncoming_Opening;
			_ContextMenuStripOutgoing.Opening -= _ContextMenuStripOutgoing_Opening;
			_ButtonRefresh.Click -= _ButtonRefresh_Click;
		}

		/// <summary>
		/// Cancelling the menu when no row is selected keeps Copy and Remove from opening on an
		/// empty selection.
		/// </summary>
		void _ContextMenuStripIncoming_Opening(object sender, CancelEventArgs e)
		{
			if (_ListViewIncoming.SelectedItems.Count == 0)
			{
				e.Cancel = true;
			}
		}

		void _ContextMenuStripOutgoing_Opening(object sender, CancelEventArgs e)
		{
			if (_ListViewOutgoing.SelectedItems.Count == 0)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Re-enables the timer, which a failed reload turns off. Only button clicks set
		/// _LastRefreshTime, so a click 1.5 seconds after the previous click gives 1.5 &lt; 2 and
		/// is ignored, whatever the timer has done in between.
		/// </summary>
		void _ButtonRefresh_Click(object sender, EventArgs e)
		{
			if (!_TimerRefresh.Enabled)
			{
				_TimerRefresh.Enabled = true;
			}

			if (_LastRefreshTime != DateTime.MinValue)
			{
				var difference = (DateTime.Now - _LastRefreshTime).TotalSeconds;
				if (difference < 2)
				{
					return;
				}
			}

			_LastRefreshTime = DateTime.Now;
			_ReloadStatus();
		}

		void _CopyToolStripMenuItemOutgoing_Click(object sender, EventArgs e)
		{
			_CopyToClipboardSelectedItemFromList(_ListViewOutgoing);
		}

		void _CopyToolStripMenuItemIncoming_Click(object sender, EventArgs e)
		{
			_CopyToClipboardSelectedItemFromList(_ListViewIncoming);
		}

		/// <summary>
		/// Writes one line with the MsgID for each selected row, followed by a line with its
		/// ErrorMessage when that is non-empty. Clipboard access can fail while another process
		/// holds the clipboard, so the error is shown instead of being thrown.
		/// </summary>
		private void _CopyToClipboardSelectedItemFromList(ListView listView)
		{
			if (listView.SelectedItems.Count == 0)
			{
				return;
			}

			StringBuilder sb = new StringBuilder();
			foreach (ListViewItem item in listView.SelectedItems)
			{
				MessageInfo msgInfo = (MessageInfo)item.Tag;

				sb.AppendLine(msgInfo.MsgID);
				if (!String.IsNullOrEmpty(msgInfo.ErrorMessage))
				{
					sb.AppendLine(msgInfo.ErrorMessage);
				}
			}

			try
			{
				Clipboard.SetText(sb.ToString());
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex, Resource.ErrorOccured);
			}
		}

		/// <summary>
		/// After a reload the counter is 0. The first tick shows 15 - 1 = 14 seconds left, and the
		/// 15th tick shows 0 and reloads, which sets the counter back to 0. If a reload fails, the
		/// counter is not reset, so each later tick tries again once the timer runs again.
		/// </summary>
		private void _TimerRefresh_Tick(object sender, EventArgs e)
		{
			lock (_LockRoot)
			{
				_TicksForNextUpdate++;

				var _secondsForNextUpdate = _TICKS_FOR_NEXT_UPDATE - _TicksForNextUpdate;

				string s = String.Format(Resource.DashboardInfoMsg, _LastUpdate, _secondsForNextUpdate);
				_LabelLastDocumentLoadInfo.Text = s;

				if (_TicksForNextUpdate >= _TICKS_FOR_NEXT_UPDATE)
				{
					_ReloadStatus();
				}
			}
		}

		/// <summary>
		/// Stopping the timer leaves _TicksForNextUpdate as it is, so after Activate the countdown
		/// resumes where it stopped.
		/// </summary>
		public override void Deactivate()
		{
			base.Deactivate();
			_TimerRefresh.Enabled = false;
		}

		public override void Activate()
		{
			base.Activate();
			_TimerRefresh.Enabled = true;
		}

		/// <summary>
		/// For each direction, lists the queued messages first and then the last processed ones,
		/// skipping either list when it is null. _LastUpdate and the tick counter change only after
		/// both lists are filled. If the upload step throws, the incoming list has already been
		/// refilled; the timer is then stopped until the button or Activate starts it again.
		/// </summary>
		private void _ReloadStatus()
		{
			try
			{
				lock (_LockRoot)
				{
					var downloadStatus = _DashboardManager.GetDownloadStatus();
					List<MessageInfo> incomingMessages = new List<MessageInfo>();
					if (downloadStatus.MessagesInQueue != null)
					{
						incomingMessages.AddRange(downloadStatus.MessagesInQueue);
					}

					if (downloadStatus.LastProcessedMessages != null)
					{
						incomingMessages.AddRange(downloadStatus.LastProcessedMessages);
					}

					ListViewLoader listViewLoader = new ListViewLoader();
					listViewLoader.FillList(_ListViewIncoming, incomingMessages.ToArray(), _LabelIncomingHint);

					var uploadStatus = _DashboardManager.GetUploadStatus();
					List<MessageInfo> outgoingMessages = new List<MessageInfo>();
					if (uploadStatus.MessagesInQueue != null)
					{
						outgoingMessages.AddRange(uploadStatus.MessagesInQueue);
					}

					if (uploadStatus.LastProcessedMessages != null)
					{
						outgoingMessages.AddRange(uploadStatus.LastProcessedMessages);
					}

					listViewLoader.FillList(_ListViewOutgoing, outgoingMessages.ToArray(), _LabelOutgoingHint);

					_LastUpdate = DateTime.Now;
					_TicksForNextUpdate = 0;
				}
			}
			catch (Exception e)
			{
				_TimerRefresh.Enabled = false;
				ExceptionForm.ShowException(e, Resource.ErrorOccured);
			}
		}

		/// <summary>
		/// Returns null when nothing is selected. Otherwise it adds each row to resultListItems in
		/// the same order as the returned messages, so callers can remove exactly the rows they
		/// sent to the manager.
		/// </summary>
		private MessageInfo[] _GetSelected(ListView listView, List<ListViewItem> resultListItems)
		{
			if (listView.SelectedItems.Count == 0)
			{
				return null;
			}

			List<MessageInfo> messages = new List<MessageInfo>();

			foreach (ListViewItem listItem in listView.SelectedItems)
			{
				MessageInfo message = (MessageInfo)listItem.Tag;
				messages.Add(message);
				resultListItems.Add(listItem);
			}

			return messages.ToArray();
		}

		/// <summary>
		/// Rows leave the list only after RemoveFromIncomingQueue returns. If that call throws, the
		/// list stays unchanged and the error is shown.
		/// </summary>
		private void _RemoveFromIncomingQueueMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				List<ListViewItem> resultListItems = new List<ListViewItem>();
				MessageInfo[] resultMessages = _GetSelected(_ListViewIncoming, resultListItems);
				if (resultMessages == null || resultMessages.Length == 0)
				{
					return;
				}

				var msgIDs = resultMessages.Select(m => m.MsgID).ToArray();
				_DashboardManager.RemoveFromIncomingQueue(msgIDs);

				foreach (ListViewItem listItem in resultListItems)
				{
					_ListViewIncoming.Items.Remove(listItem);
				}
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex, Resource.ErrorOccured);
			}
		}

		private void _RemoveFromOutgoingQueueMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				List<ListViewItem> resultListItems = new List<ListViewItem>();
				MessageInfo[] resultMessages = _GetSelected(_ListViewOutgoing, resultListItems);
				if (resultMessages == null || resultMessages.Length == 0)
				{
					return;
				}

				// Outgoing entries are removed by RecordID, whereas incoming entries are removed
				// by MsgID.
				var recordIDs = resultMessages.Select(m => m.RecordID).ToArray();
				_DashboardManager.RemoveFromOutgoingQueue(recordIDs);

				foreach (ListViewItem listItem in resultListItems)
				{
					_ListViewOutgoing.Items.Remove(listItem);
				}
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex, Resource.ErrorOccured);
			}
		}

		/// <summary>
		/// Unhooking first also stops the timer, so no tick reaches the manager while it is being
		/// disposed. Exceptions from disposal are swallowed so that base.Shutdown still runs.
		/// </summary>
		public override void Shutdown()
		{
			_UnsubscribeEvents();
			_TicksForNextUpdate = 0;
			try
			{
				Disposable.TryDisposeAndClear(ref _DashboardManager);
			}
			catch (Exception)
			{
			}

			base.Shutdown();
		}

		/// <summary>
		/// The timer, image list, tooltip and both context menus are created with this container,
		/// so disposing it in Dispose releases them as well.
		/// </summary>
		private IContainer components;
		private Label _LabelDescr;
		private Label _LabelMain;
		private PictureBox pictureBox1;
		private Label _LabelLastDocumentLoadInfo;
		private Label _LabelCurrentQueue;
		private ListView _ListViewIncoming;
		private System.Windows.Forms.Timer _TimerRefresh;
		private ColumnHeader _ColumnHeaderRecentMsgID;
		private ColumnHeader _ColumnHeaderRecentDownloadedSize;
		private ColumnHeader _ColumnHeaderRecentDownloadFinished;
		private ColumnHeader _ColumnHeaderRecentErr;
		private ColumnHeader _ColumnHeaderRecentStarted;
		private Label _LabelIncomingHint;
		private ContextMenuStrip _ContextMenuStripIncoming;
		private ToolStripMenuItem _CopyToolStripMenuItemIncoming;
		private ContextMenuStrip _ContextMenuStripOutgoing;
		private ToolStripMenuItem _CopyToolStripMenuItemOutgoing;
		private Button _ButtonRefresh;
		private ToolTip _ToolTip;
		private ColumnHeader _ColumnHeaderFrom;
		private ColumnHeader _ColumnHeaderContent;
		private ImageList _ImageList;
		private ListView _ListViewOutgoing;
		private ColumnHeader _ColumnHeaderMsgIDOut;
		private ColumnHeader _ColumnHeaderStartedOut;
		private ColumnHeader _ColumnHeaderUploadedOut;
		private ColumnHeader _ColumnHeaderFinishedOut;
		private ColumnHeader _ColumnHeaderTo;
		private ColumnHeader _ColumnHeaderContentOut;
		private ColumnHeader _ColumnHeaderErrorOut;
		private Label _LabelUploadQueue;
		private Label _LabelOutgoingHint;
		private ToolStripMenuItem _RemoveFromIncomingQueueMenuItem;
		private ToolStripMenuItem _RemoveFromOutgoingQueueMenuItem;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and applies localized resources by control name. It sets the 1000 ms
		/// timer interval that the 15-tick countdown relies on, and gives each image in the shared
		/// image list a key that both list views use.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PortalOBTELIXDashboardForm));
			_LabelDescr = new Label();
			_LabelMain = new Label();
			pictureBox1 = new PictureBox();
			_ContextMenuStripIncoming = new ContextMenuStrip(components);
			_CopyToolStripMenuItemIncoming = new ToolStripMenuItem();
			_RemoveFromIncomingQueueMenuItem = new ToolStripMenuItem();
			_LabelLastDocumentLoadInfo = new Label();
			_LabelCurrentQueue = new Label();
			_ListViewIncoming = new ListView();
			_ColumnHeaderRecentMsgID = new ColumnHeader();
			_ColumnHeaderRecentStarted = new ColumnHeader();
			_ColumnHeaderRecentDownloadedSize = new ColumnHeader();
			_ColumnHeaderRecentDownloadFinished = new ColumnHeader();
			_ColumnHeaderFrom = new ColumnHeader();
			_ColumnHeaderContent = new ColumnHeader();
			_ColumnHeaderRecentErr = new ColumnHeader();
			_ImageList = new ImageList(components);
			_ContextMenuStripOutgoing = new ContextMenuStrip(components);
			_CopyToolStripMenuItemOutgoing = new ToolStripMenuItem();
			_RemoveFromOutgoingQueueMenuItem = new ToolStripMenuItem();
			_TimerRefresh = new System.Windows.Forms.Timer(components);
			_LabelIncomingHint = new Label();
			_ButtonRefresh = new Button();
			_ToolTip = new ToolTip(components);
			_ListViewOutgoing = new ListView();
			_ColumnHeaderMsgIDOut = new ColumnHeader();
			_ColumnHeaderStartedOut = new ColumnHeader();
			_ColumnHeaderUploadedOut = new ColumnHeader();
			_ColumnHeaderFinishedOut = new ColumnHeader();
			_ColumnHeaderTo = new ColumnHeader();
			_ColumnHeaderContentOut = new ColumnHeader();
			_ColumnHeaderErrorOut = new ColumnHeader();
			_LabelUploadQueue = new Label();
			_LabelOutgoingHint = new Label();
			((ISupportInitialize)pictureBox1).BeginInit();
			_ContextMenuStripIncoming.SuspendLayout();
			_ContextMenuStripOutgoing.SuspendLayout();
			SuspendLayout();

			resources.ApplyResources(_LabelDescr, "_LabelDescr");
			_LabelDescr.Name = "_LabelDescr";
			_ToolTip.SetToolTip(_LabelDescr, resources.GetString("_LabelDescr.ToolTip"));

			resources.ApplyResources(_LabelMain, "_LabelMain");
			_LabelMain.Name = "_LabelMain";
			_ToolTip.SetToolTip(_LabelMain, resources.GetString("_LabelMain.ToolTip"));

			resources.ApplyResources(pictureBox1, "pictureBox1");
			pictureBox1.Image = Resource.oszillograph;
			pictureBox1.Name = "pictureBox1";
			pictureBox1.TabStop = false;
			_ToolTip.SetToolTip(pictureBox1, resources.GetString("pictureBox1.ToolTip"));

			resources.ApplyResources(_ContextMenuStripIncoming, "_ContextMenuStripIncoming");
			_ContextMenuStripIncoming.Items.AddRange(new ToolStripItem[] { _CopyToolStripMenuItemIncoming, _RemoveFromIncomingQueueMenuItem });
			_ContextMenuStripIncoming.Name = "_ContextMenuStripForQueue";
			_ToolTip.SetToolTip(_ContextMenuStripIncoming, resources.GetString("_ContextMenuStripIncoming.ToolTip"));

			resources.ApplyResources(_CopyToolStripMenuItemIncoming, "_CopyToolStripMenuItemIncoming");
			_CopyToolStripMenuItemIncoming.Name = "_CopyToolStripMenuItemIncoming";

			resources.ApplyResources(_RemoveFromIncomingQueueMenuItem, "_RemoveFromIncomingQueueMenuItem");
			_RemoveFromIncomingQueueMenuItem.Name = "_RemoveFromIncomingQueueMenuItem";

			resources.ApplyResources(_LabelLastDocumentLoadInfo, "_LabelLastDocumentLoadInfo");
			_LabelLastDocumentLoadInfo.Name = "_LabelLastDocumentLoadInfo";
			_ToolTip.SetToolTip(_LabelLastDocumentLoadInfo, resources.GetString("_LabelLastDocumentLoadInfo.ToolTip"));

			resources.ApplyResources(_LabelCurrentQueue, "_LabelCurrentQueue");
			_LabelCurrentQueue.Name = "_LabelCurrentQueue";
			_ToolTip.SetToolTip(_LabelCurrentQueue, resources.GetString("_LabelCurrentQueue.ToolTip"));

			resources.ApplyResources(_ListViewIncoming, "_ListViewIncoming");
			_ListViewIncoming.Columns.AddRange(new ColumnHeader[] {
				_ColumnHeaderRecentMsgID,
				_ColumnHeaderRecentStarted,
				_ColumnHeaderRecentDownloadedSize,
				_ColumnHeaderRecentDownloadFinished,
				_ColumnHeaderFrom,
				_ColumnHeaderContent,
				_ColumnHeaderRecentErr });
			_ListViewIncoming.ContextMenuStrip = _ContextMenuStripIncoming;
			_ListViewIncoming.FullRowSelect = true;
			_ListViewIncoming.HideSelection = false;
			_ListViewIncoming.Name = "_ListViewIncoming";
			_ListViewIncoming.ShowItemToolTips = true;
			_ListViewIncoming.SmallImageList = _ImageList;
			_ToolTip.SetToolTip(_ListViewIncoming, resources.GetString("_ListViewIncoming.ToolTip"));
			_ListViewIncoming.UseCompatibleStateImageBehavior = false;
			_ListViewIncoming.View = System.Windows.Forms.View.Details;

			resources.ApplyResources(_ColumnHeaderRecentMsgID, "_ColumnHeaderRecentMsgID");
			resources.ApplyResources(_ColumnHeaderRecentStarted, "_ColumnHeaderRecentStarted");
			resources.ApplyResources(_ColumnHeaderRecentDownloadedSize, "_ColumnHeaderRecentDownloadedSize");
			resources.ApplyResources(_ColumnHeaderRecentDownloadFinished, "_ColumnHeaderRecentDownloadFinished");
			resources.ApplyResources(_ColumnHeaderFrom, "_ColumnHeaderFrom");
			resources.ApplyResources(_ColumnHeaderContent, "_ColumnHeaderContent");
			resources.ApplyResources(_ColumnHeaderRecentErr, "_ColumnHeaderRecentErr");

			_ImageList.ImageStream = (ImageListStreamer)resources.GetObject("_ImageList.ImageStream");
			_ImageList.TransparentColor = Color.Transparent;
			_ImageList.Images.SetKeyName(0, "ack");
			_ImageList.Images.SetKeyName(1, "document");
			_ImageList.Images.SetKeyName(2, "inprogress");
			_ImageList.Images.SetKeyName(3, "wait");
			_ImageList.Images.SetKeyName(4, "failed");

			resources.ApplyResources(_ContextMenuStripOutgoing, "_ContextMenuStripOutgoing");
			_ContextMenuStripOutgoing.Items.AddRange(new ToolStripItem[] { _CopyToolStripMenuItemOutgoing, _RemoveFromOutgoingQueueMenuItem });
			_ContextMenuStripOutgoing.Name = "_ContextMenuStripForRecent";
			_ToolTip.SetToolTip(_ContextMenuStripOutgoing, resources.GetString("_ContextMenuStripOutgoing.ToolTip"));

			resources.ApplyResources(_CopyToolStripMenuItemOutgoing, "_CopyToolStripMenuItemOutgoing");
			_CopyToolStripMenuItemOutgoing.Name = "_CopyToolStripMenuItemOutgoing";

			resources.ApplyResources(_RemoveFromOutgoingQueueMenuItem, "_RemoveFromOutgoingQueueMenuItem");
			_RemoveFromOutgoingQueueMenuItem.Name = "_RemoveFromOutgoingQueueMenuItem";

			_TimerRefresh.Interval = 1000;

			resources.ApplyResources(_LabelIncomingHint, "_LabelIncomingHint");
			_LabelIncomingHint.BackColor = SystemColors.Window;
			_LabelIncomingHint.ForeColor = SystemColors.ControlDarkDark;
			_LabelIncomingHint.Name = "_LabelIncomingHint";
			_ToolTip.SetToolTip(_LabelIncomingHint, resources.GetString("_LabelIncomingHint.ToolTip"));

			resources.ApplyResources(_ButtonRefresh, "_ButtonRefresh");
			_ButtonRefresh.Image = Resource.refresh16;
			_ButtonRefresh.Name = "_ButtonRefresh";
			_ToolTip.SetToolTip(_ButtonRefresh, resources.GetString("_ButtonRefresh.ToolTip"));
			_ButtonRefresh.UseVisualStyleBackColor = true;

			_ToolTip.AutoPopDelay = 30000;
			_ToolTip.InitialDelay = 500;
			_ToolTip.ReshowDelay = 100;

			resources.ApplyResources(_ListViewOutgoing, "_ListViewOutgoing");
			_ListViewOutgoing.Columns.AddRange(new ColumnHeader[] {
				_ColumnHeaderMsgIDOut,
				_ColumnHeaderStartedOut,
				_ColumnHeaderUploadedOut,
				_ColumnHeaderFinishedOut,
				_ColumnHeaderTo,
				_ColumnHeaderContentOut,
				_ColumnHeaderErrorOut });
			_ListViewOutgoing.ContextMenuStrip = _ContextMenuStripOutgoing;
			_ListViewOutgoing.FullRowSelect = true;
			_ListViewOutgoing.HideSelection = false;
			_ListViewOutgoing.Name = "_ListViewOutgoing";
			_ListViewOutgoing.ShowItemToolTips = true;
			_ListViewOutgoing.SmallImageList = _ImageList;
			_ToolTip.SetToolTip(_ListViewOutgoing, resources.GetString("_ListViewOutgoing.ToolTip"));
			_ListViewOutgoing.UseCompatibleStateImageBehavior = false;
			_ListViewOutgoing.View = System.Windows.Forms.View.Details;

			resources.ApplyResources(_ColumnHeaderMsgIDOut, "_ColumnHeaderMsgIDOut");
			resources.ApplyResources(_ColumnHeaderStartedOut, "_ColumnHeaderStartedOut");
			resources.ApplyResources(_ColumnHeaderUploadedOut, "_ColumnHeaderUploadedOut");
			resources.ApplyResources(_ColumnHeaderFinishedOut, "_ColumnHeaderFinishedOut");
			resources.ApplyResources(_ColumnHeaderTo, "_ColumnHeaderTo");
			resources.ApplyResources(_ColumnHeaderContentOut, "_ColumnHeaderContentOut");
			resources.ApplyResources(_ColumnHeaderErrorOut, "_ColumnHeaderErrorOut");

			resources.ApplyResources(_LabelUploadQueue, "_LabelUploadQueue");
			_LabelUploadQueue.Name = "_LabelUploadQueue";
			_ToolTip.SetToolTip(_LabelUploadQueue, resources.GetString("_LabelUploadQueue.ToolTip"));

			resources.ApplyResources(_LabelOutgoingHint, "_LabelOutgoingHint");
			_LabelOutgoingHint.BackColor = SystemColors.Window;
			_LabelOutgoingHint.ForeColor = SystemColors.ControlDarkDark;
			_LabelOutgoingHint.Name = "_LabelOutgoingHint";
			_ToolTip.SetToolTip(_LabelOutgoingHint, resources.GetString("_LabelOutgoingHint.ToolTip"));

			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_LabelOutgoingHint);
			Controls.Add(_LabelUploadQueue);
			Controls.Add(_ListViewOutgoing);
			Controls.Add(_ButtonRefresh);
			Controls.Add(_LabelIncomingHint);
			Controls.Add(_ListViewIncoming);
			Controls.Add(_LabelCurrentQueue);
			Controls.Add(_LabelLastDocumentLoadInfo);
			Controls.Add(_LabelDescr);
			Controls.Add(_LabelMain);
			Controls.Add(pictureBox1);
			Name = "PortalOBTELIXDashboardForm";
			_ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			((ISupportInitialize)pictureBox1).EndInit();
			_ContextMenuStripIncoming.ResumeLayout(false);
			_ContextMenuStripOutgoing.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
