/*
 * Declares one read-only flag saying whether advanced settings should open.
 */
namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard
{
	public interface IAutodetectionWizard
	{
		bool OpenAdvancedSettings { get; }
	}
}
