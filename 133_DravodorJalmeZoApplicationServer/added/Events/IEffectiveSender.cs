namespace Dravodor.JalmeZo.ApplicationServer.Events
{
	/// <summary>
	/// A sender that stamps the event manager's current context markers onto the events it passes on
	/// (see EffectiveSender); Controller.CreateEffectiveSender hands one out per event manager.
	/// </summary>
	internal interface IEffectiveSender : ISender
	{
	}
}
