/*
 * Kinds an actor object can be; COM-visible, with negative values for missing or unknown objects.
 */
using System.Runtime.InteropServices;
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
	[ComVisible(true)]
	public enum ActorIdentity
	{
		ObjectNotExists = -1,
        Unknown = -2,
		Group = 3,
		User = 5		
	}
}
