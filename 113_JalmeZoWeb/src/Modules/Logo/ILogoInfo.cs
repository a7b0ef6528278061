namespace JalmeZo.Web.Modules.Logo
{
    /// <summary>
    /// Contains information about the logo
    /// </summary>
    public interface ILogoInfo : IBaseFormInfo
    {
        /// <summary>
        /// Gets the logo redirect to URL
        /// </summary>
        string LogoRedirectUrl { get; }
        /// <summary>
        /// Show image or not
        /// </summary>
        bool ShowImage { get; }
        /// <summary>
        /// Show text or not
        /// </summary>
        bool ShowText { get; }
    }
}
