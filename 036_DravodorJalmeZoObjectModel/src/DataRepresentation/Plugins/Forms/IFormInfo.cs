namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	/// <summary>
	/// Provides information about form.
	/// </summary>
	public interface IFormInfo : IExtensionContextInfo, Commands.ICommandsInfo
	{
		/// <summary>
		/// Return form's context.
		/// </summary>
		FormContext Context { get; }
		/// <summary>
		/// Return form's priority.
		/// </summary>
		FormPriority Priority { get; }
        /// <summary>
        /// Create instance of IFormInfo
        /// </summary>
        /// <returns>Instance of form's content control.</returns>
        IForm CreateInstance();
        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        IFormInfo Clone();
	}
}
