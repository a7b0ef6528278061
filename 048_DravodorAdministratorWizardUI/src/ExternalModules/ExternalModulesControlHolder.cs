/*
 * Connects ExternalModulesContainer to the settings-page host. The container is created on the
 * first ShowControl, added to the main form once, and reused afterwards. Its OnModuleAdded event
 * is passed on to this holder's own subscribers, and its help URL is available only after
 * creation.
 */
using System;
using System.Drawing;
using Dravodor.AdministratorWizard.UI.SettingsControls;
using Dravodor.FUIS.HelpLink;
using DR = Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.AdministratorWizard.UI.ExternalModules
{
	public class ExternalModulesControlHolder : BaseSettingsControlHolder
	{
		public override string UniqueName
		{
			get { return typeof (ExternalModulesControlHolder).FullName; }
		}
		public override string DisplayName
		{
			get { return Resource.ExternalModules; }
		}
		public override string Description
		{
			get { return Resource.ExternalModules; }
		}
		public override Image Image
		{
			get { return Resource.components; }
		}
		private ExternalModulesContainer _ExtrenalModulesContainer;
		private bool _IsRalteVan;

		public event ExternalModulesContainer.ModuleAddedDelegate OnModuleAdded;

		public ExternalModulesControlHolder(IMainForm mainForm, bool isRalteVan) : base(mainForm)
		{
			_IsRalteVan = isRalteVan;
		}

		public override string Url
		{
			get
			{
				// Empty until ShowControl has created the container.
				return _ExtrenalModulesContainer == null ? String.Empty : _ExtrenalModulesContainer.Url;
			}
		}

		/// <summary>
		/// Creates, docks, subscribes and registers the container only on the first call; later
		/// calls return at once, so the main form receives a single instance.
		/// </summary>
		private void _CreateExternalModulesContainerIfNeed()
		{
			if (_ExtrenalModulesContainer != null)
				return;
			_ExtrenalModulesContainer = new ExternalModulesContainer(_MainForm.DravodorAdministrativeSession, _IsRalteVan);
			_ExtrenalModulesContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			_ExtrenalModulesContainer.OnModuleAdded += _ExtrenalModulesContainer_OnModuleAdded;
			_MainForm.AddControl(_ExtrenalModulesContainer);
		}

		void _ExtrenalModulesContainer_OnModuleAdded(EventArgs args)
		{
			if (OnModuleAdded != null)
				OnModuleAdded(args);
		}

		public override System.Windows.Forms.Control ShowControl()
		{
			_CreateExternalModulesContainerIfNeed();
			_MainForm.ShowControl(_ExtrenalModulesContainer);
			return _ExtrenalModulesContainer;
		}
	}
}
