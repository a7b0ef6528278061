// Stand-in for the outside WIA automation library interop (Interop.WIA, from the Windows component wiaaut.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). Created only where the
// library is registered; here the constructor fails, so no instance exists to call.
namespace WIA
{
	public class DeviceManager
	{
		public DeviceManager()
		{
			throw NotRegistered.Create("WIA.DeviceManager");
		}

		public DeviceInfos DeviceInfos
		{
			get { throw NotRegistered.Create("WIA.DeviceManager"); }
		}
	}
}
