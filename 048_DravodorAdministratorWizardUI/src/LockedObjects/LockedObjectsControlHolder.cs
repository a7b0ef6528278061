/*
 * Settings entry that shows the locked-objects view in the main form, creating the
 * LockedObjectsContainer on first display and reusing it afterwards.
 */
using System.Drawing;
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.SettingsControls;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.AdministratorWizard.UI.LockedObjects {
	public class LockedObjectsControlHolder : BaseSettingsControlHolder {
		private LockedObjectsContainer _LockedObjectsCotnainer;

		public LockedObjectsControlHolder(IMainForm mainForm) : base(mainForm) {}

		#region SettingsControlHolderBase Members

		public override string UniqueName {
			get { return typeof (LockedObjectsControlHolder).FullName; }
		}

		public override string DisplayName {
			get { return Resource.LockedObjects; }
		}

		public override string Description {
			get { return Resource.LockedObjects; }
		}

		public override Image Image {
			get { return Resource.document_lock; }
		}

		/// <summary>
		/// The first call creates the container from the main form's administrative session, docks
		/// it to fill and adds it to the main form; later calls only reload its grid.
		/// </summary>
		private void _CreateLockedObjectContainerIfNeed() {
			if (_LockedObjectsCotnainer != null) {
				this._LockedObjectsCotnainer.RefreshContainer();
				return;
			}
			this._LockedObjectsCotnainer = new LockedObjectsContainer(this._MainForm.DravodorAdministrativeSession);
			this._LockedObjectsCotnainer.Dock = DockStyle.Fill;
			this._MainForm.AddControl(this._LockedObjectsCotnainer);
		}

		public override Control ShowControl() {
			this._CreateLockedObjectContainerIfNeed();
			this._MainForm.ShowControl(this._LockedObjectsCotnainer);
			return this._LockedObjectsCotnainer;
		}

		/// <summary>
		/// Empty until ShowControl has created the container, then the container's help link.
		/// </summary>
		public override string Url {
			get { return _LockedObjectsCotnainer == null ? string.Empty : _LockedObjectsCotnainer.Url; }
		}

		#endregion
	}
}
