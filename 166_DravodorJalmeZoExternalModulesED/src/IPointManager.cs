namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments
{
    /// <summary>
    /// Manages per-user unread markers on route points.
    /// </summary>
    public interface IPointManager
    {
        /// <summary>
        /// Помечает поинт как "непрочитанный", если поинт не был прочитан ранее.
        /// </summary>
        /// <param name="pointOID">The point OID.</param>
        void SetForPointReadFlag(DS.OID pointOID);
    }
}
