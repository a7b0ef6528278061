using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Licensing
{
	/// <summary>
	/// Класс реализующий проверку лицензий в модуле EDI.
	/// </summary>
	internal class ModuleLicensing : DisposableMarshalByRefObject, IModuleLicensing
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		public ModuleLicensing(ISession session)
		{
			_Session = session ?? throw new ArgumentNullException(nameof(session));
		}

		/// <summary>
		/// Валидация наличия лицензии модуля EDI
		/// </summary>
		/// <returns>Результат проверки лицензии</returns>
		public bool ValidateLicense()
		{
			bool res;
			// If TryParse fails on a missing or non-boolean value, res is left false, so anything
			// other than a "true" string means no licence.
			bool.TryParse(_Session.LicensingManager.GetLicenseUserValue("EDI"), out res);
			if (!res)
				return false;
			return true;
		}

		/// <summary>
		/// Сессия.
		/// </summary>
		private ISession _Session;
	}
}
