/*
 * Plain pair linking an address string to a display name.
 */
namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    public class AddressToDisplayName
    {
        public string Address { get; set; }
        public string Name { get; set; }
    }
}
