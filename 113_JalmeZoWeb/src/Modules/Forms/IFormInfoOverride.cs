namespace JalmeZo.Web.Modules.Forms
{
    /// <summary>
    /// Definices form that will be overriden
    /// </summary>
    public interface IFormInfoOverride : IFormInfo
    {
        /// <summary>
        /// List of form unique names that will be overriden
        /// </summary>
        string[] OverridenFromsUniqueNames { get; }
    }
}
