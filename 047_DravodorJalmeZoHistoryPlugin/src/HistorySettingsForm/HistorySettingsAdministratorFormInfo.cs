/*
 * Describes the history settings entry in the administrator forms list. Display texts and the
 * image come from resources, and the edited object is the history Settings object. There is no
 * context container tag, and licensing is tied to the "History" module name.
 */
using System;
using System.Drawing;
using DS;
using Dravodor.JalmeZo.ExternalModules.History;
using Schema = Dravodor.JalmeZo.ExternalModules.History.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.AdministratorForm;

namespace Dravodor.JalmeZo.History.Plugin.HistorySettingsForm
{
	public class HistorySettingsAdministratorFormInfo : IAdministratorFormInfo
	{
		public string UniqueName
		{
			// The unique name is this class's full type name, so it changes if the class is
			// renamed or moved to another namespace.
			get { return typeof (HistorySettingsAdministratorFormInfo).FullName; }
		}

		public string DisplayName
		{
			get { return Resources.HistorySettingsAdministratorFormName; }
		}

		public string Description
		{
			get { return Resources.HistorySettingsAdministratorFormDescription; }
		}

		public Image Image
		{
            get { return Resources.historyImage1; }
		}

		public OID ObjectOID
		{
			get { return Schema.Settings.Object.OID; }
		}

		public TPropertyTag? ContextContainerTag
		{
			get { return null; }
		}

		const string _HelpUrl = "000000047B13D763BD2E4DF3B418AC07F5BD70D5";

		public string HelpUrl
		{
			get { return _HelpUrl; }
		}

		public string LicenseModuleName
		{
			get { return "History"; }
		}
	}
}
