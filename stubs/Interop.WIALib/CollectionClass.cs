// Stand-in for the outside WIA scripting library interop (Interop.WIALib, from the Windows component wiascr.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). A collection (of devices or
// of acquired items), counted from 0.
namespace WIALib
{
	public interface CollectionClass
	{
		int Count { get; }

		object this[int index] { get; }
	}
}
