using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands {
    /// <summary>
    /// Argument that raise when CommandsExtension support is setting up
    /// with [Cancel] can be wount to have the CommandsExtension supported in default way
    /// </summary>
    public class CommandsExtSupportCancelEventArgs : CancelEventArgs {
        /// <summary>
        /// The setter is protected, so only derived argument classes can replace the extension.
        /// </summary>
        public CommandsExtSupportCancelEventArgs(ICommandsExtension commandsExtension) {
            CommandsExtension = commandsExtension;
        }

        /// <summary>
        /// CommandsExtension instance
        /// </summary>
        public ICommandsExtension CommandsExtension { get; protected set; }
    }
}
