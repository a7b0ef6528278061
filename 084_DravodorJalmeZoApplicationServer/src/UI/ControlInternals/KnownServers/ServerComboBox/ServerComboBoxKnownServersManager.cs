/*
 * Turns the known-connection-strings registry into combo box entries. FillItems, called through
 * IItemsSupplier, reads KnownConnectionStringsRegistry.ConnectionStrings and builds one Item per
 * name and connection-string pair. Only when there is at least one does it add the shared Known
 * Servers delimiter followed by the items. Each Item shows its name, and its ConnectionString
 * points to the registry entry instead of the stored string while the registry still contains that
 * name. The parent form shows a wait cursor during the fill.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.KnownServers.ServerComboBox {
	internal class DelimiterItem : AgileComboBox.TitleItem {
		private DelimiterItem() : base(Properties.LocalizableResources.KnownServers, Properties.Resources.Known) {
		}

		public static DelimiterItem Instance = new DelimiterItem();
	}

	[Serializable]
	class Item : UI.ControlInternals.ServerComboBox.Item, IConnectionStringSupplier, IDetailedInformationSupplier {
		public Item(IHotTrack hotTrack, string name, string connectionString) : base(hotTrack) {
			_Name = name;
			_ConnectionString = connectionString;
		}

		public override string ToString() {
			return _Name;
		}

		public string ConnectionString {
			get {
				// While the registry holds the name, this returns a reference such as
				// KnownConnectionString=Prod for a name Prod instead of the stored string, so the
				// registry entry is read again at use; otherwise it falls back to the string given
				// at construction.
				if(KnownConnectionStringsRegistry.Contains(_Name)) return string.Format("{0}={1}", "KnownConnectionString", _Name);
				return _ConnectionString;
			}
		}

		public static Item[] FromConnectionStrings(IHotTrack hotTrack, Dictionary<string, string> connectionStrings) {
			Item[] result = new Item[connectionStrings.Count];
			int iResult = 0;
			// Items come in the dictionary's enumeration order, and all of them share the same
			// hotTrack.
			foreach(KeyValuePair<string, string> pair in connectionStrings) result[iResult++] = new Item(hotTrack, pair.Key, pair.Value);
			return result;
		}

		/// <summary>
		/// Built on each read from the current ConnectionString, so it follows a later registry
		/// change for this name.
		/// </summary>
		public string DetailedInformation {
			get {
				System.Text.StringBuilder message = new System.Text.StringBuilder();
				message.AppendLine(Resource.KnownServer);
				message.AppendLine();
				message.AppendLine(Resource.ConnectionString);
				message.Append(ConnectionString);
				return message.ToString();
			}
		}

		private string _Name;
		private string _ConnectionString;
	}

	public class ServerComboBoxKnownServersManager : System.ComponentModel.Component, IItemsSupplier {
		public ServerComboBoxKnownServersManager() {
			InitializeComponent();
		}

		public ServerComboBoxKnownServersManager(System.ComponentModel.IContainer container) {
			container.Add(this);
			InitializeComponent();
		}

		void IItemsSupplier.FillItems(ComboBox comboBox, IHotTrack hotTrack) {
			// The box must be on a form, since FindForm returns null otherwise and reading Cursor
			// would then throw; the old cursor is restored in finally even if reading the registry
			// throws.
			Form parentForm = comboBox.FindForm();
			Cursor parentCursor = parentForm.Cursor;
			parentForm.Cursor = Cursors.WaitCursor;
			try {
				UI.ControlInternals.KnownServers.ServerComboBox.Item[] items = KnownServers.ServerComboBox.Item.FromConnectionStrings(hotTrack, KnownConnectionStringsRegistry.ConnectionStrings);
				if(items.Length != 0) {
					comboBox.Items.Add(KnownServers.ServerComboBox.DelimiterItem.Instance);
					comboBox.Items.AddRange(items);
				}
			} finally {
				parentForm.Cursor = parentCursor;
			}
		}

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}

		private System.ComponentModel.IContainer components = null;
	}
}
