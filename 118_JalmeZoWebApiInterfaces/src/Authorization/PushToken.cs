/*
 * Pairs a device name with a token string; it has no logic of its own.
 */
namespace JalmeZo.WebApi.Interfaces.Authorization
{
	public class PushToken
	{
		public string DeviceName { get; set; }
		public string Token { get; set; }
	}
}
