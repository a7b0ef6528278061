namespace JalmeZo.Web.Modules.Forms
{
    /// <summary>
    /// Defines if form or subforms will be hidden in easy mode
    /// </summary>
    public interface IEasyModeFormInfo
    {
        /// <summary>
        /// True if form or subform will be hidden, othwerwise false
        /// </summary>
        bool HideInEasyMode { get; }
    }
}
