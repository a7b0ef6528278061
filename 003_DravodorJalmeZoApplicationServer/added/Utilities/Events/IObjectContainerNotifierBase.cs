namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Events
{
	/// <summary>
	/// Common base of the object container subscribers (IObjectContainerNotifier and
	/// IObjectContainerNotifierEx); Events.Manager keeps its subscribers under this type and
	/// picks the notification by the derived interface each one implements.
	/// </summary>
	public interface IObjectContainerNotifierBase
	{
	}
}
