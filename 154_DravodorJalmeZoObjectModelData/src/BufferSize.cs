/*
 * Shares one default buffer size as a static field that isn't readonly.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data
{
    public static class BufferSize
    {
        public static int BUFFER_SIZE_DEFAULT = 25600;
    }
}
