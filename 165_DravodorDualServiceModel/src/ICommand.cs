namespace Dravodor.DualServiceModel
{
    /// <summary>
    /// An interface representing a service command.
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// The title and description of the command.
        /// </summary>
        string Title
        {
            // Shown in the console start-up banner next to Name.
            get;
        }
        
        /// <summary>
        /// The name of the command - as clear text word.
        /// </summary>
        string Name
        {
            // Matched against the typed console line without regard to case. "GC" and an empty
            // line are checked first, so commands with those names never run.
            get;
        }
        
        /// <summary>
        /// Executes the command.
        /// </summary>
        void Execute();
    }
}
