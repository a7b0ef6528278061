/*
 * Answers two questions for other UI code: whether a named external module currently reports
 * Started, and whether a licensed module is enabled and a given object exists.
 */
using System;
using DS;
using D = Dravodor.JalmeZo.ApplicationServer;
using OD = Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.AdministratorWizard.UI.ExternalModules
{
	public class ExternalModulesHelper
	{
		OD.IJalmeZoSession _JalmeZoSession;
		public const string WorkStatistics = "WorkStatistics";
		public const string History = "History";
		public const string InternetMailTransport = "InternetMailTransport";
		public const string Routing = "EDMS.RoutingDocuments";
		public const string DigitalSignatureLicenseKey = "EDMS_DigitalSignature";

		public ExternalModulesHelper(OD.IJalmeZoSession jalmeZoSession)
		{
			_JalmeZoSession = jalmeZoSession;
		}

		/// <summary>
		/// Returns false when the module is unknown, has any status other than Started, or the
		/// lookup throws.
		/// </summary>
		public bool IsModuleRunning(string moduleUniqName)
		{
			try
			{
				var moduleInformation = _JalmeZoSession.ExternalModuleManager.GetExternalModuleByName(moduleUniqName);

				if (moduleInformation == null)
					return false;

				return moduleInformation.Status == D.ExternalModules.ExternalModuleInformation.StatusEnum.Started;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool IsModuleAvailable(string licenseModuleName, DS.OID objectToValidateOID)
		{
			// An empty license name skips the license check. Otherwise the license value must
			// parse as true; null or non-boolean text counts as not connected.
			if (!String.IsNullOrEmpty(licenseModuleName))
			{
				string connectedModuleValue = _JalmeZoSession.GetLicenseValue(licenseModuleName);
				bool isConnected = false;
				Boolean.TryParse(connectedModuleValue, out isConnected);

				if (!isConnected)
					return false; // Если модуль не подключен, то провекра ниже не нужна.
			}

			// An unspecified OID skips the existence check, so only the license decides the
			// result.
			if (!objectToValidateOID.IsUnspecified() && !_JalmeZoSession.Session.ObjectDataManager.GetExistance(objectToValidateOID))
				return false;

			return true;
		}
	}
}
