using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts.Addressing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Address
{
    /// <summary>
    /// Provides the way for filling a full path for the homeAddress.
    /// </summary>
    public interface IAddressPropertiesControl
    {
        /// <summary>
        /// Return control which represents the IAddressPropertiesControl interface
        /// </summary>
        Control Control { get; }

        /// <summary>
        /// Gets or sets the SelectedPostMailAddress.
        /// </summary>
        /// <value>The selected address.</value>
        SelectedPostMailAddress SelectedAddress { get; set; }
        /// <summary>
        /// Gets the home address.
        /// </summary>
        /// <returns></returns>
        AddressDescriptor GetAddress(SelectedPostMailAddress addressTypeToGet);
        /// <summary>
        /// Sets the country to be displayed in address property control.
        /// </summary>
        /// <param name="country">The country.</param>
        void SetCountry(string country);
        /// <summary>
        /// Gets the Address Type combo box for ensure the displaying.
        /// </summary>
        ComboBox AddressTypeComboBox { get; }
        /// <summary>
        /// Gets the street text box for ensure the displaying.
        /// </summary>
        TextBox StreetTextBox { get; }
        /// <summary>
        /// Gets the country combo box for ensure the displaying.
        /// </summary>
        ComboBox CountryComboBox { get; }
        /// <summary>
        /// Gets the postal code text box for ensure the displaying.
        /// </summary>
        TextBox PostalCodeTextBox { get; }
        /// <summary>
        /// Gets the region text box for ensure the displaying.
        /// </summary>
        TextBox RegionTextBox { get; }
        /// <summary>
        /// Gets the locality text box for ensure the displaying.
        /// </summary>
        TextBox LocalityTextBox { get; }
        /// <summary>
        /// Gets the postalAddress checkbox for ensure the displaying.
        /// </summary>
        CheckBox PostalAdressCheckBox { get; }
    }

    /// <summary>
    /// A post mail address. JalmeZo implementation has 3 mail addresses
    /// a work address, a home address and an other address
    /// </summary>
    public enum SelectedPostMailAddress
    {
        /// <summary>
        /// No home address selected.
        /// </summary>
        None,
        /// <summary>
        /// A home address.
        /// </summary>
        Home,
        /// <summary>
        /// A work address.
        /// </summary>
        Work,
        /// <summary>
        /// An other address.
        /// </summary>
        Other,
        /// <summary>
        /// Maximum boundary of enumerator.
        /// </summary>
        MaxValue = 3
    }
}
