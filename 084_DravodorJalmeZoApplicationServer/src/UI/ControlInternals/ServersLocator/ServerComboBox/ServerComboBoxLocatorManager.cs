/*
 * Supplies the found-servers section of the combo box from a background search. The manager starts
 * ServersLocator.FindServices through a delegate's BeginInvoke as soon as it is built and stores
 * the result under lock(this). FillItems waits for a search still running, with a wait cursor when
 * called on the UI thread. It turns each located service into an Item, adds the Found Servers
 * delimiter and the sorted items, and starts a fresh search only if it did not have to wait. Items
 * that compare equal after sorting are marked ambiguous so their text gains a port, and the list
 * is then sorted again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServersLocator.ServerComboBox {
	using ServersLocator = Dravodor.JalmeZo.ApplicationServer.Connection.ServersLocator;

	internal class DelimiterItem : AgileComboBox.TitleItem {
		private DelimiterItem() : base(Properties.LocalizableResources.FoundServers, Properties.Resources.Search) {
		}

		public static DelimiterItem Instance = new DelimiterItem();
	}

	[Serializable]
	internal class Item : UI.ControlInternals.ServerComboBox.Item, IConnectionStringSupplier {
		/// <summary>
		/// Only ever sets the flag; the flag is not serialized, so a deserialized item starts
		/// unambiguous.
		/// </summary>
		public void ResolveAmbiguity() {
			_Ambiguous = true;
		}

		/// <exception cref="Exception"/>
		public Item(ServersLocator.Service service, IHotTrack hotTrack) : base(hotTrack) {
			try {
				Address = service.Address.ToString();
				_DisplayAddress = service.Properties.HostName;
			} catch {
			}
			KnownChannels = service.Properties.Channels;
			if(!string.IsNullOrEmpty(service.Properties.Name)) Name = service.Properties.Name;
			_LocalAddress = Utility.IsLocalAddress(service.Address);
		}

		/// <summary>
		/// Shows the host name, else the address, then ':' and regex group 6 of the first channel's
		/// URL when the item is ambiguous, then ' - ' and the name, e.g. host srv1, group 6 value
		/// 8080 and name Main give srv1:8080 - Main.
		/// </summary>
		public override string ToString() {
			if(Address == null) return string.Empty;
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			if(!string.IsNullOrEmpty(_DisplayAddress)) text.Append(_DisplayAddress);
			else text.Append(Address);
			if(_Ambiguous && KnownChannels != null && KnownChannels.Length != 0) {
				Match match = URL.Regex.Instance.Match(KnownChannels[0].URL);
				if(match.Success) {
					Group port = match.Groups[6];
					if(port.Success) text.Append(':').Append(port.Value);
				}
			}
			if(Name != null) text.Append(" - ").Append(Name);
			return text.ToString();
		}

		public string ConnectionString {
			get {
				// An item with no channels yields an empty string, which is not cached, so this
				// check runs again on each read.
				if(KnownChannels == null || KnownChannels.Length == 0) return string.Empty;
				if(_ConnectionString == null) {
					string url = KnownChannels[0].URL;
					if(!url.StartsWith("ipc://")) {
						Match match = URL.Regex.Instance.Match(KnownChannels[0].URL);
						if(match.Success) {
							Group host = match.Groups[5];
							if(host.Success) {
								if(_LocalAddress) url = Utility.ReplaceRegexGroup(url, host, "localhost");
								else if(!string.IsNullOrEmpty(_DisplayAddress)) url = Utility.ReplaceRegexGroup(url, host, _DisplayAddress);
								else if(Address != null) url = Utility.ReplaceRegexGroup(url, host, Address);
							}
						}
					}
					_ConnectionString = "URL=" + url;
				}
				return _ConnectionString;
			}
		}

		[NonSerialized]
		private bool _Ambiguous;

		[NonSerialized]
		private string _ConnectionString;

		/// <summary>
		/// OptionalField lets serialized data that lacks this field still deserialize, leaving the
		/// field false.
		/// </summary>
		[OptionalField(VersionAdded = 2)]
		private bool _LocalAddress;

		/// <summary>
		/// OptionalField lets serialized data that lacks this field still deserialize, leaving the
		/// field null, so ToString and ConnectionString fall back to the address.
		/// </summary>
		[OptionalField(VersionAdded = 3)]
		private string _DisplayAddress;

		private readonly string Address;
		private readonly ServiceAdvertising.ServiceProperties.Channel[] KnownChannels;
		private readonly string Name;
	}

	internal class ServerComboBoxLocatorManager : System.ComponentModel.Component, UI.ControlInternals.ServerComboBox.IItemsSupplier {
		public ServerComboBoxLocatorManager() {
			InitializeComponent();
			_Initialize();
		}

		public ServerComboBoxLocatorManager(System.ComponentModel.IContainer container) {
			container.Add(this);
			InitializeComponent();
			_Initialize();
		}

		/// <exception cref="ArgumentException"/>
		private void _Initialize() {
			// The search starts as soon as the component is built, so results may be ready by the
			// first drop-down.
			_LocateServersHandler = new LocateServersHandler(_LocateServers);
			_Start();
		}

		/// <summary>
		/// Runs on a thread-pool thread through BeginInvoke; an exception is traced and not
		/// rethrown, so EndInvoke does not see it and _LocatedServices keeps the previous result.
		/// </summary>
		private void _LocateServers() {
			try {
				ServersLocator.Service[] locatedServices = ServersLocator.FindServices();
				// Paired with the locked read in FillItems, since the search thread writes this
				// field while the UI thread reads it.
				lock(this) _LocatedServices = locatedServices;
			} catch(Exception e) {
				TraceSource.Instance.TraceError(e.ToString());
			}
		}

		private void _Start() {
			_LocateServersAsyncResult = _LocateServersHandler.BeginInvoke(null, null);
		}

		/// <exception cref="InvalidOperationException"/>
		private bool _JoinLocateServers(Control parentControl) {
			// Returns false without waiting once the search has finished, and true after blocking
			// in EndInvoke until it ends; the wait cursor is set only when called on the control's
			// own thread.
			if(_LocateServersAsyncResult.IsCompleted) return false;
			if(parentControl == null || parentControl.InvokeRequired) _LocateServersHandler.EndInvoke(_LocateServersAsyncResult);
			else {
				Cursor parentCursor = parentControl.Cursor;
				parentControl.Cursor = Cursors.WaitCursor;
				try {
					_LocateServersHandler.EndInvoke(_LocateServersAsyncResult);
				} finally {
					parentControl.Cursor = parentCursor;
				}
			}
			return true;
		}

		/// <exception cref="ArgumentException"/>
		public void FillItems(ComboBox comboBox, IHotTrack hotTrack) {
			// Records whether this call had to wait, which decides at the end whether a new search
			// starts.
			bool joined = _JoinLocateServers(comboBox.FindForm());
			ServersLocator.Service[] locatedServices;
			lock(this) locatedServices = _LocatedServices;
			if(locatedServices != null && locatedServices.Length != 0) {
				List<Item> items = new List<Item>(locatedServices.Length);
				foreach(ServersLocator.Service service in locatedServices) {
					try {
						items.Add(new Item(service, hotTrack));
					} catch(Exception ex) {
						TraceSource.Instance.TraceVerbose("Minor exception: " + ex.ToString());
					}
				}
				if(items.Count != 0) {
					comboBox.Items.Add(DelimiterItem.Instance);
					items.Sort();
					// After sorting, equal items sit next to each other, so checking each
					// neighbouring pair marks every member of a run, e.g. three equal items at 0,
					// 1 and 2 are marked by the pairs (0,1) and (1,2).
					for(int iItem = 1;iItem < items.Count;iItem++) {
						Item item1 = items[iItem - 1];
						Item item2 = items[iItem];
						if(item1.Equals(item2)) {
							item1.ResolveAmbiguity();
							item2.ResolveAmbiguity();
						}
					}
					items.Sort();
					comboBox.Items.AddRange(items.ToArray());
				}
			}
			// When the search had already finished, a new one starts so a later opening sees fresh
			// results; a call that had to wait starts none, and the next call then uses the same
			// results and starts one.
			if(!joined) _Start();
		}

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			_ServiceLocator = new ServiceAdvertising.Locator(components);
		}

		private delegate void LocateServersHandler();

		private LocateServersHandler _LocateServersHandler;
		private ServersLocator.Service[] _LocatedServices;
		private IAsyncResult _LocateServersAsyncResult;

		private ServiceAdvertising.Locator _ServiceLocator;
		private System.ComponentModel.IContainer components = null;
	}
}
