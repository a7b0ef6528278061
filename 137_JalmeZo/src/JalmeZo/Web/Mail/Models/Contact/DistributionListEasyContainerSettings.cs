/*
 * Holds the easy container settings together with an array of address descriptions for a
 * distribution list.
 */
using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
using JalmeZo.Web.MailControls.Models;

namespace JalmeZo.Web.Mail.Models.Contact
{
    public class DistributionListEasyContainerSettings
    {
        public EasyContainerSettings Settings { get; set; }
        public AddressDescriptionHolder [] Address { get; set; }
    }
}
