namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
    /// <summary>
    /// Marks the command extension that manages access rights, so that forms can leave it out.
    /// </summary>
    internal interface IACLCommandsExtension : ICommandsExtension
    {
    }
}
