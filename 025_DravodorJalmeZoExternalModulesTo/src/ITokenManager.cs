using System;

namespace Dravodor.JalmeZo.ExternalModules.TokenAuthentication
{
	/// <summary>
	/// Gives a signed token for the session's act-as user (the module interface the Web API asks for by this type's full name).
	/// </summary>
	public interface ITokenManager : IDisposable
	{
		string GetToken();
	}
}
