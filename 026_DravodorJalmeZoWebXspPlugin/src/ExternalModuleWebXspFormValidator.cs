/*
 * Checks a properties form for the WebXsp external module: Validate builds a one-off validator and
 * returns the base ValidateExternalModule result, while the overrides supply only the module name
 * and the not-started message.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;


namespace Dravodor.JalmeZo.WebXsp.Plugin
{
	internal class ExternalModuleWebXspFormValidator : ExternalModuleFormValidator
	{
		/// <summary>
		/// Private, so callers go through Validate.
		/// </summary>
		private ExternalModuleWebXspFormValidator(BasePropertiesControl form, IJalmeZoSession jalmeZoSession)
			: base(form, jalmeZoSession)
		{
		}

		public static bool Validate(BasePropertiesControl form, IJalmeZoSession jalmeZoSession)
		{
			return new ExternalModuleWebXspFormValidator(form, jalmeZoSession).ValidateExternalModule();
		}

		protected override String ExternalModuleName
		{
			get
			{
				return "WebXsp";
			}
		}

		protected override String ExternalModuleNotStarted
		{
			get
			{
				return Resources.ExternalModuleNotStarted;
			}
		}

	}
}
