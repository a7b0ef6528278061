// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. The helper object. The library is not registered on this machine: creating its objects fails as an unregistered COM class does.
using System;

namespace VegaCOM
{
	public class UtilitiesClass : IUtilities
	{
		public UtilitiesClass()
		{
			throw NotRegistered.Create("VegaCOM.Utilities");
		}

		public object LocalTimeToUTCTime(DateTime localTime)
		{
			throw NotRegistered.Create("VegaCOM.Utilities");
		}
	}
}
