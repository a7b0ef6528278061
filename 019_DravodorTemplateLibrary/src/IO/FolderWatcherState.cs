/*
 * Idle and DirectoryChanged alias Ready and Updating, sharing their values.
 */
namespace Dravodor.TemplateLibrary.IO {
    public enum FolderWatcherState {
        Ready,
        Updating,
        Idle = Ready,
        DirectoryChanged = Updating
    }
}
