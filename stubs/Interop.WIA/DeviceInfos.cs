// Stand-in for the outside WIA automation library interop (Interop.WIA, from the Windows component wiaaut.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). A collection of DeviceInfo.
namespace WIA
{
	public interface DeviceInfos : System.Collections.IEnumerable
	{
	}
}
