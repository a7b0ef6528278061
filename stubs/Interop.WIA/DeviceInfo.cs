// Stand-in for the outside WIA automation library interop (Interop.WIA, from the Windows component wiaaut.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). A device as the device manager lists it.
namespace WIA
{
	public interface DeviceInfo
	{
		string DeviceID { get; }

		Properties Properties { get; }

		Device Connect();
	}
}
