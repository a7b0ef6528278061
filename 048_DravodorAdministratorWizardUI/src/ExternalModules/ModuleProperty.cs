/*
 * Turns raw module property values into typed startup-type and status enums and decides from them
 * whether start, stop and restart may be offered. It also maps both enums to localized display
 * strings. ExternalModulesContainer reads properties through GetEnumValue and enables its commands
 * from the Can methods.
 */
using System;
using AW = Dravodor.AdministratorWizard;
using D = Dravodor.JalmeZo.ApplicationServer;
using OD = Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.AdministratorWizard.UI.ExternalModules
{
	public class ModuleProperty
	{
		/// <summary>
		/// Only integers defined in T are cast; a value with no matching member returns
		/// fallbackValue instead of producing an out-of-range enum.
		/// </summary>
		private static T _GetEnumValue<T>(Int32 b, T fallbackValue) where T : struct
		{
			if (Enum.IsDefined(typeof(T), b))
				return (T)(object)(b);

			return fallbackValue;
		}

		/// <summary>
		/// A null or non-existent property returns fallbackValue without reading IntValue.
		/// </summary>
		public static T GetEnumValue<T>(OD.IObjectPropertyHolder enumProperty, T fallbackValue) where T : struct
		{
			if (enumProperty != null && enumProperty.Exists)
				return _GetEnumValue(enumProperty.IntValue, fallbackValue);

			return fallbackValue;
		}

		/// <summary>
		/// Allowed for Stopped or Unrecognized modules unless startup is Disabled; Started,
		/// Starting and Stopping never allow it.
		/// </summary>
		public static bool CanStart(D.ExternalModules.ExternalModuleInformation.StartupTypeEnum startupType,
			D.ExternalModules.ExternalModuleInformation.StatusEnum status)
		{
			return (status == D.ExternalModules.ExternalModuleInformation.StatusEnum.Stopped ||
			        status == D.ExternalModules.ExternalModuleInformation.StatusEnum.Unrecognized) &&
			       startupType != D.ExternalModules.ExternalModuleInformation.StartupTypeEnum.Disabled;
		}

		/// <summary>
		/// startupType is not consulted, so a Started module with Disabled startup can still be
		/// stopped; Stopped, Starting and Stopping give false.
		/// </summary>
		public static bool CanStop(D.ExternalModules.ExternalModuleInformation.StartupTypeEnum startupType,
			D.ExternalModules.ExternalModuleInformation.StatusEnum status)
		{
			return (status == D.ExternalModules.ExternalModuleInformation.StatusEnum.Started ||
			        status == D.ExternalModules.ExternalModuleInformation.StatusEnum.Unrecognized);
		}

		/// <summary>
		/// Combines the status rule of CanStop with the Disabled exclusion of CanStart. For
		/// example, Started with Automatic gives true, while Started with Disabled gives false.
		/// </summary>
		public static bool CanRestart(D.ExternalModules.ExternalModuleInformation.StartupTypeEnum startupType,
			D.ExternalModules.ExternalModuleInformation.StatusEnum status)
		{
			return ((status == D.ExternalModules.ExternalModuleInformation.StatusEnum.Started) ||
			        (status == D.ExternalModules.ExternalModuleInformation.StatusEnum.Unrecognized)) &&
			       startupType != D.ExternalModules.ExternalModuleInformation.StartupTypeEnum.Disabled;
		}

		public static string GetStatusString(D.ExternalModules.ExternalModuleInformation.StatusEnum status)
		{
			// Unrecognized and any other value map to the unrecognized string.
			switch (status)
			{
				case D.ExternalModules.ExternalModuleInformation.StatusEnum.Started:
					return Resources.StatusStarted;
				case D.ExternalModules.ExternalModuleInformation.StatusEnum.Stopped:
					return Resources.StatusStopped;
				case D.ExternalModules.ExternalModuleInformation.StatusEnum.Starting:
					return Resources.StatusStarting;
				case D.ExternalModules.ExternalModuleInformation.StatusEnum.Stopping:
					return Resources.StatusStopping;
				default:
					return Resources.StatusUnrecognized;
			}
		}

		/// <summary>
		/// Undefined and any value not listed map to the undefined string.
		/// </summary>
		public static string GetStartupTypeString(D.ExternalModules.ExternalModuleInformation.StartupTypeEnum startypType)
		{
			switch (startypType)
			{
				case D.ExternalModules.ExternalModuleInformation.StartupTypeEnum.Automatic:
					return Resources.StartupTypeAutomatic;
				case D.ExternalModules.ExternalModuleInformation.StartupTypeEnum.Manual:
					return Resources.StartupTypeManual;
				case D.ExternalModules.ExternalModuleInformation.StartupTypeEnum.Disabled:
					return Resources.StartupTypeDisabled;
				default:
					return Resources.StartupTypeUndefined;
			}
		}
	}
}
