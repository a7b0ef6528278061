/*
 * Enumerates four reply kinds, valued zero to three in order.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin
{
    public enum ReplyType
    {
        Reply,
        ReplyToAll,
        Forward,
        /// <summary>
        /// A default ReplyType is Reply, not None.
        /// </summary>
        None
    }
}
