/*
 * Event manager for the digital signature module; it only passes the session holder, the name
 * "Digital signature" and the main trace source to the base class.
 */
using CO = Dravodor.JalmeZo.ApplicationServer.Utilities;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Events
{
	/// <summary>
	/// Обработчик событий модуля цифровой подписи.
	/// </summary>
	internal class Manager : CO.Events.Manager
	{
		public Manager(SessionHolder serverSessionHolder) : base(serverSessionHolder, "Digital signature", TraceSources.Main.Instance)
		{ }
	}
}
