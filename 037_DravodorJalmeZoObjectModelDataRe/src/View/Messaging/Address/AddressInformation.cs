namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.Address
{
    using ApplicationServer.Messaging;

    /// <summary>
    /// An address description.
    /// </summary>
    public class AddressInformation
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        public AddressDescription2 Address { get; set; }
    }
}
