/*
 * Defines the history section's title item and a component that takes part in filling the server
 * combo box as an IItemsSupplier, alongside the known-servers and located-servers suppliers.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History.ServerComboBox {
	internal class DelimiterItem : AgileComboBox.TitleItem {
		private DelimiterItem() : base(Properties.LocalizableResources.History, Properties.Resources.History) {
		}

		/// <summary>
		/// The private constructor and this static field give one shared delimiter, so every box
		/// that lists history gets the same object.
		/// </summary>
		public static DelimiterItem Instance = new DelimiterItem();
	}

	public class ServerComboBoxHistoryManager : System.ComponentModel.Component, IItemsSupplier {
		public ServerComboBoxHistoryManager() {
			InitializeComponent();
		}

		public ServerComboBoxHistoryManager(System.ComponentModel.IContainer container) {
			container.Add(this);
			InitializeComponent();
		}

		void IItemsSupplier.FillItems(ComboBox comboBox, IHotTrack hotTrack) {
		}

		/// <summary>
		/// Disposes the container made in InitializeComponent, along with anything added to it,
		/// before the base component.
		/// </summary>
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
