/*
 * Describes the WebXsp settings administrator form through read-only properties: display name,
 * description and image come from plugin resources, ObjectOID points at the settings object in the
 * WebXsp schema, and the rest return constants, so instances hold no state.
 */
using System;
using System.Drawing;

using DS;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.AdministratorForm;
using Dravodor.JalmeZo.WebXsp.Plugin.Settings;
using Dravodor.JalmeZo.ExternalModules.WebXsp.Schema;


namespace Dravodor.JalmeZo.WebXsp.Plugin.Settings
{
    public class SettingsAdministratorFormInfo: IAdministratorFormInfo
    {
        #region Public Properties

		public String UniqueName
		{
			get
			{
				// Using the full type name keeps the key distinct per class, and it changes if the
				// class is renamed or moved.
				return typeof(SettingsAdministratorFormInfo).FullName;
			}
		}

		public String DisplayName
        {
            get
            {
                return Resources.SettingsFormName;
            }
        }

        public String Description
        {
            get
            {
                return Resources.SettingsFormDescription;
            }
        }

		public Image Image
        {
            get
            {
                return Resources.WEbServiceRuning;
			}
        }

		public OID ObjectOID
        {
            get
            {
                return Dravodor.JalmeZo.ExternalModules.WebXsp.Schema.Settings.Objects.SettingsOID;
            }
        }

        public TPropertyTag? ContextContainerTag
        {
            get
            {
                // No context container tag is supplied.
                return null;
            }
        }
		public String HelpUrl
		{
			get
			{
				return  "00000004173BD1BC0D184588A1DE978675DDD017";
			}
		}
		public String LicenseModuleName
		{
			get
			{
				return String.Empty;
			}
		}
		#endregion
    }
}
