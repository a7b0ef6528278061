/*
 * Attaches to one combo box at a time and forwards its SelectedIndexChanged events to
 * TitleItem.ComboBox_SelectedIndexChanged, passing a private integer by reference so the static
 * handler can keep information from one selection change to the next for this tracker. The
 * AttachedComboBox setter unsubscribes from the previous box before it subscribes to the new one,
 * and assigning the same box again does nothing, so the setter never subscribes the handler twice.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox {
	internal class AgileComboBoxTitleItemTracker : System.ComponentModel.Component {
		public AgileComboBoxTitleItemTracker() {
			InitializeComponent();
		}

		public AgileComboBoxTitleItemTracker(System.ComponentModel.IContainer container) {
			container.Add(this);
			InitializeComponent();
		}

		[System.ComponentModel.DefaultValue(null)]
		public ComboBox AttachedComboBox {
			get {
				return _AttachedComboBox;
			}
			set {
				if (value == _AttachedComboBox) return;
				if (_AttachedComboBox != null) {
					_AttachedComboBox.SelectedIndexChanged -= ComboBox_SelectedIndexChanged;
				}
				_AttachedComboBox = value;
				if (_AttachedComboBox != null) _AttachedComboBox.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
			}
		}

		private void ComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			TitleItem.ComboBox_SelectedIndexChanged(sender, e, ref state);
		}

		/// <summary>
		/// Kept per tracker and handed by reference on every selection change; it starts at zero
		/// and is not reset when the attached box changes.
		/// </summary>
		private int state = 0;

		private ComboBox _AttachedComboBox;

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
