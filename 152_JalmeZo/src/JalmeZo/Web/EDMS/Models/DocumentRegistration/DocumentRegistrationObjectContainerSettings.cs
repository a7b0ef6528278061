/*
 * Carries the object-container settings for the registration view, together with whether the
 * current user is a registrator.
 */
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;

namespace JalmeZo.Web.EDMS.Models.DocumentRegistration
{
    public class DocumentRegistrationObjectContainerSettings
    {
        public ObjectContainerSettings ObjectContainerSettings { set; get; }

        public bool IsUserRegistrator { set; get; }

    }
}
