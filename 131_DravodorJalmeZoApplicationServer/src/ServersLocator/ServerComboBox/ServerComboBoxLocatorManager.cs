/*
 * Runs a server search in the background from construction and fills a combo box with its results.
 * Each FillItems waits for the pending search, copies the latest results under a lock, then adds
 * the caption item and the sorted server items. A new search is started only when the one found
 * had already finished, so a waited-for result is used once and the next call starts fresh. Search
 * errors are traced and the previous results kept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Service = Dravodor.JalmeZo.ApplicationServer.Connection.ServersLocator.Service;
using System.Windows.Forms;
using Dravodor.ServiceAdvertising;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServersLocator.ServerComboBox
{
	partial class ServerComboBoxLocatorManager : Component, Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox.IItemsSupplier
	{
		#region Delegates
		private delegate void LocateServersHandler();
		#endregion
		#region Constructors
		public ServerComboBoxLocatorManager()
		{
			InitializeComponent();
			_Initialize();
		}
		public ServerComboBoxLocatorManager(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			_Initialize();
		}
		void _Initialize()
		{
			_LocateServersHandler = _LocateServers;
			_Start();
		}
		#endregion
		#region Private
		void _LocateServers()
		{
			try
			{
				// Results are replaced only when the search succeeds; the lock pairs with the read
				// in FillItems.
				Service[] locatedServices = Dravodor.JalmeZo.ApplicationServer.Connection.ServersLocator.FindServices();
				lock(this)
				{
					_LocatedServices = locatedServices;
				}
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceError(e.ToString());
			}
		}
		void _Start()
		{
			_LocateServersEnded = false;
			// Delegate BeginInvoke runs the search on a thread-pool thread.
			_LocateServersAsyncResult = _LocateServersHandler.BeginInvoke(null, null);
		}
		/// <param name="parentControl">
		/// Provide it if JoinLocateServers was called from special thread.
		/// </param>
		bool _JoinLocateServers(System.Windows.Forms.Control parentControl)
		{
			// Returns true if it had to wait for an unfinished search, and false if that search
			// had already completed. The search is ended here in both cases.
			bool result;
			if(_LocateServersAsyncResult.IsCompleted)
			{
				// A search already ended by an earlier wait is not ended twice.
				if(!_LocateServersEnded)
				{
					_LocateServersHandler.EndInvoke(_LocateServersAsyncResult);
				}
				result = false;
			}
			else
			{
				// Without a control, or when called off its thread, the wait happens without
				// touching the cursor.
				if(parentControl == null || parentControl.InvokeRequired)
				{
					_LocateServersHandler.EndInvoke(_LocateServersAsyncResult);
				}
				else
				{
					Cursor cursor = parentControl.Cursor;
					parentControl.Cursor = Cursors.WaitCursor;
					try
					{
						_LocateServersHandler.EndInvoke(_LocateServersAsyncResult);
					}
					finally
					{
						// Restored in finally so the cursor comes back even if ending the call
						// throws.
						parentControl.Cursor = cursor;
					}
				}
				_LocateServersEnded = true;
				result = true;
			}
			return result;
		}
		#endregion
		#region ServerComboBox.IItemsSupplier implementation
		public void FillItems(ComboBox comboBox, UI.ControlInternals.ServerComboBox.IHotTrack hotTrack)
		{
			bool startRequired = _JoinLocateServers(comboBox.FindForm());
			Service[] services;
			lock(this)
			{
				services = _LocatedServices;
			}
			if(services != null && services.Length != 0)
			{
				List<Item> items = new List<Item>(services.Length);
				foreach(Service service in services)
				{
					try
					{
						items.Add(new Item(service, hotTrack));
					}
					catch(Exception e)
					{
						// Services that fail to convert are traced and skipped.
						TraceSource.Instance.TraceVerbose("Minor exception: " + e.ToString());
					}
				}
				if(items.Count > 0)
				{
					comboBox.Items.Add(DelimiterItem.Instance);
					// After the first sort equal items sit next to each other: for A, A, B, step 1
					// marks both A items and step 2 compares A with B. The list is sorted again
					// after marking.
					items.Sort();
					int index = 1;
					while(index < items.Count)
					{
						Item curr = items[index - 1], next = items[index];
						if(curr.Equals(next))
						{
							curr.ResolveAmbiguity();
							next.ResolveAmbiguity();
						}
						++index;
					}
					items.Sort();
					comboBox.Items.AddRange(items.ToArray());
				}
			}
			// If this call had to wait, the next call sees the search completed and already ended,
			// skips EndInvoke, and starts a new search then.
			if(!startRequired)
			{
				_Start();
			}
		}
		#endregion
		#region Private
		private LocateServersHandler _LocateServersHandler;
		private Service[] _LocatedServices = null;
		IAsyncResult _LocateServersAsyncResult;
		/// <summary>
		/// Set once the search is ended by waiting, so a later completed check does not call
		/// EndInvoke a second time.
		/// </summary>
		bool _LocateServersEnded;
		#endregion
	}
}
