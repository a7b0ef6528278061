/*
 * Contract for a form that receives a password to set.
 */
namespace Dravodor.JalmeZo.InternetMail.Plugin.Address
{
	public interface IExternalInternetMailAddressForm
	{
		void SetPassword(string password);
	}
}
