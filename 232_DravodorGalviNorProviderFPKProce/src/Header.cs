/*
 * Holds one key and value pair, used as an item of FPK.Headers.
 */
namespace Dravodor.GalviNor.Provider.FPKProcessor
{
	public class Header
	{
		public string Key
		{
			get;
			set;
		}
		public string Value
		{
			get;
			set;
		}
	}
}
