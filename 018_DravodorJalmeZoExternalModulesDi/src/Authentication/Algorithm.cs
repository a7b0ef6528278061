using AA = Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Authentication
{
	/// <summary>
	/// Клиент-серверная реализация аутентификации при помощи подписей.
	/// </summary>
	internal class Algorithm : MarshalByRefObject, AA.IServerAlgorithm
	{

		/// <summary>
		/// Used as both parts of the published auth method, so clients select this algorithm by
		/// this exact string.
		/// </summary>
		public const string DSAuth = "DigitalSignature";

		/// <summary>
		/// Информация о методе аутентификации - <see cref="DSAuth"/> "DigitalSignature".
		/// </summary>
		public DSA.AuthMethod AuthMethod
		{
			get
			{
				return new DSA.AuthMethod(DSAuth, DSAuth);
			}
		}

		/// <summary>
		/// Создает экземпляр класса <see cref="Context"/>.
		/// </summary>
		/// <param name="serverSite"></param>
		/// <returns></returns>
		public DSA.IContext CreateContext(AA.IServerAlgorithmSite serverSite)
		{
			// A new context per call keeps each login's step state apart.
			return new Context(serverSite);
		}

	}
}
