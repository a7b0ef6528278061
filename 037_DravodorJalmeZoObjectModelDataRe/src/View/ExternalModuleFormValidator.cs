using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
	/// <summary>
	/// Checks, before a form works with an external module, that the module is registered and
	/// started; otherwise warns the user with the module's not-started text.
	/// </summary>
	public abstract class ExternalModuleFormValidator
	{
		private readonly BasePropertiesControl _Form;
		private readonly IJalmeZoSession _Session;

		protected ExternalModuleFormValidator(BasePropertiesControl form, IJalmeZoSession jalmeZoSession)
		{
			_Form = form;
			_Session = jalmeZoSession;
		}

		/// <summary>
		/// Registered unique name of the module.
		/// </summary>
		protected abstract string ExternalModuleName { get; }

		/// <summary>
		/// Warning shown when the module is not started.
		/// </summary>
		protected abstract string ExternalModuleNotStarted { get; }

		/// <summary>
		/// True when the module named <see cref="ExternalModuleName"/> is started.
		/// </summary>
		public bool ValidateExternalModule()
		{
			ExternalModuleInformation module;
			try
			{
				module = _Session.ExternalModuleManager.GetExternalModuleByName(ExternalModuleName);
			}
			catch (ExternalModulesException ex)
			{
				_ShowWarning(ex.Message);
				return false;
			}

			if (module == null || module.Status != ExternalModuleInformation.StatusEnum.Started)
			{
				_ShowWarning(ExternalModuleNotStarted);
				return false;
			}
			return true;
		}

		/// <summary>
		/// True when the object <paramref name="objectOID"/> the module set up is in the catalog
		/// and the module is started.
		/// </summary>
		protected bool _ValidateExternalModuleByOID(DS.OID objectOID)
		{
			DS.OID[] categoryOIDs;
			try
			{
				categoryOIDs = _Session.CategoriesManager.GetObjectsCategoryOIDs(objectOID);
			}
			catch (System.Exception)
			{
				categoryOIDs = null;
			}

			if (categoryOIDs == null || categoryOIDs.Length == 0 || DS.OIDExtensions.IsEmptyOrUnspecified(categoryOIDs[0]))
			{
				_ShowWarning(ExternalModuleNotStarted);
				return false;
			}
			return ValidateExternalModule();
		}

		private void _ShowWarning(string message)
		{
			MessageBox.Show(_Form, message, _Form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
