/*
 * Plain pair linking an address string to a type string.
 */
using System;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    public class AddressToType
    {
        public string Address { get; set; }
        public string Type { get; set; }
    }
}
