/*
 * Same single-flag contract as the other IAutodetectionWizard, declared in the IMAP namespace.
 */
namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizardIMAP
{
	public interface IAutodetectionWizard
	{
		bool OpenAdvancedSettings { get; }
	}
}
