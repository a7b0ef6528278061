using System;

namespace Dravodor.JalmeZo.UserHelp
{
	/// <summary>
	/// URL to buy
	/// </summary>
	[Serializable]
	public class AdvertisingURL : BaseEvent
	{
	}
}
