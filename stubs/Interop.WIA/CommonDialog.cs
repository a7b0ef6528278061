// Stand-in for the outside WIA automation library interop (Interop.WIA, from the Windows component wiaaut.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). Created only where the
// library is registered; here the constructor fails, so no instance exists to call.
namespace WIA
{
	public class CommonDialog
	{
		public CommonDialog()
		{
			throw NotRegistered.Create("WIA.CommonDialog");
		}

		public Device ShowSelectDevice(WiaDeviceType deviceType, bool alwaysSelectDevice, bool cancelError)
		{
			throw NotRegistered.Create("WIA.CommonDialog");
		}

		public Items ShowSelectItems(Device device, WiaImageIntent intent, WiaImageBias bias, bool singleSelect, bool useCommonUI, bool cancelError)
		{
			throw NotRegistered.Create("WIA.CommonDialog");
		}

		public object ShowTransfer(Item item, string formatID, bool cancelError)
		{
			throw NotRegistered.Create("WIA.CommonDialog");
		}
	}
}
