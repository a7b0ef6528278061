namespace JalmeZo.Web.Modules.DelegationMenu
{
    /// <summary>
    /// Contains informations about the delegation menu
    /// </summary>
    public interface IDelegationMenuInfo : IBaseFormInfo
    {
        /// <summary>
        /// Gets the URL
        /// </summary>
        string Url { get; }
    }
}
