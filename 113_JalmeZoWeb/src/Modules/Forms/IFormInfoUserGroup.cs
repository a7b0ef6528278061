using DS;

namespace JalmeZo.Web.Modules.Forms
{
    /// <summary>
    /// Indicates that the user group membership determines if the user has permissions to show form
    /// </summary>
    public interface IFormInfoUserGroup
    {
        /// <summary>
        /// Set of user groups where at least one needs to be assigned to current user to see form.
        /// </summary>
        OID[] UserGroups { get; }
    }
}
