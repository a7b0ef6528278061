/*
 * Shows one on/off setting of the routes root, the right to delete routes in documents, as a check
 * box and saves it back when changed. _EnabledDeleteRoute holds the loaded or last saved value,
 * and Dirty and SaveRoutine compare the check box against it. The host calls ActivateRoutine, then
 * SaveRoutine followed by SaveCompleted, and finally Shutdown. The link label opens a help page
 * looked up through the session.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
	internal partial class DeleteWorkflowsGroupPolicyControl : UserControl, IRouteManagementSettingsControl
	{
		private bool _EnabledDeleteRoute;
		private IJalmeZoSession _Session;

		#region Constructors

		public DeleteWorkflowsGroupPolicyControl()
		{
			this.InitializeComponent();
		}

		#endregion

		#region IPluginControl Members

		public IRouteManagementHostForm HostForm { get; set; }

		public void ActivateRoutine(IObjectHolder objectHolder)
		{
			// False is kept if the property does not exist on the routes root.
			_EnabledDeleteRoute = false;
            _Session = ((ISessionHolder)objectHolder).Session;

			// Only one tag is requested, so the single result is at index 0.
			IPropertyValueHolder propertyValueHolder = _Session.GetObjectProperties(RoutesRoot.OID,
							   new TPropertyTag[]
                                   {
                                       RoutesRoot.Attributes.RightDeleteRoutesInDocuments.Tag,
                                   })[0];

			if (propertyValueHolder.Exists)
				_EnabledDeleteRoute = propertyValueHolder.Property.GetbVal();

			_EnabledDeleteRoutesCheckBox.Checked = _EnabledDeleteRoute;
			// The handler is attached after Checked is set, so the initial load does not report a
			// change.
			_EnabledDeleteRoutesCheckBox.CheckedChanged += _EnabledDeleteRoutesCheckBox_CheckedChanged;
		}

		private void _EnabledDeleteRoutesCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			HostForm.RaiseDirtyChanged();
		}

		public bool Dirty
		{
			get
			{
				return !(_EnabledDeleteRoutesCheckBox.Checked == _EnabledDeleteRoute);
			}
		}

		/// <summary>
		/// This resets the baseline after a save so that Dirty becomes false. It must follow
		/// SaveRoutine, whose comparison needs the old value.
		/// </summary>
		public void SaveCompleted()
		{
			_EnabledDeleteRoute = _EnabledDeleteRoutesCheckBox.Checked;
		}

		/// <summary>
		/// Nothing is written when the check box still matches the baseline.
		/// </summary>
		public void SaveRoutine()
		{
			if (_EnabledDeleteRoutesCheckBox.Checked != _EnabledDeleteRoute)
			{

				ObjectProperty objectProperty = ObjectPropertyBuilder.Create(_EnabledDeleteRoutesCheckBox.Checked,
								   RoutesRoot.Attributes.RightDeleteRoutesInDocuments.Tag);

				_Session.ObjectDataManager.SetProperties(RoutesRoot.OID,
									 new ObjectProperty[] { objectProperty });
			}
		}

		public void Shutdown()
		{
			_EnabledDeleteRoutesCheckBox.CheckedChanged -= _EnabledDeleteRoutesCheckBox_CheckedChanged;
		}

		#endregion

		#region Event Handlers

        /// <summary>
        /// The help URL is opened only when the lookup returns a non-empty string. Any exception is
        /// caught, so a failed lookup or start leaves the click without effect.
        /// </summary>
        private void _LinkLabelEnableRemoveRoutesPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string url = HelpManager.GetHelpUrl("000000006AB07DD2C79F44F99A9F9E26FC5007EB", this._Session);
                if (!String.IsNullOrEmpty(url))
                {
                    System.Diagnostics.Process.Start(url);
                }
            }
            catch (Exception)
            {
            }
        }

		#endregion
	}
}
